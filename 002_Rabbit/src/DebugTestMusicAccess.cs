/*
 * Fetches score JSON and audio for a stage group from a debug server, and uploads score JSON to an
 * admin upload API. A download runs as a coroutine. It fetches the main score for the chosen
 * difficulty and the score for index 5 in turn into fields, then queues an audio request whose
 * success callback hands both texts and the clip to the caller. The callback is kept in a field,
 * so a second download started before the first finishes replaces it.
 */
using UnityEngine;
using System.IO;
using System.Collections;
using System.Collections.Generic;

public class DebugTestMusicAccess : MonoBehaviour 
{
	System.Action<string,string,AudioClip> getMusicCallback;
	string getScore = string.Empty;
	string getScoreSub = string.Empty;

	public void GetMusicPlayResource(MstStageGroupData stageGroup,int difficult,System.Action<string,string,AudioClip> callback)
	{
		this.StartCoroutine (GetMusicResource (stageGroup, difficult, callback));
	}

	IEnumerator GetMusicResource(MstStageGroupData stageGroup,int difficult,System.Action<string,string,AudioClip> callback)
	{
		this.getMusicCallback = callback;

		string file_path = "music_json_upload/";
		string serverPath = Path.Combine("http://dev-server.example:10080/assets/", file_path);
		string localPath = Path.Combine(APP_DEFINE.FILE.TEMP_PATH, file_path);

		string file_name = stageGroup.getJsonFileName (difficult);

		Debug.Log ("loacal:"+ localPath + file_name);

		// Cleared so that a failed request leaves an empty string rather than text from an earlier
		// run.
		getScore = string.Empty;
		getScoreSub = string.Empty;
		Debug.Log ("server:"+ serverPath + file_name +"?"+Time.time);
		// Appending the current time makes each request URL differ from the last one.
		WWW www = new WWW (serverPath + file_name+"?"+Time.time);
		yield return www;
		
		// A failed request is only logged, and the download goes on to the next file.
		if ( (www.error == null) ||
		    (www.error.Length == 0) )
		{
			getScore = www.text;
		}
		else
		{
			//失敗
			Debug.LogError (www.error);
		}

		file_name = stageGroup.getJsonFileName (5);
		www = new WWW (serverPath + file_name+"?"+Time.time);
		yield return www;
		
		if ( (www.error == null) ||
		    (www.error.Length == 0) )
		{
			getScoreSub = www.text;
		}
		else
		{
			//失敗
			Debug.LogError (www.error);
		}


		file_name = Cache.mst.music[stageGroup.music_id].GetMp3FileName();

		AudioAccess access = new AudioAccess(file_name,SuccessGetAudioClip,FaildGetAudioClip);
		AppMgrs.access.AccessSet(access);
	}

	void SuccessGetAudioClip(AudioAccess access,AudioClip getclip)
	{
		// Called by the audio access on success; it passes the two scores fetched earlier together
		// with the clip.
		getMusicCallback.Invoke (getScore, getScoreSub, getclip);
	}

	void FaildGetAudioClip(Access access)
	{
	}

	public void UploadMusicScore(MstStageGroupData stageGroup,List<string> jsonList,System.Action<bool,string> callback)
	{
		this.StartCoroutine (UplocadScore (stageGroup, jsonList,callback));
	}

	IEnumerator UplocadScore(MstStageGroupData stageGroup,List<string> jsonList,System.Action<bool,string> callback)
	{
		string serverPath = Path.Combine (APP_DEFINE.ACCESS.PATH_API_BASE, "admin/tool/file/js/upload/");

		for(int i=0;i<jsonList.Count;i++)
		{
			// Files are numbered from 1, so jsonList[0] is sent under the name for 1.
			string file_name = stageGroup.getJsonFileName (i+1);

			WWWForm form = new WWWForm();
			form.AddField("name", file_name );
			form.AddField("data", jsonList[i]);

			Debug.Log(serverPath);
			Debug.Log(file_name +":"+jsonList[i]);
			WWW www = new WWW((string)serverPath, form);

			yield return www;

			Debug.Log (www.text);
			Debug.Log (www.error);
			foreach (KeyValuePair<string, string> entry in www.responseHeaders) {
				Debug.Log(entry.Key+":"+entry.Value);
			}

			
			// Stops at the first failed upload, so later files are not sent; the first callback
			// argument is always false here.
			if(!string.IsNullOrEmpty(www.error))
			{
				callback.Invoke(string.IsNullOrEmpty(www.error),www.error);
				yield break;
			}
		}
		// Reached only when every file uploaded without an error, including when the list is
		// empty.
		callback.Invoke(true,string.Empty);
	}
}
