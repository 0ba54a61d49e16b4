/*
 * Downloads a file resource through the Access base class and stores it under the temp path.
 * SetPath fixes the resource type, local file name, server path, crypto type and memory-cache
 * flag, and subclasses using the protected constructor call it themselves. IsValid compares the
 * downloaded bytes with the MD5 recorded in the resource cache. OnSuccess hands the raw bytes to
 * the caller's callback.
 */
using System;
using System.IO;
using UnityEngine;

public class ResourceAccess : Access
{
	protected System.Action<ResourceAccess, byte[]> resourceSuccessAction;
	/// <summary>
	/// Used by subclasses, which then call SetPath and set their own callbacks.
	/// </summary>
	protected ResourceAccess()
	{
		timeOut = APP_DEFINE.ACCESS.TIME_OUT_RESOURCE;
		isCache = true;
	}

	public ResourceAccess(APP_DEFINE.FILE.RESOURCE_TYPE resourceType, string path, System.Action<ResourceAccess, byte[]> successAction, System.Action<Access> quitAction = null, bool isDeleteCache = false, bool isFullPath = false)
	: base(quitAction)
	{
		SetPath(resourceType, path, isFullPath);
		resourceSuccessAction = successAction;
		this.isDeleteCache = isDeleteCache;

		timeOut = APP_DEFINE.ACCESS.TIME_OUT_RESOURCE;
		isCache = true;
	}

	public APP_DEFINE.FILE.RESOURCE_TYPE resourceType { get; private set; }

	protected override string GetServerUrl()
	{
		// The file part of the server URL is FileName passed through FileManager's ToHash, not the
		// plain name.
		return Path.Combine( serverPath , FileManager.Instance.ToHash(FileName, false) );
	}

	protected void SetPath(APP_DEFINE.FILE.RESOURCE_TYPE resourceType, string path, bool isFullPath = false)
    {
        this.resourceType = resourceType;
		localPath = APP_DEFINE.FILE.TEMP_PATH;
		// With isFullPath the given path is used as is. Otherwise it is joined to the directory
		// mapped to the resource type, so "a.json" becomes RESOURCE_DIRS[type] combined with
		// "a.json".
		if( isFullPath )
			FileName = path;
		else
			FileName = Path.Combine( APP_DEFINE.FILE.RESOURCE_DIRS[resourceType] , path);
		// This runs after resourceType and FileName are assigned, because this access is passed in
		// whole.
		serverPath = APP_DEFINE.ACCESS.GetServerPath(this);
		// A resource type with no entry keeps the current cryptoType.
		if( APP_DEFINE.FILE.RESOURCE_CODE_TYPE.ContainsKey(resourceType) )
			cryptoType = APP_DEFINE.FILE.RESOURCE_CODE_TYPE[resourceType];

		switch ( resourceType )
		{
		case APP_DEFINE.FILE.RESOURCE_TYPE.IMAGE:
		case APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_JSON:
			// Only images and music JSON are flagged for memory caching.
			IsMemoryCache = true;
			break;
		}
    }

	protected override string CreateWWWUrl()
	{
		// With a CDN server the hashed server URL is used directly instead of the base URL.
		if( APP_DEFINE.ACCESS.serverPathSetting.isCDNServer )
			return GetServerUrl();
		else
			return base.CreateWWWUrl();
	}

	protected override bool IsValid(byte[] bytes)
	{
	    var oldMd5 = Cache.resource.GetResourceFileMd5Value(FileName);
	    // A file with no recorded MD5 is logged and accepted without any check.
	    if (string.IsNullOrEmpty(oldMd5))
        {
            AppDebug.LogError("not md5 :: " + FileName, AppDebug.LogType.File);
            return true;
        }

	    string newMd5 = UtilFile.GetMD5Value(bytes);
	    // Any mismatch rejects the bytes and is logged with both values.
	    bool isValid = oldMd5.Equals(newMd5);

        if (!isValid)
            AppDebug.LogError(string.Format("[MD5 Error] md5 value is miss match between resource.db and client. path = {0}, localMD5 = {1}, resource.db MD5 = {2}", FileName, newMd5, oldMd5), AppDebug.LogType.File);

        return isValid;
	}

    protected override void OnSuccess()
	{
		// The callback is optional; without one a successful download does nothing further.
		if( resourceSuccessAction != null )
			resourceSuccessAction(this, Result);
	}


}
