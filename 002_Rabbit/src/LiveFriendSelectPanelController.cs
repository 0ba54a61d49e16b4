/*
 * Lists the supporters a player can pick for a live stage and passes the chosen one to the deck
 * selection panel. On prep it restores the saved sort settings and requests the friend list from
 * the server. The success handler splits the entries into friends and guests, indexes brooch data
 * by unique id, then fills the stage, music and attribute views and marks the view prepared. When
 * the view appears, the list is rebuilt as friends then guests, and one row is spawned per entry
 * at a fixed vertical spacing. A sort change first plays the items' exit transition and then
 * rebuilds the list.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ライブのフレンド選択
/// </summary>
public class LiveFriendSelectPanelController : FriendSortPanelController
{
	public StageDataView stageDataView;
	public GameObject prefabParent;
	public MusicDataView musicDataView;
	public AttributeRateDataView attributeDataView;
	public ObjectTransitioner		transitionerBase;
	public ObjectTransitioner transitionerItems;
	public ListDisplayChecker listDisplayChecker;

	[SerializeField]
	private GameObject sortButton;	// 必ず紐付けてください
	
	/// <summary>
	/// Combined list that drives row creation, friends first and then guests; it is created only in
	/// the API success handler, so SetSupporterList depends on that response having arrived.
	/// </summary>
	protected List<FriendParamData> supporterList;
	
	/// <summary>
	/// Entries whose isFriend flag is set, kept apart from guests so that sorting never mixes the
	/// two groups.
	/// </summary>
	private List<FriendParamData> friendGroupList;
	private List<FriendParamData> guestGroupList;
	/// <summary>
	/// Brooch data from the response, keyed by BroochUniqueId; if an id repeats, the last entry
	/// wins.
	/// </summary>
	private Dictionary<string, UserBroochData> friendBroochDictionary;

	/// <summary>
	/// Vertical distance between rows: row n is placed at y = -n * itemHeight, so with 110 the
	/// third row (index 2) sits at -220.
	/// </summary>
	public float itemHeight = 110;
	
	public UIScrollView scrollView;
	
	/// <summary>
	/// Set when a row is tapped or when a row requests its disappear animation; it decides whether
	/// disappearing plays the exit transitions first, and is cleared once used.
	/// </summary>
	bool useTransitionEffect = false;
	
	protected LiveFriendSelectPanelDisplayOption dispOpt
	{
		get
		{
			return this.panelDispOpt as LiveFriendSelectPanelDisplayOption;
		}
	}

	/// <summary>
	/// Resolves the current page on every read; null when that page is not a
	/// BaseLivePageController.
	/// </summary>
	private BaseLivePageController livePageController
	{
		get
		{
			return AppMgrs.page.CurrentPageInfo.Page as BaseLivePageController;
		}
	}

	/// <summary>
	/// Restores sort type, sort order and attribute filter from local key-value storage, using
	/// live-specific keys.
	/// </summary>
	protected override void LoadSortParam ()
	{
		sortType = (APP_DEFINE.FRIEND.FRIEND_SORT_TYPE)Cache.kvsLocal.liveFriendSortType;
		isSortOrder = Cache.kvsLocal.liveFriendSortOrderType;
		currentMainAttributeId = (int)Cache.kvsLocal.liveFriendAttrType;
	}
	
	/// <summary>
	/// Writes the same three values back; the attribute id is converted to the attribute enum
	/// before storing.
	/// </summary>
	protected override void SaveSortParam ()
	{
		Cache.kvsLocal.liveFriendSortType	= sortType;
		Cache.kvsLocal.liveFriendSortOrderType		= isSortOrder;
		Cache.kvsLocal.liveFriendAttrType = UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.ATTRIBUTE>(currentMainAttributeId);
	}

	public override void OnBack ()
	{
		// On an event page the shadow is turned off; when the option asks to hide the stage view,
		// the stage is hidden and BGM fades out over half a second before the base back handling.
		EventPageController eventPageController = AppMgrs.page.CurrentPageInfo.Page as EventPageController;
		if (eventPageController != null) {
			eventPageController.SetActiveShadow(false);
		}
		if (dispOpt != null && dispOpt.IsHideStageViewBackPanel)
		{
			BaseLivePageController livePageController = AppMgrs.page.CurrentPageInfo.Page as BaseLivePageController;
			if (livePageController)
			{
				livePageController.StageApear(false);
			}
			var liveResultPageController = AppMgrs.page.CurrentPageInfo.Page as EventPageController;
			liveResultPageController.FadeOutBGM(0.5f);
		}
		base.OnBack();
	}
	
	//　画面生成前処理
	protected override void ViewActionPrep()
	{
		//アニメーション
		transitionerBase.SetMoveBase(ref APP_DEFINE.SCREEN.NEW_CONTENT_HORIZONTAL_MAX);

		LoadSortParam();
		// Preparation continues in ApiSuccessGetStageData, which ends in ViewPreped through
		// InitMusicData.
		ApiGetSupportData();
	}
	
	//　画面生成後処理
	protected override void ViewActionWillApper()
	{
		// レイアウト構築
		prefabParent.transform.DestroyChildren();
		UtilComponent.SetActive(objCover, false);
		this.sortButton.SafeActive();
		
		// PageControlelrが存在する場合〜
		if (livePageController != null) {
			// Full page initialisation (BGM and background) runs once per option; clearing the
			// flag means later visits only refresh the stage data.
			if (dispOpt.isInitPageController) {
				// 最初に演出計算してない分のリフレッシュが走るので注意されたし！
				livePageController.InitLivePage(MusicInterface.Instance.mstStageData, MusicInterface.Instance.mstStageGroup);
				dispOpt.isInitPageController = false;
			}
			livePageController.InitStageData(MusicInterface.Instance.mstStageData, MusicInterface.Instance.mstStageGroup);
		}
		
		InitSortPanel();
		SetSupporterList();
		
		transitionerItems.reverceWhenApear = despleyed;

		// Both transitions start one frame later, after the rows built by SetSupporterList exist.
		AppMgrs.scene.CallbackWaitForFrame(() => 
		{
			this.transitionerBase.SetMoveActive(null);
			this.transitionerItems.SetMoveActive(null);
		}, 1);
		livePageController.StageApear(true);
		EventPageController eventPageController = AppMgrs.page.CurrentPageInfo.Page as EventPageController;
		if (eventPageController != null) {
			eventPageController.SetActiveShadow(true);
		}
		ViewDidApper();
	}
	
	protected override void ViewActionWillDisappear()
	{
		// With the flag set, both transitioners animate out and the items transitioner calls
		// ViewDidDisappear when it finishes; otherwise ViewDidDisappear runs at once.
		if (useTransitionEffect) 
		{
			useTransitionEffect = false;
			this.transitionerBase.SetMoveUnActive(null);
			this.transitionerItems.SetMoveUnActive(this.ViewDidDisappear);
		} else {
			this.ViewDidDisappear();
		}
	}

	public override void OnIsSortOeder()
	{
		base.OnIsSortOeder();
		CheckTransitionerItems();
	}

	protected override void SortCallback(APP_DEFINE.FRIEND.FRIEND_SORT_TYPE sortType)
	{
		base.SortCallback(sortType);
		CheckTransitionerItems();
	}

	/// <summary>
	/// Rows animate out first, and the list is rebuilt with the new sort only when that exit
	/// completes.
	/// </summary>
	void CheckTransitionerItems()
	{
		this.transitionerItems.SetMoveUnActive(this.SetSupporterList);
	}

	//
	//API
	//
	
	//フレンド情報取得
	void ApiGetSupportData()
	{
		//リクエスト作成
		IDictionary<object, object> postParam = new Dictionary<object, object>();

		// Sends an empty body; success goes to ApiSuccessGetStageData and failure goes to
		// ApiErrorViewApper.
		ApiAccess api = new ApiAccess("stage/friend/index", postParam, ApiSuccessGetStageData, ApiErrorViewApper);
		AppMgrs.access.AccessSet(api);
	}

	void ApiSuccessGetStageData(Access access, AppData resultData)
	{
		AppData specialActionData = resultData["action"]["friend_list"];
		friendGroupList = new List<FriendParamData>();
		guestGroupList = new List<FriendParamData>();

		// Each entry becomes a FriendParamData and goes into one of the two groups by isFriend,
		// keeping the server order.
		foreach (AppData supportData in specialActionData)
		{
			FriendParamData friendParamData = new FriendParamData(supportData);
			if (friendParamData.isFriend)
			{
				friendGroupList.Add(friendParamData);
			}
			else
			{
				guestGroupList.Add(friendParamData);
			}
		}

		friendBroochDictionary = new Dictionary<string, UserBroochData>();
		AppData specialBrochData = resultData["action"]["friend_brooch"];
		foreach (KeyValuePair<object, object> keyValuePair in specialBrochData)
		{
			AppData supportData = keyValuePair.Value as AppData;
			UserBroochData broochData = new UserBroochData(supportData);

			string broochUniqueId = broochData.BroochUniqueId;
			friendBroochDictionary[broochUniqueId] = broochData;
		}
		
		// Created here but filled only when the view appears; InitMusicData then completes
		// preparation.
		supporterList = new List<FriendParamData>();
		InitMusicData();
	}

	void SetSupporterList()
	{
		supporterList.Clear();
		// Each group is re-sorted separately and only when isChangedOrder is true, so friends
		// always stay ahead of guests.
		if(isChangedOrder == true){
			friendGroupList.Sort(SortFrindList);
			guestGroupList.Sort(SortFrindList);
		}
		supporterList.AddRange(friendGroupList);
		supporterList.AddRange(guestGroupList);
		InstantiateObject();
	}

	//　フレンドオブジェクト生成
	public virtual void InstantiateObject()
	{
		this.prefabParent.transform.DestroyChildren();
		transitionerItems.rightObjects = new List<GameObject>();
		// The display checker target list is cleared here and refilled with the new parent after
		// all rows exist.
		listDisplayChecker.ResetTargetList();
		int rowIndex = 0;
		foreach (FriendParamData friendData in supporterList)
		{
			SupportDataView so = PrefabBehaviour.Load<SupportDataView>(PREFAB_PATH.PARTS.LIVE.FRIEND_INFO, prefabParent.transform, friendData.userId);
			so.ViewWillApper ();
			
			bool StampButtonDefault = false;
			// The stamp button defaults to on when the friend's main center character has no event
			// skill (null or empty list).
			List<MstEventSkillData> mstEventSkillData = MusicInterfaceGetDeck.GetEventSkill(Cache.mst.chara[friendData.mainCenterCharaId]);
			if (mstEventSkillData == null || mstEventSkillData.Count == 0) {
				StampButtonDefault = true;
			}
			
			List<UserBroochData> supportBroochDataList = new List<UserBroochData>();
			// Only brooch ids that are non-empty and present in the response dictionary are
			// attached; unknown ids are skipped.
			friendData.mainCenterCharaSetBroochUniqueIds.ForEach(delegate(string broochUniqueId)
			{
				if (!String.IsNullOrEmpty(broochUniqueId) && friendBroochDictionary.ContainsKey(broochUniqueId))
				{
					supportBroochDataList.Add(friendBroochDictionary[broochUniqueId]);
				}
			});
			
			// Also stored on friendData, so the supporter passed on after a tap carries its
			// resolved brooches.
			friendData.BroochList = supportBroochDataList;
			so.Init (friendData, supportBroochDataList, MusicInterface.Instance.mstStageData, true, true,
			         StampButtonDefault, SetDisappearAnim);
			so.InitBtn (so.btnComp, TapFriendObj);
			// Registers the row with the items transitioner so it takes part in the appear and
			// exit animations.
			transitionerItems.rightObjects.Add (so.gameObject);
			
			float offsetY = rowIndex * (-this.itemHeight);
			so.transform.localPosition = new Vector3 (0, offsetY);
			rowIndex++;
		}
		this.listDisplayChecker.AddTargetParent(this.prefabParent.transform);
		this.transitionerItems.SetMoveActive(null);
		// The input cover is hidden 15 frames after the rows are built.
		CallbackWaitForFrame(UnactiveCover, 15);

		if (scrollView != null)
			scrollView.UpdatePosition ();
	}
	
	/// <summary>
	/// Blocks input with the cover and marks the next disappear as animated.
	/// </summary>
	public void SetDisappearAnim ()
	{
		UtilComponent.SetActive (this.objCover, true);
		useTransitionEffect = true;
	}
	
	//すでに取得した曲データを見てMusicBoxの表示
	public void InitMusicData()
	{
		if(stageDataView != null){
			stageDataView.Init (MusicInterface.Instance.mstStageData, true);
		}
		
		if(musicDataView != null){
			musicDataView.Init (MusicInterface.Instance.mstMusicData, null, false);
		}

		if(attributeDataView != null){
				attributeDataView.Init(MusicInterface.Instance.mstStageGroup);
		}
		
		ViewPreped();
	}

	//バックボタン
	public void BackPnael()
	{
		OnBack();
	}

	protected void TapFriendObj(BaseDataView baseDataView)
	{
		// Taps are ignored while IsProcess reports a busy state.
		if(IsProcess(true, true, true, true))
		{
			return;
		}
		this.sortButton.SafeActive(false);
		SupportDataView friendDataView = (SupportDataView)baseDataView;
		// The chosen supporter goes into the shared MusicInterface, where later panels read it.
		MusicInterface.Instance.supportData = friendDataView.supportData;
		friendDataView.OnSelected();
		useTransitionEffect = true;
		MoveNext();
	}

	protected virtual void MoveNext()
	{
		// The deck panel receives this panel's BGM id.
		LiveDeckSelectPanelDisplayOption nextOption = new LiveDeckSelectPanelDisplayOption(dispOpt.setBgmId, true);
		AppMgrs.scene.Next (nextOption);
	}
}
