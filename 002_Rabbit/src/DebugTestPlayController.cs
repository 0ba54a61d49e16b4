/*
 * Debug screen that picks a MIDI file and an audio file from disk, remembers both paths in
 * PlayerPrefs, and starts a test play with them. File buttons open a dialog whose result comes
 * back through GetMidiPath or GetMp3Path. These store non-empty paths and re-enable the back
 * button. CallPlayGame first runs the Android sound setup and continues in ExecGame, which loads
 * the clip and converts the MIDI to event JSON before passing both to DebugTestPlayGame. It shows
 * an error instead when a path is missing or the conversion reports one.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using LitJson;

using static APP_DEFINE;

public class DebugTestPlayController : DebugToolController
{
	/// <summary>
	/// Identifies which kind of file a DebugTestPlayFileButton selects.
	/// </summary>
	public enum SELECT_ITEM
	{
		MIDI = 0,
		MP3 = 1
	}

	public DebugTestPlayGame playGame;

	public GameObject errorPrefab;
	public Transform AnchorTran;
	public string errorString;

	public DebugTestPlayFileButton testButtonMidi;
	public DebugTestPlayFileButton testButtonMp3;
	public DebugToolTransitionButtons backButton;

	public OtoDifficultSet musicSetList;

	public DebugModal errorModal;

	const string key_audioPath = "DebugKey_audioPath";
	const string key_midiPath = "DebugKey_midiPath";

	private string audioPath;
	private string midiPath;

	private System.Action<string> itemCallBack;
	
	protected override void Start()
	{
		base.Start ();
		GetMp3Path(PlayerPrefs.GetString(key_audioPath));
		GetMidiPath(PlayerPrefs.GetString(key_midiPath));
	}

	public void OnClickMidi()
	{
		// The back button stays disabled while the dialog is open; GetMidiPath turns it back on.
		backButton.isActive = false;
		CallDialog (testButtonMidi._filePattern, GetMidiPath);
	}
	
	public void OnClickMp3()
	{
		backButton.isActive = false;
		string fileString = "*.wav";
		if( musicSetList != null)
		{
			// Difficulty 3 asks for OGG files; 2 and every other value keep WAV.
			switch(musicSetList.difficult)
			{
			case 2:
				fileString = "*.wav";
				break;
			case 3:
				fileString = "*.ogg";
				break;
			default:
				break;
			}		
		}
		CallDialog (fileString, GetMp3Path);
	}
	
	private void GetMp3Path(string filePath)
	{
		backButton.isActive = true;
		// An empty result, such as no stored key at Start, keeps the previous path.
		if(!string.IsNullOrEmpty(filePath))
		{
			audioPath = filePath;
			testButtonMp3.textFilePath.text = filePath;
			PlayerPrefs.SetString(key_audioPath,this.audioPath);
			PlayerPrefs.Save();
		}
	}
	
	private void GetMidiPath(string filePath)
	{
		backButton.isActive = true;
		if(!string.IsNullOrEmpty(filePath))
		{
			midiPath = filePath;
			testButtonMidi.textFilePath.text = filePath;
			PlayerPrefs.SetString(key_midiPath,this.midiPath);
			PlayerPrefs.Save();
		}
	}

	void ExecGame()
	{
		Debug.Log("ExecGame:"+midiPath + ","+audioPath);

		// Both paths must be set; otherwise the error prefab is placed under AnchorTran and
		// nothing loads.
		if(string.IsNullOrEmpty(midiPath) || string.IsNullOrEmpty(audioPath))
		{
			GameObject item = Instantiate(errorPrefab) as GameObject;
			SetParent(AnchorTran,item.transform);
		}
		else
		{
			string error = string.Empty;
			AudioClip clip = loadAudioFromPath(audioPath);
			OtoJsonContainer json = loadMusicalScoreFromPath(midiPath,ref error);
			// Only an error reported by the score load blocks the game; a null clip from a failed
			// audio load is still passed on.
			if(error.Length == 0)
			{
				playGame.PlayOtoGame(clip,json.Json);
			}
			else
			{
				Transform anchor = FindObjectOfType<UIAnchor>().transform;
				GameObject item = InstantiateObjects(errorModal.gameObject,anchor);
				DebugModal modal = item.GetComponent<DebugModal>();
				modal.InitModal("Error",error,null);
			}
		}
	}

	public void CallPlayGame()
	{
		Debug.Log ("CallPlayGame");

		GameObject seObj = new GameObject ("setSe");
		OtoSetAndroidSe androidSe = seObj.AddComponent<OtoSetAndroidSe> ();

		// ExecGame runs as the callback once the sound setup finishes, not directly here.
		androidSe.SaveAndroidSe (ExecGame);
	}

	private void SetParent(Transform parent,Transform item)
	{
		// Local position and scale are saved and restored around the reparent, so the item keeps
		// its prefab layout under the new parent.
		Vector3 localPos = item.localPosition;
		Vector3 localScl = item.localScale;
		item.parent = parent;
		item.localPosition = localPos;
		item.localScale = localScl;
	}

	protected AudioClip loadAudioFromPath(string _mp3Path)
	{
		string wwwFilePath = "file://" + _mp3Path;
		wwwFilePath = wwwFilePath.Replace('\\', '/');

		Debug.Log ("file -> " + wwwFilePath);

		WWW loader = new WWW (Uri.EscapeUriString(wwwFilePath));
		

		float start = Time.time;

		// Blocks the frame while polling the loader, so the clip is read synchronously.
		while (!loader.isDone)
		{
			if (start + 3 < Time.time)
			{
				Debug.Log("MusicalScore load timeout");
				break;
			}
		}
		if (!string.IsNullOrEmpty (loader.error)) 
		{
			Debug.Log ("Error:" + loader.error);
			return null;
		}

		AudioClip loadedAudio = loader.GetAudioClip(false, false);
	
		return loadedAudio;
	}
	
	protected OtoJsonContainer loadMusicalScoreFromPath(string _midiPath,ref string error)
	{
		if (string.IsNullOrEmpty (_midiPath))
			return null;

		string wwwFilePath = "file://" + _midiPath;
		wwwFilePath = wwwFilePath.Replace('\\', '/');

		Debug.Log ("file -> " + wwwFilePath);

		WWW loader = new WWW (Uri.EscapeUriString(wwwFilePath));
		
		float start = Time.time;

		while (!loader.isDone)
		{
			if (start + 3 < Time.time)
			{
				Debug.Log("MusicalScore load timeout");
				break;
			}
		}

		if (!string.IsNullOrEmpty (loader.error)) 
		{
			Debug.Log ("error:" + loader.error);
			error = loader.error;
			return null;
		}

		OtoJsonContainer json = ScriptableObject.CreateInstance<OtoJsonContainer> ();

		// The converter may write a message into error while still returning tracks; ExecGame
		// treats any text there as a failure.
		List<OtoMidiConverter.EventTrack> eventTacks = OtoMidiConverter.SmfToEventTracks(loader.bytes, ref error);

		List<OtoEventData.EventSequence> sequences = new List<OtoEventData.EventSequence>(eventTacks.Select( track => track.Sequence));

		Debug.Log ("error:" + error);

		string midiJson = LitJson.JsonMapper.ToJson (sequences);

		string midiComment = string.Empty;
		for(int i =0; i <  eventTacks.Count; i++) 
		{
			// Track labels are 1-based, so the first track is logged as track[1].
			int index = i+1;

			OtoMidiConverter.EventTrack track = eventTacks[i];
			
			string convert = "track[" + index +"]: " + track.DataComment +"\n";

			midiComment += convert;
		}
		UnityEngine.Debug.Log("Midi convert comment: " + midiComment);
		UnityEngine.Debug.Log("Midi content: " + midiJson);

		json.Json = midiJson;
		json.Comment = midiComment;

		return json;
	}
	
}
