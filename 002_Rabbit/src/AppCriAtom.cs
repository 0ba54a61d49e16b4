/*
 * Manages the CRI Atom ACF registration and the ACB cue sheets loaded for sound, tracking file
 * names per bind group. Initialize creates a binder once, unregisters any ACF already set,
 * registers the new one, attaches the DSP bus setting and starts the bus analyzer. AddAcbFile
 * records a name under a group. It adds the cue sheet only when the file manager reports it needed
 * and a temp copy exists. The remove methods drop records and cue sheets. TEMP is an alias that
 * resolves to whichever of TEMP1 or TEMP2 is current.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using UniRx;

public class AppCriAtom : ContentsBehaviour
{
	public enum BIND_TYPE
	{
		NONE,
		MAIN_SCENE,
		TEMP,
		TEMP1,
		TEMP2,
		TITLE,
	}

	[SerializeField]
	CriAtom criAtom;
	CriFsBinder binder;

	[SerializeField]
	private string strDpBusSetting = "DspBusSetting_0";

	Dictionary<BIND_TYPE, List<string>> bindList = new Dictionary<BIND_TYPE, List<string>>();

	/// <summary>
	/// TEMP adds go to this group, and it only changes when RemoveAcbFiles is called with TEMP.
	/// </summary>
	BIND_TYPE currentBindType = BIND_TYPE.TEMP1;

	public void Initialize(string acfFile)
	{
		if(binder==null)
		{
			//==================
			// バインダの作成
			//==================

			binder = new CriFsBinder();
		}

		if(!string.IsNullOrEmpty(this.criAtom.acfFile))
		{
			CriAtomEx.UnregisterAcf();
		}

		//==============================
		// プラットフォームを初期化
		//==============================
		criAtom.acfFile = acfFile;
		CriAtomEx.RegisterAcf(binder, acfFile);

		//==============================
		// サウンドの出力設定
		//==============================
		CriAtom.AttachDspBusSetting(strDpBusSetting);

		//==============================
		// DSPバスのアナライザを開始
		//==============================
		CriAtom.SetBusAnalyzer(true);
	}

	#region Bind
	public void RemoveAcfFile()
	{
		criAtom.acfFile = null;
		CriAtomEx.UnregisterAcf();
	}

	public void AddAcbFiles(string[] acbFiles, BIND_TYPE bindType = BIND_TYPE.TEMP)
	{
		if(bindType == BIND_TYPE.TEMP){
			bindType = currentBindType;
		}
		foreach(string s in acbFiles){
			AddAcbFile(s, bindType);
		}
	}

	public void AddAcbFile(string acbFile, BIND_TYPE bindType = BIND_TYPE.TEMP)
	{
		if(bindType==BIND_TYPE.NONE)
		{
			return;
		}
		if(bindType == BIND_TYPE.TEMP){
			bindType = currentBindType;
		}

		if(!bindList.ContainsKey(bindType))
		{
			bindList.Add(bindType, new List<string>());
		}

		if(bindList[bindType].Contains(acbFile))
		{
			return;
		}
		// The name is recorded even when no cue sheet is added below, so RemoveAcbFile will still
		// call RemoveCueSheet for it.
		bindList[bindType].Add(acbFile);
		if(FileManager.Instance.IsNeedAcb(APP_DEFINE.FILE.GetFilePath(
			APP_DEFINE.FILE.RESOURCE_TYPE.CRI_ACB, acbFile, false)))
		{
			string tempAcb = APP_DEFINE.FILE.GetTempPathCriAcb(acbFile);

				if(File.Exists(tempAcb))
				{
					CriAtom.AddCueSheet(acbFile, tempAcb, string.Empty, binder);
				}
		}
	}

	public void RemoveAcbFiles(BIND_TYPE bindType = BIND_TYPE.TEMP)
	{
		// A TEMP call flips the current group first and then clears the new one. With adds going
		// to TEMP1, the call switches to TEMP2 and empties it, leaving TEMP1's cue sheets loaded
		// while later adds go to TEMP2.
		if(bindType == BIND_TYPE.TEMP){
			if(currentBindType == BIND_TYPE.TEMP1){
				currentBindType = BIND_TYPE.TEMP2;
			}else{
				currentBindType = BIND_TYPE.TEMP1;
			}
			bindType = currentBindType;
		}
		if(!bindList.ContainsKey(bindType))
		{
			return;
		}
		// ToArray copies the list because RemoveAcbFile removes entries from it during the loop.
		foreach(string s in bindList[bindType].ToArray())
		{
			RemoveAcbFile(s, bindType);
		}
	}

	public void RemoveAcbFile(string acbFile, BIND_TYPE bindType = BIND_TYPE.TEMP)
	{
		if(bindType == BIND_TYPE.TEMP){
			bindType = currentBindType;
		}
		if(!bindList.ContainsKey(bindType))
		{
			return;
		}
		if(!bindList[bindType].Contains(acbFile))
		{
			return;
		}
		bindList[bindType].Remove(acbFile);
		CriAtom.RemoveCueSheet(acbFile);
	}

	public void ResetBind()
	{
		if(binder==null)
		{
			return;
		}
		// Keys are never TEMP, since adds resolve it first, so these calls neither flip the
		// current group nor change the dictionary being iterated.
		foreach(KeyValuePair<BIND_TYPE, List<string>> kv in bindList)
		{
			this.RemoveAcbFiles(kv.Key);
		}
		CriAtomEx.UnregisterAcf();
	}
	#endregion
}
