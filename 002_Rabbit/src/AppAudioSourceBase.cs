/*
 * Base component for audio that fades its volume and can keep playback inside a start/end window.
 * Each Update first advances any running fade and writes the counter's value into Volume. Then, if
 * range checking is on and no fade runs, it does one of two things. Before the start time, it
 * jumps to the start and fades in. Past the end, it fades out and hands over ReStart as the
 * callback. Subclasses supply Volume, IsPlaying and Time.
 */
using UnityEngine;
using System;
public class AppAudioSourceBase : ContentsBehaviour
{
	[SerializeField]
	bool isCheckPlayRange;
	[SerializeField]
	float fadeTime = 1.0f;	//play無効判定からフェードにかかる時間

	protected float playStartTime = 0;	//play開始時間
	protected float playEndTime = float.MaxValue;		//play終了時間

	protected FadeCounter fadeCounter = new FadeCounter(0.0f,0.0f,0.0f);

	private float baseVolume = 1.0f;
	/// <summary>
	/// Setting BaseVolume also writes Volume at once, so it is both the current level and the
	/// target FadeIn uses.
	/// </summary>
	public float BaseVolume{get{return baseVolume;} set{baseVolume = value; Volume = value;}}

	public virtual float Volume{get;set;}
	public virtual bool IsPlaying{get;set;}
	public virtual float Time{get;set;}

	void Update()
	{
		FadeAudioSource();
		CheckPlayRange();
	}

	public virtual void Stop()
	{
		if(fadeCounter.isFadeing){
			fadeCounter.EndFadeing();
		}
	}

	public void Reset()
	{
		if(this.isCheckPlayRange){
			this.SetPlayPeriod(0f,float.MaxValue);
		}
	}

	public void ResetVolume()
	{
		this.Volume = this.BaseVolume;
	}

	public void SetPlayPeriod(float start,float end)
	{
		playStartTime = start;
		playEndTime = end;
		Time = start;
	}

	public void FadeIn(float fadeTime, Action callback = null)
	{
		fadeCounter.InitFadeCounter(Volume, BaseVolume, fadeTime, callback);
	}
	public void FadeIn(float volume, float fadeTime, Action callback = null)
	{
		BaseVolume = volume;
		fadeCounter.InitFadeCounter(Volume, BaseVolume, fadeTime, callback);
	}


	public void FadeOut(float fadeTime, float to = 0.0f, Action callback = null)
	{
		fadeCounter.InitFadeCounter(Volume, to, fadeTime, callback);
	}

	
	void FadeAudioSource()
	{
		if(!fadeCounter.isFadeing){
			return;
		}
		bool preFade = fadeCounter.isFadeing;
		Volume = fadeCounter.UpdateFade();
		
		if(preFade && !fadeCounter.isFadeing){
			fadeCounter.EndFadeing();
		}
	}

	//再生ポイントチェック
    void CheckPlayRange()
    {
		if(!isCheckPlayRange){
			return;
		}
		// Skipping while a fade runs keeps the range check from starting a new fade on every frame
		// of the current one.
		if(fadeCounter.isFadeing){
			return;
		}
		if(Time < playStartTime){
			Time = playStartTime;
			FadeIn(fadeTime);
		}else if(playEndTime < Time - fadeTime){
			FadeOut(fadeTime, 0.0f, ReStart);
		}
    }

	void ReStart()
	{
		Time = playStartTime;
		FadeIn(fadeTime);
	}

	#region Pause
	public virtual void Pause()
	{

	}
	#endregion
}
