/*
 * Drives the deck formation screen. Each time the screen appears it rebuilds one DeckDataView per
 * deck in the user cache under the grid and keeps the grid hidden. It then scrolls to the main
 * deck or the last active deck and reveals the grid a few frames later. Update polls the centered
 * child every frame, and when the active deck changes it refreshes labels, arrows, page dots and
 * button states. Recommended formation, reset, rename and main-deck selection each send an API
 * request, and the success callback refreshes from the cache, rebuilds and re-centers. isReset and
 * isDeckSet carry a finished edit into the next appearance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using Vectrosity;

public class CharaFormationPanelController : PanelController
{
	public Transform trDeckParent;
	public ScrollPointComponent scrollPoint;
	public GameObject activeObj;
	public UICenterOnChild centerOnChild;
	public UIPanel uiPanel;
	public GameObject leftArrow;
	public GameObject rightArrow;
	public UIScrollView scrollView;

	public GameObject resetShadow;
	public BoxCollider resetCollider;

	public UILabel lblDeckName;
	public UILabel lblAttrRed;
	public UILabel lblAttrGreen;
	public UILabel lblAttrBlue;
	public UILabel lblSkillName;
	public UILabel lblSkillExplain;
	public UILabel lblChangeDeckName;
	public UILabel lblSetMainDeck;
	public UILabel lblMainDeck;
	public UILabel lblDeckNameTitle;
	public UILabel lblGroupFormation;
	public UILabel lblRecommendFormation;
	public UILabel lblResetFormation;

	public GameObject notMainDeck;
	public GameObject mainDeck;

	public GameObject objUpStatusButton;			//!< 覚醒ステータスアップ発動ボタン
	[SerializeField] private GameObject objActiveBroochButton;	//!< 発現ブローチボタン

	/// <summary>
	/// Number of slots a recommended formation fills; it is also the length of the slot priority
	/// table in CreateRecommendedDeck.
	/// </summary>
	const int DECK_MAX_COUNT = 5;
	/// <summary>
	/// Sentinel whose string form "-1" marks a deck with no center chara as not created; the same
	/// string fills empty slots in a recommended formation.
	/// </summary>
	const int NOT_CREATE_DECK_ID = -1;
	/// <summary>
	/// Deck numbers at the two ends of the carousel; CheckArrow hides the arrow that would point
	/// past them.
	/// </summary>
	const int FIRST_DECK_NO = 1;
	const int LAST_DECK_NO = 5;

	DeckDataView activeDeckData;
	/// <summary>
	/// Deck views keyed by deck number. Rebuilds overwrite entries by key, so OnArrow can look up a
	/// neighbour with deckNo ± 1.
	/// </summary>
	IDictionary<int, DeckDataView> deckDic;
	DeckDataView mainDeckData;

	/// <summary>
	/// Holds the requested name until the rename call succeeds, because the success callback
	/// receives no name.
	/// </summary>
	string saveDeckName = string.Empty;
	/// <summary>
	/// Set by a successful reset or recommended edit so the next appearance re-reads the centered
	/// deck. ScrollToCneterActive clears both flags when it lands on a main or uncreated deck.
	/// </summary>
	bool isReset = false;
	bool isDeckSet = false;
	/// <summary>
	/// Set once a deck has been centered after a build; OnArrow checks it together with
	/// activeDeckData.
	/// </summary>
	bool isDeckCreate = false;

	protected override void ViewActionPrep ()
	{
		// Created once here and reused by every later CreateUserDeckList call.
		deckDic = new Dictionary<int, DeckDataView> ();

		SetButtonLabels();
		ViewPreped();
	}


	void SetButtonLabels ()
	{
		lblChangeDeckName.SetLabel(MST_MESSAGE.DECK.CHANGE_DECK_NAME_BUTTON);
		lblSetMainDeck.SetLabel(MST_MESSAGE.DECK.SET_MAIN_DECK);
		lblMainDeck.SetLabel(MST_MESSAGE.DECK.MAIN_DECK);
		lblDeckNameTitle.SetLabel(MST_MESSAGE.DECK.DECK_NAME_TITLE);
		lblGroupFormation.SetLabel(MST_MESSAGE.DECK.GROUP_FORMATION);
		lblRecommendFormation.SetLabel(MST_MESSAGE.DECK.RECOMMEND_FORMATION);
		lblResetFormation.SetLabel(MST_MESSAGE.DECK.RESET_FORMATION);
	}

	protected override void ViewActionWillApper ()
	{
		// Each appearance clears the temporary group data and rebuilds the views. One frame later
		// it scrolls to the last active deck if the panel was shown before, and to the main deck
		// otherwise.
		Cache.charaSynthesisData.tmpGroupDict = null;
		CreateUserDeckList ();

		if (despleyed)
		{
			CallbackWaitForFrame (()=>ScrollToCneterActive(), 1);
		} else 
		{
			CallbackWaitForFrame(()=>ScrollToCneter(), 1);
		}

		// After a reset or recommended edit, the centered deck is re-read as the active deck one
		// frame later.
		if (isReset || isDeckSet) {
			CallbackWaitForFrame (() => SetActiveDeckData (), 1);
		}

		ViewDidApper ();
	}


	void ApperDeckParent()
	{
		trDeckParent.gameObject.SetActive(true);
	}

	/// <summary>
	/// 編成可能な最新の状態に変更する。
	/// </summary>
	void SetActiveDeckData()
	{
		// The grid hidden by CreateUserDeckList is shown two frames later.
		CallbackWaitForFrame (() => ApperDeckParent (), 2);

		var centeredObject = trDeckParent.GetComponent<UICenterOnChild>().centeredObject;
		activeObj = centeredObject;

		// If nothing is centered, activeDeckData keeps its previous value.
		if (activeObj != null) {
			activeDeckData = activeObj.GetComponent<DeckDataView> ();
		}
		isDeckCreate = true;
		this.SetActivateUpStatusButton();
	}


	/// <summary>
	/// 編成データを取得
	/// 左右で切り替わったらスクロールポイントの変更
	/// </summary>
	public void Update()
	{
		// When the centered child differs from the cached activeObj, that deck becomes active. The
		// page dot, arrows, labels and reset button then follow it; the dot index is deckNo − 1,
		// so deck 1 maps to point 0.
		var centeredObject = trDeckParent.GetComponent<UICenterOnChild>().centeredObject;
		if (centeredObject != null && centeredObject != activeObj)
		{
			activeObj = centeredObject;
			activeDeckData = activeObj.GetComponent<DeckDataView> ();
			scrollPoint.SwitchingPoint(activeDeckData.userDeckData.deckNo - 1);
			CheckArrow();
			SetLabels();

			// Reset is disabled for the main deck and for a deck whose center id is the "-1"
			// sentinel.
			if (activeDeckData.userDeckData.isMain || (activeDeckData.userDeckData.centerCharaUniqueId == NOT_CREATE_DECK_ID.ToString()))
			{
				ResetEnable(false);
			}
			else
			{
				ResetEnable(true);
			}

			this.SetActivateUpStatusButton();
		} else {
			// With no deck change, a pending formation-set flag from the cache re-enables reset
			// and refreshes labels. Clearing the flag makes this happen only once.
			if (Cache.charaSynthesisData.isFormationSetFlg) {
				ResetEnable (true);
				Cache.charaSynthesisData.isFormationSetFlg = false;
				SetLabels ();
			}
			return;
		}
	}

	public void ScrollToCneter()
	{
		// Walks deckDic in enumeration order to find the main deck, using its position to move the
		// clip offset and the scroll view by count × cellWidth in opposite directions. For
		// example, the third entry with cellWidth 600 gives clipOffset.x 1200 and localPosition.x
		// −1200. If no deck is main, the loop ends without changes and the grid stays hidden.
		int count = 0;
		foreach (KeyValuePair<int ,DeckDataView> data in deckDic)
		{
			if (data.Value.userDeckData.isMain)
			{
				var grid = trDeckParent.GetComponent<UIGrid>();
				var cellWidth = grid.cellWidth;

				scrollView.panel.clipOffset = new Vector2(count * cellWidth, scrollView.panel.clipOffset.y);
				scrollView.transform.localPosition = new Vector3(-count * cellWidth,scrollView.transform.localPosition.y ,scrollView.transform.localPosition.z);

				mainDeckData = data.Value;
				activeDeckData = data.Value;

				centerOnChild.CenterOn(deckDic[activeDeckData.userDeckData.deckNo].transform);

				scrollPoint.SwitchingPoint(activeDeckData.userDeckData.deckNo - 1);
				CheckArrow();
				SetLabels();

				// The main deck starts with reset disabled, matching the rule in Update.
				ResetEnable(false);
				CallbackWaitForFrame(()=>ApperDeckParent(), 2);
				isDeckCreate = true;
				this.SetActivateUpStatusButton();
				return;
			}
			count++;
		}
	}

	public void ScrollToCneterActive()
	{
		// Uses the same offset calculation as ScrollToCneter, but targets the deck whose number
		// matches activeDeckData. It then swaps activeDeckData for the freshly built view with
		// that number.
		int count = 0;
		foreach (KeyValuePair<int ,DeckDataView> data in deckDic)
		{
			if (data.Value.userDeckData.deckNo == activeDeckData.userDeckData.deckNo)
			{
				var grid = trDeckParent.GetComponent<UIGrid>();
				var cellWidth = grid.cellWidth;

				scrollView.panel.clipOffset = new Vector2(count * cellWidth, scrollView.panel.clipOffset.y);
				scrollView.transform.localPosition = new Vector3(-count * cellWidth,scrollView.transform.localPosition.y ,scrollView.transform.localPosition.z);
				activeDeckData = data.Value;
				scrollPoint.SwitchingPoint(activeDeckData.userDeckData.deckNo - 1);
				CheckArrow();
				SetLabels();

				// Reset is enabled only for a created, non-main deck; otherwise any pending reset
				// or set flag is cleared.
				if (!activeDeckData.userDeckData.isMain && 
				   (activeDeckData.userDeckData.centerCharaUniqueId != NOT_CREATE_DECK_ID.ToString())) {
					ResetEnable (true);
				} else {
					ResetEnable (false);
					isReset = false;
					isDeckSet = false;
				}

				CallbackWaitForFrame (() => ApperDeckParent (), 2);
				isDeckCreate = true;
				this.SetActivateUpStatusButton();
				return;
			}
			count++;
		}
		// If no deck number matched, the grid is still revealed, after five frames.
		CallbackWaitForFrame (() => ApperDeckParent (), 5);
	}




	public void CheckArrow()
	{
		// Deck 1 hides the left arrow and deck 5 hides the right arrow; any other number shows
		// both.
		bool leftArrowSw = activeDeckData.userDeckData.deckNo == FIRST_DECK_NO ? false : true;
		bool rightArrowSw = activeDeckData.userDeckData.deckNo == LAST_DECK_NO ? false : true;

		leftArrow.SetActive(leftArrowSw);
		rightArrow.SetActive(rightArrowSw);
	}
		

	/// <summary>
	/// Ons the arrow.
	/// </summary>
	/// <param name="transform">Transform.</param>
	public void OnArrow(Transform transform)
	{
		if (isDeckCreate && activeDeckData == null)
		{
			new AppException(APP_DEFINE.ERROR.FE31104);
		}

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
		// The arrow's horizontal scale picks the direction. A positive x scale centers deckNo + 1
		// and anything else centers deckNo − 1; for example, on deck 3 an arrow with x scale −1
		// centers deck 2.
		int tellUs = -1;
		if (0f < transform.localScale.x)
		{
			tellUs = 1;
		}
		centerOnChild.CenterOn(deckDic[activeDeckData.userDeckData.deckNo + tellUs].transform);
	}

	public void SetLabels()
	{
		notMainDeck.SetActive(!activeDeckData.userDeckData.isMain);
		mainDeck.SetActive(activeDeckData.userDeckData.isMain);

		// The name is read from the user cache by deck number rather than from the view. The
		// attribute sums use #,0 grouping, so 12345 shows as 12,345.
		lblDeckName.SetLabel(Cache.user.deck[activeDeckData.userDeckData.deckNo].name);
		lblAttrRed.SetLabel(string.Format("{0:#,0}", activeDeckData.userDeckData.sumAttributeRedValue));
		lblAttrBlue.SetLabel(string.Format("{0:#,0}", activeDeckData.userDeckData.sumAttributeBlueValue));
		lblAttrGreen.SetLabel(string.Format("{0:#,0}", activeDeckData.userDeckData.sumAttributeGreenValue));

		if (activeDeckData.userDeckData.centerCharaData != null)
		{
			lblSkillName.SetLabel(activeDeckData.userDeckData.centerCharaData.centerSkillName);
			lblSkillExplain.SetLabel(activeDeckData.userDeckData.centerCharaData.centerSkillComment);
		} else 
		{
			// A deck without center chara data shows the no-skill name and description messages.
			lblSkillName.SetLabel(MST_MESSAGE.CHARA.CHARA_NO_SKILL_NAME_CENTER);
			lblSkillExplain.SetLabel(MST_MESSAGE.CHARA.CHARA_NO_SKILL_DESCRIPTION);
		}
	}

	void ResetEnable(bool resetEnable)
	{
		// Disabling shows the shadow over the reset button and turns off its collider so it
		// ignores taps.
		resetShadow.SetActive(!resetEnable);
		resetCollider.enabled = resetEnable;
	}

	void CreateUserDeckList()
	{
		// Destroys the old views and creates one view per cached deck, named unit_ plus the deck
		// number, with slot taps routed to GoCharaListPanel. The grid is repositioned and then
		// hidden; callers reveal it after scrolling.
		trDeckParent.DestroyChildren();

		foreach (KeyValuePair<int ,UserDeckData> data in Cache.user.deck)
		{
			var dataView = PrefabBehaviour.Load<DeckDataView>(PREFAB_PATH.PARTS.CHARA.DECK_DATA_VIEW, trDeckParent, "unit_" + data.Value.deckNo);
			dataView.InitFormation(data.Value, GoCharaListPanel);
			
			if (deckDic.ContainsKey(dataView.userDeckData.deckNo))
			{
				deckDic[dataView.userDeckData.deckNo] = dataView;
			} else {
				deckDic.Add(dataView.userDeckData.deckNo, dataView);
			}
			dataView.ViewWillApper ();
		}

		trDeckParent.GetComponent<UIGrid>().Reposition();
		trDeckParent.gameObject.SetActive(false);
	}

	/// <summary>
	/// リストの表示
	/// </summary>
	protected void GoCharaListPanel(BaseDataView baseDataView)
	{
		// The tapped slot's current chara, when present, is added to the option's removal ids. The
		// scene then moves to the chara list for that deck and slot.
		var charaDataView = (CharaDataView)baseDataView;

		var option = new CharaFormationListPanelDisplayOption (Cache.user.deck[charaDataView.DeckNo], charaDataView.userCharaData, charaDataView.SlotId);
		if (charaDataView.userCharaData != null)
		{
			option.AddRemoveCharaIds(charaDataView.userCharaData.charaUniqueId);
		}
		
		AppMgrs.scene.Next(option);
	}



	/// <summary>
	/// おすすめのデッキ編成を作る
	/// </summary>
	void CreateRecommendedDeck(APP_DEFINE.SORT.CARD_SORT_TYPE prioritySortType, APP_DEFINE.SORT.CARD_SORT_TYPE sortType)
	{
		List<CharaListInfo> charaUniqueIdList = new List<CharaListInfo> ();
		foreach (var data in Cache.user.chara) 
		{
			CharaListInfo charaListInfo = new CharaListInfo (data.Value);
			charaUniqueIdList.Add(charaListInfo);
		}

		// Sorts by the chosen priority and secondary sort types, passing true through to
		// SortLogic; myIndex then records each chara's sorted position.
		charaUniqueIdList.Sort((CharaListInfo a, CharaListInfo b) => {
			return SortLogic.GetSortParam(prioritySortType, sortType, true, a, b);
		});

		// ソート後に元の位置を再登録
		for (int i = 0; i < charaUniqueIdList.Count; i++) {
			charaUniqueIdList [i].myIndex = i;
		}


		IDictionary<object, object> params_ = new Dictionary<object, object>();
		{

			// 優先順位
			int[] prioritySlots = new int[5] { 3, 2, 4, 1, 5 };

			IDictionary<int, string> tmpDic = new Dictionary<int, string> ();
			for (int i = 0; i < DECK_MAX_COUNT; i++)
			{
				if (i < charaUniqueIdList.Count)
				{
					tmpDic.Add(prioritySlots[i], charaUniqueIdList[i].myCharaData.charaUniqueId);
				} else {
					tmpDic.Add(prioritySlots[i], NOT_CREATE_DECK_ID.ToString()); 
				}
			}

			// slotNoList maps slot ids to slot numbers. Each slot id receives the chara chosen for
			// its number, which builds the chara_ids map for the request.
			foreach (KeyValuePair<string, int> data in activeDeckData.userDeckData.slotNoList)
			{
				foreach (KeyValuePair<int, string> slotChara in tmpDic)
				{
					if (data.Value == slotChara.Key)
					{
						params_.Add(data.Key, slotChara.Value);
						break;
					}
				}
			}

			// Every chara currently in the cached deck is listed for removal.
			List<string> charaIds = new List<string>();
			foreach (KeyValuePair<string, UserCharaData> charaData in Cache.user.deck[activeDeckData.userDeckData.deckNo].slotList)
			{
				if (charaData.Value != null)
				{
					charaIds.Add(charaData.Value.charaUniqueId);
				}
			}

			// The center starts as the deck's current center and is replaced by whatever the
			// recommendation places under the center slot id.
			string centerId	= activeDeckData.userDeckData.GetCenterSlotId();
			
			var candidateCenterId = activeDeckData.userDeckData.centerCharaUniqueId;

			// 選択出来ない設定だった場合の回避
			HashSet<string> hashSet = new HashSet<string>();
			foreach (KeyValuePair<object, object> data in params_)
			{
				if( (string)data.Key == centerId )
				{
					candidateCenterId = (string)data.Value;
				}

				// A chara id that appears twice aborts with an edit-failed message before any
				// request is sent; "-1" fillers are exempt from this check.
				if ((string)data.Value != NOT_CREATE_DECK_ID.ToString() && !hashSet.Add((string)data.Value))
				{
					DialogManager.Show<MessageDialogController> (false).SetMessage (MST_MESSAGE.DECK.DECK_EDIT_FAILED);
					return;
				}
			}

			IDictionary<object, object> param = new Dictionary<object, object>();
			param.Add("id", activeDeckData.userDeckData.id);
			param.Add("deck_no", activeDeckData.userDeckData.deckNo);
			param.Add("center_chara_unique_id", candidateCenterId);
			param.Add("chara_ids", params_);
			param.Add("remove_chara_ids", charaIds);

			var apiAccess = new ApiAccess("card/deck/edit/index", param, SuccessFormationDeck);
			AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
		}
	}

	/// <summary>
	/// 自動編成が完了したときのメソッド
	/// </summary>
	void SuccessFormationDeck(Access access, AppData resultData)
	{
		// Refreshes the view's data from the cache, rebuilds all views, sets isDeckSet and
		// re-centers on the same deck next frame.
		activeDeckData.userDeckData = Cache.user.deck[activeDeckData.userDeckData.deckNo];
		CreateUserDeckList();

		isDeckSet = true;
		this.SetActivateUpStatusButton();

		CallbackWaitForFrame(() => ScrollToCneterActive (), 1);

	}

	void ApiCardDeckReset()
	{
		// Sends only the deck id. SuccessResetDeck then follows the same refresh path as a
		// recommended edit but sets isReset.
		IDictionary<object, object> param = new Dictionary<object, object>();
		param.Add("id", activeDeckData.userDeckData.id);

		var apiAccess = new ApiAccess("card/deck/edit/reset", param, SuccessResetDeck);
		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	void SuccessResetDeck(Access access, AppData resultData)
	{
		activeDeckData.userDeckData = Cache.user.deck[activeDeckData.userDeckData.deckNo];
		CreateUserDeckList();

		isReset = true;
		this.SetActivateUpStatusButton();

		CallbackWaitForFrame(() => ScrollToCneterActive (), 1);
	}


	void ApiDeckNameChange(string deckName)
	{
		saveDeckName = deckName;

		IDictionary<object, object> param = new Dictionary<object, object>();
		param.Add("id", activeDeckData.userDeckData.id);
		param.Add("deck_name", deckName);
		var apiAccess = new ApiAccess("card/deck/name/index", param, ApiSuccessDeckNameChange);
		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	void ApiSuccessDeckNameChange(Access access, AppData resultData)
	{
		// Shows the name saved by ApiDeckNameChange once the server accepts it.
		lblDeckName.SetLabel(saveDeckName);
	}


	/// <summary>
	/// デッキ設定
	/// </summary>
	public void ApiSetMainDeck()
	{
		// 二重処理回避
		if (AppMgrs.page.isProcess)
		{
			// Taps are ignored while the page or this panel is processing. The process count is
			// raised before the request and lowered on each early return and in
			// ApiSuccessSetMainDeck.
			return;
		}
		if (this.isProcess)
		{
			return;
		}
		this.ProcessIncrement();

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);

		if (activeDeckData.userDeckData.centerCharaUniqueId == NOT_CREATE_DECK_ID.ToString())
		{
			// A deck whose center is the "-1" sentinel cannot become main.
			DialogManager.Show<MessageDialogController> (false).SetMessage (MST_MESSAGE.DECK.NOT_CREATE_DECK);
			this.ProcessDecrement();
			return;
		}

		// Choosing the deck that is already main does nothing.
		if (Cache.user.param.mainDeckNo == activeDeckData.userDeckData.deckNo)
		{
			this.ProcessDecrement();
			return;
		}

		// パラメータの受け渡し
		IDictionary<object, object> param = new Dictionary<object, object>();
		param.Add("deck_no", activeDeckData.userDeckData.deckNo);

		// apiリクエスト
		var apiAccess = new ApiAccess ("card/deck/select/index", param, ApiSuccessSetMainDeck);
		AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	void ApiSuccessSetMainDeck (Access access, AppData resultData)
	{
		// The active deck becomes main, its data goes to MusicInterface, and reset is disabled
		// because main decks cannot be reset.
		mainDeckData = activeDeckData;
		MusicInterface.Instance.SetUserDeckParam (mainDeckData.userDeckData);
		SetLabels ();
		ResetEnable (false);

		this.ProcessDecrement();
	}

	public void DeckNameChangeModal()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);

		// Opens a text dialog prefilled with the current name; the entered string arrives as
		// args[0].
		DialogManager.Show<TextInputDialogController> (false).SetMessage (MST_MESSAGE.DECK.CHANGE_DECK_NAME).SetData(UIInput.KeyboardType.Default, lblDeckName.text).SetDecideButton (MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (args) => {
			ApiDeckNameChange((string)args[0]);
		});
	}



	/// <summary>
	/// Raises the recommended button event.
	/// </summary>
	public void OnRecommendedBtn()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);

		// The dialog returns the priority sort type in args[0] and the secondary sort type in
		// args[1].
		DialogManager.Show<RecommendedDialogController> (false)
			.SetMessage (MST_MESSAGE.DECK.RECOMMEND_DECK)
			.SetDecideAction((args) => CreateRecommendedDeck((APP_DEFINE.SORT.CARD_SORT_TYPE)args[0], (APP_DEFINE.SORT.CARD_SORT_TYPE)args[1]));
	}

	/// <summary>
	/// リセットボタン
	/// </summary>
	public void OnResetBtn()
	{
		// isProcessで判定するとSEが鳴らない
		if (AppMgrs.page.isProcess)
		{
			return;
		}

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL, null);

		// Only the decide button of the two-button confirmation triggers the reset request.
		DialogManager.Show<ButtonStandardDialogController> (false)
			.SetButtonType (APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
			.SetMessage (MST_MESSAGE.DECK.RESET_DECK)
			.SetDecideButton (MST_MESSAGE.COMMON.DONE, APP_DEFINE.SE_ID.DONE, _ => ApiCardDeckReset ())
			.SetCancelButton (MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);
	}


	public void SetGroupListPanel()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);

		try
		{
			AppMgrs.scene.Next (new CharaFormationSetGroupListPanelDisplayOption(Cache.user.deck[activeDeckData.userDeckData.deckNo]),false);
		}
		catch (Exception e) 
		{
			// Any exception while moving to the group list is rethrown wrapped in AppException
			// FE31104.
			throw new AppException(APP_DEFINE.ERROR.FE31104, e);
		}

	}

	//! 覚醒ステータス発動しているか判定し、表示オブジェクトを切り替え
	private void SetActivateUpStatusButton()
	{
		this.objUpStatusButton.SetActive(activeDeckData.userDeckData.isUpStatus);
		objActiveBroochButton.SafeActive(activeDeckData.userDeckData.HasBroochPassiveUpStatus);
	}
	
	//! インフォボタン
	public void OnInfoButton()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
		DialogManager.Show<UpStatusCheckDialogController>().SetData(activeDeckData.userDeckData);
	}
	
	//! 発現ブローチボタン
	public void OnActiveBroochButton()
	{
		// Collects the active deck's brooch ids, stores them on the view, then lets the view
		// handle the press.
		var skillIdList = OtoSkillUtility.GetActiveBroochIdList( activeDeckData.userDeckData, null, 0 );
		activeDeckData.SetActiveBroochData( skillIdList, false );
		activeDeckData.OnActiveBroochButton();
	}
}
