/*
 * Lets the player pick a difficulty for a daily event stage and then moves on to friend selection.
 * Preparation shows the mask, sets the subtitle from weekId, colours the difficulty effects and
 * builds the music info view. It also starts a one-second timer that refreshes the HP cost labels.
 * Each difficulty button stores 1 to 4 in difficultLabel, highlights its own button and scales the
 * colour mask. OnNextBtn checks HP and plays difficultyPos in reverse. That tween's finish calls
 * NextPanelAnimationFinish, where nextBtnPush and backFlg allow navigation only after a confirmed
 * press and not when the panel reappears.
 */
using System;
using UnityEngine;
using System.Linq;
using UniRx;

public class DailyEventSelectPanelController : PanelController
{
    //サブタイトル
    [SerializeField]
    public UILabel labelSubTitle;

    //楽曲用
    [SerializeField]
    public Transform trLotoMusicPos;

    //各ランク選択の色
    [SerializeField]
    public UISprite[] difficultEffect;
    //終了後の戻し色
    private Color[] defEffectColor;

    [SerializeField]
    public GameObject maskObj;
    //色MASK時間
    [SerializeField]
    public TweenScale difficultMask;

    //楽曲情報TweenPosition
    [SerializeField]
    public TweenPosition difficultyPos;
    //決定したら
    private bool nextBtnPush = false;

    //戻ったら
    private bool backFlg = false;

    //難易度ボタン
    //一度に一つのみ
    [SerializeField]
    public ButtonAnimationComponent[] buttonList;

    //ライフ回数表示
    [SerializeField]
    public UILabel[] labelLifeText;

    //イベントチュートリアルボタン
    [SerializeField]
    public GameObject tutorialBtnObj;

    /// <summary>
    /// Uses an as-cast, so this is null when the current page is not a DailyEventPageController,
    /// and calls through it would throw.
    /// </summary>
    private DailyEventPageController dailyPageController
    {
        get { return AppMgrs.page.CurrentPageInfo.Page as DailyEventPageController; }
    }

    private DailyEventSelectPanelDisplayOption dispOpt
    {
        get { return panelDispOpt as DailyEventSelectPanelDisplayOption; }
    }

    /// <summary>
    /// Selected difficulty: 1 easy, 2 normal, 3 hard, 4 expert. It is used directly as the
    /// dailyStage key and minus one as the buttonList index. It starts at 1, so pressing Next
    /// without choosing uses easy.
    /// </summary>
    private int difficultLabel = 1;

    //-----------------------------------------------------------------------
    override protected void ViewActionPrep()
    {
        // The mask stays on until a difficulty handler turns it off.
        maskObj.SetActive(true);

        // weekId is one-based here: week 1 reads lessonsName[0], and a weekId of 0 would index out
        // of range.
        UtilComponent.SetLabel(this.labelSubTitle, APP_DEFINE.DAILY_EVENT.lessonsName[dispOpt.weekId - 1]);

        UpdateLifeText();

        for (int i = 0; i < difficultEffect.Length; i++)
        {
            // Effect i takes DIFFICULT_COLOR[i], so the colour table needs at least as many
            // entries as difficultEffect.
            difficultEffect[i].color = APP_DEFINE.DAILY_EVENT.DIFFICULT_COLOR[i];
        }

        DailyEventStageGroupDataView dailyEventStageGroupDataView = PrefabBehaviour.Load<DailyEventStageGroupDataView>(PREFAB_PATH.PARTS.DAILY_EVENT.MUSIC_DATA_VIEW, trLotoMusicPos);
        // The stage group data is keyed first by stage group id, then by week id.
        MstDailyEventStageGroupData stageGroupData = Cache.mst.EventDailystageGroup[dispOpt.stageGroupId][dispOpt.weekId];
        dailyEventStageGroupDataView.Init(stageGroupData);
        dailyEventStageGroupDataView.ChangeColor(APP_DEFINE.COLOR.orange);
        dailyEventStageGroupDataView.ViewWillApper();

        // AddTo(this) ties the one-second subscription to this component, so UniRx disposes it
        // when the GameObject is destroyed.
        Observable.Interval(TimeSpan.FromSeconds(1))
            .Subscribe(_ =>
            {
                UpdateLifeText();
            }).AddTo(this);

        ViewPreped();
    }

    void UpdateLifeText()
    {
        for (int i = 0; i < labelLifeText.Length; i++)
        {
            // Label i shows the cost of difficulty i + 1, since dailyStage keys start at 1. It is
            // white when currentHp covers the cost and red otherwise; for example, lost_hp 10 with
            // currentHp 8 shows red.
            int lostHp = Cache.mst.dailyStage[dispOpt.stageGroupId][i + 1].lost_hp;
            UtilComponent.SetLabel(labelLifeText[i], lostHp, false);
            Color textColor = lostHp <= Cache.user.param.currentHp ? APP_DEFINE.COLOR.white : APP_DEFINE.COLOR.red;
            UtilComponent.SetWidgetColor(labelLifeText[i], textColor);
        }
    }

    override protected void ViewActionWillDisappear()
    {
        // ViewDidDisappear is called right after the reverse tween starts, without waiting for it
        // to finish.
        difficultyPos.PlayReverse();
        ViewDidDisappear();
    }

    override protected void ViewActionWillApper()
    {
        // Setting backFlg here stops the appear tween's finish from navigating, even if
        // nextBtnPush is still true from an earlier confirm.
        this.backFlg = true;
        dailyPageController.HideLiveObj();

        difficultyPos.PlayReverse();
        UITweener.Begin<TweenPosition>(difficultyPos.gameObject, 0.2f);

        dailyPageController.ShowObj();
        // NGUI's EventDelegate.Set replaces any existing onFinished delegates.
        // NextPanelAnimationFinish then runs after every finish of difficultyPos, including the
        // reverse started by OnNextBtn.
        EventDelegate.Set(difficultyPos.onFinished, NextPanelAnimationFinish);

        dailyPageController.SetMessage(MST_MESSAGE.DAILY_EVENT.DAITY_FORCE_MESSAGE);
        base.ViewActionWillApper();
    }

    public void OnEasyBtn()
    {
        this.difficultLabel = 1;
        for (var i = 0; i < buttonList.Length; i++)
        {
            // Only the button at difficultLabel - 1 is selected; for easy, buttonList[0].
            buttonList[i].OnButtonSelect(i == difficultLabel - 1);
        }
        maskObj.SetActive(false);
        this.difficultMask.from = difficultMask.transform.localScale;
        // The mask's target Y scale falls as difficulty rises: 0.75 easy, 0.5 normal, 0.25 hard, 0
        // expert. Each tween starts from the current scale, so switching mid-tween stays smooth.
        this.difficultMask.to = new Vector3(1.0f, 0.75f, 1.0f);
        UITweener.Begin<TweenScale>(difficultMask.gameObject, 0.2f);
    }

    public void OnNormalBtn()
    {
        this.difficultLabel = 2;
        for (var i = 0; i < buttonList.Length; i++)
        {
            buttonList[i].OnButtonSelect(i == difficultLabel - 1);
        }
        maskObj.SetActive(false);
        this.difficultMask.from = difficultMask.transform.localScale;
        this.difficultMask.to = new Vector3(1.0f, 0.5f, 1.0f);
        UITweener.Begin<TweenScale>(difficultMask.gameObject, 0.2f);
    }

    public void OnHardBtn()
    {
        this.difficultLabel = 3;
        for (var i = 0; i < buttonList.Length; i++)
        {
            buttonList[i].OnButtonSelect(i == difficultLabel - 1);
        }
        maskObj.SetActive(false);
        this.difficultMask.from = difficultMask.transform.localScale;
        this.difficultMask.to = new Vector3(1.0f, 0.25f, 1.0f);
        UITweener.Begin<TweenScale>(difficultMask.gameObject, 0.2f);
    }

    public void OnExpartBtn()
    {
        this.difficultLabel = 4;
        for (var i = 0; i < buttonList.Length; i++)
        {
            buttonList[i].OnButtonSelect(i == difficultLabel - 1);
        }
        maskObj.SetActive(false);
        this.difficultMask.from = difficultMask.transform.localScale;
        this.difficultMask.to = new Vector3(1.0f, 0.0f, 1.0f);
        UITweener.Begin<TweenScale>(difficultMask.gameObject, 0.2f);
    }

    public void OnNextBtn()
    {
        // Takes the stage for the chosen difficulty and passes its HP cost to CheckHp together
        // with UpdateLifeText. A false result leaves the panel as it is.
        MstDailyEventStageData data = Cache.mst.dailyStage[dispOpt.stageGroupId][difficultLabel];

        bool canPlay = Cache.user.param.CheckHp(data.lost_hp, UpdateLifeText);
        if (!canPlay) return;
        this.nextBtnPush = true;
        this.backFlg = false;
        // Reversing the tween fires onFinished, which leads to NextPanelAnimationFinish with the
        // flags now allowing navigation.
        this.difficultyPos.PlayReverse();
    }

    public void NextPanelAnimationFinish()
    {
        // Continues only after a confirmed Next press that has not been overridden by the panel
        // reappearing.
        if (!this.nextBtnPush) return;
        if (this.backFlg) return;

        MstDailyEventStageData data = Cache.mst.dailyStage[dispOpt.stageGroupId][difficultLabel];

        dailyPageController.HideObj();

        // Both lookups use the stage's own stage_group_id with the panel's weekId. The same entry
        // is typed once for the page controller and once for MusicInterface.
        MstStageGroupData stageGroupData = Cache.mst.EventDailystageGroup[data.stage_group_id][dispOpt.weekId];

        MstDailyEventStageGroupData dailystageGroupData = Cache.mst.EventDailystageGroup[data.stage_group_id][dispOpt.weekId];

        // MusicInterface receives the stage, group, week and DAILY_EVENT kind before the page
        // controller is given the stage data.
        MusicInterface.Instance.SetDairyEventStageInfo(data, dailystageGroupData, dispOpt.weekId, APP_DEFINE.LIVE.STAGE_KIND.DAILY_EVENT);
        dailyPageController.InitStageData(data, stageGroupData);

        dailyPageController.ShowLiveObj();

        // Opens friend selection with the default BGM; the two false flags are passed to it
        // unchanged.
        LiveFriendSelectPanelDisplayOption friendSelectDispOpt = new LiveFriendSelectPanelDisplayOption(APP_DEFINE.BGM_ID.DEFAULT, false, false);
        AppMgrs.scene.Next(friendSelectDispOpt, false);

    }

    public void OnTutorialBtn()
    {
        // Shows the daily event tutorial image in an image dialog.
        DialogManager.Show<ImageDialogController>().SetData(MST_CONFING.DAILY_EVENT_SUB_TUTORIAL_FILE_PATH);
    }
}
