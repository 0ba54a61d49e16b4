/*
 * Relays animation events. PlayVoice hands Callback to the voice player when VoiceFlg is set, and
 * AnimationCallback calls Callback itself only when VoiceFlg is not set.
 */
using System;
using UnityEngine;

public class SpecialLoginAnimCallback : PrefabBehaviour
{
	#region プロパティ
	/// ボイス再生のフラグ
	public bool VoiceFlg { private get; set; }
	/// 特別ログインボーナスID
	public int SpLoginBonusId { private get; set; }
	/// コールバック
	public Action Callback { private get; set; }
	#endregion


	public void PlayVoice()
	{
		if (VoiceFlg)
		{
			string voiceCueName = string.Format(APP_DEFINE.FILE.FORMAT_ACB_SP_LOGIN_ANIM_VOICE_NAME, SpLoginBonusId);
			AppMgrs.audio.PlayVoice(voiceCueName, Callback);
		}
	}

	public void AnimationCallback()
	{
		if (!VoiceFlg)
		{
			Callback();
		}
	}

}
