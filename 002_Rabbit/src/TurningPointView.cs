/*
 * Shows a turning-point choice of up to three options, as texts or stamps, and then continues the
 * story down the chosen branch. Init fills the options from the current row and sets an animator
 * integer to show the matching layout. SelectTurningPoint, called by an option, checks the
 * animator state and runs TurningPointEndCallback. That callback moves the shared
 * EpisodeInfoManeger to the branch's row, adds the player's balloon to the chat table, hands it to
 * the controller through endAction, and sets PROCES_AFTER so the controller's Update carries on.
 */
using UnityEngine;
using System.Collections.Generic;

public class TurningPointView : ContentsBehaviour
{
    public Animator animator;
    public UILabel lblTurnignMessage;
    public UIScrollView scrollView;
    public bool isFull;
    [Header("Message")]
    public List<UILabel> lblMessageList;
    [Header("Stamp")]
    public List<GameImageView> stampImageList;


    EpisodeInfoManeger episodeInfoMgr;
    UITable tableMessageParent;
    System.Action<BalloonDataView> endAction;

    /// <summary>
    /// These two strings are animator parameter names.
    /// </summary>
    public string turingType = "turningType";
    public string selectMessage = "selectMessage";

    List<string> selectParamList = new List<string>();

    public void Init(EpisodeInfoManeger episodeInfoMgr, UITable trMessageParent, System.Action<BalloonDataView> endAction)
    {
        this.episodeInfoMgr = episodeInfoMgr;
        this.tableMessageParent = trMessageParent;
        this.endAction = endAction;

        // Cleared when a choice is made. While it is set, the controller ignores taps and this
        // view accepts a selection.
        this.episodeInfoMgr.isTurningPointView = true;

        MstSceneEpisodeData mSceneEpisodeData = episodeInfoMgr.currentMstSceneEpisode;

        int triggerNo = 0;
        // This local holds the row's select type. Further down, this.turingType is still the
        // animator parameter name.
        string turingType = mSceneEpisodeData.selectType;

        selectParamList.Clear();

        selectParamList.Add(mSceneEpisodeData.select1Param);
        selectParamList.Add(mSceneEpisodeData.select2Param);
        selectParamList.Add(mSceneEpisodeData.select3Param);

        // "message" sets the animator value to 1 and "stamp" to 2. Any other type leaves it at 0
        // and fills no options.
        switch (turingType)
        {
            case "message":

                triggerNo = 1;
                SetMessageList();
                break;
            case "stamp":
                triggerNo = 2;
                SetStampImageList();
                break;
        }
        animator.SetInteger(this.turingType, triggerNo);
    }

    /// <summary>
    /// メッセージの表示セットアップ
    /// </summary>
    private void SetMessageList()
    {
        UtilComponent.SetLabel(lblTurnignMessage, MST_MESSAGE.CHARA.TURNING_MESSAGE);

        int paramNo = 0;
        // Each label takes the option with the same index, so there can be at most three labels.
        // {0} becomes the player's story name.
        foreach (var message in this.lblMessageList)
        {
            string mess = string.Format(selectParamList[paramNo], Cache.user.param.storyName);
            UtilComponent.SetLabel(message, mess);
            paramNo++;
        }
    }

    /// <summary>
    /// ImageViewの　スタンプ表示セットアップ
    /// </summary>
    private void SetStampImageList()
    {
        UtilComponent.SetLabel(lblTurnignMessage, MST_MESSAGE.CHARA.TURNING_STAMP);
        int paramNo = 0;
        foreach (var stampImage in this.stampImageList)
        {
            // Stamp options must be integer ids, since int.Parse throws on anything else.
            stampImage.LoadStampImage(int.Parse(selectParamList[paramNo]));
            paramNo++;
        }
    }

    public void AnimEventResetScrollView()
    {
        this.scrollView.ResetPivotPosition();
        this.scrollView.panel.ResetAndUpdateAnchors();
    }

    /// <summary>
    ///　ターニングポイントアニメーション中であれば、選択した内容のメッセージを送信
    /// </summary>
    /// <param name="strNomber"></param>
    public void SelectTurningPoint(string strNomber)
    {
        int hash = Animator.StringToHash("Base Layer.MessageView");
        int hash2 = Animator.StringToHash("Base Layer.StampView");

        var info = this.animator.GetCurrentAnimatorStateInfo(0);

        // Selections count only while layer 0 is in the message or stamp choice state, which
        // ignores clicks during the open or close animation.
        if (info.fullPathHash != hash && info.fullPathHash != hash2) { return; }
        // A choice has already been made for this view.
        if (!this.episodeInfoMgr.isTurningPointView) { return; }

        // The option passes "1", "2" or "3".
        int selectType = int.Parse(strNomber);

        this.TurningPointEndCallback(selectType);

        // Resetting the type to 0 closes the choice layout, and selectMessage tells the animator
        // which option was picked.
        this.animator.SetInteger(this.turingType, 0);
        this.animator.SetInteger(this.selectMessage, selectType);
        this.scrollView.panel.ResetAndUpdateAnchors();
    }

    //　選択したときの最終処理。選択肢から次のシークエンス
    private void TurningPointEndCallback(int selectType)
    {
        // Reads the choice row before sequenceNo moves to the branch.
        var mstScene = this.episodeInfoMgr.mSceneEpisodeData[this.episodeInfoMgr.sequenceNo];

        this.episodeInfoMgr.isTurningPointView = false;

        string selectParam = string.Empty;
        int nextSeq = this.episodeInfoMgr.sequenceNo;

        // A number outside 1 to 3 leaves an empty text and keeps the current sequence number.
        switch (selectType)
        {
            case 1:
                selectParam = mstScene.select1Param;
                nextSeq = mstScene.select1NextSequenceNo;
                break;
            case 2:
                selectParam = mstScene.select2Param;
                nextSeq = mstScene.select2NextSequenceNo;
                break;
            case 3:
                selectParam = mstScene.select3Param;
                nextSeq = mstScene.select3NextSequenceNo;
                break;
        }

        this.episodeInfoMgr.sequenceNo = nextSeq;
        // The branch target becomes the current row, so it is the next one the controller shows.
        this.episodeInfoMgr.currentMstSceneEpisode = this.episodeInfoMgr.mSceneEpisodeData[nextSeq];


        var balloonData = PrefabBehaviour.Load<BalloonDataView>(
             PREFAB_PATH.PARTS.CHARA.BALLOON_USER_DATA_VIEW, this.tableMessageParent.transform, null);

        // Icon type 2 leaves the balloon's icon as the prefab has it.
        if (mstScene.charaIconType != 2)
        {
            balloonData.LoadIconImage(mstScene.charaIconId, this.episodeInfoMgr.viewCharaData.IsSecret);
        }

        switch (mstScene.selectType)
        {
            case "stamp":
                balloonData.SetStamp(int.Parse(selectParam));
                break;
            case "message":
                balloonData.SetMessage(selectParam, this.isFull);
                balloonData.RunTweenAnimation();
                break;
        }

        balloonData.ViewWillApper(null);


        this.tableMessageParent.Reposition();

        this.scrollView.ResetPivotPosition();
        this.scrollView.panel.ResetAndUpdateAnchors();

        // The controller's callback records the balloon and fades out the dimming shadow before
        // processing resumes. PROCES_AFTER then lets Update handle the branch row after its pause.
        this.endAction.Invoke(balloonData);
        this.episodeInfoMgr.sequenceState = EpisodeInfoManeger.STATE.PROCES_AFTER;
    }
}
