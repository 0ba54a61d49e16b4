/*
 * Binds CPK archives through a CRI file system binder and loads file bytes from the bound
 * archives. It tracks bind ids per file and file names per bind group. Bind and load requests that
 * reach the library are bracketed by ProcessIncrement and ProcessDecrement and report through
 * optional success and error callbacks. Reset unbinds every stored id, disposes the binder and
 * nulls it. It runs from Awake through Init, which then creates a new binder, and from OnDisable;
 * a later bind recreates the binder when missing. StopGetBinary sets a flag that ends a running
 * multi-file load before its next file.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;

public class CriFileManager : ContentsBehaviour
{
	private CriFsBinder binder;

	public enum BIND_TYPE
	{
		NONE,
		MAIN_SCENE,
		TEMP,
	}
	/// <summary>
	/// Keyed by the CPK name passed in, not its temp path. A name present here counts as already
	/// bound, and binding it again only reports success.
	/// </summary>
	private Dictionary<string, uint> bindIds = new Dictionary<string, uint>();
	private Dictionary<BIND_TYPE, List<string>> bindList = new Dictionary<BIND_TYPE, List<string>>();

	private bool stopGettingBinary = false;
	private System.Action stopGettingBinaryAction;

	public override void Awake()
	{
		Init();
		base.Awake();
	}

	private void Init()
	{
		stopGettingBinary = false;
		Reset();
		binder = new CriFsBinder();
	}


	#region Bind/Unbind


	public void BindCpks(string[] cpkFiles, System.Action successAction = null, System.Action errorAction = null, BIND_TYPE bindType = BIND_TYPE.TEMP)
	{
		StartCoroutine(BindCpkCoroutine(cpkFiles, successAction, errorAction, bindType));
	}

	public void BindCpk(string cpkFile, System.Action successAction = null, System.Action errorAction = null, BIND_TYPE bindType = BIND_TYPE.TEMP)
	{
		StartCoroutine(BindCpkCoroutine(cpkFile, successAction, errorAction, bindType));
	}

	IEnumerator BindCpkCoroutine(string[] cpkFiles, System.Action successAction = null, System.Action errorAction = null, BIND_TYPE bindType = BIND_TYPE.TEMP)
	{
		bool isError = false;
		foreach(string s in cpkFiles){
			// Files bind one after another. Any failure sets isError, but the remaining files are
			// still tried, and only one of the final callbacks runs.
			yield return StartCoroutine(BindCpkCoroutine(s, null, delegate{
				isError = true;
			}, bindType));
		}
		if(isError){
			if(errorAction != null){
				errorAction();
			}
		}else{
			if(successAction != null){
				successAction();
			}
		}
	}

	IEnumerator BindCpkCoroutine(string cpkFile, System.Action successAction = null, System.Action errorAction = null, BIND_TYPE bindType = BIND_TYPE.TEMP)
	{
		// NONE binds nothing yet still reports success.
		if(bindType.Equals(BIND_TYPE.NONE)){
			if(successAction != null){
				successAction();
			}
			yield break;
		}

		if(bindIds.ContainsKey(cpkFile))
		{
			if(successAction != null){
				successAction();
			}
			yield break;
		}

		ProcessIncrement();

		// Recreates the binder after Reset or OnDisable. Init's own Reset does nothing here
		// because binder is null, but Init also clears stopGettingBinary.
		if(binder == null)
		{
			Init();
		}
		CriFsBindRequest bindRequest = CriFsUtility.BindCpk(binder, APP_DEFINE.FILE.GetTempPathCriCpk(cpkFile));
		yield return bindRequest.WaitForDone(this);

		//発声時にロードが完了していた。
		if(bindIds.ContainsKey(cpkFile))
		{
			// Another coroutine may have bound the same file while this one waited. Its id is
			// kept, this request's id is not stored, and success is reported.
			if(successAction != null){
				successAction();
			}
			ProcessDecrement();
			yield break;
		}

		if(bindRequest.error != null)
		{
			if(errorAction != null){
				errorAction();
			}
			AppDebug.LogError(string.Format("[CRI BindCpk Error] cpkFile = {0}\n{1}",cpkFile, bindRequest.error), AppDebug.LogType.File);
		}else{
			// No yield separates the check above from this Add, so the key cannot already exist
			// here.
			bindIds.Add(cpkFile, bindRequest.bindId);
			AppDebug.Log(string.Format("[CRI BindCpk] cpkFile = {0}  bindId = {1}",cpkFile, bindRequest.bindId), AppDebug.LogType.File);

			if(!bindList.ContainsKey(bindType))
			{
				bindList.Add(bindType, new List<string>());
			}

			if(!bindList[bindType].Contains(cpkFile))
			{
				bindList[bindType].Add(cpkFile);
			}

			if(successAction != null){
				successAction();
			}
		}

		ProcessDecrement();
	}


	public void RemoveCpkFile(BIND_TYPE bindType = BIND_TYPE.TEMP)
	{
		if(!bindList.ContainsKey(bindType))
		{
			return;
		}
		string[] fileNames = bindList[bindType].ToArray();
		foreach(string fileName in fileNames)
		{
			Unbind(fileName, bindType);
		}
	}

	/// <summary>
	/// Nothing happens unless the file is listed under the group and has a stored id; the array
	/// overload always uses the TEMP group.
	/// </summary>
	public void Unbind(string cpkFile, BIND_TYPE bindType = BIND_TYPE.TEMP)
	{
		if(!bindList.ContainsKey(bindType))
		{
			return;
		}
		if(!bindList[bindType].Contains(cpkFile)){
			return;
		}
		if(!bindIds.ContainsKey(cpkFile))
		{
			return;
		}
		CriFsBinder.Unbind(bindIds[cpkFile]);
		bindList[bindType].Remove(cpkFile);
		bindIds.Remove (cpkFile);
	}

	public void Unbind(string[] cpkFiles)
	{
		foreach(string cpkFile in cpkFiles)
		{
			Unbind(cpkFile, BIND_TYPE.TEMP);
		}
	}
	#endregion

	#region GetBinary
	public void GetBinary(string[] cpkFiles, System.Action<Dictionary<string, byte[]>> successAction, System.Action errorAction)
	{
		StartCoroutine(GetBinaryCoroutine(cpkFiles, successAction, errorAction));
	}

	public void GetBinary(string cpkFile, System.Action<byte[]> successAction, System.Action errorAction)
	{
		StartCoroutine(GetBinaryCoroutine(cpkFile, successAction, errorAction));
	}

	IEnumerator GetBinaryCoroutine(string[] cpkFiles, System.Action<Dictionary<string, byte[]>> successAction = null, System.Action errorAction = null)
	{
		ProcessIncrement();

		bool error = false;
		// Clearing the flag here means a StopGetBinary issued before this call has no effect on
		// it.
		stopGettingBinary = false;
		Dictionary<string, byte[]> binaries = new Dictionary<string, byte[]>();
		foreach(string cpkFile in cpkFiles)
		{
			if(stopGettingBinary)
			{
				// Stopping resets error to false, so the error callback is skipped even if an
				// earlier file failed, and success gets the files loaded so far.
				error = false;
				break;
			}

			CriFsLoadFileRequest request = CriFsUtility.LoadFile(binder, cpkFile, 1024 * 1024);
			yield return request.WaitForDone(this);

			if(request.error != null)
			{
				AppDebug.LogError(string.Format("[CRI LoadFile Error] {0}\n{1}", cpkFile, request.error), AppDebug.LogType.File);
				error = true;
			}else{
				// Bytes are collected and cached only when a success callback exists; the cache
				// keeps the first bytes stored for a name.
				if(successAction != null)
				{
					binaries.Add(cpkFile, request.bytes);
					if(!Cache.preLoadCpkFile.ContainsKey(cpkFile)){
						Cache.preLoadCpkFile.Add(cpkFile, request.bytes);
					}
				}
				AppDebug.Log(string.Format("[CRI LoadFile] {0}",cpkFile), AppDebug.LogType.File);
			}
		}

		if(stopGettingBinary && stopGettingBinaryAction != null)
		{
			stopGettingBinaryAction();
		}
		// Both callbacks can run: after an error, success is still called with the files that did
		// load.
		if(error)
		{
			if(errorAction != null)
			{
				errorAction();
			}
		}
		if(successAction != null)
		{
			successAction(binaries);
		}

		ProcessDecrement();
	}

	IEnumerator GetBinaryCoroutine(string cpkFile, System.Action<byte[]> success, System.Action error)
	{
		ProcessIncrement();

		CriFsLoadFileRequest request = CriFsUtility.LoadFile(binder, cpkFile, 1024 * 1024);
		yield return request.WaitForDone(this);

		if(request.error != null)
		{
			if(error != null)
			{
				error();
			}
			AppDebug.LogError(string.Format("error!! cpk getBinary::fileName:{0}\n{1}", cpkFile, request.error), AppDebug.LogType.File);
		}else{
			if(success != null)
			{
				success(request.bytes);
			}
			AppDebug.Log(string.Format("cpk getBinary::fileName:{0}", cpkFile), AppDebug.LogType.File);
		}
		ProcessDecrement();
	}
	#endregion

	public void Reset()
	{
		if(binder == null){
			return;
		}
		// Only bindIds is cleared. bindList keeps its names, so a later Unbind finds no id and
		// returns, while a new bind of the same name proceeds.
		foreach(KeyValuePair<string, uint> kv in bindIds)
		{
			CriFsBinder.Unbind(kv.Value);
		}
		bindIds.Clear();
		binder.Dispose ();
		binder = null;
	}

	public void StopGetBinary(System.Action stopGettingBinaryAction = null)
	{
		this.stopGettingBinary = true;
		this.stopGettingBinaryAction = stopGettingBinaryAction;
	}

	public override void OnDisable()
	{
		// Disabling the component unbinds all archives and drops the binder; the next bind creates
		// a new one.
		Reset();
	}
}
