/*
 * Runs the daily event page and the slide animations that the select panel controller triggers.
 * ViewActionPrep copies each tween's authored from and to positions as hide and show targets, then
 * loads background 1 and sets the week title from today's weekday. InitLivePage plays the default
 * BGM, spawns the featured actor, slides the live data in, slides the cast and subtitle out, and
 * sets the typewriter message. Every show and hide method restarts its tween from the object's
 * current local position. ViewActionPrep must run before any of them, because the targets are only
 * captured there.
 */
using System;
using UnityEngine;
public class DailyEventPageController : BaseLivePageController
{
    //アニメーションさせるやつ
    //注目キャラ
    [SerializeField]
    public UILabel labelWeekTitle;

    //注目キャラ位置
    [SerializeField]
    public TweenPosition castPos;

    //サプタイトル
    [SerializeField]
    public TweenPosition subTitlePos;

    /// <summary>
    /// Show and hide targets for each tween. They are captured once because ShowObj, HideObj and
    /// the live-data methods overwrite the tweens' own from and to values.
    /// </summary>
    private Vector3 castShowPos;
    private Vector3 castHidePos;
    private Vector3 subTitleShowPos;
    private Vector3 subTitleHidePos;

    private Vector3 liveDataShowPos;
    private Vector3 liveDataHidePos;

    //ライブ画面情報アニメーション
    [SerializeField]
    public TweenPosition liveDataPos;

    [SerializeField]
    public Transform trCastPos;

    [SerializeField]
    public GameImageView background;

    [SerializeField]
    public TypewriterEffect typeTextMessage;

    /// <summary>
    /// Character id passed to the actor's Init in CreateCast.
    /// </summary>
    const int castNum = 20201;


    //-----------------------------------------------------------------------
    override protected void ViewActionPrep()
    {
        // DayOfWeek casts to 0 for Sunday through 6 for Saturday, so weekTitleText needs seven
        // entries indexed that way.
        int week = (int)AppDateTime.Now.DayOfWeek;

        // These reads must happen before any retargeting, or the authored positions would be
        // replaced by runtime ones.
        castShowPos = castPos.to;
        castHidePos = castPos.from;
        subTitleShowPos = subTitlePos.to;
        subTitleHidePos = subTitlePos.from;

        liveDataShowPos = liveDataPos.to;
        liveDataHidePos = liveDataPos.from;

        background.LoadBackGroundImage(1);

        UtilComponent.SetLabel(this.labelWeekTitle, APP_DEFINE.DAILY_EVENT.weekTitleText[week]);
        ViewPreped();
    }

    public override void InitLivePage(MstStageData stageData, MstStageGroupData stageGroupData)
    {
        AppMgrs.scene.audioMgr.PlayBgm(APP_DEFINE.BGM_ID.DEFAULT, null);
        CreateCast();
        ShowLiveObj();
        // The cast and subtitle slide out while the live data slides in, so the page opens on the
        // live view.
        HideObj();
        SetMessage(MST_MESSAGE.DAILY_EVENT.DAITY_FORCE_MESSAGE);
    }

    public void SetMessage(string message)
    {
        // Returns early when the text is already the same, so repeated calls with one message
        // leave the typewriter untouched.
        if (this.typeTextMessage.myText == message) return;
        this.typeTextMessage.myText = message;

    }

    public void ShowObj()
    {
        // Starting from the current local position lets a show interrupt a running hide without a
        // jump. The cast moves over 0.5 s and the subtitle over 0.2 s.
        this.castPos.from = this.castPos.transform.localPosition;
        this.castPos.to = this.castShowPos;
        UITweener.Begin<TweenPosition>(this.castPos.gameObject, 0.5f);
        this.subTitlePos.from = this.subTitlePos.transform.localPosition;
        this.subTitlePos.to = this.subTitleShowPos;
        UITweener.Begin<TweenPosition>(this.subTitlePos.gameObject, 0.2f);
    }

    public void HideObj()
    {
        this.castPos.from = this.castPos.transform.localPosition;
        this.castPos.to = this.castHidePos;
        UITweener.Begin<TweenPosition>(this.castPos.gameObject, 0.5f);
        this.subTitlePos.from = this.subTitlePos.transform.localPosition;
        this.subTitlePos.to = this.subTitleHidePos;
        UITweener.Begin<TweenPosition>(this.subTitlePos.gameObject, 0.2f);
    }

    public override void StageApear(bool isApear)
    {
        // True slides the live data in and false slides it out, both over 0.6 s.
        if (isApear)
        {
            ShowLiveObj();
        }
        else {
            HideLiveObj();
        }
    }

    public void ShowLiveObj()
    {
        this.liveDataPos.from = this.liveDataPos.transform.localPosition;
        this.liveDataPos.to = this.liveDataShowPos;
        UITweener.Begin<TweenPosition>(this.liveDataPos.gameObject, 0.6f);
    }

    public void HideLiveObj()
    {
        this.liveDataPos.from = this.liveDataPos.transform.localPosition;
        this.liveDataPos.to = this.liveDataHidePos;
        UITweener.Begin<TweenPosition>(this.liveDataPos.gameObject, 0.6f);
    }

    public void CreateCast()
    {
        // The actor prefab is loaded under trCastPos and set up with castNum. Its mouth animation
        // is flagged with isForceEnd before ViewWillApper is called.
        AdvActorCharaDataView actor = PrefabBehaviour.Load<AdvActorCharaDataView>(PREFAB_PATH.PARTS.ADV.ACTOR_CHARA, trCastPos);
        actor.Init(castNum);
        actor.mouthAnimation.isForceEnd = true;
        actor.ViewWillApper();
    }
}
