using UnityEngine;
using Rabbit;

/// <summary>
/// Shows an experience gain as a label such as "+1,500" and plays its clip, ignoring a start
/// request while that clip is still playing.
/// </summary>
public class CharaExpLabelAnimation : ContentsBehaviour
{
  [SerializeField]
  private UILabel lblExp;

  [SerializeField]
  private Animation expLabelAnim;

  [SerializeField]
  private AnimationClip expLabelAnimClip;

  public void Initialize(int exp)
  {
    lblExp.text = string.Format("+{0:#,0}", exp);
  }

  public void StartAnimation()
  {
    if (expLabelAnim.IsPlaying(expLabelAnimClip.name) ) { return; }

    expLabelAnim.Play(expLabelAnimClip.name);
  }
}
