/*
 * Drives a character card detail panel that fades between a card view, an episode or story list
 * and an avatar view, using switchButton's CurrentStep to pick the TweenAlpha to hide and NextStep
 * to pick the one to show. ViewActionWillApper either refetches the scenario list (when despleyed
 * is set) or sets up the switch button. Lists come from two API calls whose success handlers load
 * list prefabs under trEpisodeListParent the first time; picking an entry fades the list out and
 * moves on with AppMgrs.scene.Next. ProcessIncrement and ProcessDecrement bracket each request,
 * fade and zoom, and isProcess and isViewChenge turn away new input meanwhile. TapCharaImage steps
 * through a zoom cycle whose counts ScaleUp releases.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using Rabbit.Hall;
using APIParam = System.Collections.Generic.Dictionary<object, object>;

public class BaseDetailPanelController : PanelController
{
	/// <summary>
	/// Steps of the tap cycle in TapCharaImage: NORMAL zooms in, SCALE_UP hides frame decorations,
	/// NO_FRAME (reached only for UR-or-above cards) shows the background chara image, and LAST
	/// restores everything and zooms back out.
	/// </summary>
	enum IMAGE_STEP
	{
		NORMAL,
		SCALE_UP,
		NO_FRAME,
		LAST,
	}

	// カード全体
	public GameObject objCardImage;
	// ボタンのアニメー
	public Animator detailAnimator;

	// カードの親
	public Transform trDetailParent;
	// カードのTween
	public TweenAlpha twDetailPanel;

	// チャット・studio100のTween
	public Transform trEpisodeListParent;
	public TweenAlpha twEpisodePanel;

	// アイドルの親
	public Transform trAvatarDetailParent;
	// アイドルのTween
	public TweenAlpha twAvatarDetailPanel;

	// URのnew表示
	public GameObject overURNew;

	public GameObject objBgCharaImage;
	public GameImageView URBackgroundView;
	public GameImageView URCharaView;

	/// <summary>
	/// Passed to the episode list and the episode panel option; nothing in this class sets it, so
	/// it stays empty unless a subclass assigns it.
	/// </summary>
	protected string panelTitle = string.Empty;

	protected bool isDispObjMasterButton = true;

	protected bool isDetail = true;

	protected CharaCardDataView charaCardDataView;

	/// <summary>
	/// When userCharaData is set it takes priority for card setup and episode options;
	/// viewCharaData.MCharaData is read without a null check in most methods, so it must be set
	/// before the panel appears.
	/// </summary>
	protected UserCharaData userCharaData;
	protected ViewCharaData viewCharaData;

	// 外枠付きカードを表示しているか
	protected bool isDetailOpen;
	// チャットを表示しているか
	protected bool isEpisodeOpen;
	// studio100を表示しているか
	protected bool isTVOpen;

	// スクロールさせてヘッダー・フッタを隠すか
	protected bool isSimpleHide;

	/// <summary>
	/// Its CurrentStep selects the panel being hidden and NextStep the one being shown; its
	/// SwitchBoxCollider is turned off while a list entry is being opened and turned back on by
	/// PlayTweenAlpha's finish callback or on return.
	/// </summary>
	[SerializeField]
	protected CharaDetailSwitchButton switchButton;

	/// <summary>
	/// Shown only for TYPE_2 animation cards that are not another user's card; ScaleUp flips it on
	/// each call.
	/// </summary>
	[SerializeField]
	protected GameObject urMovieAnimationObject;

	EpisodeListDataView episodeListDataView;
	CharaStoryListDataView charaStoryListDataView;

	CharaAvatarDetailDataView charaAvatarDetailDataView;

	/// <summary>
	/// NORMAL clears this, so the next ScaleUp loads the L image types and sets it; a ScaleUp that
	/// finds it set keeps the M types.
	/// </summary>
	bool isSizeL;
	IMAGE_STEP imageStep;

	// View切替中か
	bool isViewChenge;

	/// <summary>
	/// 画面が開かれた時
	/// </summary>
	protected override void ViewActionWillApper()
	{
		// With despleyed set, the list for the card's scenario type is fetched again and the list
		// panel is faded back in.
		if (despleyed)
		{
			UtilComponent.SetBoxCollider(this.switchButton.SwitchBoxCollider, true);

			switch (this.viewCharaData.MCharaData.mstCharaStyle.scenarioType)
			{
				case APP_DEFINE.CARD.SCENARIO_TYPE.CHAT:
					this.ApiScenarioEpisodeList();
					break;
				case APP_DEFINE.CARD.SCENARIO_TYPE.CHARA_STORY:
					this.ApiScenarioStoryList();
					break;
				case APP_DEFINE.CARD.SCENARIO_TYPE.BOTH:
					// For BOTH, the list that matches the button's current step is reloaded:
					// RABBIT_CHAT fetches episodes and any other step fetches stories.
					if (this.switchButton.CurrentStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_CHAT)
						this.ApiScenarioEpisodeList();
					else
						this.ApiScenarioStoryList();
					break;
			}

			// アルファリセット
			this.twEpisodePanel.ResetToBeginning();
			this.switchButton.ViewIcon();
			// 治しておかないと
			// apiSuccess->panel.toggle->panel.onFinish.Invokeの流れとぶつかる
			this.twEpisodePanel.onFinished.Clear();

			// 初期化時の表示
			this.twEpisodePanel.delay = 0f;
			// ResetToBeginning plus a zero delay makes this Toggle fade the list in at once
			// instead of after the 0.6 second delay set by the list entry handlers.
			this.twEpisodePanel.Toggle();
		}
		else
		{
			// The switch button is set up only when the card has some scenario type or a non-zero
			// avatar item; otherwise it is hidden.
			if (this.viewCharaData.MCharaData.mstCharaStyle.scenarioType != APP_DEFINE.CARD.SCENARIO_TYPE.NONE ||
				this.viewCharaData.MCharaData.mstCharaStyle.avatarItemId != 0)
			{
				this.InitChatButton();
				if (this.switchButton != null)
				{
					this.switchButton.PopUpIcon();
				}
			}
			else
			{
				this.switchButton.SafeActive(false);
			}
		}
		// ViewDidApper is called on both paths.
		this.ViewDidApper();
	}

	/// <summary>
	/// チュートリアル
	/// </summary>
	protected override void CallSubTutorial()
	{
		// Nothing is shown when the panel options skip sub-tutorials or the master database
		// download has not finished.
		if (this.panelDispOpt.SkipSubTutorial) { return; }
		if (!Cache.isDbDownloadEnd) { return; }

		subTutorialList = new List<MstSubTutorialData>();
		subTutorialIndex = 0;

		var panelId = panelDispOpt.PanelId;

		// チュートリアル(引数指定なし)
		if (!Cache.kvsUser.IsLookedPanel(panelId))
		{
			// Only entries with an empty param are first-view tutorials; the panel is marked as
			// looked right away so they appear once.
			this.subTutorialList = Cache.mst.GetSubTutorial(panelId).Where(subTutorial => subTutorial.param.Count == 0).ToList();
			Cache.kvsUser.SetPanelLooked(panelId);
		}

		// チュートリアル(ムービー付きパネルを表示)
		if (this.CheckViewMovieTutorial())
		{
			// This assignment replaces any list built above, so when both conditions hold only the
			// movie tutorials are shown, while both looked flags are still set.
			this.subTutorialList = Cache.mst.GetSubTutorial(APP_DEFINE.PANEL_ID.CHARA_DETAIL)
				.Where(subTutorial => subTutorial.param.ContainsKey("condition"))
				.Where(subTutorial => (int)subTutorial.param["condition"] == (int)APP_DEFINE.SUB_TUTORIAL.CONDITION.CARD_ANIMATION_MOVIE).ToList();
			Cache.kvsUser.SetSpecifiedPanelLooked(APP_DEFINE.PANEL_ID.CHARA_DETAIL, APP_DEFINE.SUB_TUTORIAL.CONDITION.CARD_ANIMATION_MOVIE);
		}


		// An empty list means LoadSubTutorialItem is not called.
		if (!this.subTutorialList.Any()) { return; }

		LoadSubTutorialItem();
	}

	/// <summary>
	/// Returns true only for a TYPE_2 animation card whose movie tutorial is not yet marked, opened
	/// outside the scout catalog, and with either no user card data or the user's own card.
	/// </summary>
	private bool CheckViewMovieTutorial()
	{
		// ムービーを持っていないキャラカードにはチュートリアルを出さない
		if (this.viewCharaData.MCharaData.mstCharaStyle.AnimationType != APP_DEFINE.ANIMATION_TYPE.TYPE_2)
		{
			return false;
		}

		// ムービー付きパネルを表示済みの場合はチュートリアルを出さない
		if (Cache.kvsUser.IsLookedSpecifiedPanelLooked(APP_DEFINE.PANEL_ID.CHARA_DETAIL, APP_DEFINE.SUB_TUTORIAL.CONDITION.CARD_ANIMATION_MOVIE))
		{
			return false;
		}

		// 図鑑はオーナーの判定が取れているのでチェックを行わない
		if (this.panelDispOpt.PanelId == APP_DEFINE.PANEL_ID.SCOUT_CATALOG_DETAIL)
		{
			return false;
		}

		// チーム編成・ライブでは所持カードしか選べない為、オーナー情報が取得できていない時に行う
		// 編成で開いた時に常にバツボタンが表示されないように
		if (userCharaData != null && userCharaData.isOwnUserChara == false)
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// カードのプレハブ生成
	/// </summary>
	protected void ViewCardData()
	{
		// Returns without building anything when neither user nor master data exists; after
		// isDetailOpen is set, later CARD_DETAIL switches only fade the existing card back in.
		if (this.userCharaData == null && this.viewCharaData.MCharaData == null) { return; }
		if (isDetailOpen) { return; }

		//生成
		CharaCardDataView origin = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, this.objCardImage.transform);
		// 情報を付与
		if (this.userCharaData != null)
		{
			// User card data takes priority over master data for the card view.
			origin.InitUser(this.userCharaData);
		}
		else
		{
			origin.InitMaster(this.viewCharaData);
		}
		this.isDetailOpen = true;
		origin.ViewWillApper(null);
		// charaClickのために参照
		this.charaCardDataView = origin;
		UtilComponent.SetActive(this.objBgCharaImage, false);

		// UR以上の場合キャラ画像
		if (this.viewCharaData.MCharaData.isRarityOverUR == true && this.URCharaView != null)
		{
			this.URCharaView.LoadCharaImage(this.viewCharaData.MCharaData.charaId, this.viewCharaData.IsSecret);
		}

		// アイドル表示を格納している場合
		if (this.charaAvatarDetailDataView != null)
		{
			// The idol is hidden whenever the card view is built.
			this.charaAvatarDetailDataView.ToggleIdol( false);
		}

		// キャラ演出・ムービー
		var isCharaMovie = viewCharaData.MCharaData.mstCharaStyle.AnimationType == APP_DEFINE.ANIMATION_TYPE.TYPE_2;
		// For example, a TYPE_2 card with null userCharaData shows the movie object, while the
		// same card with isOwnUserChara false hides it.
		isCharaMovie &= (userCharaData == null || userCharaData.isOwnUserChara == true);
		this.urMovieAnimationObject.SafeActive(isCharaMovie);
	}

	/// <summary>
	/// アイドルのプレハブ生成
	/// </summary>
	protected void ViewAvatarDetail()
	{
		// The avatar view prefab is loaded on first use and reused afterwards.
		if (this.charaAvatarDetailDataView == null)
		{
			this.charaAvatarDetailDataView = PrefabBehaviour.Load<CharaAvatarDetailDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_AVATAR_DETAIL_DATA_VIEW, trAvatarDetailParent);
		}

		var avatarItemId = this.viewCharaData.MCharaData.mstCharaStyle.avatarItemId;
		AvatarCache.GetInstance().GetAvatar<SpineResource>(avatarItemId, spineResource =>
		{
			// The avatar loads asynchronously, so the id captured at request time is compared with
			// the current one; if the card changed from 10 to 12 before the load finished, the
			// result for 10 is dropped.
			if (avatarItemId == this.viewCharaData.MCharaData.mstCharaStyle.avatarItemId)
			{
				this.charaAvatarDetailDataView.Init(avatarItemId, spineResource, false);
				this.charaAvatarDetailDataView.ViewWillApper(null);
			}
		});
	}

	/// <summary>
	/// Studio100の一覧をAPIで取得
	/// </summary>
	protected void ApiScenarioEpisodeList()
	{
		// 処理中にインクリメント
		this.ProcessIncrement();

		APIParam param = new APIParam();
		param.Add("chara_style_id", this.viewCharaData.MCharaData.charaStyleId);

		// チャット演出リスト情報取得処理
		var ac = new ApiAccess("scenario/episode/list/index", param, this.ApiSuccessScenarioEpisodeList);
		// The list view is created only in ApiSuccessScenarioEpisodeList once the response
		// arrives.
		AppMgrs.access.AccessSet(ac, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
	}

	/// <summary>
	/// Studio100の一覧の取得成功(Api)
	/// </summary>
	protected void ApiSuccessScenarioEpisodeList(Access access, AppData appData)
	{
		// 処理終了時にデクリメント
		this.ProcessDecrement();

		// Both list responses carry their entries under action then episode_list.
		var episodeListAppData = appData["action"]["episode_list"];

		// 格納先が初期化されていない場合
		if (this.episodeListDataView == null)
		{
			// The prefab is named after charaStyleId, loaded once and re-initialised with each
			// later response.
			this.episodeListDataView = PrefabBehaviour.Load<EpisodeListDataView>(PREFAB_PATH.PARTS.CHARA.EPISODE_LIST_DATA_VIEW, this.trEpisodeListParent, string.Format("{0}", this.viewCharaData.MCharaData.charaStyleId));
		}

		// データを渡す
		if (this.userCharaData != null)
		{
			episodeListDataView.Init(this.userCharaData, episodeListAppData, this.panelTitle, this.SwitchEpisodePanel);
		}
		else
		{
			episodeListDataView.Init(this.viewCharaData, episodeListAppData, this.panelTitle, this.SwitchEpisodePanel);
		}

		// The story list shares trEpisodeListParent, so it is hidden before the episode list
		// appears.
		this.charaStoryListDataView.SafeActive(false);
		this.episodeListDataView.ViewWillApper(null);

		CallbackWaitForFrame(this.episodeListDataView.CheckEpisodeList, 1);
	}

	/// <summary>
	/// キャラクターストーリーの一覧をAPIで取得
	/// </summary>
	protected void ApiScenarioStoryList()
	{
		// 処理中にインクリメント
		this.ProcessIncrement();

		APIParam param = new APIParam();
		param.Add("chara_style_id", this.viewCharaData.MCharaData.charaStyleId);

		// キャラクターストーリー情報取得処理
		var ac = new ApiAccess("scenario/story/list/index", param, this.ApiSuccessScenarioStoryList);
		AppMgrs.access.AccessSet(ac, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
	}

	/// <summary>
	/// キャラクターストーリー一覧を取得した際のコールバック
	/// </summary>
	/// <param name="access">Access.</param>
	/// <param name="appData">App data.</param>
	protected virtual void ApiSuccessScenarioStoryList(Access access, AppData appData)
	{
		// 処理終了時にデクリメント
		this.ProcessDecrement();

		var episodeListAppData = appData["action"]["episode_list"];

		// 格納先が初期化されていない場合
		if (this.charaStoryListDataView == null)
		{
			this.charaStoryListDataView = PrefabBehaviour.Load<CharaStoryListDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_STORY_LIST_DATA_VIEW, this.trEpisodeListParent);
		}

		// データを渡す
		charaStoryListDataView.Init(this.viewCharaData.MCharaData, episodeListAppData, this.SwitchCharaStoryPanel);

		// The episode list shares trEpisodeListParent, so it is hidden before the story list
		// appears.
		this.episodeListDataView.SafeActive(false);
		this.charaStoryListDataView.ViewWillApper(null);
	}

	/// <summary>
	/// キャラ情報・チャット・studio100の画面切替
	/// このメソッドを呼ばないでsetActiveを操作する場合は下部のPlayTweenAlpha()を直接呼ぶ
	/// </summary>
	public virtual void SwitchViewPanel()
	{
		// Presses during another process are ignored; the count taken here is released by the
		// incoming panel's finish callback in PlayTweenAlpha.
		if (this.isProcess) { return; }

		this.ProcessIncrement();
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// RABBIT_CHAT and RABBIT_TV both fade in twEpisodePanel but request different lists.
		switch (this.switchButton.NextStep)
		{
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_CHAT:
				UtilComponent.SetActive(this.switchButton.overURNew, false);
				// API→APISuccessの順で動いているので、生成したパネルはチャット押下時に画面が閉じるまで生成されない
				// なので先に表示しているカードの生成から始める
				this.PlayTweenAlpha(GetCurrentPanelTween(), this.twEpisodePanel, this.ApiScenarioEpisodeList);
				break;
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_TV:
				this.PlayTweenAlpha(GetCurrentPanelTween(), this.twEpisodePanel, this.ApiScenarioStoryList);
				break;
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.AVATAR_DETAIL:
				this.PlayTweenAlpha(GetCurrentPanelTween(), this.twAvatarDetailPanel, this.ViewAvatarDetail);
				break;
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL:
				this.PlayTweenAlpha(GetCurrentPanelTween(), this.twDetailPanel, this.ViewCardData);
				break;

		}
	}

	/// <summary>
	/// 現在表示している画面のTweenを渡す
	/// </summary>
	/// <returns>The current panel tween.</returns>
	TweenAlpha GetCurrentPanelTween()
	{
		// Both list steps map to twEpisodePanel because the two lists share that panel; any other
		// step leaves the result null.
		TweenAlpha tween = null;
		switch (this.switchButton.CurrentStep)
		{
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL:
				tween = this.twDetailPanel;
				break;
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_CHAT:
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.RABBIT_TV:
				tween = this.twEpisodePanel;
				break;
			case APP_DEFINE.CARD.VIEW_DETAIL_STEP.AVATAR_DETAIL:
				tween = this.twAvatarDetailPanel;
				break;
		}
		return tween;
	}

	/// <summary>
	/// 画面を切替えてパネル生成を行う
	/// ページ式のプレハブのようにTweenToggle継続的に使う場合は注意
	/// </summary>
	/// <param name="twAlphaBefore">Tween before.</param>
	/// <param name="twAlphaAfter">Tween after.</param>
	/// <param name="callBack">Call back.</param>
	private void PlayTweenAlpha(TweenAlpha twAlphaBefore, TweenAlpha twAlphaAfter, Action callBack)
	{
		// Clearing both callback lists first drops handlers left by earlier transitions, such as
		// SwitchEpisodePanel's scene change on twEpisodePanel, which would otherwise run again.
		this.isViewChenge = true;

		twAlphaBefore.onFinished.Clear();
		twAlphaAfter.onFinished.Clear();

		// Chaining makes the incoming panel start fading in only after the outgoing one has
		// finished.
		twAlphaBefore.SetOnFinished(twAlphaAfter.Toggle);
		twAlphaAfter.SetOnFinished(() =>
		{
			UtilComponent.SetBoxCollider(this.switchButton.SwitchBoxCollider, true);
			this.isViewChenge = false;

			// Tween途中で表示すると減速してしまう
			if (this.charaAvatarDetailDataView != null && switchButton.CurrentStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.AVATAR_DETAIL)
			{
				this.charaAvatarDetailDataView.ToggleIdol(true);
			}

			this.ProcessDecrement();
		});
		twAlphaBefore.Toggle();
		// The callback runs while the old panel is fading out, so an API request or prefab load
		// overlaps the fade; list content shows up only when its response arrives.
		callBack();

		// Tween前に非表示にしておかないと見た目がわるい
		if (this.charaAvatarDetailDataView != null && switchButton.NextStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.CARD_DETAIL)
		{
			this.charaAvatarDetailDataView.ToggleIdol(false);
		}
	}

	/// <summary>
	/// チャット・studio100画面の切替
	/// </summary>
	private void SwitchEpisodePanel(MstCharaEpisodeData mCharaEpisode)
	{
		// Handed to the episode list as its entry callback; taps during a panel switch or another
		// process are ignored.
		if (this.isViewChenge) { return; }
		if (this.isProcess) { return; }

		this.ProcessIncrement();

		// でボタンを二回叩かれるとパネルが復活

		// ボタンの無効化
		UtilComponent.SetBoxCollider(this.switchButton.SwitchBoxCollider, false);
		// ボタンアニメの切替
		this.switchButton.SwitchEpisode();
		// URのnew非表示
		UtilComponent.SetActive(this.switchButton.overURNew, false);

		// 治しておかないと
		// apiSuccess->panel.toggle->panel.onFinish.Invokeの流れとぶつかる
		this.twEpisodePanel.onFinished.Clear();

		// After the 0.6 second delay the Toggle below fades the shown list out, and its finish
		// callback leaves for the episode scene.
		this.twEpisodePanel.delay = 0.6f;
		this.twEpisodePanel.SetOnFinished(() =>
		{
			// The count is released before the scene change so it is not left held.
			this.ProcessDecrement();

			// フェード終了後にアルファ0(挙動はいまいち)
			trEpisodeListParent.GetComponent<UIPanel>().alpha = 0f;

			CharaEpisodePanelDisplayOption option = null;

			// User card data takes priority when building the episode panel option.
			if (this.userCharaData != null)
			{
				option = new CharaEpisodePanelDisplayOption(this.panelTitle, this.userCharaData, mCharaEpisode);
			}
			else
			{
				option = new CharaEpisodePanelDisplayOption(this.panelTitle, this.viewCharaData, mCharaEpisode);
			}

			option.SetBgmID( APP_DEFINE.BGM_ID.CONTINUE);

			this.episodeListDataView.ViewCharaEpisodeProcessDecrement();
			// The list items are destroyed before leaving, so the list is rebuilt from the next
			// API response.
			UtilComponent.DestroyChildren(this.episodeListDataView.gridListParent.transform);
			AppMgrs.scene.Next(option, false);

		});
		// 非表示
		this.twEpisodePanel.Toggle();
	}

	/// <summary>
	/// キャラクターストーリー画面の切替
	/// </summary>
	private void SwitchCharaStoryPanel(CharaStoryItemDataView charaStoryDataView)
	{
		// Same guards, delay and fade as SwitchEpisodePanel, but the target is the character story
		// scene.
		if (this.isViewChenge) { return; }
		if (this.isProcess) { return; }

		this.ProcessIncrement();

		// でボタンを二回叩かれるとパネルが復活

		// ボタンの無効化
		UtilComponent.SetBoxCollider(this.switchButton.SwitchBoxCollider, false);
		// ボタンアニメの切替
		this.switchButton.SwitchEpisode();
		// URのnew非表示
		UtilComponent.SetActive(this.switchButton.overURNew, false);

		// 治しておかないと
		// apiSuccess->panel.toggle->panel.onFinish.Invokeの流れとぶつかる
		this.twEpisodePanel.onFinished.Clear();

		this.twEpisodePanel.delay = 0.6f;
		this.twEpisodePanel.SetOnFinished(() =>
		{
			this.ProcessDecrement();

			// フェード終了後にアルファ0(挙動はいまいち)
			trEpisodeListParent.GetComponent<UIPanel>().alpha = 0f;

			// CharaStoryAdvPanelDisplayOption is built without arguments, so the chosen story
			// reaches the next scene only through Cache.storySelectData, which is reset and then
			// filled here.
			Cache.storySelectData.Reset();
			Cache.storySelectData.SetCharaStoryData(charaStoryDataView.mCharaStory);
			CharaStoryAdvPanelDisplayOption option = new CharaStoryAdvPanelDisplayOption();

			UtilComponent.DestroyChildren(this.charaStoryListDataView.gridListParent.transform);
			AppMgrs.scene.Next(option, false);
		});
		// 非表示
		this.twEpisodePanel.Toggle();
	}

	/// <summary>
	/// キャラ画像押下
	/// </summary>
	public virtual void TapCharaImage()
	{
		if (this.IsProcess(true, true, true, true)) { return; }
		// Taps are also ignored while the episode list's cover object is active.
		if (this.episodeListDataView != null && this.episodeListDataView.objCover.activeSelf) { return; }
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// アイドル表示を格納している場合
		if (this.charaAvatarDetailDataView != null &&
			this.switchButton.CurrentStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.AVATAR_DETAIL)
		{
			this.charaAvatarDetailDataView.ToggleIdol(false);
		}

		var col = this.objCardImage.GetComponent<BoxCollider>();
		var tween = this.objCardImage.GetComponent<TweenTransform>();
		switch (this.imageStep)
		{
			// Zoom in: the card collider is disabled and the transform tween started, and the
			// count taken here is released by ScaleUp; header, footer and the simpleHide animator
			// flag are hidden together.
			case IMAGE_STEP.NORMAL:
				this.isSizeL = false;
				UtilComponent.SetBoxCollider(col, false);
				tween.Toggle();

				this.ProcessIncrement();
				// The switch button is given the current process state so it stays in step with
				// this panel.
				this.switchButton.Process = this.isProcess;
				AppMgrs.scene.HideHeaderFooter(panelDispOpt.HasHeader, panelDispOpt.HasFooter);
				this.isSimpleHide = !this.isSimpleHide;
				this.detailAnimator.SetBool("simpleHide", isSimpleHide);
				this.imageStep = IMAGE_STEP.SCALE_UP;
				break;

			case IMAGE_STEP.SCALE_UP:
				// URエフェクト とりあえず非表示にしてスケールアップ
				this.charaCardDataView.ChangeActiveCardFrameDecorations(false);
				// Each tap advances one step, so a non-UR card takes three taps to zoom in and
				// back out, and a UR card four, with NO_FRAME in between.
				this.imageStep = this.viewCharaData.MCharaData.isRarityOverUR ? IMAGE_STEP.NO_FRAME : IMAGE_STEP.LAST;
				break;

			case IMAGE_STEP.NO_FRAME:
				// URならここで少し待たないと外枠付きのが見える
				UtilComponent.SetActive(this.objBgCharaImage, true);
				this.imageStep = IMAGE_STEP.LAST;
				break;
			case IMAGE_STEP.LAST:
				// 元に戻す
				UtilComponent.SetActive(this.objBgCharaImage, false);
				this.charaCardDataView.ChangeActiveCardFrameDecorations(true);
				// The collider stays off during the zoom-out tween until ScaleUp turns it on
				// again.
				UtilComponent.SetBoxCollider(col, false);
				tween.Toggle();

				this.ProcessIncrement();
				this.switchButton.Process = this.isProcess;
				AppMgrs.scene.ApearHeaderFooter(panelDispOpt.HasHeader, panelDispOpt.HasFooter);
				this.isSimpleHide = !isSimpleHide;
				this.detailAnimator.SetBool("simpleHide", isSimpleHide);
				this.imageStep = IMAGE_STEP.NORMAL;
				break;
		}
	}

	/// <summary>
	/// ズームせずにアイドルを表示する
	/// </summary>
	public void ShowIdol()
	{
		// アイドル表示を格納している場合
		if (this.charaAvatarDetailDataView != null &&
			this.switchButton.CurrentStep == APP_DEFINE.CARD.VIEW_DETAIL_STEP.AVATAR_DETAIL)
		{
			this.charaAvatarDetailDataView.ToggleIdol(true);
		}
	}

	/// <summary>
	/// キャラ画像押下
	/// </summary>
	public void ScaleUp()
	{
		// Releases the count taken by TapCharaImage's NORMAL or LAST step and passes the new state
		// to the switch button.
		this.ProcessDecrement();
		this.switchButton.Process = this.isProcess;

		var isUserCard = this.userCharaData != null;
		var is0Card = this.charaCardDataView != null;
		APP_DEFINE.FILE.IMAGE_TYPE normal = APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M;
		APP_DEFINE.FILE.IMAGE_TYPE simple = APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_FRAME;
		// is0Card is true when a card view exists; without one only the collider is restored and
		// the image type is left as it is.
		if (!is0Card)
		{
			// イメージタイプを変更せずにビューを表示したい場合
			objCardImage.GetComponentInChildren<BoxCollider>().enabled = true;
			return;
		}

		// Zooming in goes through this branch and switches to the L card and frame images; zooming
		// out finds isSizeL set and keeps the M types.
		if (!this.isSizeL)
		{
			this.isSizeL = true;
			normal = APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_L;
			simple = APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_FRAME_L;
		}

		// 画像UVを派生
		if (isUserCard)
		{
			this.charaCardDataView.ChangeCharaImageType(this.userCharaData, normal, simple);
		}
		else
		{
			this.charaCardDataView.ChangeCharaImageType(this.viewCharaData, normal, simple);
		}

		// The collider is turned back on only after the image swap.
		objCardImage.GetComponentInChildren<BoxCollider>().enabled = true;

		//ここから, Touchされた時にのみキャラ演出・ムービーを再生する
		bool isCharaMovie = viewCharaData.MCharaData.mstCharaStyle.AnimationType == APP_DEFINE.ANIMATION_TYPE.TYPE_2;
		isCharaMovie = isCharaMovie && (userCharaData == null || userCharaData.isOwnUserChara == true);

		// ViewCardData shows the movie object, so if ScaleUp runs once per zoom the object is
		// hidden after zooming in and shown again after zooming out.
		if (isCharaMovie)
		{
			// 自身を非表示にしてインスタンスから再生
			urMovieAnimationObject.SafeActive(!urMovieAnimationObject.activeSelf);
		}

	}

	/// <summary>
	/// ※インスタンス生成後に呼ぶ
	/// </summary>
	protected void InitChatButton()
	{
		if (switchButton == null) { return; }

		// SwitchViewPanel becomes the button's press handler, so NextStep is read each time the
		// button is pressed.
		switchButton.Init(viewCharaData.MCharaData, SwitchViewPanel);
	}

	public void OnClickURAnimationButton()
	{
		// Asks for confirmation first; OK opens a movie dialog for the file name built from
		// charaStyleId with FORMAT_USM_CHARA, and Cancel closes the dialog.
		DialogManager.Show<ButtonStandardDialogController>()
				.SetMessage(MST_MESSAGE.CHARA.CHECK_PLAY_CHARA_ANIMATION)
				.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
				.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (object[] p) =>
				{
					DialogManager.Show<MoviePlayDialog>()
					.SetData(
							string.Format(APP_DEFINE.FILE.FORMAT_USM_CHARA, viewCharaData.MCharaData.charaStyleId),
							MST_MESSAGE.PV_DOWNLOAD_WARNING,
							MST_MESSAGE.CHARA.SKIP_CHARA_ANIMATION,
							true,
							true,
							Color.white,
							2f
					);
				}, 0)
				.SetCancelButton(MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, (object[] p) => { DialogManager.Hide(); }, 0);
	}

}
