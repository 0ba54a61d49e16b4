/*
 * Shows the result of a cleared story. On first appearance it requests the scenario result from
 * the server and fills in the story title. It then animates the user's experience gauge from the
 * value cached before the request to the value cached after it, while the gold gained counts up.
 * When the gauge finishes, rank-up bonuses and any server notice are handled before the panel's
 * state moves from EXP to NEXT. A tap in EXP skips the animations; a tap in NEXT shows the part
 * reward animation when reward data arrived, then navigates back to story or chapter selection.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// シナリオ結果表示するパネルのクラス
/// </summary>
public class StoryResultPanelController : PanelController
{
	/// <summary>準備状態</summary>
	private enum CHECK_STATE
	{
		/// <summary>
		/// checkState is never initialised explicitly, so a new panel starts at EXP, the first
		/// member; every assignment in this class sets NEXT.
		/// </summary>
		EXP,
		GOLD,
		NEXT
	}

    /// <summary>アニメーターコンポーネント</summary>
	public Animator animator;
    /// <summary>ストーリー情報 (例：第2章　第2話)</summary>
	public UILabel lblStoryInfo;
    /// <summary>ユーザー獲得通貨ラベル</summary>
    public CountUpLabel    userGetGold;
    /// <summary>ユーザ獲得経験値ラベル</summary>
    public CountUpLabel    userGetExp;
    /// <summary>ユーザ経験値ゲージのコンポーネント</summary>
    public UserExpGauge    userExpGauge;
    /// <summary>得たEXPのラベルControl</summary>
    public UILabel         lblGetExp;
    /// <summary>得たゴールドのラベルControl</summary>
    public UILabel         lblGetGold;


    /// <summary> ランクアップAPIデータ </summary>
    private RankUpBonusApiData rankUpBonusApiData;
    /// <summary> チャプタートップに戻るか </summary>
    private bool isTransitionToTop = false;
    /// <summary> サーバーアクセスクラス </summary>
    private ServerAccess resultServerAccess;

	/// <summary>
	/// Raw reward_data from the result response; when it is not null, a tap in NEXT plays the part
	/// reward animation and waits for it instead of calling MoveNext directly.
	/// </summary>
	private AppData rewardData;

	/// <summary> 経験値の状態 (取得前) </summary>
	protected int preUserExp;
	/// <summary> 経験値の状態 (取得後) </summary>
	protected int afterUserExp;
	/// <summary> ストーリーをクリアしたことで増えたゴールド数 </summary>
	private int getUserGold;

	/// <summary>状態</summary>
	private CHECK_STATE checkState;

    /// <summary>
    /// Returns null when panelDispOpt is not a StoryResultPanelDisplayOption, because the as cast
    /// is used.
    /// </summary>
    public StoryResultPanelDisplayOption storyResultDispOpt
    {
        get
        {
            return this.panelDispOpt as StoryResultPanelDisplayOption;
        }
    }


    #region オーバーライドメソッド

    /// <summary>
    /// ビュー表示実行前処理
    /// </summary>
    protected override void ViewActionPrep()
    {
        UILabelExtension.SetLabel(this.lblGetExp,  MST_MESSAGE.LIVE.GET_EXP);
        UILabelExtension.SetLabel(this.lblGetGold, MST_MESSAGE.LIVE.GET_GOLD);

        this.ViewPreped();
    }

    /// <summary>
    /// ビュー表示実行前の処理
    /// </summary>
    protected override void ViewActionWillApper()
    {
        // Keeps the result from being requested again when the panel reappears after it was
        // already displayed; ViewDidApper still runs in both cases.
        if (this.despleyed == false)
        {
            this.animator.SetTrigger("isPreped");

			ApiGetResultData();
        }

        this.ViewDidApper();
    }

	#endregion

    /// <summary>
    /// ストーリー結果API
    /// </summary>
    protected virtual void ApiGetResultData()
    {
		var sendData = new Dictionary<object, object>();
		sendData.Add("story_id", Cache.storySelectData.mStory.storyId);

		// The experience is captured before the request is queued, so the gauge can later animate
		// from this value to the one read after the response.
		this.preUserExp = Cache.user.param.exp;

		// Nothing on screen is filled in until ApiSuccessGetResultData is called back.
		var apiAccess   = new ApiAccess("scenario/result/", sendData, this.ApiSuccessGetResultData);
		AppMgrs.access.AccessSet(apiAccess);
    }

    /// <summary>
    /// ストーリー結果取得API成功時
    /// </summary>
    /// <param name="access">サーバーアクセスクラス</param>
    /// <param name="resultData">リザルトデータ</param>
    protected virtual void ApiSuccessGetResultData(ServerAccess access, AppData resultData)
    {
        // Kept so EndRankUpBonus can show the server's notice before moving to NEXT.
        resultServerAccess = access;

        this.SetStoryInfo();
        // SetApiResultData must run before DispResultInfo, because the display reads afterUserExp,
        // getUserGold and rankUpBonusApiData, which are set there.
        this.SetApiResultData(resultData);

        this.DispResultInfo();
    }

    /// <summary>
    /// APIから受け取ったデータ設定
    /// </summary>
    /// <param name="resultData">リザルトデータ</param>
    protected void SetApiResultData(AppData resultData)
    {


        // Read from the cache after the response rather than from the response itself; whether it
        // equals preUserExp decides if the gauge animates.
        this.afterUserExp       = Cache.user.param.exp;

        var actionData = resultData["action"];


		if (actionData.ContainsKey("rank_up_data"))
        {
			this.rankUpBonusApiData = new RankUpBonusApiData(actionData["rank_up_data"]);
        }
        else
        {
            // Without rank_up_data an empty map is wrapped, so the rank-up check still receives an
            // object rather than null.
            this.rankUpBonusApiData = new RankUpBonusApiData(TreeData.Map);
        }


		// Gold is taken only when both keys are present; otherwise getUserGold keeps its previous
		// value, zero on a new panel, and the count-up ends at that value.
		if (actionData.ContainsKey("get_user_exp") && actionData.ContainsKey("get_user_gold"))
        {
			this.getUserGold        = (int)actionData["get_user_gold"];
		}

		// Unlike the other keys, this one is read without a presence check; any non-zero value
		// makes MoveNext return to the chapter top.
		this.isTransitionToTop  = ((int)actionData["transition_to_top_flg"]) != 0;

		if (actionData.ContainsKey("reward_data"))
        {
			this.rewardData = actionData["reward_data"];
		}
    }


    /// <summary>
    /// ストーリー情報を設定する
    /// ※ストーリー情報はサーバに保管しなくていい
    /// </summary>
    private void SetStoryInfo()
    {
        var chapterNo = Cache.storySelectData.mChapter.chapterNo;
        var storyNo   = Cache.storySelectData.mStory.storyNo;
        var storyName = Cache.storySelectData.mStory.storyName;

        //チャットーのタイプがスポットチャプター
        if (Cache.storySelectData.mChapter.mstPartData.partType == 2)
        {
            UtilComponent.SetLabel(this.lblStoryInfo, string.Format("{0} ", Cache.storySelectData.mChapter.chapterSubName)
            + string.Format(MST_MESSAGE.STORY.THE_STORY_NO, storyNo)
            + string.Format("\n{0}", storyName));
        }
        else//通常ストーリー
        {
            UtilComponent.SetLabel(this.lblStoryInfo, string.Format(MST_MESSAGE.STORY.THE_CHAPTER_NO, chapterNo)
            +　　string.Format(MST_MESSAGE.STORY.STORY_NO, storyNo)
            + string.Format("  {0}", storyName));
        }
    }

    /// <summary>
    /// ストーリークリアの結果を画面に表示する
    /// </summary>
    protected void DispResultInfo()
    {
		// With no experience gained there is nothing to animate, so the gauge is set directly and
		// the rank-up check starts at once instead of from the gauge callback.
		if (preUserExp == afterUserExp)
        {
			userExpGauge.InitExpRate(afterUserExp);
			EndInitExp();
        }
        else
        {
			userExpGauge.InitExpRate(preUserExp, afterUserExp, EndInitExp, false);
        }

        // The gold count-up starts at the same time as the gauge, not after it.
        this.DispUserGetGold();
    }

    /// <summary>
    /// ユーザが獲得したゴールドを画面に表示する
    /// </summary>
    private void DispUserGetGold()
    {
        this.userGetGold.InitCountUp(0, this.getUserGold, null);
    }

    /// <summary>
    /// 経験値が初期化された
    /// </summary>
    void EndInitExp()
    {
        RankUpBonusChecker rankUpBonusChecker = new RankUpBonusChecker();
        rankUpBonusChecker.CheckRankUpBonus(rankUpBonusApiData, EndRankUpBonus);
    }
    
    /// <summary>
    /// ランクアップボーナスが終了したら
    /// </summary>
    void EndRankUpBonus()
    {
        // In both branches only an EXP state becomes NEXT; if a tap already moved the state to
        // NEXT, it stays there.
        if (resultServerAccess == null)
        {
            if (this.checkState == CHECK_STATE.EXP)
            {
                this.checkState = CHECK_STATE.NEXT;
            }
        }
        else
        {
            resultServerAccess.ShowNotice(() =>
                {
                    if (this.checkState == CHECK_STATE.EXP)
                    {
                        this.checkState = CHECK_STATE.NEXT;
                    }
                });
        }
    }

	private void ShowPartRewardAnimation()
	{
		// The story's reward effect type is formatted into the bundle file name, selecting which
		// bundle holds the animation prefab.
		var partRewardBundleNo = Cache.storySelectData.mStory.rewardEffectType;
		var partId = Cache.storySelectData.mPart.partId;

		var bundleFileName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_SCENARIO_PART_REWARD, partRewardBundleNo);
        var prefabName     = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_SCENARIO_PART_REWARD_ANIMATION;

		AppMgrs.assettBndle.LoadPrefab(
			bundleFileName,
			prefabName,
			(_prefab) => {

				// The dialog's decide action calls MoveNext, so navigation waits until the user
				// dismisses the reward animation.
				DialogManager.Show<Rabbit.Story.StoryPartRewardAnimation>(_prefab).SetData(partId, rewardData).SetDecideAction(
					_p => {
						MoveNext();
					}
				);
			},
			false,
			APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall
        );
	}
    
    /// <summary>
    /// タップした場合
    /// </summary>
    public void OnTapScreen()
    {
        if (isProcess)
        {
            return;
        }
       
        switch (this.checkState)
        {
            case CHECK_STATE.EXP:
                // A tap in EXP jumps the gauge and the gold counter to their ends and sets NEXT,
                // so a second tap is needed to leave the screen.
                if(this.userExpGauge.isMoving)
                {
                    this.userExpGauge.SkipGauge();
                }
                this.userGetGold.SkipCountUp();
                this.checkState = CHECK_STATE.NEXT;
                break;

            case CHECK_STATE.NEXT:
				if (rewardData != null) {
					ShowPartRewardAnimation();
				} else {
					MoveNext();
				}
                break;
        }
    }

    /// <summary>
    /// 次へ移動
    /// </summary>
    protected virtual void MoveNext() 
    {
        var pageOption    = new StoryPageDisplayOption();
        var partOption    = new PartSelectPanelDisplayOption();
        var chapterOption = new ChapterSelectPanelDisplayOption();

        // Both branches go to the same page with part and chapter panels; the story select panel
        // is added last only when the server did not ask to return to the chapter top.
        if (isTransitionToTop == false)
        {// チャプタートップに戻らないパターン
            // チャプター選択に戻る処理
			var storyOption = new StorySelectPanelDisplayOption();
            AppMgrs.scene.NextMulti(pageOption, new PanelDisplayOption[] { partOption, chapterOption, storyOption}, false);
        }
        else 
        {// チャプタートップに戻るパターン
            AppMgrs.scene.NextMulti(pageOption, new PanelDisplayOption[] { partOption, chapterOption }, false);
        }
    }
}
