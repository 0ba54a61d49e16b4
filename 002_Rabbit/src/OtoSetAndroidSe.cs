using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using static AppData;

public class OtoSetAndroidSe : OtoBehavior
{
	private Action _callback;

	public OtoSetAndroidSe()
	{
	}

	public void SaveAndroidSe(Action callback = null)
	{
		// With a null callback nothing else happens, and the object stays alive.
		this._callback = callback;
		if (callback != null)
		{
			this._callback();
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	private IEnumerator loadItemAndSave(string[] pathList)
	{
		for (int i = 0; i < pathList.Length; i++)
		{
			string filePath = Application.streamingAssetsPath + "/" + pathList[i];
			string savePath = AndroidPath.applicationExternalCachePath + "/" + pathList[i];
			global::UnityEngine.Debug.Log("CheckPath:" + savePath);
			// An existing cached file is never rewritten, even if the streaming asset has changed.
			if (!File.Exists(savePath))
			{
				WWW www = new WWW(filePath);
				yield return www;
				// A null or empty error string counts as success.
				if (www.error == null || www.error.Length == 0)
				{
					// The parent directory is created first, because File.WriteAllBytes does not
					// create missing directories.
					this.CheckPath(savePath);
					File.WriteAllBytes(savePath, www.bytes);
					global::UnityEngine.Debug.Log("FileSaved:" + savePath);
				}
				else
				{
					global::UnityEngine.Debug.Log("LoadMissed:" + www.error);
					global::UnityEngine.Debug.Log("LoadMissedPath:" + filePath);
					// Second attempt through an explicit file URL. If it also fails, only logs are
					// written and the loop moves on to the next path.
					string filePathBase = "file://";
					filePath = filePathBase + Application.streamingAssetsPath + "/" + pathList[i];
					WWW retryWww = new WWW(filePath);
					yield return retryWww;
					if (retryWww.error == null || retryWww.error.Length == 0)
					{
						this.CheckPath(savePath);
						global::UnityEngine.Debug.Log("FileSave2");
						File.WriteAllBytes(savePath, retryWww.bytes);
						global::UnityEngine.Debug.Log("FileSaved2:" + savePath);
					}
					else
					{
						global::UnityEngine.Debug.Log("LoadMissed2:" + retryWww.error);
						global::UnityEngine.Debug.Log("LoadMissedPath2:" + filePath);
					}
				}
			}
			else
			{
				global::UnityEngine.Debug.Log("AlreadyFile" + savePath);
			}
		}
		// The callback runs even when some copies failed.
		yield return new WaitForEndOfFrame();
		if (this._callback != null)
		{
			this._callback();
		}
		UnityEngine.Object.Destroy(base.gameObject);
		yield break;
	}

	/// <summary>
	/// Creates the parent directoryPath of a file path. With no '/' in the path, Substring throws and
	/// the directoryPath is left empty, so nothing is created.
	/// </summary>
	private void CheckPath(string file_name)
	{
		string directoryPath = string.Empty;
		try
		{
			global::UnityEngine.Debug.Log(file_name.Substring(0, file_name.LastIndexOf('/')));
			// For example, "/cache/se/a.wav" gives "/cache/se".
			directoryPath = file_name.Substring(0, file_name.LastIndexOf('/'));
		}
		catch
		{
			directoryPath = string.Empty;
		}
		if (directoryPath.Length == file_name.Length)
		{
			directoryPath = string.Empty;
		}
		global::UnityEngine.Debug.Log("MakeDirectory:" + directoryPath);
		if (directoryPath != string.Empty)
		{
			Directory.CreateDirectory(directoryPath);
		}
	}
}
