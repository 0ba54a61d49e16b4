/*
 * Runs the talk shown before the tutorial live. The display option chooses the content: a give-up
 * message, a retry message or the two pre-live messages. After a give-up the dialog offers a
 * restart or a move to timing adjustment; otherwise it shows a single NEXT button. Ending the talk
 * builds the tutorial deck, picks the stage, hides the header and footer, raises the black curtain
 * and posts "tutorial/stage/start/index". On success MoveToMusicGame stores the stage and this
 * panel's return info and launches the music game as training.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// チュートリアル用ライブ前会話パネルのコントローラー.
/// </summary>
public class TutorialLivePreTalkingPanelController : TutorialPanelControllerBase
{
    public OtoTimingCheckModal timingChecker;
    public AnimatedAlpha blackCurtain;

    /// <summary>
    /// A direct cast, so it throws if the panel was opened with any other option type.
    /// </summary>
    private TutorialPreLiveTalkingPanelDisplayOption preTalkPanelDispOpt
    {
        get { return (TutorialPreLiveTalkingPanelDisplayOption)panelDispOpt; }
    }

    protected override void ViewActionWillApper()
    {
        // The view is marked as appeared before the curtain is cleared and the talk is chosen.
        ViewDidApper();

        // ブラックカーテンを非表示にする
        if (blackCurtain)
            blackCurtain.alpha = 0f;

        int actorId = GetActorId();

        // Give-up takes priority over retry when both flags are set.
        if (preTalkPanelDispOpt.isGaveUped)
        {
            LoadPrecidentModal(actorId, MST_MESSAGE.TUTORIAL.LIVE_GIVE_UP, "message_giveup");
        }
        else if(preTalkPanelDispOpt.isRetry)
        {
            LoadPrecidentModal(actorId, MST_MESSAGE.TUTORIAL.LIVE_RETRY, "message_retry");
        }
        else
        {
            // 会話を始める.
            List<string> messageList = new List<string>()
            {
                MST_MESSAGE.TUTORIAL.LIVE_PRE_TALK_1,
                MST_MESSAGE.TUTORIAL.LIVE_PRE_TALK_2
            };

            LoadPrecidentModal(actorId, messageList);
        }
    }

    /// <summary>
    /// メモリ上のタイミングデータを変更して、編成に飛ばす
    /// </summary>
    private void GoCalivraiton()
    {
        var CurrentPageId = APP_DEFINE.PAGE_ID.TUTORIAL;
        var CurrentPanelId = APP_DEFINE.PANEL_ID.TUTORIAL_PRE_LIVE;
        // Writing "retry" into the tutorial's stored panel parameters makes a pre-live option
        // built from them read isRetry as true.
        var appData = Cache.user.param.tutorialData.appPanelParam;
        appData["retry"] = (TreeData)true;

        // ブラックカーテン
        AppMgrs.page.Transitioner.Open();

        var CurrentSceneName = SceneManager.GetActiveScene().name;

        // The timing checker gets the current scene name, then this page and panel as the place to
        // come back to with the updated parameters.
        timingChecker.InitModal(null, CurrentSceneName);
        timingChecker.ExecSetTiming(CurrentPageId, CurrentPanelId, appData);
    }

    protected override void EndTalking()
    {
        var charaIdList = CreateUseCardList();
        MusicInterface.Instance.CreateTutorialDeck(charaIdList);

        var stageData = Cache.mst.GetTutorialStageData(preTalkPanelDispOpt.stageId);
        // An unknown stage id falls back to the first entry in the tutorial stage dictionary's
        // enumeration order. If that dictionary is empty, stageData stays null.
        if (stageData == null)
        {
            foreach (var kv in Cache.mst.GetTutorialStageDict())
            {
                stageData = kv.Value;
                break;
            }
        }

        //ヘッダーフッター隠す.
        AppMgrs.scene.HideHeaderFooter(true, true);
        // ブラックカーテンを起動する
        if (blackCurtain)
            blackCurtain.alpha = 1f;

        var requestParams = new Dictionary<object, object>()
        {
            {"stage_id", stageData.stage_id },
        };

        // APIを投げる.
        var call = new ApiAccess("tutorial/stage/start/index",
            requestParams,
            (access, appData) => MoveToMusicGame(Cache.mst.GetMstStageDataOne(stageData.stage_id))
            );
        // The DownloadMusic loader type is used because the next step plays music.
        AppMgrs.access.AccessSet(call, APP_DEFINE.ACCESS.LOADER_TYPE.DownloadMusic);
    }

    private void MoveToMusicGame(MstStageData stageData)
    {
        var stageGroupData = Cache.mst.GetTutorialStageGroupData(stageData.stage_group_id);
        MusicInterface.Instance.SetLiveStageInfo(stageData, stageGroupData, APP_DEFINE.LIVE.STAGE_KIND.TUTORIAL);

        // チュートリアルページ情報を復元する.
        var beforeParam = preTalkPanelDispOpt.param;
        // give_up is stored as true before launching, so an option built from these saved
        // parameters reads isGaveUped as true and shows the give-up talk with its retry and tuning
        // choices.
        beforeParam["give_up"] = new TreeData(true);
        MusicInterface.Instance.SetTutorialPageInfo(panelDispOpt.PanelId, beforeParam);

        // 音ゲーに画面遷移する.
        MusicInterface.Instance.ExecMusicGame(OtoStageConf.STAGE_TYPE.TRAINING);
    }

    protected List<MstCharaData> CreateUseCardList()
    {
        List<MstCharaData> result = new List<MstCharaData>();

        if (preTalkPanelDispOpt == null ||
            preTalkPanelDispOpt.charaIds == null)
        {
            // Without character ids from the option, the deck uses the first six master characters
            // in enumeration order, or all of them if there are fewer.
            int _maxCharaCount = 6;
            int count = 0;
            foreach (var kv in Cache.mst.chara)
            {
                ++count;
                if (count <= _maxCharaCount)
                {
                    result.Add(kv.Value);
                }
                else
                {
                    break;
                }
            }

            return result;
        }

        // Explicit ids are used in the given order, one master lookup each.
        foreach (var wkCharaId in preTalkPanelDispOpt.charaIds)
        {
            var charaData = Cache.mst.chara[wkCharaId];
            result.Add(charaData);
        }

        return result;
    }

    protected override void ShowDialog(int actorId, List<string> messageList)
    {
        // After a give-up the dialog has two buttons: decide restarts the live through EndTalking
        // and cancel opens timing adjustment.
        if (preTalkPanelDispOpt.isGaveUped)
        {
            var _dlg = DialogManager.Show<TutorialPresidentDialogController>(false);
            _dlg.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO).SetData(actorId, messageList).SetDecideButton(
                MST_MESSAGE.TUTORIAL.REOPEN_LIVE,
                APP_DEFINE.SE_ID.DONE,
                (args) =>
                {
                    EndTalking();
                }
            ).SetCancelButton(
                MST_MESSAGE.LIVE.NEXT_TO_TUNING,
                APP_DEFINE.SE_ID.CANCEL,
                (args) =>
                {
                    GoCalivraiton();
                }
            );
        }
        else
        {
            DialogManager.Show<TutorialPresidentDialogController>(false)
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                .SetData(actorId, messageList).SetDecideButton(
                    "NEXT",
                    APP_DEFINE.SE_ID.DONE,
                    (args) =>
                    {
                        EndTalking();
                    }
                );
        }
    }
}
