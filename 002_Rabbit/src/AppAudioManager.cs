/*
 * Routes playback requests to one of four sources held in public fields. The CRI sources get a cue
 * sheet and cue name built from an ID or a name, and the music source gets a file name. Every call
 * returns silently when its source is unassigned, and InitVolume copies the saved option volumes
 * into each source's BaseVolume.
 */
using System;
using UnityEngine;

/// <summary>
/// オーディオマネージャー.
/// BGM・ボイス・SEはCRIのソース(AppCriAtomSource)、楽曲はUnityのソース(AppAudioSource)で再生する.
/// </summary>
public class AppAudioManager : ContentsBehaviour
{
	/// <summary>
	/// BGMとIDで指定するSEのキューシート(メインのACB).
	/// </summary>
	public const string CUE_SHEET_BGM = "BGM_01";
	public const string CUE_SHEET_SE = "SE_01";
	public const string CUE_SHEET_LOGO_VOICE = "LOGO_VOICE";

	/// <summary>
	/// ロゴボイスのキュー名の接頭辞.
	/// </summary>
	private const string LOGO_VOICE_PREFIX = "logo_voice_";

	/// <summary>
	/// BGM.
	/// </summary>
	public AppCriAtomSource sourceBgm;

	/// <summary>
	/// ボイス.
	/// </summary>
	public AppCriAtomSource sourceVoice;

	/// <summary>
	/// SE.
	/// </summary>
	public AppCriAtomSource sourceSe;

	/// <summary>
	/// 楽曲(試聴・ホールのライブ).
	/// </summary>
	public AppAudioSource sourceMusic;

	/// <summary>
	/// 種別のソースを取得する.
	/// </summary>
	public T GetSource<T>(AUDIO_TYPE type) where T : AppAudioSourceBase
	{
		switch (type)
		{
			// The as cast returns null when a field is not a T. An unlisted type also falls
			// through to null.
			case AUDIO_TYPE.BGM: return sourceBgm as T;
			case AUDIO_TYPE.VOICE: return sourceVoice as T;
			case AUDIO_TYPE.MUSIC: return sourceMusic as T;
			case AUDIO_TYPE.SE: return sourceSe as T;
		}
		return null;
	}

	/// <summary>
	/// 音量をオプションの設定値にする.
	/// </summary>
	public void InitVolume()
	{
		// Volumes come from Cache.kvsOption. Sources that are not assigned are skipped by the
		// setters.
		SetBgmVolume(Cache.kvsOption.bgmVolume);
		SetSeVolume(Cache.kvsOption.seVolume);
		SetVoiceVolume(Cache.kvsOption.voiceVolume);
		SetMusicVolume(Cache.kvsOption.musicVolume);
	}

	public void SetBgmVolume(float volume) { if (sourceBgm != null) sourceBgm.BaseVolume = volume; }
	public void SetSeVolume(float volume) { if (sourceSe != null) sourceSe.BaseVolume = volume; }
	public void SetVoiceVolume(float volume) { if (sourceVoice != null) sourceVoice.BaseVolume = volume; }
	public void SetMusicVolume(float volume) { if (sourceMusic != null) sourceMusic.BaseVolume = volume; }

	#region SE

	/// <summary>
	/// SEを再生する.
	/// キュー名はSE_IDの名前.
	/// </summary>
	public void PlaySe(APP_DEFINE.SE_ID seId, Action endAction = null)
	{
		if (seId == APP_DEFINE.SE_ID.NONE || sourceSe == null) return;
		// The cue name is the enum member's name within the SE_01 sheet.
		sourceSe.Play(CUE_SHEET_SE, seId.ToString(), endAction);
	}

	/// <summary>
	/// SEを再生する(数値のSE_ID).
	/// </summary>
	public void PlaySe(int seId, Action endAction = null)
	{
		// The cast does no validation. An int with no named member turns into its digits through
		// ToString and is used as that cue name.
		PlaySe((APP_DEFINE.SE_ID)seId, endAction);
	}

	/// <summary>
	/// キュー名を指定してSEを再生する(キューシートはキュー名と同名).
	/// </summary>
	public void PlaySe(string cueName, Action endAction = null)
	{
		if (string.IsNullOrEmpty(cueName) || sourceSe == null) return;
		// The cue sheet and the cue name are the same string.
		sourceSe.Play(cueName, cueName, endAction);
	}

	public void StopSe()
	{
		if (sourceSe != null) sourceSe.Stop();
	}

	#endregion

	#region BGM

	/// <summary>
	/// BGMを再生する.
	/// CONTINUE は再生中のBGMをそのままにし、NONE・SPLASH はBGMを止める.
	/// </summary>
	public void PlayBgm(APP_DEFINE.BGM_ID bgmId, Action endAction = null)
	{
		switch (bgmId)
		{
			// CONTINUE returns before the null check, so the current BGM keeps playing untouched.
			case APP_DEFINE.BGM_ID.CONTINUE:
				return;
			case APP_DEFINE.BGM_ID.NONE:
			case APP_DEFINE.BGM_ID.SPLASH:
				StopBgm();
				return;
		}
		if (sourceBgm == null) return;
		// D4 pads the ID to at least four digits. For example, 12 gives "bgm_0012" and 12345 gives
		// "bgm_12345".
		sourceBgm.Play(CUE_SHEET_BGM, string.Format("bgm_{0:D4}", (int)bgmId), endAction);
	}

	/// <summary>
	/// BGMを再生する(マスターのBGM ID).
	/// </summary>
	public void PlayBgm(int bgmId, Action endAction = null)
	{
		PlayBgm((APP_DEFINE.BGM_ID)bgmId, endAction);
	}

	/// <summary>
	/// キュー名を指定してBGMを再生する(キューシートはキュー名と同名).
	/// </summary>
	public void PlayBgm(string bgmName, Action endAction = null)
	{
		if (string.IsNullOrEmpty(bgmName) || sourceBgm == null) return;
		sourceBgm.Play(bgmName, bgmName, endAction);
	}

	public void StopBgm()
	{
		if (sourceBgm != null) sourceBgm.Stop();
	}

	public void FadeInBgm(float fadeTime)
	{
		if (sourceBgm != null) sourceBgm.FadeIn(fadeTime);
	}

	public void FadeOutBgm(float fadeTime, float to = 0f, Action endAction = null)
	{
		if (sourceBgm != null) sourceBgm.FadeOut(fadeTime, to, endAction);
	}

	#endregion

	#region Voice

	/// <summary>
	/// ボイスを再生する.
	/// ロゴボイスはLOGO_VOICE、それ以外はキュー名と同名のキューシート.
	/// </summary>
	/// <param name="forceStop">再生中のボイスを止めてから再生するか.</param>
	public void PlayVoice(string cueName, Action endAction = null, bool forceStop = true)
	{
		if (string.IsNullOrEmpty(cueName) || sourceVoice == null) return;
		if (forceStop)
		{
			// With forceStop false, the new cue starts without stopping the current one.
			sourceVoice.Source.Stop();
		}
		// For example, "logo_voice_03" plays from the LOGO_VOICE sheet, while "v_001" plays from a
		// sheet named "v_001".
		string cueSheet = cueName.StartsWith(LOGO_VOICE_PREFIX) ? CUE_SHEET_LOGO_VOICE : cueName;
		sourceVoice.Play(cueSheet, cueName, endAction);
	}

	public void StopVoice()
	{
		if (sourceVoice != null) sourceVoice.Stop();
	}

	#endregion

	#region Music

	/// <summary>
	/// 楽曲ファイルを再生する(なければダウンロードしてから再生する).
	/// </summary>
	public void PlayMusic(string fileName)
	{
		if (sourceMusic != null) sourceMusic.Play(fileName);
	}

	/// <summary>
	/// 楽曲を再生する.
	/// </summary>
	public void PlayMusic(int musicId)
	{
		// The full track and the preview differ only in the APP_DEFINE format string applied to
		// the same musicId.
		PlayMusic(string.Format(APP_DEFINE.FILE.FORMAT_AUDIO_NAME, musicId));
	}

	/// <summary>
	/// 楽曲の試聴を再生する.
	/// </summary>
	public void PlayShortMusic(int musicId)
	{
		PlayMusic(string.Format(APP_DEFINE.FILE.FORMAT_SHORT_AUDIO_NAME, musicId));
	}

	public void StopMusic()
	{
		if (sourceMusic != null) sourceMusic.Stop();
	}

	public void PauseMusic()
	{
		// Pause(true) pauses and Pause(false) in ResumeMusic resumes the same source.
		if (sourceMusic != null) sourceMusic.Pause(true);
	}

	public void ResumeMusic()
	{
		if (sourceMusic != null) sourceMusic.Pause(false);
	}

	public void FadeInMusic(float fadeTime)
	{
		if (sourceMusic != null) sourceMusic.FadeIn(fadeTime);
	}

	public void FadeOutMusic(float fadeTime, float to = 0f, Action endAction = null)
	{
		if (sourceMusic != null) sourceMusic.FadeOut(fadeTime, to, endAction);
	}

	#endregion
}
