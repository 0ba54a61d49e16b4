/*
 * Wraps a CriAtomSource as an AppAudioSourceBase, mapping Volume, IsPlaying and Time onto it. Play
 * adds the cue sheet's ACB file through the shared AppCriAtom before setting the cue sheet and
 * name and starting playback. It can first remove the ACB it used last time. It can also run a
 * callback once the status is neither Prep nor Playing. RepeatAll replays the last cue of every
 * looping source that has stopped.
 */
using UnityEngine;
using System.Collections;
using System;
using System.IO;
public class AppCriAtomSource : AppAudioSourceBase
{
	[SerializeField]
	bool isResetBind;
	[SerializeField]
	bool isSingle;
	[SerializeField]
	CriAtomSource source;
	public CriAtomSource Source{get{return source;}}

	public bool IsEnd{get{return source.status.Equals(CriAtomSource.Status.PlayEnd);}}

	[SerializeField]
	string criFileFolder = string.Empty;
	[SerializeField]
	AppCriAtom.BIND_TYPE bindType = AppCriAtom.BIND_TYPE.TEMP;

	public string CurrentCueName{get;protected set;}

	string preAcbFile = string.Empty;

	void Awake()
	{
		// Uses a CriAtomSource on the same object when none is assigned, and adds one if none
		// exists.
		if(source == null)
		{
			source = this.GetComponent<CriAtomSource>();
		}
		if(source == null){
			source = this.gameObject.AddComponent<CriAtomSource>();
		}
	}

	#region Volume
	public override float Volume {
		get{
			return source.volume;
		}
		set{
			source.volume = value;
		}
	}
	#endregion

	#region Play
	public override bool IsPlaying {
		get {
			if(source.status == CriAtomSource.Status.Prep){
				return true;
			}else if(source.status == CriAtomSource.Status.Playing){
				return true;
			}
			return false;
		}
	}

	//つい１つ前の再生開始からのオブジェクト動作時間になります。更新タイミングはリアルタイムでは無いので、過信しすぎない。
	public override float Time {
		get{
			return source.time;
		}
		set {
			// The setter writes timeOffset in whole milliseconds, truncating, so 2.5 seconds
			// becomes 2500.
			source.timeOffset = (int)(value * 1000);
		}
	}

	public override void Stop()
	{
		base.Stop();
		AppDebug.Log("[CRIAtomSource Stop] " + this.gameObject.name);
		source.Stop();
		source.cueName = string.Empty;
		CurrentCueName = string.Empty;
		// Reset restores the full play period only when range checking is enabled.
		Reset();
	}

	public static void RepeatAll()
	{
		AppCriAtomSource[] sources = UnityEngine.Object.FindObjectsOfType<AppCriAtomSource>();
		foreach(AppCriAtomSource s in sources)
		{
			s.Repeat();
		}
	}

	void Repeat()
	{
		if (!string.IsNullOrEmpty (CurrentCueName)) {
			if (source.status == CriAtomSource.Status.Prep) {
				return;
			} else if (source.status == CriAtomSource.Status.Playing) {
				return;
			}
			if (!source.loop) {
				return;
			}

			source.cueName = CurrentCueName;
			source.Play ();
		}
	}

	#region PlayAudio
	public void PlayOneShot(string cueName, bool forceStop = true)
	{
		if(forceStop){
			source.Stop();
			source.cueName = string.Empty;
		}
		Play(cueName, cueName);
	}

	public void Play(string cueName, Action endAction)
	{
		Play( cueName, cueName, endAction);
	}

	public void Play(string cueSheet, string cueName, Action endAction = null)
	{
		AppDebug.Log ("[CRIAtomSource Play] cueSheet = "+ cueSheet+" cueName = "+cueName);
		// A looping source already set to this cue is left playing instead of being restarted.
		if(source.loop && cueName.Equals(source.cueName)){
			return;
		}
		if(isSingle){
			source.Stop();
		}

		//明示的にremoveしないとmissingでNG
		if(this.isResetBind)
		{
			// On the first Play, preAcbFile is empty, and RemoveAcbFile returns without change
			// because no such name is recorded.
			AppMgrs.criAtom.RemoveAcbFile(this.preAcbFile, this.bindType);
		}

		string path = Path.Combine(this.criFileFolder, cueSheet+".acb");
		AppMgrs.criAtom.AddAcbFile(path, this.bindType);

		source.cueSheet = cueSheet;
		source.cueName = cueName;

		source.Play();
		CurrentCueName = cueName;
		this.preAcbFile = path;
		if(endAction != null)
		{
			StartCoroutine(WaitEndCroutine(endAction));
		}
	}

	IEnumerator WaitEndCroutine(Action endAction)
	{
		while(this.source.status == CriAtomSource.Status.Prep)
		{
			yield return null;
		}

		// endAction runs only after the status has left both Prep and Playing, for example once it
		// reaches PlayEnd.
		while(this.IsPlaying)
		{
			yield return null;
		}

		if(endAction != null){
			endAction();
		}
	}
	#endregion
	#endregion

	#region MonoBehaviour
	/// <summary>
	/// Pausing the application pauses the CRI source, and resuming resumes it.
	/// </summary>
	protected void OnApplicationPause(bool pause)
    {
        source.Pause(pause);
    }
    #endregion
}
