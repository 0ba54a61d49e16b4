// Stand-in for CRI ADX2 (CriAtom, CriAtomEx, CriAtomExAsr, CriAtomExPlayback, CriAtomAcfInfo): written from the
// game's callers, not from CRI's source. No sound device: cue sheets and the ACF are only recorded.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Sound library manager component; keeps the registered cue sheets.</summary>
public class CriAtom : MonoBehaviour
{
	public string acfFile;

	static readonly Dictionary<string, string> cueSheets = new Dictionary<string, string>();
	static string dspBusSetting;
	static bool busAnalyzer;

	public static void AddCueSheet(string name, string acbFile, string awbFile)
	{
		AddCueSheet(name, acbFile, awbFile, null);
	}

	public static void AddCueSheet(string name, string acbFile, string awbFile, CriFsBinder binder)
	{
		if (name == null) { return; }
		cueSheets[name] = acbFile;
	}

	public static void RemoveCueSheet(string name)
	{
		if (name == null) { return; }
		cueSheets.Remove(name);
	}

	public static void AttachDspBusSetting(string settingName)
	{
		dspBusSetting = settingName;
	}

	public static void SetBusAnalyzer(bool sw)
	{
		busAnalyzer = sw;
	}

	/// <summary>No output: every level reads silent.</summary>
	public static CriAtomExAsr.BusAnalyzerInfo GetBusAnalyzerInfo(int bus)
	{
		return new CriAtomExAsr.BusAnalyzerInfo(2);
	}
}

public static class CriAtomEx
{
	static string registeredAcf;

	public static void RegisterAcf(CriFsBinder binder, string acfPath)
	{
		registeredAcf = acfPath;
	}

	public static void UnregisterAcf()
	{
		registeredAcf = null;
	}
}

public static class CriAtomExAsr
{
	public class BusAnalyzerInfo
	{
		public int numChannels;
		public float[] rmsLevels;
		public float[] peakLevels;
		public float[] peakHoldLevels;

		public BusAnalyzerInfo(int channels)
		{
			numChannels = channels;
			rmsLevels = new float[channels];
			peakLevels = new float[channels];
			peakHoldLevels = new float[channels];
		}
	}
}

/// <summary>Handle of one playback.</summary>
public struct CriAtomExPlayback
{
	public uint id;

	public CriAtomExPlayback(uint id)
	{
		this.id = id;
	}
}

/// <summary>Cue sheet / cue table the game fills in by hand.</summary>
public class CriAtomAcfInfo
{
	public static AcfInfo acfInfo = new AcfInfo();

	public class AcfInfo
	{
		public List<AcbInfo> acbInfoList = new List<AcbInfo>();
	}

	public class AcbInfo
	{
		public string name;
		public int id;
		public string comment;
		public string acbPath;
		public string awbPath;
		public string acbGuid;
		public Dictionary<int, CueInfo> cueInfoList = new Dictionary<int, CueInfo>();

		public AcbInfo(string name, int id, string comment, string acbPath, string awbPath, string guid)
		{
			this.name = name;
			this.id = id;
			this.comment = comment;
			this.acbPath = acbPath;
			this.awbPath = awbPath;
			this.acbGuid = guid;
		}
	}

	public class CueInfo
	{
		public string name;
		public int id;
		public string comment;

		public CueInfo(string name, int id, string comment)
		{
			this.name = name;
			this.id = id;
			this.comment = comment;
		}
	}
}
