/*
 * Tutorial version of the live result panel. SendResultApi saves the tutorial step, then posts the
 * result to "tutorial/stage/result/index", with GiveUpedResultApi as the second callback. After
 * the first page's effect, a notice is shown and then MoveToNextScene runs. If the step changed,
 * it advances at once; otherwise it posts "tutorial/update/index", plays two advice messages and
 * then advances. MoveNext resets the music break data and MusicInterface before advancing the
 * user's tutorial data.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ライブリザルトパネルのコントローラー
/// </summary>
public class TutorialLiveResultPanelController : LiveResultPanelController
{
    /// <summary>
    /// Tutorial step saved just before the result call, so a later comparison shows whether the
    /// server advanced it.
    /// </summary>
    int preStepId;
    public Transform centerCharaParent;
    public DisplayTextList displayTextList;
    public Animator displayTextAnimator;

    protected override void SendResultApi(IDictionary<object, object> requestParams, string saveResponseKey)
    {
        preStepId = Cache.user.param.tutorialStep;

        ApiAccess call = new ApiAccess(
            "tutorial/stage/result/index",
            requestParams,
            ApiSuccessGetStageResult,
            false,
            GiveUpedResultApi);
        AppMgrs.access.AccessSet(call , APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    protected override void CreateCharaData()
    {
        var _charaResult = PrefabBehaviour.Load<AdvActorCharaDataView>(PREFAB_PATH.PARTS.ADV.ACTOR_CHARA, centerCharaParent);

        _charaResult.Init(APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID);
        _charaResult.ViewWillApper();
    }

    /// <summary>
    /// ページ1演出終了時の挙動
    /// </summary>
    protected override void EndPage1Display()
    {
        // 演出を消し、スコア表示演出を行う.
        StartCoroutine(HidePage1());
        ServerAccess.ShowNotice(noticeInfo, null, MoveToNextScene);
    }

    /// <summary>
    /// チュートリアルがリザルトシーンで行う挙動
    /// リザルト経由でチュートリアルが進行しているならば、先ほどの手順でメインフローのパネルに戻る
    /// 単純なチャレンジならば、チュートリアルを終了し、メインフローのパネルに戻る
    /// </summary>
    public override void MoveToNextScene()
    {
        // The child collider is disabled so input cannot start the transition again.
        var collider = GetComponentInChildren<BoxCollider>();
        if (collider != null)
        {
            collider.enabled = false;
        }

        OtoGameLauncher.Instance.StageResult = null;

        // For example, if the saved step is 5 and the current step is 6, the result call already
        // advanced the tutorial, so no update call is made.
        if (preStepId != Cache.user.param.tutorialStep)
        {
            // リザルトの記録処理でチュートリアルが進行している.
            // 記録処理をせず、チュートリアルの挙動を続ける
            MoveNext();
        }
        else
        {
            // チュートリアルを更新する, その後モーダルを表示する
            var requestParams = new Dictionary<object, object>()
            {
                { "step_id", Cache.user.param.tutorialStep },
            };

            ApiAccess call = new ApiAccess("tutorial/update/index", requestParams, ApiSuccessTutorialStep);
            AppMgrs.access.AccessSet(call, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
        }
    }

    private void ApiSuccessTutorialStep(Access access, AppData appData)
    {
        ShowAdviceModal();
    }

    private void ShowAdviceModal()
    {
        List<string> messageList = new List<string>()
        {
            MST_MESSAGE.TUTORIAL.LIVE_RESULT_1,
            MST_MESSAGE.TUTORIAL.LIVE_RESULT_2
        };

        // The on-panel text list is preferred, with MoveNext as its completion callback; the
        // president dialog with actor 0 is used only when no list is assigned.
        if (displayTextList != null)
        {
            if (displayTextAnimator != null)
            {
                displayTextAnimator.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayOpen);
            }
            displayTextList.InitText(messageList, MoveNext);
            return;
        }
        else
        {
            DialogManager.Show<TutorialPresidentDialogController>(false)
                .SetData(0, messageList)
                .SetDecideButton(
                    "NEXT",
                    APP_DEFINE.SE_ID.DONE,
                    (args) =>
                    {
                        MoveNext();
                    }
                );
        }
    }

    /// <summary>
    /// パネル遷移に関わる情報を保持し、次のイベントを起動する
    /// </summary>
    private void MoveNext()
    {
        MstTutorialData tutorialData = Cache.user.param.tutorialData;

        AppDebug.Log("MoveNext!");
        AppDataDump.DumpData(tutorialData.appData);
        // Break data and the music interface are cleared before leaving, so the finished live's
        // state is not reused.
        Cache.kvsUser.musicBreakData.Reset();

        MusicInterface.Instance.ResetMusicInterface();

        tutorialData.MoveNext();
    }
}
