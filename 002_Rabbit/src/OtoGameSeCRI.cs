/*
 * CRI audio variant. The constructor registers one cue sheet from an .acb file. It creates a
 * non-looping CriAtomSource per effect type, whose cue is named after the file without its
 * extension. It also creates one looping source for the slide-loop cue. PlaySe and the long-marker
 * hooks drive these sources. DeleteSe destroys every created GameObject and removes the registered
 * cue sheets, so it has to run before another instance registers the same sheet name.
 */
using System.Collections.Generic;
using System.IO;
using static AppData;
using UnityEngine;

public class OtoGameSeCRI : OtoGameSe
{
	/// <summary>
	/// Compares effect types by value and hashes them by their integer value. Both dictionaries in
	/// this class are built with it.
	/// </summary>
	private class SeTypeCompare : IEqualityComparer<SE_TYPE>
	{
		public bool Equals(SE_TYPE a, SE_TYPE b)
		{
			return a == b;
		}

		public int GetHashCode(SE_TYPE obj)
		{
			return (int)obj;
		}
	}

	private CriAtom criAtom;

	private CriAtomSource longSource;

	private Dictionary<SE_TYPE, string> seFileList;

	private Dictionary<SE_TYPE, CriAtomSource> tapSourceData;

	private const string sheetName = "LiveMusic";

	/// <summary>
	/// Records every cue sheet name added in the constructor, so that DeleteSe removes exactly
	/// those.
	/// </summary>
	private List<string> addedCueSheetNameList = new List<string>();

	public OtoGameSeCRI(OtoStageConf conf) : base(conf)
	{
		seFileList = new Dictionary<SE_TYPE, string>(new SeTypeCompare());
		seFileList.Add(SE_TYPE.SKILL_FIRE, "SE_Skill_Fire.wav");
		seFileList.Add(SE_TYPE.GREAT, "SE_Tap_Perfect.wav");
		seFileList.Add(SE_TYPE.GOOD, "SE_Tap_Good.wav");
		seFileList.Add(SE_TYPE.BAD, "SE_Tap_Bad.wav");
		seFileList.Add(SE_TYPE.MISS, "SE_Tap_Miss.wav");
		seFileList.Add(SE_TYPE.LONG_START, "SE_Slide_Loop_start.wav");
		seFileList.Add(SE_TYPE.FLICK, "SE_Flick_Fire.wav");
		string acbName = "LiveMusic";
		// For example, conf.seType 12 picks the file "LiveMusic_0012.acb", while zero or a
		// negative value keeps "LiveMusic.acb". The sheet is registered under "LiveMusic" in every
		// case, and all the sources refer to that name.
		if (0 < conf.seType)
		{
			acbName = "LiveMusic" + string.Format("_{0:D4}", conf.seType);
		}
		string tempPathCriAcb = APP_DEFINE.FILE.GetTempPathCriAcb(string.Format("{0}.acb", acbName));
		addedCueSheetNameList = new List<string>();
		CriAtom.AddCueSheet("LiveMusic", tempPathCriAcb, string.Empty);
		addedCueSheetNameList.Add("LiveMusic");
		tapSourceData = new Dictionary<SE_TYPE, CriAtomSource>(new SeTypeCompare());
		foreach (KeyValuePair<SE_TYPE, string> item in seFileList)
		{
			GameObject tapSeObject = new GameObject(item.Value);
			CriAtomSource criAtomSource = tapSeObject.AddComponent<CriAtomSource>();
			criAtomSource.playOnStart = false;
			criAtomSource.cueSheet = "LiveMusic";
			// For example, "SE_Tap_Perfect.wav" becomes the cue "SE_Tap_Perfect".
			criAtomSource.cueName = Path.GetFileNameWithoutExtension(item.Value);
			criAtomSource.loop = false;
			criAtomSource.androidUseLowLatencyVoicePool = true;
			tapSourceData.Add(item.Key, criAtomSource);
		}
		GameObject longSeObject = new GameObject("longSe");
		longSource = longSeObject.AddComponent<CriAtomSource>();
		longSource.loop = true;
		longSource.playOnStart = false;
		longSource.cueSheet = "LiveMusic";
		longSource.androidUseLowLatencyVoicePool = true;
		longSource.cueName = "SE_Slide_Loop";
	}

	public override void DeleteSe()
	{
		foreach (CriAtomSource value in tapSourceData.Values)
		{
			Object.Destroy(value.gameObject);
		}
		tapSourceData.Clear();
		Object.Destroy(longSource.gameObject);
		foreach (string addedCueSheetName in addedCueSheetNameList)
		{
			CriAtom.RemoveCueSheet(addedCueSheetName);
		}
	}

	protected override void PlayLongMarker(float volume)
	{
		longSource.volume = volume;
		longSource.Play();
	}

	protected override void StopLongMarker()
	{
		longSource.Stop();
	}

	public override void PlaySe(SE_TYPE seType, float volume)
	{
		// Types without a source, such as TAP or MARKER_POMP, are ignored.
		if (tapSourceData.ContainsKey(seType))
		{
			tapSourceData[seType].volume = volume;
			tapSourceData[seType].Play();
		}
	}
}
