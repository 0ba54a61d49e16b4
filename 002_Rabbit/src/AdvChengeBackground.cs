/*
 * Runs when the animator enters this state. It swaps the adventure background to the current
 * scene's image, copies it into the temporary texture, and mirrors the change in the SD viewer if
 * one is playing. It then fades out every listed actor and clears the latest message and the actor
 * dictionary, so the new scene starts empty.
 */
using UnityEngine;

/// <summary>
/// シーンの切り替えチェック
/// </summary>
public class AdvChengeBackground : StateMachineBehaviour
{
  override public void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
  {
    var advCmd = animator.GetComponent<AdvCmdManager>();
    var cmdInfo = advCmd.cmdInfo;

    // 背景の変更
    cmdInfo.adventureUi.SetBackground(cmdInfo.currentMstScene);
    cmdInfo.adventureUi.SetTempBackgroundTexture();

    // SD演出処理
    if (cmdInfo.isSDPlay)
    {
      // Expects the SD viewer to be the first child of trSdParent.
      SDAdventureViewer sDAdventureViewer = advCmd.trSdParent.GetChild(0).GetComponent<SDAdventureViewer>();
      sDAdventureViewer.ChangeBackground(cmdInfo.currentMstScene);
    }

    foreach (var item in cmdInfo.advInfoMgr.actorCharaDic)
    {
      item.Value.DisplayAnimation(false);
    }

    if (cmdInfo.advInfoMgr.latestMessage != null)
    {
      cmdInfo.advInfoMgr.latestMessage.Reset();
    }

    cmdInfo.advInfoMgr.actorCharaDic.Clear();

    if (cmdInfo.isSDPlay)
    {
      SDAdventureViewer sDAdventureViewer = advCmd.trSdParent.GetChild(0).GetComponent<SDAdventureViewer>();
      sDAdventureViewer.typeWriterEffect.myText = string.Empty;
    }
  }
}
