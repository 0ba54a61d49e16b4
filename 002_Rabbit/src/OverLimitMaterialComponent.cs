/*
 * Manages the material area of the overlimit panel as a state machine over OVERLIMIT_STATUS. Init
 * stores the base card and two callbacks, then lists every other owned card with the same charaId;
 * tapping an eligible entry calls the select callback. OnRun moves the state forward: from CHARA,
 * bases with rareId 4 or above go to ITEM and show the required items, while other bases go to RUN
 * and fire the run callback; ITEM goes to RUN and fires it. CheckOverlimit reworks which warnings
 * and overlays show, and it runs again after the list, the selection or the state changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OverLimitMaterialComponent : ContentsBehaviour {
	public enum OVERLIMIT_STATUS
	{
		NONE,
		CHARA,
		ITEM,
		RUN,
	};

	public GameObject objMatCharaList;
	public GameObject objMatItemList;

	public UILabel lblWarningText;
	public GameObject objWarningMessage;

	public UILabel lblWarningTextButton;
	public GameObject objWarningButton;

	public UILabel lblButtonText;

	public GameObject objNotArousal;
	public UILabel lblTitle;
	public UIScrollView scrollView;
	public UIGrid grid;

	public DataViewListComponent dataListView;

	public CharaDataView matCharaDataView;

	public UIScrollView matItemListView;
	public UIGrid gridItemParent;

	/// <summary>
	/// Starts on the card list; OnRun and OnBack move it.
	/// </summary>
	public OVERLIMIT_STATUS overlimitStatus = OVERLIMIT_STATUS.CHARA;

	private UserCharaData uCharaData;
	private System.Action<BaseDataView> selectCb;
	private System.Action runCb;

	private List<CharaListInfo> charaList;

	/// <summary>
	/// Set only by CreateUrMatList when an item is short, and then stays true for the life of the
	/// component.
	/// </summary>
	private bool isNoOverlimitItem = false;

	public void Init(UserCharaData uCharaData, System.Action<BaseDataView> selectCb, System.Action runCb)
	{
		this.uCharaData = uCharaData;
		this.selectCb = selectCb;
		this.runCb = runCb;

		UtilComponent.SetActive (objMatCharaList, true);
		UtilComponent.SetActive (objMatItemList, false);
		UtilComponent.SetActive (objWarningMessage, false);
		UtilComponent.SetActive (objWarningButton, false);
		UtilComponent.SetActive (objNotArousal, false);

		UtilComponent.SetLabel (lblTitle, MST_MESSAGE.CHARA.OVERLIMIT_TITLE);

		CreateMatList ();
	}

	private void CreateMatList ()
	{
		// The button names the item check when an item step follows, and the run otherwise.
		if (Cache.charaSynthesisData.selectedBaseChara.mstChara.rareId >= 4) {
			UtilComponent.SetLabel (lblButtonText, MST_MESSAGE.CHARA.BUTTON_ITEM_CHECK);
		} else {
			UtilComponent.SetLabel (lblButtonText, MST_MESSAGE.CHARA.BUTTON_RUN_CHECK);
		}
		dataListView.InitSetting (PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, CharaDataViewInitAction, grid);

		charaList = new List<CharaListInfo> ();
		foreach (var chara in Cache.user.chara) {
			UserCharaData cData = chara.Value;
			// Same charaId but another unique id, so the base card itself is left out: three
			// copies including the base give two entries.
			if (uCharaData.charaId == cData.charaId && uCharaData.charaUniqueId != cData.charaUniqueId) {
				CharaListInfo cListInfo = new CharaListInfo (cData);
				charaList.Add (cListInfo);
			}
		}

		dataListView.InitData<CharaListInfo> (charaList);
		CheckOverlimit ();
	}

	private void CharaDataViewInitAction(PrefabBehaviour prefabComponent, object data)
	{
		CharaDataView charaDataView = prefabComponent as CharaDataView;

		CharaListInfo cData = data as CharaListInfo;
		charaDataView.Init (cData.myCharaData);
		charaDataView.SetInfoLabel (APP_DEFINE.SORT.CARD_SORT_TYPE.LEVEL, false);

		// Restores the mark on entries that are already in the selection when the list is rebuilt.
		charaDataView.CheckSelectMark (Cache.charaSynthesisData.selectionMatChara.Contains (new SelectCharaData (cData.myCharaData)), true);
		charaDataView.isDisplayCharaDetail = false;

		// デッキに入っているカードかのチェック
		// ロック状態かのチェック
		bool isDeck = cData.myCharaData.deckNo != "-1";
		bool checkShadowFlg = isDeck || charaDataView.userCharaData.isLock || charaDataView.userCharaData.isSetHome;
		if (checkShadowFlg == false) {
			charaDataView.InitBtn (charaDataView.pressBtn, selectCb);
		} else {
			charaDataView.InitBtn (charaDataView.pressBtn, null);

		}

		UtilComponent.SetActive (charaDataView.shadow, checkShadowFlg);

		charaDataView.ViewWillApper ();
	}


	public void ResetPosition()
	{
		scrollView.ResetPosition ();
	}

	public IEnumerator SetScrollableCoroutine()
	{
		// Waits one frame before checking; with 10 or fewer entries scrolling is turned off.
		yield return null;
		if (charaList.Count <= 10) {
			scrollView.enabled = false;
		}
	}

	private void CreateUrMatList()
	{
		UtilComponent.SetLabel (lblButtonText, MST_MESSAGE.CHARA.BUTTON_UR_RUN_CHECK);
		UtilComponent.SetLabel (lblTitle, MST_MESSAGE.CHARA.OVERLIMIT_UR_TITLE);
		UtilComponent.SetActive (objWarningMessage, false);

		// Shows the chosen material or, when none is chosen, the base card under a shadow.
		if (Cache.charaSynthesisData.selectionMatCharaCount > 0) {
			matCharaDataView.Init (Cache.charaSynthesisData.selectionMatChara [0].UserCharaData);
			UtilComponent.SetActive (matCharaDataView.shadow, false);
		} else {
			matCharaDataView.Init (uCharaData);
			UtilComponent.SetActive (matCharaDataView.shadow, true);
		}

		// Earlier item rows are destroyed before the rows are rebuilt.
		UtilComponent.DestroyChildren (gridItemParent.gameObject);

		MstCharaStyleData mcsd = uCharaData.mstCharaStyle;
		Transform parent = gridItemParent.transform;
		for (int i = 0; i < mcsd.urEvolutionMaterial.Count; i++) {
			ItemApiData data = mcsd.urEvolutionMaterial [i];
			MatItemDataView itemView = PrefabBehaviour.Load<MatItemDataView> (PREFAB_PATH.PARTS.CHARA.OVERLIMIT_MAT_DATA_VIEW, parent);
			// An item missing from the cache counts as zero owned.
			if (Cache.charaSynthesisData.userItemDataDic.ContainsKey (data.itemId)) {
				itemView.InitOverlimitMat (data, Cache.charaSynthesisData.userItemDataDic [data.itemId]);
			} else {
				itemView.InitOverlimitMat (data, 0);
			}

			itemView.ViewWillApper ();

			if (itemView.shortFlg) {
				isNoOverlimitItem = true;
			}

			// さいごの行は区切り線を表示しない
			UtilComponent.SetActive(itemView.objLine, !(i == (mcsd.urEvolutionMaterial.Count - 1)));
		}

		gridItemParent.Reposition ();
		CheckOverlimit ();
	}


	public void CheckOverlimit ()
	{
		bool isNotSelectChara = charaList.Count == 0;
		bool isNotSeletPartner = Cache.charaSynthesisData.selectionMatCharaCount <= 0;
		// Recomputed here from the cache rather than read from the panel's field.
		bool isShortGold = Cache.user.param.gameCoin < Cache.charaSynthesisData.selectedBaseChara.mstCharaRare.overLimitPrice;


		bool isArousalMax = false;
		bool isNoArousalAndNoOverlimitItem = false;
	
		int warningCount = 0;

		if (isNotSelectChara) {
			UtilComponent.SetLabel (lblWarningText, MST_MESSAGE.CHARA.NO_OVERLIMIT_CHARA);
			warningCount++;
		}
		// A missing partner takes the button text before a coin shortage, so only one of them is
		// shown.
		if (isNotSeletPartner) {
			UtilComponent.SetLabel (lblWarningTextButton, MST_MESSAGE.CHARA.NO_SELECT_PARTNER);
			++warningCount;
		} else if (isShortGold) {
			UtilComponent.SetLabel (lblWarningTextButton, MST_MESSAGE.CHARA.SHORT_GOLD_MESSAGE);
			++warningCount;
		}

		if (Cache.charaSynthesisData.selectedBaseChara.mstChara.rareId >= 4) {
			// URでの覚醒可能チェック
			isArousalMax = uCharaData.arousalCount < uCharaData.mstCharaStyle.maxArousalCount;

			isNoArousalAndNoOverlimitItem = isArousalMax && isNoOverlimitItem;

			if (isArousalMax) {
				UtilComponent.SetLabel (lblWarningText, MST_MESSAGE.CHARA.NO_AROUSAL_MAX);
				++warningCount;
			}
			if (isNoArousalAndNoOverlimitItem || isArousalMax) {
				UtilComponent.SetLabel (lblWarningTextButton, MST_MESSAGE.CHARA.NO_OVERLIMIT);
				++warningCount;
			} else if (isNoOverlimitItem) {
				UtilComponent.SetLabel (lblWarningTextButton, MST_MESSAGE.CHARA.NO_OVERLIMIT_ITEM);
				++warningCount;
			}
			// Two or more warnings, such as a missing partner together with isArousalMax, collapse
			// the button text to NO_OVERLIMIT.
			if (warningCount > 1) {
				// UR覚醒では、錬成ボタンの場合は共通文言にする
				UtilComponent.SetLabel (lblWarningTextButton, MST_MESSAGE.CHARA.NO_OVERLIMIT);	
			}
			UtilComponent.SetActive (objNotArousal, isArousalMax);

			// In the item step warnings go on the button overlay; on the card list they go on the
			// message overlay.
			if (overlimitStatus == OVERLIMIT_STATUS.ITEM) {
				UtilComponent.SetActive (objWarningMessage, false);
				UtilComponent.SetActive (objWarningButton, isNoOverlimitItem || isNoArousalAndNoOverlimitItem || isArousalMax || isShortGold || isNotSelectChara || isNotSeletPartner);
			} else {
				UtilComponent.SetActive (objWarningMessage, isNotSelectChara || isArousalMax);
				UtilComponent.SetActive (objWarningButton, false);
			}

		} else {
			// Non-UR bases use the message overlay for an empty list and the button overlay for
			// any blocking condition.
			UtilComponent.SetActive (objWarningMessage, isNotSelectChara);
			UtilComponent.SetActive (objWarningButton, isNotSelectChara || isShortGold || isNotSeletPartner);
		}
	}

	public void OnBack()
	{
		// Returns to the card list without rebuilding it, so the current selection stays.
		overlimitStatus = OVERLIMIT_STATUS.CHARA;

		UtilComponent.SetLabel (lblButtonText, MST_MESSAGE.CHARA.BUTTON_ITEM_CHECK);

		UtilComponent.SetLabel (lblTitle, MST_MESSAGE.CHARA.OVERLIMIT_TITLE);
		UtilComponent.SetActive (objMatCharaList, true);
		UtilComponent.SetActive (objMatItemList, false);

		CheckOverlimit ();
	}

	public void OnRun()
	{
		switch (overlimitStatus) {
			case OVERLIMIT_STATUS.CHARA:
				// URか
				if (uCharaData.mstChara.rareId >= 4) {
					overlimitStatus = OVERLIMIT_STATUS.ITEM;
					UtilComponent.SetActive (objMatCharaList, false);
					UtilComponent.SetActive (objMatItemList, true);
					CreateUrMatList ( );
				} else {
					overlimitStatus = OVERLIMIT_STATUS.RUN;
					if (runCb != null) {
						runCb ();
					}
				}
				break;

			case OVERLIMIT_STATUS.ITEM:
				overlimitStatus = OVERLIMIT_STATUS.RUN;
				if (runCb != null) {
					runCb ();
				}
				break;

			// Further presses are ignored until the synthesis error callback sets ITEM again.
			case OVERLIMIT_STATUS.RUN:
				break;
		}
	}

	public void OnItemHelp ()
	{
		// Opens a message dialog that has no buttons and shows the UR overlimit help text.
		DialogManager.Show<MessageDialogController> (false).SetButtonType (APP_DEFINE.MODAL.BUTTON_TYPE.NONE).SetMessage (MST_MESSAGE.UR_OVERLIMIT_HELP, 0);
	}


}
