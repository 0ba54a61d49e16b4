/*
 * Reacts to a tap by setting one Animator parameter chosen by animType. It then plays tapSe as a
 * one-shot on the audio manager's MUSIC source, at the tap volume from the saved options.
 */
using UnityEngine;

/// <summary> タップ時にアニメーション変更を行う用 </summary>
public class TapAnimator : MonoBehaviour
{
  public Animator animator;
  public AudioClip tapSe;
  public ANIMATOR_TYPE animType = ANIMATOR_TYPE.NONE;
  /// <summary> bool int の場合に入れる値 </summary>
  public int setValue = 0;
  public string paramName = string.Empty;

  public enum ANIMATOR_TYPE
  {
    /// <summary> アニメーションなし. </summary>
    NONE = 0,
    /// <summary> bool型. </summary>
    BOOL,
    /// <summary> trigger型. </summary>
    TRIGGER,
    /// <summary> 整数. </summary>
    INTEGER,
  }

  /// <summary> 外部に登録されたCallback. </summary>
  public void OnCilck()
  {
    if (animator != null)
    {
      switch (this.animType)
      {
        case ANIMATOR_TYPE.NONE:
        break;

        case ANIMATOR_TYPE.BOOL:
        // The bool becomes true only when setValue is 1; any other value sets it false.
        animator.SetBool(this.paramName, this.setValue == 1);
        break;

        case ANIMATOR_TYPE.TRIGGER:
        // A trigger ignores setValue.
        animator.SetTrigger(this.paramName);
        break;

        case ANIMATOR_TYPE.INTEGER:
        animator.SetInteger(this.paramName, this.setValue);
        break;
      }
    }

    // The sound plays only when the clip, the audio manager, the MUSIC source and its AudioSource
    // are all present; otherwise the tap is silent.
    if ((this.tapSe != null) &&
      (AppMgrs.audio != null) &&
      (AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.MUSIC) != null) &&
      (AppMgrs.audio.GetSource<AppAudioSource>(AUDIO_TYPE.MUSIC).Source != null))
    {
      float vol = Cache.kvsOption.tapVolume;
      AppMgrs.audio.GetSource<AppAudioSource>(AUDIO_TYPE.MUSIC).Source.PlayOneShot(this.tapSe, vol);
    }
  }
}
