/*
 * Drives the event box gacha exchange top screen. SetData stores the user and master box data and
 * the roll and reset callbacks. ViewActionWillApper builds the tabs on first display and then
 * refreshes through OnTabButton, so SetData has to run before the view appears. Each tab change
 * updates the header (draw count, gauge, roll buttons, reset cover) and either refreshes the item
 * grid in place or rebuilds it. Roll and reset presses are checked against the current tab's data,
 * and only valid requests reach the stored callbacks with the master box id. _selectTabIndex,
 * _tabList and dispStepData are read by every button handler to find the current box.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

//-----------------------------------------------------------------------
// イベントドロップ交換所のトップ
//-----------------------------------------------------------------------
public class EventBoxGachaTopDataView : PrefabBehaviour
{
	[SerializeField]
	DataViewListComponent dataListView = null;

	[SerializeField]
	UIGrid grid = null;

	[SerializeField]
	UIScrollView scrollView = null;

	[SerializeField]
	UnityEngine.GameObject spacer1 = null;

	[SerializeField]
	UnityEngine.GameObject spacer2 = null;

	[SerializeField, DisplayName("単発ボタン")]
	EventBoxGachaButtonDataView oneButton = null;

	[SerializeField, DisplayName("複数ボタン")]
	EventBoxGachaButtonDataView multipulButton = null;

	[SerializeField]
	TabMenu tabMenu = null;

	[SerializeField, DisplayName("BOX名")]
	UILabel boxNameLabel = null;

	[SerializeField, DisplayName("引いた回数")]
	UILabel rollCountLabel = null;

	[SerializeField, DisplayName("進捗率")]
	UISlider rollGauge = null;

	[SerializeField, DisplayName("進捗率最大時の色")]
	Color rollGaugeMaxColor;


	[SerializeField, DisplayName("ピックアップ画像")]
	List<GameImageView> pickupView = null;

	[SerializeField, DisplayName("ピックアップ切り替えボタン")]
	UnityEngine.GameObject pickupArrow = null;

	[SerializeField, DisplayName("リセットボタンカバー")]
	UnityEngine.GameObject coverResetButton = null;

	[SerializeField, DisplayName("画面左右端のマージンの値")]
	int marginWidth = 0;

	[SerializeField, DisplayName("マージンを入れる場合右の値を変更するアンカー")]
	UIRect[] changeRightAnchors;

	[SerializeField, DisplayName("マージンを入れる場合左の値を変更するアンカー")]
	UIRect[] changeLeftAnchors;

	/// <summary>
	/// Items for the current box; replaced by SetData and by OnTabButton when user data exists, and
	/// sorted in place by CreateList.
	/// </summary>
	List<UserEventBoxGachaItemData> dispItemList = null; // 表示用アイテムデータリスト
	int _eventId;
	List<TabMenu.TabData> _tabList = new List<TabMenu.TabData>();
	System.Action<int, int> _rollAction;
	System.Action<int> _resetAction;
	IDictionary<int, UserEventBoxGachaData> _userGachaDictionary;
	IDictionary<int, MstEventBoxGachaData> _gachaDictionary;
	List<UserEventBoxGachaData> _userGachaList;
	/// <summary>
	/// Item views of the built grid keyed by lineupNo; OnTabButton compares its count with
	/// dispItemList to decide between refresh and rebuild.
	/// </summary>
	Dictionary<int, EventBoxGachaItemDataView> itemViewDictionary = new Dictionary<int, EventBoxGachaItemDataView>();
	float _expandValue = 1f;
	int _selectTabIndex = 0;
	/// <summary>
	/// Captured in Awake, before UpdateTop can recolor the gauge, so a non-full gauge can return to
	/// it.
	/// </summary>
	Color rollGaugeDefaultColor;
	/// <summary>
	/// Step master data from the last UpdateTop; the roll and reset handlers read its isLastStep
	/// flag.
	/// </summary>
	MstEventBoxGachaStepData dispStepData = null;
	/// <summary>
	/// True when the last built grid has an item whose master data has isReset set; it selects the
	/// refusal message in OnResetButton.
	/// </summary>
	bool isWinningPrize = false;

	public override void Awake()
	{
		this.Initialize();
		if (null != rollGauge)
		{
			rollGaugeDefaultColor = rollGauge.foregroundWidget.color;
		}
		// Runs only here; each call multiplies the grid cell width and tab max size again.
		AdjustExpandedView();
		return;
	}

	/// データ初期化
	public override void Initialize()
	{
		this.isAutoInActive = true;
		this.isDestory = false;
		// inspecter設定のボタン処理
		oneButton.Init(OnOneButton);
		multipulButton.Init(OnMultipulButton);
		return;
	}

	protected override void ViewActionWillApper()
	{
		// The tabs are built only on the first display; later appearances only refresh the
		// selected tab.
		if (!despleyed)
		{
			SettingTabMenu();
		}
		ViewUpdate();
		ViewDidApper();
		return;
	}

	public void ViewUpdate()
	{
		// BOX交換所画面リフレッシュ処理
		OnTabButton(_selectTabIndex);
	}

	/// 表示情報登録
	public void SetData(int eventId, 
	                    Dictionary<int, UserEventBoxGachaData> dic, 
	                    System.Action<int, int> rollAction, 
	                    System.Action<int> resetAction,
	                    bool isResetTab = true)
	{
		// 渡されてきたデータの中身がない場合は、ないパターンのデータ表示処理を行なう
		if (dic == null || dic.Count <= 0 ) 
		{
			// An empty or null dictionary falls back to the master-only overload, which shows the
			// first master box at step 1.
			SetData(eventId, rollAction, resetAction, isResetTab);
			return;
		}
		_userGachaDictionary = dic;
		_rollAction = rollAction;
		_resetAction = resetAction;
		_userGachaList = new List<UserEventBoxGachaData>(_userGachaDictionary.Values);
		// ガチャがあった場合、1タブ目ガチャの1段目の画像を表示させておく
		dispItemList = new List<UserEventBoxGachaItemData> (_userGachaList [0].dicContentsInfo.Values);
		_gachaDictionary = Cache.mst.GetEventBoxGachaDictionary (eventId);
		if (isResetTab)
		{
			_selectTabIndex = 0;
		}
		// Emptying the view dictionary makes the next OnTabButton see a count mismatch and rebuild
		// the grid with the new data.
		itemViewDictionary.Clear();
	}

	/// おまけ。ガチャに存在しないイベント情報の表示用。（全部1段目表示）
	public void SetData(int eventId,
	                    System.Action<int, int> rollAction, 
	                    System.Action<int> resetAction,
	                    bool isResetTab = true)
	{
		_eventId = eventId;
		_rollAction = rollAction;
		_resetAction = resetAction;
		// ガチャがなかった場合、マスターの1タブ目のガチャのリストが表示されるようにしておく 
		_gachaDictionary = Cache.mst.GetEventBoxGachaDictionary(eventId);
		// Expects at least one master box for the event; First() throws on an empty dictionary.
		MstEventBoxGachaData gachaData = _gachaDictionary.First().Value;
		// A user entry built from the master box id and 1, matching the first-step display.
		UserEventBoxGachaData userGachaData = new UserEventBoxGachaData(gachaData.id, 1);
		dispItemList = new List<UserEventBoxGachaItemData>(userGachaData.dicContentsInfo.Values);
		if (isResetTab)
		{
			_selectTabIndex = 0;
		}
		itemViewDictionary.Clear();
	} 

	// タブメニュー初期化
	public void SettingTabMenu()
	{
		// count advances even for boxes missing from master data, so each TabData index stays
		// equal to the box's position in _userGachaList, which OnTabButton indexes.
		int count = 0;
		_tabList.Clear();
		if (_userGachaList != null)
		{
			foreach (UserEventBoxGachaData userData in _userGachaList)
			{
				if (_gachaDictionary.ContainsKey(userData.gachaId))
				{
					_tabList.Add(new TabMenu.TabData(count, _gachaDictionary[userData.gachaId].id, _gachaDictionary[userData.gachaId].name));
				}
				count++;
			}
		}
		else
		{
			// Without user data, tabs follow the master dictionary's enumeration order.
			foreach (KeyValuePair<int, MstEventBoxGachaData> pair in _gachaDictionary)
			{
				_tabList.Add(new TabMenu.TabData(count, pair.Value.id, pair.Value.name));
				count++;
			}
		}
		tabMenu.SetData(_tabList, OnTabButton);
		// The pickup switch arrow is shown only when there are two or more tabs.
		UtilComponent.SetActive (pickupArrow, 1 < _tabList.Count);
	}

	/// <summary>
	/// 大きい画面に表示が広がった場合のUIの調整処理
	/// </summary>
	private void AdjustExpandedView()
	{
		var screen = AppMgrs.screen;
		// 切り出しされた現在のデバイスの画面のサイズ
		Vector2 devideSize = screen.ManualSize;
		devideSize.x = devideSize.x * AppScreenManager.SafeAreaWidthRatio;
		devideSize.y = devideSize.y * AppScreenManager.SafeAreaHeightRatio;
		// Width over height of the safe area; e.g. a 2000x1000 safe area gives 2.0.
		float devideRatio = devideSize.x / devideSize.y;
		// コンテンツの最小サイズ
		Vector2 contentSize = APP_DEFINE.SCREEN.CONTENT_MIN;
		// コンテンツの最小サイズの比率
		float contentRatio = contentSize.x / contentSize.y;
		// 今の比率がイベントコンテンツの比率に対してどのくらいの大きさなのかの比率
		float expandedRatio = devideRatio / contentRatio;
		// If the content minimum had a ratio of 1.6, a 2.0 device gives 1.25; values above 1 mean
		// the screen is wider than the content.
		_expandValue = expandedRatio;
		// Only wider screens change the layout; a ratio of 1 or less keeps the default sizes and
		// anchors.
		if (expandedRatio > 1.0f)
		{
			// 大きい画面の場合、マージンを入れるなぜ数値なのに2つ合わせているのかというと見やすくするため
			tabMenu.maxSize = Mathf.FloorToInt(tabMenu.maxSize * expandedRatio) - marginWidth;
			grid.cellWidth = grid.cellWidth * expandedRatio - marginWidth;
			// Left anchors move right by the margin and right anchors move left by it, so both
			// sides get the same inset.
			foreach (UIRect rect in changeLeftAnchors)
			{
				float defaultValue = rect.leftAnchor.absolute;
				rect.leftAnchor.Set(0f, defaultValue + marginWidth);
				rect.UpdateAnchors();
			}
			foreach (UIRect rect in changeRightAnchors)
			{
				float defaultValue = rect.rightAnchor.absolute;
				rect.rightAnchor.Set(1f, defaultValue - marginWidth);
				rect.UpdateAnchors();
			}
		}
	}

	/// アイテムリスト部分生成
	void CreateList()
	{
		// Nothing is built until SetData has supplied items.
		if( dispItemList == null ) return;
		// The spacers are moved out of the grid first so DestroyChildren does not destroy them
		// with the old item views.
		if(null != spacer1)
		{
			spacer1.transform.SetParent(this.transform);
		}
		if (null != spacer2)
		{
			spacer2.transform.SetParent(this.transform);
		}
		UtilComponent.DestroyChildren(grid.transform);
		itemViewDictionary.Clear();
		isWinningPrize = false;
		UnityEngine.GameObject prefab = UtilComponent.GetPreLoadPrefab (PREFAB_PATH.PARTS.EVENT.EVENT_BOX_GACHA_ITEM_DATA_VIEW);
		// Ascending orderNo; the subtraction comparator gives negative when a comes first.
		dispItemList.Sort((a, b) => a.mstData.orderNo - b.mstData.orderNo);
		// 全体の開きができるだけ大きくならないように、上と下に3dip 0.25dipずつ左右に開くように調整
		int imageWidth = (Mathf.RoundToInt(grid.cellWidth) - 6);
		foreach (UserEventBoxGachaItemData itemData in dispItemList)
		{
			var go = Syrobex.ObjectManager.Instantiate(prefab, grid.transform);
			EventBoxGachaItemDataView itemView = go.GetComponent<EventBoxGachaItemDataView> ();
			// 場合によってフォーカス処理やタブの初期化処理が入るので、DataViewの処理API経由で情報を渡してあげる
			itemView.SetData (itemData, imageWidth);
			itemView.ViewWillApper (null);
			// With duplicate lineupNo values only the first view is kept, so the dictionary can
			// hold fewer views than dispItemList has items.
			if (!itemViewDictionary.ContainsKey(itemData.lineupNo))
			{
				itemViewDictionary.Add (itemData.lineupNo, itemView);
			}
			// 最終ロット取得可能かどうか
			if (itemData.mstData.isReset)
			{
				isWinningPrize = true;
			}
		}
		if (null != spacer1)
		{
			// Reattached as the last child so the grid positions it after every item.
			spacer1.transform.SetParent(grid.transform);
			spacer1.transform.SetAsLastSibling();
		}
		if (null != spacer2)
		{
			// アイテム描画数の偶奇によってspacer2を動かす
			if (dispItemList.Count % 2 == 0)
			{
				UtilComponent.SetActive(spacer2, false);
			}
			else
			{				
				UtilComponent.SetActive(spacer2, true); 
				spacer2.transform.SetParent(grid.transform);
				spacer2.transform.SetAsLastSibling();
			}
		}
		// 一回スクロールがしてないときにシザー問題で描画がおかしくなるので強制リポジション
		if (null != scrollView)
		{
			scrollView.ResetPosition();
		}
		grid.Reposition();
		// Repositions immediately and also flags the grid to reposition again on its next update.
		grid.repositionNow = true;  
	} 

	/// トップ画像や、ボタン情報などの更新
	void UpdateTop(MstEventBoxGachaData gachaData, int stepId)
	{
		// With no user entry at stepId every count stays 0, so the label shows GET 0/0 and the
		// gauge keeps its previous value.
		int totalCount = 0;
		int drawCount = 0;
		int remainCount = 0;
		bool enableReset = false;
		UserEventBoxGachaData containsData = null;
		if (_userGachaDictionary != null && _userGachaDictionary.ContainsKey (stepId)) 
		{
			containsData = _userGachaDictionary [stepId];
			totalCount = containsData.totalCount;
			drawCount = containsData.drawCount;
			remainCount = containsData.remainCount;
			enableReset = containsData.isEnableReset;
		}
		UtilComponent.SetLabel(rollCountLabel, string.Format("GET {0:D}/{1:D}", drawCount, totalCount));
		// Skipping the gauge at zero total avoids dividing by zero.
		if (0 < totalCount)
		{
			rollGauge.value = (float)drawCount / (float)totalCount;
			// The cast truncates, so only a full gauge counts; e.g. 9/10 = 0.9 truncates to 0 and
			// keeps the default color.
			if ((int)rollGauge.value == 1)
			{
				rollGauge.foregroundWidget.color = rollGaugeMaxColor;
			}
			else
			{
				rollGauge.foregroundWidget.color = rollGaugeDefaultColor;
			}
		}
		dispStepData = Cache.mst.GetEventBoxGachaStep(gachaData.id, stepId);
		if (dispStepData != null)
		{
			UtilComponent.SetLabel(boxNameLabel, dispStepData.name);
			int currentItemCount = GetCount(dispStepData.itemType, dispStepData.itemId);
			// The single button offers 1 roll, or 0 once the box has nothing left.
			oneButton.SetData(dispStepData.itemType, dispStepData.itemId, (0 >= remainCount ? 0 : 1), dispStepData.itemQuantity, currentItemCount);
			// Rolls are limited by affordable count, step play count and remaining items; e.g. 25
			// owned at 3 each gives 8, playCount 10 and remain 5 give 5, result 5. itemQuantity is
			// expected above zero.
			int dispRoll = Mathf.Min( currentItemCount / dispStepData.itemQuantity,
			                          Mathf.Min (dispStepData.playCount, remainCount));
			// Fewer than 2 rolls becomes 0, so the multi button only offers what the single button
			// cannot.
			if(dispRoll < 2)
			{
				dispRoll = 0;
			}
			multipulButton.SetData(dispStepData.itemType, dispStepData.itemId, dispRoll, dispStepData.itemQuantity, currentItemCount);
		}
		if (null != pickupView)
		{
			pickupView.ForEach(e=>{
				e.LoadImage(gachaData.id);
			});
		}
		// The last step forbids reset even when the user data allows it.
		if (dispStepData != null && dispStepData.isLastStep)
		{
			enableReset = false;
		}
		// The cover is active, and so blocks the reset button, whenever reset is not allowed.
		UtilComponent.SetActive(coverResetButton, !enableReset); // リセットできるか
	}

	/// アイテムの種類ごとの所持数を応答する関数
	public static int GetCount(int type, int itemId) {
		// Unlisted drop types and item ids the user does not hold give 0.
		APP_DEFINE.DROP_TYPE dropType = (APP_DEFINE.DROP_TYPE)type;

		int count = 0;
		switch (dropType) {
		case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
			if (Cache.user.eventItemHaving.ContainsKey (itemId)) {
				count = Cache.user.eventItemHaving [itemId].itemCount;
			}
			break;
		case APP_DEFINE.DROP_TYPE.ITEM:
			if (Cache.user.useItemHaving.ContainsKey (itemId)) {
				count = Cache.user.useItemHaving [itemId].itemCount;
			}
			break;
		case APP_DEFINE.DROP_TYPE.HALL_COIN:
			count = Cache.user.stockHallCoin;
			break;
		default:
			break;
		}
		return count;
	}

	/// ボタンを押せない様にする
	public void DisableRollButton() {
		UtilComponent.SetActive (oneButton.gameObject, false);
		UtilComponent.SetActive (multipulButton.gameObject, false);
	}

	/// ボタンを押せる様にする
	public void EnableRollButton() {
		UtilComponent.SetActive (oneButton.gameObject, true);
		UtilComponent.SetActive (multipulButton.gameObject, true);
	}

	/// TabMenuコンポーネントからのコールバックでタブを変更したときのアクション
	void OnTabButton(int index)
	{
		// index is the tab index passed by TabMenu or ViewUpdate and picks the matching user box
		// below.
		var tabData = _tabList[index];
		int tabGachaId = tabData.id;
		int stepId = 1;		
		// With user data, items and step come from the box at the same index; without it,
		// dispItemList stays as SetData left it and the step is 1.
		if (_userGachaList != null && 0 < _userGachaList.Count)
		{
			dispItemList = new List<UserEventBoxGachaItemData> (_userGachaList [index].dicContentsInfo.Values);
			stepId = _userGachaList [index].stepId;
		}
		// 全体の開きができるだけ大きくならないように、上と下に3dip 0.25dipずつ左右に開くように調整
		int imageWidth = (Mathf.RoundToInt(grid.cellWidth) - 6);

		if (_gachaDictionary != null && _gachaDictionary.ContainsKey (tabGachaId))
		{
			MstEventBoxGachaData mstData = _gachaDictionary[tabGachaId];
			if (mstData.isOpen)
			{
				// Same tab and same item count as the built views: views are updated in place by
				// lineupNo; otherwise the grid is rebuilt.
				if (dispItemList.Count == itemViewDictionary.Count && _selectTabIndex == index)
				{
					UpdateTop(_gachaDictionary[tabGachaId], stepId);
					foreach (UserEventBoxGachaItemData itemData in dispItemList)
					{
						if (itemViewDictionary.ContainsKey(itemData.lineupNo))
						{
							itemViewDictionary[itemData.lineupNo].SetData(itemData, imageWidth);
						}
					}
					// 一回スクロールがしてないときにシザー問題で描画がおかしくなるので強制リポジション
					if (null != scrollView)
					{
						scrollView.ResetPosition();
					}
				}
				else
				{
					UpdateTop(_gachaDictionary[tabGachaId], stepId);
					CreateList();
				}
				
				// Only an opened box becomes the selected tab.
				_selectTabIndex = index;
			}
			else
			{
				// 解放されていないのでその時間をモーダルで表示してThe End
				DialogManager.Show<MessageDialogController>(false)
					.SetButtonType (APP_DEFINE.MODAL.BUTTON_TYPE.NONE)
						.SetMessage (string.Format(MST_MESSAGE.BOX_GACHA.TO_BE_RELEASED, 
						                           mstData.openDate.ToString(MST_MESSAGE.FORMAT.DATE_FORMAT)), 0)
					.SetDecideButton(MESSAGE_DEFINE.BUTTON.YES,  APP_DEFINE.SE_ID.DONE, (object[] _) =>
					{
						// Closing the dialog re-selects the previous tab, since _selectTabIndex
						// was not changed for the locked box.
						tabMenu.EnableTabButton(_selectTabIndex);
					},0);
			}
		}
	}

	/// １回チャレンジボタンを押したときの挙動
	public void OnOneButton ()
	{
		if(null == oneButton)
		{
			return;
		}
		// The button supplies its roll count and whether the user can afford it.
		OnRollButton(oneButton.Rool, oneButton.isRool);
	}

	/// 最大チャレンジボタンを押したときの挙動
	public void OnMultipulButton ()
	{
		if( null == multipulButton)
		{
			return;
		}
		OnRollButton(multipulButton.Rool, multipulButton.isRool);
	}

	/// <summary>
	/// 共通ロール処理
	/// </summary>
	/// <param name="roll">回す回数</param>
	/// <param name="isRool">回せるか </param>
	void OnRollButton(int roll, bool isRool)
	{
		var tabData = _tabList[_selectTabIndex];
		int tabGachaId = tabData.id;
		// マスターデータを持っていない場合はガチャの現在の情報が正しくないので何もしません
		MstEventBoxGachaData mstData = null;
		if (_gachaDictionary != null && _gachaDictionary.ContainsKey(tabGachaId))
		{
			mstData = _gachaDictionary[tabGachaId];
		}
		// Without master data for the current tab the press is ignored.
		if (mstData == null)
		{
			return;
		}
		// Checks run in order: box out of term, box empty (or last step), then items not enough;
		// the first match is shown.
		string errorMessage = string.Empty;
		if (!mstData.isShow)
		{
			errorMessage = MST_MESSAGE.BOX_GACHA.OUT_OF_TERM;
		}
		else if (_userGachaList != null && 0 >= _userGachaList[_selectTabIndex].remainCount)
		{
			errorMessage = MST_MESSAGE.BOX_GACHA.EMPTY_BOX;
			if (dispStepData != null && dispStepData.isLastStep)
			{
				errorMessage = MST_MESSAGE.BOX_GACHA.LAST_STEP;
			}
		}
		else if (!isRool)
		{
			errorMessage = MST_MESSAGE.BOX_GACHA.ITEM_NOT_ENOUGH;
		}
		if (string.IsNullOrEmpty (errorMessage)) {
			if(null != _rollAction)
			{
				// The callback receives the roll count and the master box id.
				_rollAction (roll, mstData.id);
			}
		} else {
			DialogManager.Show<ButtonStandardDialogController>(false)
				.SetButtonType (APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
					.SetMessage(errorMessage, 0)
					.SetDecideButton(MST_MESSAGE.BUTTON.OK,  APP_DEFINE.SE_ID.DONE, null, 0);
		}
	}

	/// リセットボタンを押したときの挙動
	public void OnResetButton()
	{
		// A reset is offered only when the current user box allows it and is not on the last step;
		// otherwise a refusal message is shown.
		var tabData = _tabList[_selectTabIndex];
		int tabGachaId = tabData.id;
		// マスターデータを持っていない場合はガチャの現在の情報が正しくないので何もしません
		MstEventBoxGachaData mstData = null;
		if (_gachaDictionary != null && _gachaDictionary.ContainsKey(tabGachaId))
		{
			mstData = _gachaDictionary[tabGachaId];
		}
		string errorMessage = string.Empty;
		if (_userGachaList != null && 0 < _userGachaList.Count)
		{
			UserEventBoxGachaData containsData = _userGachaList[_selectTabIndex];
			if (null != containsData)
			{
				bool enableReset = containsData.isEnableReset;
				if (enableReset)
				{
					if (dispStepData != null && dispStepData.isLastStep)
					{
						errorMessage = MST_MESSAGE.BOX_GACHA.LAST_STEP;
					}
					else
					{
						// リセットできるならリセットできる表示
						DialogManager.Show<EventBoxGachaResetDialogController>(false)
							.SetData(mstData, containsData.stepId)
								.SetDecideButton(MST_MESSAGE.BUTTON.CHANGE, APP_DEFINE.SE_ID.DONE, (object[] _) =>
						         {
							// The reset callback runs only after the user confirms the dialog.
							if (_resetAction != null)
							{
								_resetAction(mstData.id);
							}
						},0);
					}
				}
				else
				{
					// The refusal text depends on whether the current grid has a reset item.
					if (!isWinningPrize)
					{
						errorMessage = MST_MESSAGE.BOX_GACHA.FORTUNE_ENOUGH_NO_WINNING_PRIZE;
					}
					else
					{
						errorMessage = MST_MESSAGE.BOX_GACHA.FORTUNE_ENOUGH;
					}
				}
			}
		}
		else
		{
			// Without user data there is no box to reset, so the same refusal messages are used.
			if (!isWinningPrize)
			{
				errorMessage = MST_MESSAGE.BOX_GACHA.FORTUNE_ENOUGH_NO_WINNING_PRIZE;
			}
			else
			{
				errorMessage = MST_MESSAGE.BOX_GACHA.FORTUNE_ENOUGH;
			}
		}
		if (!string.IsNullOrEmpty (errorMessage)) {
			DialogManager.Show<ButtonStandardDialogController>(false)
				.SetButtonType (APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
					.SetMessage(errorMessage, 0)
					.SetDecideButton(MST_MESSAGE.BUTTON.BACK,  APP_DEFINE.SE_ID.DONE, null, 0);
		}
	}

	/// ページを次のタブに進める
	public void OnNextButton()
	{
		var nextTabIndex = _selectTabIndex + 1;
		// Past the last tab wraps to 0; e.g. 3 tabs at index 2 go to 0.
		if ((_tabList.Count - 1) < nextTabIndex)
		{
			nextTabIndex = 0;
		}
		tabMenu.EnableTabButton(nextTabIndex);
	}

	/// ページを前のタブに進める
	public void OnBackButton()
	{
		var nextTabIndex = _selectTabIndex - 1;
		// Before the first tab wraps to the last.
		if (0 > nextTabIndex)
		{
			nextTabIndex = _tabList.Count - 1;
		}
		tabMenu.EnableTabButton(nextTabIndex);
	}

	/// <summary>
	/// Opens the lineup dialog for the current tab's master box; nothing happens when master data
	/// is missing.
	/// </summary>
	public void OnDetailButton()
	{
		var tabData = _tabList[_selectTabIndex];
		int tabGachaId = tabData.id;
		// マスターデータを持っていない場合はガチャの現在の情報が正しくないので何もしません
		if (_gachaDictionary != null && _gachaDictionary.ContainsKey(tabGachaId))
		{
			DialogManager.Show<EventBoxGachaLineupDialogController>(false)
				.SetData(_gachaDictionary[tabGachaId]);
		}
	}
}
