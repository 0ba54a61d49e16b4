/*
 * Ends the tutorial. On appear it plays two clear messages, and when the talk ends it posts
 * "tutorial/complete/index" with the current step. On success it records the tutorial-end tracking
 * event and shows a dialog listing the rewards from get_reward_list. Both dialog buttons call
 * MoveNext, which updates the footer for the tutorial state and then either opens the normal start
 * page or advances the user's pending tutorial data.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// チュートリアルの終了結果をプレイヤーに見せるパネル
/// </summary>
public class TutorialFinishPanelController : TutorialPanelControllerBase
{
    /// <summary>
    /// Format of one reward line; {0} is the item name, which may carry a quantity prefix.
    /// </summary>
    public string getItemOneFormat = "・{0}\n";

    protected override void ViewActionWillApper()
    {
        int actorId = GetActorId();

        // 会話を始める.
        List<string> messageList = new List<string>()
        {
            MST_MESSAGE.TUTORIAL.CLEAR_TALK_1,
            MST_MESSAGE.TUTORIAL.CLEAR_TALK_2
        };

        LoadPrecidentModal(actorId, messageList);
        ViewDidApper();
    }

    protected override void EndTalking()
    {
        var requestParams = new Dictionary<object, object>()
        {
            {"step_id", Cache.user.param.tutorialStep },
        };

        // APIを投げる.
        var call = new ApiAccess("tutorial/complete/index",
            requestParams,
            ApiSuccessFinishTutorial
            );
        AppMgrs.access.AccessSet(call, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    private void ApiSuccessFinishTutorial(Access access, AppData appData)
    {
        APP_DEFINE.METAPS.TrackEventTutorialEnd();

        //報酬情報を表示
        var modal = DialogManager.Show<MessageDialogController>(false);
        modal.SetMessage(GetItemMessage(appData["action"]["get_reward_list"]));
        modal.SetDecideButton(
            "OK",
            APP_DEFINE.SE_ID.DONE,
            (args) =>
            {
                MoveNext();
            }
        );
        modal.SetCancelButton(
            "OK",
            APP_DEFINE.SE_ID.DONE,
            (args) =>
            {
                MoveNext();
            }
        );
    }

    private string GetItemMessage(AppData rewardList)
    {
        string itemgetMessage = string.Empty;

        foreach (AppData rewardData in rewardList)
        {
            var item = new ItemApiData(rewardData);
            string itemName = APP_DEFINE.ITEM.GetItemName(item.dropType, item.itemId);
            // Currency-like drops get their quantity glued in front of the name, so 100 of a coin
            // becomes "100" followed by the name with no space. Other items show the name alone.
            switch (item.dropType)
            {
                case APP_DEFINE.DROP_TYPE.PAID_COIN:
                case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
                case APP_DEFINE.DROP_TYPE.GAME_COIN:
                case APP_DEFINE.DROP_TYPE.GACHA_PT:
                    itemName = item.itemQuantity.ToString() + itemName;
                    break;

                default:
                    break;
            }

            // Lines are appended in response order; an empty reward list leaves the list part of
            // the message empty.
            itemgetMessage += string.Format(getItemOneFormat, itemName);
        }

        return string.Format(MST_MESSAGE.TUTORIAL.CLEAR_REWARD_MESSAGE, itemgetMessage);
    }

    private void MoveNext()
    {
        var tutorialData = Cache.user.param.tutorialData;
        // The footer is put in tutorial mode only while isTutorialEnd is false.
        AppMgrs.scene.footerCtrl.ChangeTutorialPage(!Cache.user.param.isTutorialEnd);
        AppMgrs.scene.footerCtrl.TutorialActivatePanel(tutorialData);

        // No pending tutorial data means nothing is left to run, so the scene goes to the
        // configured start page and panel.
        if (tutorialData == null)
        {
            // null値なら通常のスタートページに遷移する.
            APP_DEFINE.PAGE_ID transitionPageId = APP_DEFINE.START.PAGE;
            PanelDisplayOption transitionPanelDispOption = APP_DEFINE.START.PANEL;
            transitionPanelDispOption.SetBackFromFileDownload(false);
            AppMgrs.scene.Next(transitionPageId, transitionPanelDispOption, true);
        }
        else
        {
            //　イベント処理を進める.
            tutorialData.MoveNext();
        }
    }
}
