/*
 * Runs on entering this state and copies the current background into the temporary texture.
 */
using UnityEngine;

public class AdvSettingNewBackground : StateMachineBehaviour
{
  override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
  {
    var advCmd = animator.GetComponent<AdvCmdManager>();
    var cmdInfo = advCmd.cmdInfo;

    cmdInfo.adventureUi.SetTempBackgroundTexture();
  }
}
