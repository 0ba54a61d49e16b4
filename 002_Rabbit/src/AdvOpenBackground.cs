/*
 * Runs when the animator leaves this state: it marks the background change finished and lets the
 * next command run.
 */
using UnityEngine;

public class AdvOpenBackground : StateMachineBehaviour
{
  override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
  {
    var advCmd = animator.GetComponent<AdvCmdManager>();
    var cmdInfo = advCmd.cmdInfo;

    // 背景変更は全て完了したので、処理を通常状態にする（次コマンドOK）
    cmdInfo.isDoing = false;

    // 背景変更は終了
    cmdInfo.isChengeBg = false;
  }
}
