/*
 * Android variant that hands the four judgement effects to a native binding. The constructor
 * initialises the binding with the effect count. It then registers each effect under its enum
 * name, with a file path under the music-SE temp directory. PlaySe forwards only registered types,
 * and the long-marker hooks do nothing. The base constructor still runs first and builds its own
 * clip table.
 */
using System.Collections.Generic;
using static AppData;
using UnityEngine;

public class OtoGameSeAndroid : OtoGameSeBasic
{
	private Dictionary<SE_TYPE, string> seFileList;

	private AudioSource audioSourceLongHolding;

	private const float SE_VOLUME_RATE = 0.5f;

	private Dictionary<SE_TYPE, string> seKeyList = new Dictionary<SE_TYPE, string>();

	public OtoGameSeAndroid(OtoStageConf conf) : base(conf)
	{
		Dictionary<SE_TYPE, string> seFiles = new Dictionary<SE_TYPE, string>();
		seFiles.Add(SE_TYPE.GREAT, "PerfectSe");
		seFiles.Add(SE_TYPE.GOOD, "GoodSe");
		seFiles.Add(SE_TYPE.BAD, "BadSe");
		seFiles.Add(SE_TYPE.MISS, "MissSe");
		seFileList = seFiles;
		AppDebug.Log("_initializeAndroidSe");
		AndroidBinding.InitAndroidSe(seFileList.Count);
		string seDirectory = APP_DEFINE.FILE.TEMP_PATH + APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_SE] + "temp/";
		seKeyList = new Dictionary<SE_TYPE, string>();
		foreach (KeyValuePair<SE_TYPE, string> item in seFileList)
		{
			// The key is the enum name; for example SE_TYPE.GREAT gives "GREAT". PlaySe later
			// passes this same string to the binding.
			seKeyList.Add(item.Key, item.Key.ToString());
			AppDebug.Log("Key:" + seKeyList[item.Key] + ", value:" + seFileList[item.Key]);
			AndroidBinding.LoadOpenSLSe(seKeyList[item.Key], seDirectory + seFileList[item.Key]);
		}
		AppDebug.Log("_initializeAndroidSe.End");
	}

	public override void DeleteSe()
	{
		AndroidBinding.DeleteAndroidSe();
	}

	protected override void PlayLongMarker(float volume)
	{
	}

	protected override void StopLongMarker()
	{
	}

	public override void PlaySe(SE_TYPE seName, float volume)
	{
		// SKILL_FIRE, TAP and the other types missing from the four-entry table are skipped
		// silently.
		if (seKeyList.ContainsKey(seName))
		{
			AndroidBinding.PlayOpenSLSe(seKeyList[seName], volume);
		}
	}
}
