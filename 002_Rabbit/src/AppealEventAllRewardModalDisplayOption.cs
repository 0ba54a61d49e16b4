/*
 * Shows an event's rewards as pages that switch between two lists: per-map mission rewards and
 * appeal-point exchange items cut into groups of a fixed size. ViewActionPrep copies the option's
 * data, loads the background and builds both page dictionaries once; ViewActionWillApper then
 * calls OnToggle. OnToggle flips the mode, goes back to page "0", rebuilds the tab labels with
 * SetTab and rebuilds the list with SetItemList. Update rebuilds the list whenever a different
 * page label appears under the LoopContents' second content point. _isSwitching stays true from
 * each rebuild until WaitCreateListCoroutine finishes, which blocks Update, OnToggle and OnArrow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class AppealEventAllRewardModalDisplayOption : ModalDisplayOption
{

	/// <summary>
	/// 対象のマッチアップイベントID
	/// </summary>
	public int _eventId { get; private set; }

	/// <summary>
	/// 現在所持しているアピールポイント
	/// </summary>
	public int _currentAppealPt { get; private set; }

	/// <summary>
	/// トップで使用されたUIのデータ
	/// </summary>
	public AppealEventTopUIData _topUIData { get; private set; }

	/// <summary>
	/// The base gets the prefab path and false; the three values are read once by the controller's
	/// ViewActionPrep.
	/// </summary>
	public AppealEventAllRewardModalDisplayOption(string prefabPath, int eventId, int currentAppealPt, AppealEventTopUIData topUIData) : base(prefabPath, false) {
		_eventId			= eventId;
		_currentAppealPt	= currentAppealPt;
		_topUIData			= topUIData;
	}
}

public class AppealEventAllRewardModalController : ModalController
{
	/// <summary>
	/// 報酬作成用テーブルオブジェクト
	/// </summary>
	[SerializeField]
	private UITable _tblList;

	/// <summary>
	/// スクロールビュー
	/// </summary>
	[SerializeField]
	private UIScrollView _scrollView;

	/// <summary>
	/// 背景画像
	/// </summary>
	[SerializeField]
	private GameImageView _imageBackground;

	/// <summary>
	/// ボタン画像
	/// </summary>
	[SerializeField]
	private UISprite _spToggleButton;

	/// <summary>
	/// ラベルの親
	/// </summary>
	[SerializeField]
	private Transform _trTabParent;

	/// <summary>
	/// スイッチするコンテンツ項目
	/// </summary>
	[SerializeField]
	private LoopContents _loopContents;

	/// <summary>
	/// 初期タブ作成のX時点
	/// </summary>
	[SerializeField]
	private Transform _trTabPositonX;

	/// <summary>
	/// 複製元のラベル
	/// </summary>
	[SerializeField]
	private UILabel _lblBase;






	/// <summary>
	/// 対象のマッチアップイベントID
	/// </summary>
	protected int _eventId;

	/// <summary>
	/// ユーザーのアピールポイント
	/// </summary>
	private int _userAppealPt;

	/// <summary>
	/// トップで使用されたUIのデータ
	/// </summary>
	private AppealEventTopUIData _topUIData;

	/// <summary>
	/// 切り替え中の判定
	/// </summary>
	protected bool _isSwitching = false;

	/// <summary>
	/// 保持のマッチアップチケットグループのデータ
	/// </summary>
	private IDictionary<int, List<MstEventExchangeData>> _eventGiftGroupDict = new Dictionary<int, List<MstEventExchangeData>>();

	/// <summary>
	/// コンテンツマグループのデータ
	/// キー　: ページ
	/// キー2 : ミッションID
	/// バリュー : API報酬データ
	/// </summary>
	private IDictionary<int, IDictionary<int, List<AppealEventRewardApiData>>> _eventRewardGroupDict = new Dictionary<int, IDictionary<int, List<AppealEventRewardApiData>>>();

	/// <summary>
	/// 現在のページナンバー
	/// </summary>
	protected string _currentObjNo = "0";

	/// <summary>
	/// 初回フラグ
	/// </summary>
	protected bool _isFirst = true;

	/// <summary>
	/// リストを報酬側にするか、報酬アップをがめるかという判定
	/// trueの時はコンテンツマスから
	/// falseの時は差し出すアイテム
	/// </summary>
	protected bool _isViewRewardList = true;

	/// <summary>
	/// Busy while the base modal, the access manager or the asset bundle manager is working, or
	/// while a list rebuild is running. OnToggle and OnArrow return early while this is true.
	/// </summary>
	public override bool isProcess { get {
			if(base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.isProcess) { return true; }
			if(_isSwitching)		{ return true; }
			return false;
		}
	}

	/// <summary>
	/// Updateイベント
	/// </summary>
	public void Update() {
		// 初期化中と切り替え中は処理させない
		if(_isFirst || _isSwitching) { return; }

		// Tab labels are named after their page key, so a child name here is a page number string.
		// When it differs from _currentObjNo, it becomes the current page and the list is rebuilt.
		foreach(Transform loopContent in _loopContents.contentPoints[1].transform) {

			if (_currentObjNo == loopContent.name) {continue;}
			// ナンバーを変更させる
			_currentObjNo = loopContent.name;
			SetItemList();
		}
	}

	/// <summary>
	/// The option values must be copied before CreateGetItemList, which reads _eventId and
	/// _topUIData.
	/// </summary>
	protected override void ViewActionPrep() {
		AppealEventAllRewardModalDisplayOption optAppealEvGift = modalDispOpt as AppealEventAllRewardModalDisplayOption;
		_eventId			= optAppealEvGift._eventId;
		_topUIData			= optAppealEvGift._topUIData;
		_userAppealPt		= optAppealEvGift._currentAppealPt;

		// The background path comes from the event image path table, formatted with the event id.
		_imageBackground.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MODAL_BACK],_eventId), false);


		//切り替え用のボタン画像を設定する

		SetSwitchButtonSprite();


		//アピールポイント報酬リスト作成
		CreateGetItemList();

		ViewPreped();
	}


	/// <summary>
	/// 報酬取得アイテム
	/// </summary>
	private void CreateGetItemList() {

		//----- アピールポイント報酬アイテム -----

		int groupCount = 1;
		// count restarts at 0 after each full group; groupCount - 1 is the key of the group being
		// filled, so keys start at 0.
		int count = 0;
		List<MstEventExchangeData> giftDatas = new List<MstEventExchangeData>();
		// Exchange items for this event, looked up by the event id as a string; they are grouped
		// in the order this dictionary enumerates them.
		IDictionary<int, MstEventExchangeData> mstMatchUpGiftDatas = Cache.mst.mstEventExchangeDataWithKeyValue(_eventId.ToString());
		//作る数
		int createCount = mstMatchUpGiftDatas.Count / APP_DEFINE.EVENT.REWARD_LIST_COUNT;

		//グループ型
		foreach(KeyValuePair<int, MstEventExchangeData> mMachUpGift in mstMatchUpGiftDatas) {
			// A group is complete once count reaches REWARD_LIST_COUNT. Example with a size of 10
			// and 23 items: groups 0 and 1 get 10 items each and group 2 gets the remaining 3.
			giftDatas.Add(mMachUpGift.Value);
			count++;

			//現在のグループナンバー
			int viewGroupCount = count / APP_DEFINE.EVENT.REWARD_LIST_COUNT;
			if(viewGroupCount == 1) {
				// A copy of the list is stored, so clearing giftDatas afterwards leaves the stored
				// group intact. Dictionary.Add throws on a repeated key, so both dictionaries must
				// be empty when this method runs.
				_eventGiftGroupDict.Add(groupCount - 1, new List<MstEventExchangeData>(giftDatas));
				giftDatas.Clear();
				count = 0;
				groupCount++;

			}
		}
		//余りがあれば入れる
		if(giftDatas.Count > 0) {
			// Any leftover items that did not fill a whole group go into one final group.
			_eventGiftGroupDict.Add(groupCount - 1, new List<MstEventExchangeData>(giftDatas));
			giftDatas.Clear();
		}

		//----- アピールポイント報酬アイテム -----


		//ミッション報酬アイテム

		//ページごとに
		foreach(KeyValuePair<int, UserEventAppealMapData> userMapData in System.Linq.Enumerable.OrderBy(_topUIData.GetUserEventData(), mapData => mapData.Key)) {
			//ミッションごとに
			foreach(KeyValuePair<int, UserEventAppealContentData> userContentData in System.Linq.Enumerable.OrderBy(userMapData.Value._userContentData, contentData => contentData.Key)) {
				// Maps and missions are sorted by key before insertion, so pages and missions come
				// out in key order. Map number 1 becomes page 0.
				int mapNo = userMapData.Value._mstMapData.mapNo;
				if(!_eventRewardGroupDict.ContainsKey(mapNo - 1)) {
					_eventRewardGroupDict.Add(mapNo - 1,	new Dictionary<int, List<AppealEventRewardApiData>>());
				}

				// Inner key is the mission id; a mission id repeated within one page would make
				// Add throw.
				_eventRewardGroupDict[mapNo -1].Add(userContentData.Value._missionId,  userContentData.Value._mstContentData.reward);
			}
		}
	}

	/// <summary>
	/// _isViewRewardList starts true and OnToggle flips it, so the modal opens on the exchange-item
	/// list.
	/// </summary>
	protected override void ViewActionWillApper() {
		//アイテムセット
		OnToggle();
	}


	private void SetSwitchButtonSprite() {

		// The button shows the mode you can switch to: the reward sprite while exchange items are
		// shown, the gift sprite while mission rewards are shown.
		string buttonPathFormat   = !_isViewRewardList ? APP_DEFINE.EVENT.SWITCH_REWARD_BUTTON : APP_DEFINE.EVENT.SWITCH_GIFT_BUTTON;
		UtilComponent.SetSprite(_spToggleButton, buttonPathFormat);
	}

	private void SetPanelAlpha(int alpha) {

		//見えるものは先に消す
		UIPanel panel = _scrollView.GetComponent<UIPanel>();
		// Called with 0 to hide the list while it is rebuilt and with 1 once layout is done.
		panel.alpha = alpha;
	}

	/// <summary>
	/// Old labels are removed first, then the tab strip's X and Z go back to _trTabPositonX while Y
	/// is kept, then labels are built for the current mode.
	/// </summary>
	virtual protected void SetTab() {

		//ラベルを削除する
		DestoryTabLabels();

		//初期位置リセット
		_loopContents.transform.localPosition = new Vector3(_trTabPositonX.localPosition.x, _loopContents.transform.localPosition.y, _trTabPositonX.localPosition.z);

		if(_isViewRewardList) {
			SetRewardTab();
		}
		else {
			SetGiftTab();
		}
	}

	private void SetRewardTab() {

		//ラベルの生成
		List<LoopContentInfo> loopContentInfo = new List<LoopContentInfo>();

		//value すでに並び変え済み
		foreach(KeyValuePair<int, IDictionary<int, List<AppealEventRewardApiData>>> rewardGroups in _eventRewardGroupDict) {
			// The label is named after its page key. DestoryTabLabels and Update both rely on that
			// numeric name.
			GameObject		copyLbl = UtilComponent.CopyGameObject(_lblBase.gameObject, _loopContents.transform, true, rewardGroups.Key.ToString());

			//ラベル設定
			UILabel	setLabel	= copyLbl.GetComponent<UILabel>();

			MstEventAppealMapData EventMap = null;
			// Linear search for the master map whose mapNo is the page key plus one, which undoes
			// the mapNo - 1 keying in CreateGetItemList.
			foreach(KeyValuePair<int, MstEventAppealMapData> tmpEventMap in Cache.mst.eventAppealMapData[_eventId]) {
				if(tmpEventMap.Value.mapNo == (rewardGroups.Key + 1)) {
					EventMap = tmpEventMap.Value;
					break;
				}
			}

			//ページ名
			UtilComponent.SetLabel(setLabel, EventMap.GetMapName());
				loopContentInfo.Add(new LoopContentInfo(copyLbl));
		}


		// Tabs are passed in the dictionary's enumeration order.
		_loopContents.Init(loopContentInfo.ToArray());
	}

	private void SetGiftTab() {

		//ラベルの生成
		List<LoopContentInfo> loopContentInfo = new List<LoopContentInfo>();

		//アイテムの数
		int itemCount = Cache.mst.mstEventExchangeDataWithKeyValue(_eventId.ToString()).Count;

		foreach(KeyValuePair<int, List<MstEventExchangeData>> giftGroups in _eventGiftGroupDict) {

			//数の割り出し
			int listStart = giftGroups.Key * APP_DEFINE.EVENT.REWARD_LIST_COUNT + 1;	// 開始ナンバー(0からの連番なため、1加算します)
			// Range shown on the tab. Example with a size of 10 and 23 items: key 0 gives 1 to 10,
			// and key 2 gives 21 to 30, which is clamped to 23.
			int listEnd   = (giftGroups.Key + 1) * APP_DEFINE.EVENT.REWARD_LIST_COUNT;	// 終了ナンバー

			if(itemCount < listEnd) {
				listEnd = itemCount;
			}

			GameObject		copyLbl = UtilComponent.CopyGameObject(_lblBase.gameObject, _loopContents.transform, true, giftGroups.Key.ToString());

			//ラベル設定
			UILabel	setLabel	= copyLbl.GetComponent<UILabel>();

			UtilComponent.SetLabel(setLabel, string.Format(APP_DEFINE.EVENT.REWARD_FORMAT, listStart, listEnd));
			loopContentInfo.Add(new LoopContentInfo(copyLbl));

		}

		_loopContents.Init(loopContentInfo.ToArray());
	}

	/// <summary>
	/// ラベル削除
	/// </summary>
	protected void DestoryTabLabels() {

		int labelNumber;
		//sceneからオブジェクト達を収集しています
		foreach(GameObject child in UtilComponent.GetAllChildren(_loopContents.gameObject)) {
			// Only children whose names parse as integers are destroyed, so the page labels go and
			// any other children of the tab strip stay.
			if(int.TryParse(child.name, out labelNumber)) {
				Destroy(child);
			}
		}
	}

	private void SetItemList() {

		// _isSwitching and the zero alpha stay set until WaitCreateListCoroutine turns them back.
		_isSwitching = true;
		SetPanelAlpha(0);

		string title = string.Empty;
		if(_isViewRewardList) {
			title = MESSAGE_DEFINE.MODAL.EVENT_CONTENT_REWARD_TITLE;
			SetViewRewardList();
		}
		else {
			title = MESSAGE_DEFINE.MODAL.EVENT_REWARD_GIFT_TITLE;
			SetViewGiftList();
		}
		UtilComponent.SetLabel(lblTitle, title);

		SetSwitchButtonSprite();
	}

	/// <summary>
	/// _currentObjNo must be a key that exists in _eventGiftGroupDict; int.Parse and the indexer
	/// both throw otherwise.
	/// </summary>
	private void SetViewGiftList() {
		//まずは削除
		UtilComponent.DestroyChildren(_tblList.gameObject);

		//ナンバーを記録する
		int nowPageNo =  int.Parse(_currentObjNo);

		//所持しているチケットデータの一覧?
		List<MstEventExchangeData> giftDatas = _eventGiftGroupDict[nowPageNo];

		foreach(MstEventExchangeData giftData in giftDatas) {
			EventGiftDataView giftDataView  = PrefabBehaviour.Load<EventGiftDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_GIFT_DATA_VIEW, _tblList.transform, String.Format("gift_{0}", giftData.exchangeId));
			// For items whose repeatTerms is not 1, the item and the offer are shown against the
			// user's appeal points. Items with repeatTerms of 1 get only the note view.
			if(giftData.repeatTerms != 1) {
				//引換回数を消費してチケット付与
				//アイテム内容設定
				giftDataView.SetItemLabel((APP_DEFINE.DROP_TYPE)giftData.itemType, giftData.itemId, giftData.itemQuantity);
				//特典内容
				giftDataView.SetGiftInfo( giftData, _userAppealPt, MESSAGE_DEFINE.EVENT.APPEAL_POINT_COUNT);
			}
			else {
				giftDataView.SetActiveNote(giftData, MESSAGE_DEFINE.EVENT.APPEAL_POINT_COUNT);
			}
			giftDataView.ViewWillApper();
		}

		StartCoroutine(WaitCreateListCoroutine());
	}



	/// <summary>
	/// Builds one group view for each mission on the current page, marks it cleared from the user's
	/// mission status and titles it with the master mission name.
	/// </summary>
	protected void SetViewRewardList() {

		//まずは削除
		UtilComponent.DestroyChildren(_tblList.gameObject);

		//ナンバーを記録する
		int nowPageNo =  int.Parse(_currentObjNo);

		//ページのデータで囲む
		foreach(KeyValuePair<int, List<AppealEventRewardApiData>> missionData in _eventRewardGroupDict[nowPageNo]) {
			AppealEventRewardGroupView rewardGroupView = PrefabBehaviour.Load<AppealEventRewardGroupView>(PREFAB_PATH.PARTS.EVENT.APPEA_EVENT_REWARD_GROUP_VIEW, _tblList.transform, "reward");
			rewardGroupView.ViewWillApper();

			int mapId = _topUIData.GetMapIdFromMissionId(missionData.Key);
			// The mission is first mapped to its map id, and that map's user data then gives the
			// mission status.
			bool mIsClear = _topUIData.GetUserMapData(mapId)._userContentData[missionData.Key]._missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR;
			rewardGroupView.CreateRewardData(missionData.Value, mIsClear, Cache.mst.eventAppealContentData[_eventId][missionData.Key].GetMissionName());

		}

		StartCoroutine(WaitCreateListCoroutine());

	}

	/// <summary>
	/// Waits 0.3 seconds, then repositions the table, resets the scroll view, shows the panel and
	/// clears _isSwitching, one frame apart. The base ViewActionWillApper runs here, once, after
	/// the first list is ready.
	/// </summary>
	protected System.Collections.IEnumerator WaitCreateListCoroutine() {

		yield return new WaitForSeconds(0.3f);

		//ばら配置
		_tblList.Reposition();
		yield return null;

		//scrollView初期位置設定
		_scrollView.ResetPosition();
		yield return null;

		SetPanelAlpha(1);
		yield return null;

		_isSwitching = false;
		yield return null;

		if(_isFirst) {
			_isFirst = false;
			base.ViewActionWillApper();
		}
	}


	/// <summary>
	/// トグル用ボタン
	/// </summary>
	public void OnToggle() {
		if(isProcess) { return; }

		// Set before SetTab so Update and input stay blocked while the tabs and list rebuild.
		_isSwitching = true;

		// No sound on the automatic first call from ViewActionWillApper.
		if(!_isFirst) {
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		}

		_isViewRewardList = !_isViewRewardList;
		// Each mode switch starts again at the first page.
		_currentObjNo = "0";

		SetTab();
		SetItemList();
	}

	/// <summary>
	/// 矢印ボタン
	/// </summary>
	public void OnArrow(Transform transform) {
		// Ignored while busy or while the tab strip is still animating.
		if(isProcess || _loopContents.isPlaying) { return; }

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// The arrow's side is taken from its local X. A positive X moves to the next tab, and zero
		// or a negative X moves to the previous one.
		if(0f < transform.localPosition.x) {
			_loopContents.Next();
		} else {
			_loopContents.Preb();
		}
	}
}
