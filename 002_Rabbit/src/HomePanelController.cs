/*
 * Runs the home screen panel. During prep it picks the center character, creates the background
 * objects and calls the home API. The success handler records login bonus, special login bonus,
 * sub login bonus, review and info-version state, then loads info data before ViewPreped.
 * PreDownload queues assets chosen from that state. On appear it sets up badges and buttons and
 * fills a queue of home events that ExecHomeEvent runs one at a time, each handed ExecHomeEvent as
 * its completion callback. When special login animations are pending, instantiate runs only those
 * and calls ViewInstantiated once the last one closes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using register = UIEventListener;
using Rabbit.SubLoginBonus;
using System.Linq;
using Syrobex;

public class HomePanelController : PanelController
{
	/// <summary>
	/// Instantiated under the background display camera in ViewActionPrep; its HomeBackgroundView
	/// decides whether the 3D background is shown.
	/// </summary>
	[SerializeField] private GameObject bgPrefab;
	/// <summary>
	/// Instantiated with no parent and kept inactive until SetCharaBackGroundImage turns it on.
	/// </summary>
	[SerializeField] private GameObject bg3dPrefab;
	public GameImageView centerChara;			// キャラ
	public GameImageView centerCharaShadow;		// 影の部分

	public TweenScale twCenterChara;			// キャラ拡大

	[SerializeField] private TypewriterEffect lblMessage;
	/// <summary>
	/// Message stored by PlayVoice and handed to the typewriter in AnimEventEndAnim once the scale
	/// tween ends.
	/// </summary>
	protected string strViewMessage;
	public TweenScale tweenScale;

	public HomeBannerComponent homeBanner;		// バナー
	[SerializeField] private ButtonComponent dailyEventButton;
	public SwipeContents swipeContents;
	/// <summary>
	/// Stays null when there is no favorite and the main center chara id is missing from the
	/// master; Init and PlayVoiceRandom check for that.
	/// </summary>
	protected ViewCharaData centerCharaData;			// 現在表示中のセンターキャラ
	protected string centerCharaUniqueId;
	public GameObject eventBadge;				// バッジ（イベント）
	public GameObject mailBadge;				// バッジ（メール）
	public GameObject friendBadge;				// バッジ（フレンド）
	public GameObject dailyMissionBadge;		// バッジ（お題クリア）
	public GameImageView spcialEventImage;		// 特別なイベントボタンの画像
	public GameObject objSpcialEventButton;		// 特別なイベントボタン
	public GameObject objSpecialEventButtonNew;	// 特別なイベントボタンのNEW

	/// <summary>
	/// Set by either info-load failure path; OpenInformation then shows an error dialog before the
	/// info topics.
	/// </summary>
	private bool isFailedGetInfo = false;       // お知らせの取得に失敗しているか

	protected bool isInfoNew;
	protected bool isInfoBannerNew;
	/// <summary>
	/// True on arrival from the title or tutorial-finish panel, or when the server's info version
	/// differs from the stored one.
	/// </summary>
	protected bool isViewInfo { get { return (isFromTitle || isFromTutorial || isInfoNew || isInfoBannerNew); } }
	/// <summary>
	/// Set only when the home response has "is_review" equal to 1.
	/// </summary>
	protected bool isReview = false;

	// 遷移情報
	protected bool isFromTitle;
	protected bool isFromTutorial;

	// チュートリアル
	public GameObject objTutorialTarget;

	// 下部ラベル表示エリア
	public Transform trLeftArea;	// キャラ名、メッセージ
	public Transform trRightArea;	// クエストのランクアップ、ミッション

	// キャラ名
	public UILabel lblName;
	public GameObject objNamePlate;
	public GameImageView iconImageView;
	public UISprite spNamePlateIconBg;
	public UISprite spNamePlateBg;

	// デイリーミッション
	public GameObject objDailyMissionIcon;
	public UILabel lblDailyMission;

	// サブチュートリアル演出
	private bool isShowPinsSubTutorial;
	/// <summary>
	/// Filled by InitSubTutorialPagePrefab and used by the queued OpenSubTutorial event.
	/// </summary>
	private SubTutorialLoadPagePrefab subTutorialItem;

	// ログインボーナス
	private LoginBonusModel loginBonusModel;

	// 特別ログインボーナス
	private readonly List<int> spLoginBonusIds = new List<int>();

	// サブログインボーナス
	private readonly Dictionary<int, SubLoginBonusData> _subLoginBonusDataDict = new Dictionary<int, SubLoginBonusData>();

	// 背景
	private HomeBackgroundView customBackground;
	private Home3DBackgroundView bg3D;
	/// <summary>
	/// True when the home response carries "sp_login_bonus_id"; it switches instantiate to the
	/// animation-only path.
	/// </summary>
	protected bool isSpecialLoginAnim = false;
	
	/// <summary>
	/// Neither background is parented under this panel (one has no parent, the other sits under the
	/// background camera), so both are destroyed here explicitly.
	/// </summary>
	public override void OnDestroy()
	{
		if (null != bg3D)
		{
			GameObject.Destroy(bg3D.gameObject);
		}
		if (null != customBackground)
		{
			GameObject.Destroy(customBackground.gameObject);
		}

	}

	protected override void ViewActionPrep()
	{
		// Keeps the label and its starting font size so PlayVoice can reset to it before shrinking
		// long messages.
		charaMessageLabel = lblMessage.GetComponent<UILabel>();
		if (charaMessageLabel != null)
		{
			defaultMessageFontSize = charaMessageLabel.fontSize;
		}

		// ボイスを止める
		AppMgrs.audio.StopVoice();

		// "0" means no favorite is set; the code then falls back to the main center chara, but
		// only if the master has that id.
		if (Cache.user.param.favoriteCharaUniqueId != "0")
		{
			centerCharaUniqueId = Cache.user.param.favoriteCharaUniqueId;
			centerCharaData = new ViewCharaData(Cache.user.chara[centerCharaUniqueId].mstChara, Cache.user.chara[centerCharaUniqueId].isSecret);
		}
		else if (Cache.mst.chara.ContainsKey(Cache.user.param.mainCenterCharaId))
		{
			centerCharaUniqueId = Cache.user.param.mainCenterCharaUniqueId;
			centerCharaData = new ViewCharaData(Cache.mst.chara[Cache.user.param.mainCenterCharaId], Cache.user.param.isMainCenterCharaSecret);
		}

		// Compares the panel that is current while this one prepares, which tells whether the user
		// came from the title or the tutorial finish.
		isFromTitle		= (AppMgrs.page.CurrentPageInfo.CurrentPanel.panelDispOpt.PanelId == APP_DEFINE.PANEL_ID.TITLE_TOP) ? true : false;
		isFromTutorial	= (AppMgrs.page.CurrentPageInfo.CurrentPanel.panelDispOpt.PanelId == APP_DEFINE.PANEL_ID.TUTORIAL_FINISH) ? true : false;

		// スワイプ
		if (swipeContents != null)
		{
			swipeContents.SetEventCamera(AppMgrs.page.MainCamera);
		}

		//背景
		if (null != bg3dPrefab)
		{
			GameObject objBg3d = ObjectManager.Instantiate(bg3dPrefab, null);
			// The 3D background starts hidden; SetCharaBackGroundImage later shows it depending on
			// the custom background.
			objBg3d.SafeActive(false);
			if (null != objBg3d)
			{
				bg3D = objBg3d.GetComponent<Home3DBackgroundView>();
			}
		}

		if (null != bgPrefab)
		{
			GameObject obj = ObjectManager.Instantiate(bgPrefab, AppMgrs.scene.bgMgr.displayCamera.transform);
			if (null != obj)
			{
				customBackground = obj.GetComponent<HomeBackgroundView>();
			}
		}

		// Must come last: the API success path ends in ViewPreped, which completes this prep
		// phase.
		ApiHome();
	}

	protected override void ViewActionInstantiate()
	{
		Init();

		// One animation event is queued per id; OpenSpecialLoginAnim calls ViewInstantiated after
		// the last dialog closes, while the normal path calls it at once.
		if (isSpecialLoginAnim)
		{
			// 特別ログインボーナス開催中は、ほかの遷移処理を行わず、ループアニメーションのみ行う
			foreach (int spLoginBonusId in spLoginBonusIds)
			{
				homeEventList.Enqueue(new HomeEvent(OpenSpecialLoginAnim, spLoginBonusId));
			}
			ExecHomeEvent();
		}
		else
		{
			ViewInstantiated();
		}
	}
	protected override void ViewActionWillApper()
	{
		Vector2 ms = AppMgrs.screen.ManualSize;
		// Bottom areas are placed from the manual screen width: left x = -(w/3)+10, right x =
		// w/3-40. With w = 1136 that gives about -368.67 and 338.67.
		float w = ms.x;

		// 下部ラベル表示エリアの座標を調整
		float lax = -(w/3) + 10;

		trLeftArea.localPosition = new Vector3(lax , trLeftArea.localPosition.y , 0.0f);

		trRightArea.localPosition = new Vector3(w/3-40 , trRightArea.localPosition.y , 0.0f);

		// 立ち絵
		MstCharaProfileData mstCharaProfile = Cache.mst.charaProfile[centerCharaData.MCharaData.charaProfileId];
		// SDカード、特別に主人公色を設定されないキャラの場合色を変わらない
		if (mstCharaProfile.charaType == (int)APP_DEFINE.CARD.CHARA_TYPE.MAIN && mstCharaProfile.haveMainColor)
		{
			centerCharaShadow.texture.color = mstCharaProfile.mainCol;
			centerCharaShadow.gameObject.SetActive(true);
		}
		else
		{
			centerCharaShadow.gameObject.SetActive(false);
		}

		// バッジ
		// 要望によりバッジ表示させない
		bool activeEventBadge = false;
		eventBadge.SetActive(activeEventBadge);

		friendBadge.SetActive(Cache.user.IsShowBadge(APP_DEFINE.BADGE_TYPE.FRIEND));
		mailBadge.SetActive(Cache.user.IsShowBadge(APP_DEFINE.BADGE_TYPE.MAIL));

		// デイリーミッションのボタン
		bool activeDailyMission = false;
		// The daily mission badge needs at least one master mission inside its open/close window,
		// plus the badge flag.
		foreach (var mMissionData in Cache.mst.mstDailyMission)
		{
			if (AppDateTime.IsWithIn(mMissionData.Value.openDate, mMissionData.Value.closeDate))
			{
				activeDailyMission = true;
				break;
			}
		}
		dailyMissionBadge.SetActive(activeDailyMission && Cache.user.IsShowBadge(APP_DEFINE.BADGE_TYPE.DAILY_MISSION));

		homeBanner.CreateBannerInfoData();

		dailyEventButton.BtnInit(() =>
		{
			AppMgrs.scene.Next(new DailyEventDisplayOption(),
				new DailyEventTopPanelDisplayOption());
		}, MST_MESSAGE.DAILY_EVENT.DAILY_LESSON, ButtonComponent.Trigger.OnClick);

		CreateEventButton();

		bool activeDailyMissionIcon = Cache.mst.GetOpenDailyMission() != null;
		objDailyMissionIcon.SetActive(activeDailyMissionIcon);
		lblDailyMission.text = MST_MESSAGE.DAILY_MISSION_EVENT.DAILY_MISSION;

		ViewDidApper();

		// Queue order is display order: login bonus, each sub login bonus, asset-bundle notice,
		// sub tutorial, info, review, normal notice, then voice.
		if (!loginBonusModel.loginBonusData.IsReceived)
		{
			// ログインボーナス獲得待ち
			homeEventList.Enqueue(new HomeEvent(OpenLoginBonus, null)); 
		}
		foreach (var pair in _subLoginBonusDataDict)
		{
			// サブログインボーナス獲得待ち
			homeEventList.Enqueue(new HomeEvent(OpenSubLoginBonus, pair.Value));
		}
		// Held notices are split by whether they have "asset_bundle_id". With three held and one
		// bundle notice, the bundle list gets 1 and the normal list 2. The bundle event is queued
		// whenever anything is held.
		assetBundleNoticeList = new List<object>();
		normalNoticeList = new List<object>();
		AppData holdData = Cache.kvsLocal.HoldNotice;
		if(holdData.IsArray && holdData.Count != null && holdData.Count > 0 )
		{
			foreach(AppData data in holdData)
			{
				if (data.ContainsKey ("asset_bundle_id"))
				{
					assetBundleNoticeList.Add(data);
				}
				else
				{
					normalNoticeList.Add(data);
				}

			}
			homeEventList.Enqueue(new HomeEvent(OpenAssetbundleNotice, null));
		}
		
		if (isShowPinsSubTutorial)
		{
			// サブチュートリアル表示
			homeEventList.Enqueue(new HomeEvent(OpenSubTutorial, null));
		}
		if (isViewInfo)
		{
			// お知らせ表示
			homeEventList.Enqueue(new HomeEvent(OpenInformation, null));
		}
		if (isReview)
		{
			// レビューダイアログ表示
			homeEventList.Enqueue(new HomeEvent(OpenReview, null));
		}
		if (0 < normalNoticeList.Count)
		{
			// 通常お知らせ表示
			homeEventList.Enqueue(new HomeEvent(OpenNormalNotice, null));
		}
		// ボイス再生
		homeEventList.Enqueue(new HomeEvent(PlayScreenVoice, null));
		// Starts the chain; later events run only as each earlier one calls back.
		ExecHomeEvent();
	}
	

	/// <summary>
	/// OpenSubTutorial never calls its callback, so the queue resumes from here when the sub
	/// tutorial ends.
	/// </summary>
	protected override void EndSubTutorial()
	{
		ExecHomeEvent();
	}

	// 各ホームイベント処理
	private Queue<HomeEvent> homeEventList = new Queue<HomeEvent>();

	/// <summary>
	/// Dequeues one event and passes itself as the callback, so events run strictly one after
	/// another. On an empty queue it just returns, and an event that never calls back stops the
	/// chain.
	/// </summary>
	private void ExecHomeEvent()
	{
		if (0 < homeEventList.Count)
		{
			HomeEvent homeEvent = homeEventList.Dequeue();
			homeEvent.Exec(ExecHomeEvent);
		}
	}

	/// <summary>
	/// Pairs a handler with its payload; the handler gets the payload and the continuation.
	/// </summary>
	private struct HomeEvent
	{
		public Action<object, Action> func;
		public object data;

		public HomeEvent(Action<object, Action> cb)
		{
			this.func = cb;
			this.data = null;
		}

		public HomeEvent(Action<object, Action> cb, object obj)
		{
			this.func = cb;
			this.data = obj;
		}

		public void Exec(Action callback)
		{
			this.func(this.data, callback);
		}
	}

	/// <summary>
	/// イベントボタン生成
	/// </summary>
	private void CreateEventButton()
	{
		// Hides the special button when no event home data is current. Otherwise it loads the
		// image and reads "event_id" from PanelParams, converted with '&' and '=' as separators.
		// NEW shows only for TOUR events.
		MstEventHomeButtonData eventBtnData = Cache.mst.GetCurrentEventHomeData();

		if (eventBtnData == null)
		{
			// イベントボタンの表示処理を行わない
			objSpcialEventButton.SetActive(false);
			objSpecialEventButtonNew.SetActive(false);
			return;
		}
		objSpcialEventButton.SetActive(true);
		spcialEventImage.LoadImageName(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HOME_SPECIAL_BUTTON], eventBtnData.ImageName));

		int eventId = (int)AppDataUtil.ConvertToAppData(eventBtnData.PanelParams, "&", string.Empty, '=')["event_id"];

		if (!Cache.mst.mstEventData.ContainsKey(eventId) ||
			Cache.mst.mstEventData[eventId].eventType != APP_DEFINE.EVENT.EVENT_TYPE.TOUR)
		{
			// イベントデータが取得できなかった or イベントタイプが冒険以外のときはNEWを表示しない
			return;
		}

		int lastViewAreaId = Cache.kvsUser.GetEventLastViewAreaId(eventId);

		// Max runs only inside the FirstOrDefault predicate, so with no open areas it is never
		// evaluated and the default pair is returned. Example: areaNo 1 and 2 open, 3 not yet; the
		// area with areaNo 2 is chosen.
		var areaDict = Cache.mst.eventTourAreaData[eventId].Where(m => m.Value.openDate <= AppDateTime.Now);
		var maxAreaNoData = areaDict.FirstOrDefault(e => e.Value.areaNo == areaDict.Max(l => l.Value.areaNo));

		if (maxAreaNoData.Equals(default(KeyValuePair<int, MstEventTourArea>)))
		{
			// 現在公開中のエリアが取得できなかったら、new表示なしで処理終了
			return;
		}

		// NEW appears when the last viewed area id is below the tour area id of the highest open
		// area.
		objSpecialEventButtonNew.SetActive(lastViewAreaId < maxAreaNoData.Value.tourAreaId);
	}

	/// <summary>
	/// Queues every asset this panel may need. It depends on apiResponseData, spLoginBonusIds,
	/// loginBonusModel and the sub bonus dictionary, all filled by ApiSuccessHome.
	/// </summary>
	public override void PreDownload()
	{
		PreDownloader.AddHomeUseImage(apiResponseData);

		// キャラ画像の差し替え
		PreDownloader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.CARD.ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE.CHARA, centerCharaData.IsSecret)], centerCharaData.MCharaData.charaId));

		// カスタム背景の差し替え
		int bgId = Cache.kvsOption.HomeCustomBgId;
		// A background id of 1 adds no custom background image.
		if (bgId != 1)
		{
			PreDownloader.AddImage( APP_DEFINE.FILE.IMAGE_TYPE.HOME_CUSTOM_BG , bgId );
		}

		// Voices, team and UR backgrounds and symbol icons are fetched only for MAIN-type center
		// characters.
		if (Cache.mst.charaProfile[centerCharaData.MCharaData.charaProfileId].CheckCharaType(APP_DEFINE.CARD.CHARA_TYPE.MAIN))
		{
			// グループのボイス
			List<string> groupingAcbList;

			groupingAcbList = Cache.mst.GetGroupingAcbList(APP_DEFINE.VOICE.GROUPING_ELEMENT.HOME, centerCharaData.MCharaData.charaProfileId);
			for (int cnt = 0; cnt < groupingAcbList.Count; cnt++)
			{
				PreDownloader.AddAcb(groupingAcbList[cnt], AppCriAtom.BIND_TYPE.TEMP, true);
			}

			// ボイス
			List<string> uniqueAcbList = Cache.mst.GetUniqueAcbList(APP_DEFINE.VOICE.GROUPING_ELEMENT.HOME, centerCharaData.MCharaData);
			for (int cnt = 0; cnt < uniqueAcbList.Count; cnt++)
			{
				PreDownloader.AddAcb(uniqueAcbList[cnt], AppCriAtom.BIND_TYPE.TEMP, true);
			}

			//チームバトル背景画像
			if(centerCharaData.MCharaData.teamId > 0)
			{
				PreDownloader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HOME_TEAM_BG], centerCharaData.MCharaData.teamId));
			}

			//UR背景
			if(centerCharaData.MCharaData.isRarityOverUR)
			{
				PreDownloader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HOME_CHARA_BG], centerCharaData.MCharaData.charaId));
			}

			// シンボルアイコンの差し替え
			List<int> speakProfileIds = Cache.mst.GetSpeakProfileIds(APP_DEFINE.VOICE.GROUPING_ELEMENT.HOME, centerCharaData.MCharaData);
			for (int cnt = 0; cnt < speakProfileIds.Count; cnt++)
			{
				PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.CHARA_SYMBOL_BASE, speakProfileIds[cnt]);
			}
		}
		// 特別ログインボーナス演出可
		if (isSpecialLoginAnim)
		{
			// For each special bonus: its dialog bundle and image, plus the shared voice and BGM
			// files when VoiceFlg is set or BgmName is non-empty.
			foreach(var spLoginBonusId in spLoginBonusIds)
			{
				MstSpLoginBonus mstSpLoginBonus = Cache.mst.SpLoginBonus[spLoginBonusId];
				// アセットバンドルのダウンロード
				PreDownloader.AddUnityAsset(string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_SPECIAL_LOGIN_ANIM_DIALOG, mstSpLoginBonus.AssetBundleId));
				// 差し替え画像のダウンロード
				PreDownloader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.SPECIAL_LOGIN_ANIM_CHARA],spLoginBonusId));
				// ボイスのダウンロード
				if(mstSpLoginBonus.VoiceFlg)
				{
					PreDownloader.AddAcb(APP_DEFINE.FILE.CRI_ACB_SP_LOGIN_ANIM_VOICE, AppCriAtom.BIND_TYPE.TEMP, true);
				}
				// BGMのダウンロード
				if(!string.IsNullOrEmpty(mstSpLoginBonus.BgmName))
				{
					PreDownloader.AddAcb(APP_DEFINE.FILE.CRI_ACB_SP_LOGIN_ANIM_BGM, AppCriAtom.BIND_TYPE.TEMP, true);
				}
			}
		}

		// ログインボーナスのダウンロード
		if (!loginBonusModel.loginBonusData.IsReceived)
		{
			loginBonusModel.ResourceDownload(PreDownloader);
			
		}
		// スペシャルボタン
		MstEventHomeButtonData eventBtnData = Cache.mst.GetCurrentEventHomeData();
		if (eventBtnData != null)
		{
			string imgPath = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HOME_SPECIAL_BUTTON], eventBtnData.ImageName);
			PreDownloader.AddImage(imgPath);
		}

		// サブログインボーナス
		foreach (var pair in _subLoginBonusDataDict)
		{
			string path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.SUB_LOGIN_BONUS, pair.Value.AssetBundleId);
			PreDownloader.AddUnityAsset(path);
		}

		base.PreDownload();
	}
		

	/// <summary>
	/// 表示の初期化
	/// </summary>
	private void Init()
	{
		// Loads the character image, plus the shadow copy only when rarity is not over UR, then
		// colors the 3D background.
		if (centerCharaData != null)
		{
			SetCharaBackGroundImage();
			int charaImageId = centerCharaData.MCharaData.charaId;
			centerChara.LoadCharaImage(charaImageId, centerCharaData.IsSecret);
			if (!centerCharaData.MCharaData.isRarityOverUR)
			{
				centerCharaShadow.LoadCharaImage(charaImageId, centerCharaData.IsSecret);
			}
			bg3D.DecideBgColor(centerCharaData.MCharaData);
		}
	}

	private AppData apiResponseData;

	/// <summary>
	/// キャラ背景表示設定
	/// </summary>
	private void SetCharaBackGroundImage()
	{
		// The 3D background is shown only when the custom background's SetData returns true.
		bool ret = customBackground.SetData(centerCharaData.MCharaData);
		bg3D.gameObject.SetActive(ret);
	}

	/// <summary>
	/// サブチュートリアル演出
	/// </summary>
	protected override void InitSubTutorialPagePrefab(SubTutorialLoadPagePrefab subTutorialItem)
	{
		// Only records the item; the sub tutorial is queued as a home event in
		// ViewActionWillApper.
		isShowPinsSubTutorial = true;
		this.subTutorialItem = subTutorialItem;
	}

	private void ShowPinsSubTutorial()
	{
		subTutorialItem.InitLoadPagePrefab(objTutorialTarget);
	}
	/// <summary>
	/// インフォメーションボタンを押下時
	/// </summary>
	public void OnInfoButton()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// Passes a null callback; ShowInfomation checks for null before calling it.
		OpenInformation (null, null);
	}

	public void OnMailButton()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		AppMgrs.scene.Next(new MailDisplayOption(),
				new MailTopPanelDisplayOption());
	}

	public void OnFriendButton()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		AppMgrs.scene.Next(new FriendDisplayOption(),
				new FriendTopPanelDisplayOption());
	}

	/// <summary>
	/// デイリーミッション遷移
	/// </summary>
	public void OnMissionButton()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// The currently open daily mission is passed on as it is, null included.
		MstMissionData mstOpenMissionData = Cache.mst.GetOpenDailyMission();
		DailyMissionTopPanelDisplayOption opt = new DailyMissionTopPanelDisplayOption(); 
		opt.mMissionData = mstOpenMissionData;
		AppMgrs.scene.Next(new DailyMissionDisplayOption(),
				opt);
	}
	/// <summary>
	/// 特別なイベントボタンに遷移
	/// </summary>
	public void OnSpecialEventButton()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		MstEventHomeButtonData eventBtnData = Cache.mst.GetCurrentEventHomeData();

		if (eventBtnData == null)
		{
			// 何もしない
			return;
		}

		// Stored ints are cast to page and panel enums; navigation happens only when neither is
		// __NONE__.
		APP_DEFINE.PAGE_ID pageId = (APP_DEFINE.PAGE_ID)Enum.ToObject(typeof(APP_DEFINE.PAGE_ID),eventBtnData.PageId);
		APP_DEFINE.PANEL_ID panelId = (APP_DEFINE.PANEL_ID)Enum.ToObject(typeof(APP_DEFINE.PANEL_ID),eventBtnData.PanelId);
		string panelPara = eventBtnData.PanelParams;

		if (pageId != APP_DEFINE.PAGE_ID.__NONE__ && panelId != APP_DEFINE.PANEL_ID.__NONE__)
		{
			AppMgrs.scene.Next(pageId, null, panelId, panelPara);
		}
	
	}


	public void PressCenterChara()
	{
		// Press and release are ignored while IsProcess reports work in progress; release also
		// plays a touch voice.
		if (IsProcess(true, true, true, true)) return;

		twCenterChara.PlayForward();
	}
	
	public void ReleaseCenterChara()
	{
		if (IsProcess(true, true, true, true)) return;

		twCenterChara.PlayReverse();

		TapLeftVoiceCollision();
	}

	/// <summary>
	/// 画面ボイス再生
	/// </summary>
	private void PlayScreenVoice()
	{
		// Each open event whose home voice has not been played is marked as played. If any such
		// event exists and the character has HOME_EVENT voices, only those are candidates.
		if (Cache.mst.openEventIds.Count > 0)
		{
			bool result = false;

			for (int i = 0; i < Cache.mst.openEventIds.Count; ++i)
			{
				int eventId = Cache.mst.openEventIds[i];

				if (!Cache.kvsLocal.IsEventHomeVoicePlayed(eventId))
				{
					if (Cache.mst.GetVoiceList(APP_DEFINE.VOICE.PLAY_TYPE.HOME_EVENT, centerCharaData.MCharaData).Count > 0)
					{
						result = true;
					}

					Cache.kvsLocal.SetHomeVoiceEventId(eventId);
				}
			}

			if (result)
			{
				List<APP_DEFINE.VOICE.PLAY_TYPE> returnList = new List<APP_DEFINE.VOICE.PLAY_TYPE>();
				returnList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_EVENT);

				PlayVoiceRandom(returnList);
				return;
			}
		}

		List<APP_DEFINE.VOICE.PLAY_TYPE> playList = new List<APP_DEFINE.VOICE.PLAY_TYPE>();

		// rareId 2 adds HOME_SCREEN_R, rareId 1 adds no rarity type, and any other value adds
		// HOME_SCREEN_SR.
		if (centerCharaData.MCharaData.rareId == 2)
		{
			// Rキャラ
			playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_SCREEN_R);
		}
		else if (centerCharaData.MCharaData.rareId != 1)
		{
			// R,SRキャラ以外
			playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_SCREEN_SR);
		}

		if (AppDateTime.isAppDateTimeSetted)
		{
			// "%H" gives 0–23. Example: 10 is morning, 11 afternoon, 3 night; the three ranges
			// cover every hour.
			int hour = int.Parse(AppDateTime.Now.ToString("%H"));

			if (4 <= hour && hour < 11)
			{
				playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_MORMING);
			}
			else if (11 <= hour && hour < 19)
			{
				playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_AFTERMOON);
			}
			else if ( (19 <= hour && hour <= 23) || (0 <= hour && hour < 4) )
			{
				playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_NIGHT);
			}
		}

		if (Cache.mst.openEventIds.Count > 0)
		{
			playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_EVENT);
		}

		if (Cache.user.IsShowBadge(APP_DEFINE.BADGE_TYPE.MAIL))
		{
			playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_MAIL);
		}

		PlayVoiceRandom(playList);
	}

	/// <summary>
	/// 再生可能なボイスからランダムに再生を行う
	/// キャラセリフの再生
	/// </summary>
	public void TapLeftVoiceCollision()
	{
		if (IsProcess(true, true, true, true)) return;

		List<APP_DEFINE.VOICE.PLAY_TYPE> playList = new List<APP_DEFINE.VOICE.PLAY_TYPE>();
		playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_TOUCH);
		playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_TOUCH_HEAD);
		playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_TOUCH_BODY);
		playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_TOUCH_CHEST);

		if (Cache.mst.openEventIds.Count > 0)
		{
			playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_EVENT);
		}

		if (Cache.user.IsShowBadge(APP_DEFINE.BADGE_TYPE.MAIL))
		{
			playList.Add(APP_DEFINE.VOICE.PLAY_TYPE.HOME_MAIL);
		}

		PlayVoiceRandom(playList);
	}

	/// <summary>
	/// Exits quietly if there is no center chara, it is not in the user's characters, or no line
	/// passes the filter. Example: lines with trust 0, 50 and 100 and user trust 60 keep two;
	/// Range(0,2) returns 0 or 1.
	/// </summary>
	private void PlayVoiceRandom(List<APP_DEFINE.VOICE.PLAY_TYPE> _playTypeList)
	{
		if (centerCharaData == null) return;
		if (!Cache.user.chara.ContainsKey(centerCharaUniqueId)) return;
		
		List<MstVoiceData> _mstVoiceDataList = new List<MstVoiceData>();

		for (int cnt = 0; cnt < _playTypeList.Count; cnt++)
		{
			// Lines are collected per play type; a line listed under two types can appear twice,
			// which raises its odds.
			_mstVoiceDataList.AddRange(Cache.mst.GetVoiceList(_playTypeList[cnt], centerCharaData.MCharaData));
		}

		List<MstVoiceData> _mVoiceDataList = new List<MstVoiceData>();
		UserCharaData userChara;

		userChara = Cache.user.chara[centerCharaUniqueId];

		for (int cnt = 0; cnt < _mstVoiceDataList.Count; cnt++)
		{
			// 再生信頼度がユーザーの信頼度以下なら対象
			if (_mstVoiceDataList[cnt].trust <= userChara.trust)
			{
				_mVoiceDataList.Add(_mstVoiceDataList[cnt]);
			}
		}

		if (_mVoiceDataList.Count == 0) { return; }

		int _ri = UnityEngine.Random.Range(0, _mVoiceDataList.Count);

		PlayVoice(_mVoiceDataList[_ri]);
	}

	private UILabel charaMessageLabel;
	private int defaultMessageFontSize;

	private void PlayVoice(MstVoiceData _mVoiceData)
	{
        // Skips when a voice is already playing or the center chara is not MAIN type.
        if (AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.VOICE).IsPlaying) { return; }

		if (!centerCharaData.MCharaData.mstProfile.CheckCharaType(APP_DEFINE.CARD.CHARA_TYPE.MAIN)) { return; }

		tweenScale.ResetToBeginning();
		UITweener.Begin<TweenScale>( tweenScale.gameObject , 0.3f );

		SetCharaName(_mVoiceData.displayCharaProfileId);

		AppMgrs.audio.PlayVoice(_mVoiceData.cueName);
		this.strViewMessage = _mVoiceData.message;

		charaMessageLabel.fontSize = defaultMessageFontSize;
		charaMessageLabel.text = _mVoiceData.message;
		charaMessageLabel.UpdateNGUIText();
		// After layout, the size is floor(fontSize*fontScale), capped at the default. Example:
		// default 24 and scale 0.8 give 19.2, so 19.
		int newFontSize = Mathf.FloorToInt((NGUIText.fontSize * NGUIText.fontScale));
		charaMessageLabel.fontSize = (newFontSize >= defaultMessageFontSize) ? defaultMessageFontSize : newFontSize;
		// The typewriter label stays hidden until the scale tween's end event calls
		// AnimEventEndAnim.
		lblMessage.SafeActive(false);
	}

	/// <summary>
	/// TweenScaleのSampleGameObjectからコールされる
	/// </summary>
	public void AnimEventEndAnim()
	{
		lblMessage.SafeActive(true);
		lblMessage.myText = this.strViewMessage;
	}

	/// <summary>
	/// キャラ名設定
	/// </summary>
	private void SetCharaName(int profileId)
	{
		// Uses the voice's display profile, so the name plate can show a profile other than the
		// center chara's.
		MstCharaProfileData mstCharaProfile = Cache.mst.charaProfile[profileId];
		lblName.SafeSetText( mstCharaProfile.name );
		objNamePlate.SafeActive(true);
		iconImageView.LoadStoryNamePlateImage(mstCharaProfile.symbolId);
		Color bg_color = mstCharaProfile.mainCol;
		spNamePlateIconBg.SafeSetSprite(bg_color);
		spNamePlateBg.SafeSetSprite(bg_color);
	}

	/// <summary>
	/// ログインボーナスの取得演出終了後のコールバック
	/// </summary>
	private void OpenLoginBonus(object obj, Action callback)
	{
		// The queue continues whatever result the login bonus reports.
		loginBonusModel.onFinishedCallBack = (bool result) =>
		{
			callback();
		};
		loginBonusModel.OpenLoginBonus(true);
	}

	/// <summary>
	/// サブログインボーナスの取得演出終了後のコールバック
	/// </summary>
	private void OpenSubLoginBonus(object obj, Action callback)
	{
		SubLoginBonusData data = obj as SubLoginBonusData;
		// The local record is removed before showing the dialog, so this bonus is not offered
		// again from local storage.
		Cache.kvsLocal.RemoveSubLoginBonusData( data.SubLoginBonusId );

		string assetName = String.Format(APP_DEFINE.FILE.ASSET_BUNDLE.SUB_LOGIN_BONUS, data.AssetBundleId);
		AppMgrs.assettBndle.LoadPrefab( assetName, UtilFile.GetPrefabName<SubLoginBonusDialog>(), ( GameObject prefab ) =>
		{
			bool once = false;
			DialogManager
				.Show<SubLoginBonusDialog>( prefab ,false )
				.SetData( new object[]{data} )
				.SetDecideAction( (object[] _) =>
				{
					// The once flag makes repeated decide actions advance the queue only a single
					// time.
					if(!once)
					{
						once = true;
						callback();
					}
				} );
		});
	}

	/// <summary>
	/// アセットバンドルお知らせの表示
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="callback">Callback.</param>
	private List<object> assetBundleNoticeList = new List<object>();
	private List<object> normalNoticeList = new List<object>();

	private void OpenAssetbundleNotice(object obj ,Action callback)
	{
		// Redirect data is read before clearing. Normal notices are written back as held and are
		// cleared later by OpenNormalNotice.
		AppData tmpRedirectData = Cache.kvsLocal.RedirectData;
		// 通常のお知らせhold
		Cache.kvsLocal.HoldNotice = new TreeData(normalNoticeList);
		// リダイレクト データ削除
		Cache.kvsLocal.RedirectData = TreeData.Map;
		//アセットバンドルお知らせ表示
		ServerAccess.ShowNotice(new TreeData(assetBundleNoticeList), tmpRedirectData, callback ,null ,false);

	}

	/// <summary>
	/// インフォメーションの表示
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="callback">Callback.</param>
	private void OpenInformation (object obj, Action callback)
	{
		// After a failed info load, the error dialog comes first and its button then opens the
		// info topics.
		if (this.isFailedGetInfo) 
		{
			DialogManager.Show<MessageDialogController>(false)
				.SetMessage(MST_MESSAGE.INFO.INFO_GET_FAILD , MESSAGE_DEFINE.TYPE.__NONE__)
				.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE , APP_DEFINE.SE_ID.DONE , 
					(object[] _) =>
					{
						this.ShowInfomation(callback);
					} , 
					MESSAGE_DEFINE.TYPE.__NONE__);
		} 
		else 
		{
			this.ShowInfomation(callback);
		}
	}

	/// <summary>
	/// お知らせの表示
	/// </summary>
	/// <param name="callback">Callback.</param>
	private void ShowInfomation (Action callback)
	{
		// With no topics, the callback runs at once so the queue is not left waiting.
		if (Cache.sysinfo.infoTopicData.Count == 0) 
		{
			if (callback != null)
			{
				callback ();
			}
			return;
		}

		DialogManager.Show<InfoTopicDialogController> (false)
			.SetCancelButton ( MESSAGE_DEFINE.BUTTON.CLOSE , APP_DEFINE.SE_ID.CANCEL ,  (object[] _) =>
			{
				// Closing the dialog records the view time before resuming the queue.
				Cache.kvsLocal.SetViewInfoTopic(0, AppDateTime.Now);

				if (callback != null)
				{
					callback ();
				}
			} , MESSAGE_DEFINE.TYPE.__NONE__) ;
	}

	/// <summary>
	/// レビューダイアログの表示
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="callback">Callback.</param>
	private void OpenReview (object obj, Action callback)
	{
		DialogManager.Show<ReviewDialogController> (false)
			.SetData (new object[] { this.isReview, false })
			.SetDecideAction ((object[] _) =>
				{
					callback ();
				});
	}

	/// <summary>
	/// 通常のお知らせ画面表示
	/// </summary>
	private void OpenNormalNotice(object obj, Action callback)
	{
		AppData tmpRedirectData = Cache.kvsLocal.RedirectData;
		Cache.kvsLocal.HoldNotice = TreeData.Array;
		Cache.kvsLocal.RedirectData = TreeData.Map;
		ServerAccess.ShowNotice(new TreeData(normalNoticeList), tmpRedirectData ,callback);

	}

	/// <summary>
	/// サブチュートリアルの表示
	/// </summary>
	/// <param name="obj">Object.</param>
	/// <param name="callback">Callback.</param>
	private void OpenSubTutorial(object obj, Action callback)
	{
		// Does not call the callback; EndSubTutorial resumes the queue instead.
		subTutorialItem.InitLoadPagePrefab(objTutorialTarget);
	}

	/// <summary>
	/// キャラ再生を開始
	/// </summary>
	private void PlayScreenVoice(object obj, Action callback)
	{
		// Never calls the callback, so it must stay the last queued event; anything after it would
		// not run.
		PlayScreenVoice();
	}


	/// <summary>
	/// 特別ログインアニメ演出
	/// </summary>
	private void OpenSpecialLoginAnim(object obj, Action callback)
	{
		int spLobinBonusId = Convert.ToInt32(obj);
		var mstSpLoginBonus = Cache.mst.SpLoginBonus[spLobinBonusId];
		string assetName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_SPECIAL_LOGIN_ANIM_DIALOG, mstSpLoginBonus.AssetBundleId);

		AppMgrs.assettBndle.LoadPrefab(assetName, UtilFile.GetPrefabName<SpecialLoginAnimDialog>(), (GameObject prefab) =>
		{
			var once = false;
			DialogManager
				.Show<SpecialLoginAnimDialog>( prefab ,false )
				.SetData( new object[]{spLobinBonusId} )
				.SetDecideAction( (object[] _) =>
				{
					if(!once)
					{
						once = true;
						// An empty queue here means this was the last special animation, so the
						// view finishes before the callback. With two ids, only the second close
						// calls ViewInstantiated.
						if(homeEventList.Count <= 0)
						{
							ViewInstantiated();
						}
						callback();
					}
				} );
		});
	}

	/// <summary>
	/// ホーム画面情報登録
	/// </summary>
	private void ApiHome()
	{
		// Success goes to ApiSuccessHome and errors to ApiErrorViewApper.
		ApiAccess acces = new ApiAccess(	"user/home/index/",
											null,
											ApiSuccessHome, false, true, ApiErrorViewApper	);

		AppMgrs.access.AccessSet(acces, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void ApiSuccessHome(ServerAccess access, AppData resultData)
	{
		AppData actionData = resultData["action"];
		apiResponseData = actionData;

		isSpecialLoginAnim = actionData.ContainsKey("sp_login_bonus_id");

		if(isSpecialLoginAnim)
		{
			foreach(AppData item in actionData["sp_login_bonus_id"])
			{
				int spLoginBonusId = (int)item;
				spLoginBonusIds.Add(spLoginBonusId);
			}
		}

		this.loginBonusModel = new LoginBonusModel(new LoginBonusApiData(actionData), null);
		if (actionData.ContainsKey("is_review"))
		{
			this.isReview = ((int)actionData["is_review"] == 1) ? true : false;
		}
		if (actionData.ContainsKey("info_version"))
		{
			// Info counts as new whenever the server version differs from the stored InfoVersion.
			this.isInfoNew = ((int)actionData["info_version"] == Cache.kvsLocal.InfoVersion) ? false : true;
		}

		if (actionData.ContainsKey("sub_login_bonus_data"))
		{
			foreach (KeyValuePair<object, object> pair in actionData["sub_login_bonus_data"])
			{
				// Response keys are strings and are parsed to int ids.
				int subLoginBonusId = Int32.Parse((string) pair.Key);
				var data = new SubLoginBonusData( subLoginBonusId , pair.Value as AppData );
				_subLoginBonusDataDict.Add(subLoginBonusId , data);
			}
		}

		// 不正時にお知らせが無い場合存在する分を返却
		foreach (KeyValuePair<object, object> pair in Cache.kvsLocal.SubLoginBonusData)
		{
			int subLoginBonusId = Int32.Parse(pair.Key.ToString());
			if (!Cache.mst.subLoginBonus.ContainsKey(subLoginBonusId))
			{
				// マスタに存在しない
				continue;
			}
			var data = Cache.mst.subLoginBonus[subLoginBonusId];
			if (!AppDateTime.IsWithIn(data.OpenDate, data.CloseDate))
			{
				// 表示期間外
				continue;
			}
			if(_subLoginBonusDataDict.ContainsKey(subLoginBonusId))
			{
				continue;
			}
			else
			{
				var loginBonusData = new SubLoginBonusData(subLoginBonusId, pair.Value as AppData);
				_subLoginBonusDataDict.Add(subLoginBonusId, loginBonusData);
			}
		}

		AppData subLoginBonusData = TreeData.Map;

		foreach (var pair in _subLoginBonusDataDict)
		{
			subLoginBonusData[pair.Key.ToString()] = pair.Value.AppData;
		}
		// The merged set is written back, so local storage holds every pending sub bonus until
		// OpenSubLoginBonus removes it.
		Cache.kvsLocal.SubLoginBonusData = subLoginBonusData;

		// New version or no local file means download; empty caches mean a local load; otherwise
		// the panel is ready at once.
		if (this.isInfoNew || !FileManager.Instance.IsExistInfoJson())
		{
			this.GetInfoJson((int)actionData["info_version"]);
		} 
		else if (Cache.sysinfo.infoData.Count == 0 && Cache.sysinfo.infoBanner.Count == 0)
		{
			this.GetLocalInfoJson((int)actionData["info_version"]);
		} 
		else 
		{
			ViewPreped();
		}
	}

	/// <summary>
	/// info.jsonを更新してから表示する
	/// </summary>
	/// <param name="infoVersion">Info version.</param>
	private void GetInfoJson(int infoVersion)
	{
		AppDebug.Log("[Info Data] Update version : " + Cache.kvsLocal.InfoVersion + " -> " + infoVersion);
		ResourceDownLoad dl = new ResourceDownLoad();
		// On success the data is applied, with a failure hook that sets isFailedGetInfo, then
		// ViewPreped. On failure the access is cancelled and the flag set, then a local file is
		// used if present, else ViewPreped.
		dl.AddInfoJson(APP_DEFINE.FILE.RESOURCE_TYPE.INFO, APP_DEFINE.FILE.INFO_JSON, infoVersion, (ResourceAccess resorceAccess, byte[] data) =>
			{
				Cache.sysinfo.UpdateSysInfoData(resorceAccess, data, () =>
					{
						this.isFailedGetInfo = true;
					});

				this.ViewPreped();
			},
			(Access a) =>
			{
				AppDebug.Log("[Info Data] Failed to get.");

				// ダウンロード失敗
				a.Cancel(true);

				this.isFailedGetInfo = true;
				if (FileManager.Instance.IsExistInfoJson())
				{
					this.GetLocalInfoJson(infoVersion);
				} 
				else
				{
					this.ViewPreped();
				}
			});

		AppMgrs.access.AccessKeeperSet(dl, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
	}

	/// <summary>
	/// Localのinfo.jsonを読み込んだ後表示する
	/// </summary>
	private void GetLocalInfoJson(int infoVersion)
	{
		AppDebug.Log("[Info Data] Local data access.");
		// Both outcomes end in ViewPreped; a read failure or an apply failure also sets
		// isFailedGetInfo.
		InfoJsonAccess acces = new InfoJsonAccess(APP_DEFINE.FILE.RESOURCE_TYPE.INFO, APP_DEFINE.FILE.INFO_JSON, infoVersion, (ResourceAccess successAccess, byte[] data) =>
			{
				Cache.sysinfo.UpdateSysInfoData(successAccess, data, () =>
					{
						this.isFailedGetInfo = true;
					});

				this.ViewPreped();
			},
			(Access a) =>
			{
				AppDebug.Log("[Info Data] Failed to get.");

				// ダウンロード失敗
				a.Cancel(true);

				this.isFailedGetInfo = true;
				this.ViewPreped();
			}, true);

		AppMgrs.access.AccessSet(acces, APP_DEFINE.ACCESS.LOADER_TYPE.Clear);
	}
}
