/*
 * Lets the player pick assist items before a live and shows the coin balance that would remain,
 * then hands the chosen master entries to a stored callback on confirm. Preparation can first
 * fetch the user's assist item holdings from the server and continues the base preparation only
 * once the response arrives. On appear, one grid per item type is cloned from a template, filled
 * with item views from the master cache and padded with blank views. Each view calls back into
 * this controller, and both callbacks walk makedDataViewList to work out coin use; preCoinCount
 * holds the last shown balance so the counter animates from it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// LiveAssistItemModalController
/// </summary>
public class LiveAssistItemModalController : ModalController {
	/// <summary>
	/// 使用するアシストアイテムリスト.
	/// </summary>
	private List<MstAssistItemData> useAssitItemList = null;

	/// <summary>
	/// モーダル終了時アクション.
	/// </summary>
	private Action<List<MstAssistItemData>> actionExec = null;

	/// <summary>
	/// トグル.
	/// </summary>
	public UIToggle toggleNotAlwaysCheck = null;

	/// <summary>
	/// アイテムを格納するグリッド.
	/// </summary>
	public UIGrid gridRoot = null;

	/// <summary>
	/// アイテム・グリッドのベースとなるオブジェクト.
	/// </summary>
	public UIGrid gridBase = null;

	/// <summary>
	/// タイプグリッド.
	/// </summary>
	private Dictionary<int, UIGrid> itemTypeGrid = null;

	/// <summary>
	/// アイテム一覧.
	/// </summary>
	private List<AssistItemDataView> makedDataViewList = null;

	/// <summary>
	/// 現在使用しているコイン.
	/// </summary>
	public CountUpLabel cntLblNowUseCoin = null;

	/// <summary>
	/// 終了時選択コイン量.
	/// </summary>
	private int preCoinCount = 0;

	/// <summary>
	/// 選択中アイテムの説明.
	/// </summary>
	public UILabel lblSelectItemDescription = null;

	/// <summary>
	/// デフォルトの説明.
	/// </summary>
	private string strDefaultSelectDescription;

	/// <summary>
	/// ヘルプ画像.
	/// </summary>
	public GameImageView helpImageView = null;

	/// <summary>
	/// アルファ.
	/// </summary>
	public OtoAlphaTo alphaTo = null;

	/// <summary>
	/// エラー時のアルファ.
	/// </summary>
	public OtoAlphaTo errorAlphaTo = null;

	/// <summary>
	/// アイテムタイプ数.
	/// </summary>
	public int makeTypeCount = 3;

	/// <summary>
	/// ViewAction
	/// </summary>
	protected override void ViewActionPrep() {
		LiveAssistItemModalDisplayOption opt = modalDispOpt as LiveAssistItemModalDisplayOption;
		if (opt != null && opt.isGetItemApi == true) {
			// When the option asks for it, base.ViewActionPrep runs from the success handler
			// instead of here, so preparation waits for the response; on a server error only the
			// option's serverErrorCb runs.
			ApiAccess accessAssistItem = new ApiAccess("user/item/list/assist", new Dictionary<object, object>(), this.SuccessedGetAssistItem, (access) =>{
				opt.serverErrorCb();
			});
			AppMgrs.access.AccessSet(accessAssistItem, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
		} else {
			base.ViewActionPrep();
		}

		// ヘルプ・ネクストを非表示
		UtilComponent.SetActive(helpImageView, false);
		if (lblSelectItemDescription != null) {
			// Keeps the label's starting text so OnTapedAssistItem can restore it when an item is
			// deselected.
			strDefaultSelectDescription = lblSelectItemDescription.text;
		}
	}

	/// <summary>
	/// SuccessedGetAssistItem
	/// </summary>
	/// <param name="_access"></param>
	/// <param name="_appdata"></param>
	private void SuccessedGetAssistItem(ServerAccess _access, AppData _appdata) {
		AppData responseData = _appdata["action"];
		if (responseData.ContainsKey("item_list") == true) {
			// The user cache is updated only if item_list is present, so views built later read
			// holdings from Cache.user.GetAssistItem either way.
			Cache.user.SetUserAssistItemData(responseData["item_list"]);
		}
		base.ViewActionPrep();
	}

	/// <summary>
	/// ViewActionWillApper
	/// </summary>
	protected override void ViewActionWillApper() {
		// Starts empty on every appearance.
		useAssitItemList = new List<MstAssistItemData>();

		// モーダルに渡されたアクション検索出し
		LiveAssistItemModalDisplayOption option = modalDispOpt as LiveAssistItemModalDisplayOption;
		if (option != null) {
			actionExec = option.actionExec;
		}

		// トグル
		if (toggleNotAlwaysCheck) {
			// The toggle shows the inverse of the saved flag, and ChangeToggleValue writes the
			// inverse back.
			toggleNotAlwaysCheck.value = (Cache.kvsUser.isAlwaysCheckAssistItem == false);
		}

		// 現在のコイン
		if (cntLblNowUseCoin != null) {
			preCoinCount = Cache.user.param.gameCoin;
			// The counter starts and ends on the current coin and is skipped to show it at once;
			// preCoinCount becomes the start of the next animated change.
			cntLblNowUseCoin.InitCountUp(preCoinCount, preCoinCount, null);
			cntLblNowUseCoin.SkipCountUp();
		}

		// アイテム（一覧）を作成する
		MakeAssistDataViews();

		base.ViewActionWillApper();
	}

	/// <summary>
	/// アイテム（一覧）を作る
	/// </summary>
	private void MakeAssistDataViews() {
		itemTypeGrid = new Dictionary<int, UIGrid>();
		// Both collections are recreated before the null check, so the tap and usability callbacks
		// see an empty list rather than null when the grids are missing.
		makedDataViewList = new List<AssistItemDataView>();
		APP_DEFINE.LIVE.STAGE_KIND stageKind = MusicInterface.Instance.stageKind;

		if (gridRoot == null || gridBase == null) {
			return;
		}
		// gridBase is only a template; hiding it leaves just the clones visible.
		gridBase.gameObject.SetActive(false);

		// アイテムをタイプ別のグリッドに展開する
		foreach (KeyValuePair<int, MstAssistItemData> kv in Cache.mst.assistItem) {
			if (itemTypeGrid.ContainsKey((int)kv.Value.itemType) == false) {
				// The first item of each type clones the template under gridRoot and names it with
				// the type number, e.g. the base name plus "2" for type 2.
				UIGrid makedGrid = (UIGrid)GameObject.Instantiate(gridBase);
				UtilComponent.ReParentTransform(makedGrid.transform, gridRoot.transform);
				makedGrid.name = gridBase.name + (int)kv.Value.itemType;
				makedGrid.gameObject.SetActive(true);
				itemTypeGrid.Add((int)kv.Value.itemType, makedGrid);
				GameImageView gameImageView = makedGrid.GetComponent<GameImageView>();
				if (gameImageView != null) {
					gameImageView.LoadItemImage(kv.Value.itemType);
				}
			}
			UIGrid typeGrid = itemTypeGrid[(int)kv.Value.itemType];
			AssistItemDataView dataView = PrefabBehaviour.Load<AssistItemDataView>(PREFAB_PATH.PARTS.LIVE.ASSIST_ITEM_DATA_VIEW, typeGrid.transform);
			// Real views get the master entry, the user's holding for that item id, and both
			// callbacks.
			dataView.InitAssistItem(kv.Value,
									Cache.user.GetAssistItem(kv.Key),
									this.CheckAssistItemUseable,
									this.OnTapedAssistItem,
									stageKind
									);
			dataView.ViewWillApper();
			makedDataViewList.Add(dataView);
		}
		gridRoot.Reposition();

		// タイプごとに空白を埋める
		foreach (KeyValuePair<int, UIGrid> kv in itemTypeGrid) {
			// Pads each type grid up to makeTypeCount + 1 children. For example, with
			// makeTypeCount 3 and two items of a type, two blank views are added to reach four.
			// Blank views stay out of makedDataViewList, so coin totals ignore them.
			for (int i = kv.Value.transform.childCount; i < (makeTypeCount + 1); ++i) {
				AssistItemDataView dataView = PrefabBehaviour.Load<AssistItemDataView>(PREFAB_PATH.PARTS.LIVE.ASSIST_ITEM_DATA_VIEW, kv.Value.transform);
				dataView.InitAssistItem(null, null, null, null, APP_DEFINE.LIVE.STAGE_KIND.NORMAL);
				dataView.ViewWillApper();
			}
			kv.Value.Reposition();
		}
	}

	/// <summary>
	/// アイテム使用可チェック
	/// </summary>
	/// <param name="itemDataView"></param>
	/// <returns></returns>
	private bool CheckAssistItemUseable(AssistItemDataView itemDataView) {
		// An owned item is usable without spending coins.
		if (itemDataView.userItemCount > 0) {
			return true;
		}
		int useCoin = Cache.user.param.gameCoin;
		
		// 選択されていて、アイテムアイコン未取得で同じタイプの以外を減らす
		foreach (AssistItemDataView dataview in makedDataViewList) {
			// Subtracts the cost of other selected, unowned items. Items of the same type are left
			// out because selecting this one deselects them in OnTapedAssistItem.
			if (dataview.isActive == true && dataview.userItemCount == 0 && itemDataView.assistData.itemType != dataview.assistData.itemType) {
				useCoin -= dataview.lostCoin;
			}
		}

		// まだ選択じゃない物なら減らして判定する
		if (itemDataView.isActive == false) {
			// The item's own cost counts only when the tap would select it. For example, with 100
			// coins, 30 already selected in another type and this item costing 80, the result is
			// -10, so the tap is refused.
			useCoin -= itemDataView.lostCoin;
		}

		bool result = (useCoin >= 0);
		if (result == false && errorAlphaTo != null) {
			// A refused tap shows the error panel and fades it in; OnPushError fades it out again.
			UtilComponent.SetActive(errorAlphaTo, true);
			errorAlphaTo.SetAlphaTo(1f);
		}
		return result;
	}

	/// <summary>
	/// エラー.
	/// </summary>
	public void OnPushError() {
		// The panel is deactivated only after the fade to zero finishes.
		errorAlphaTo.SetAlphaTo(0f, (alphato) => {
			UtilComponent.SetActive(errorAlphaTo, false);
		});
	}

	/// <summary>
	/// アイテム選択.
	/// </summary>
	/// <param name="itemDataView"></param>
	private void OnTapedAssistItem(AssistItemDataView itemDataView) {
		MstAssistItemData assistData = itemDataView.assistData;
		
		// 選択されたら、同じタイプのアイテムの選択を戻す
		if (itemDataView.isActive == true) {
			// Deselects other items of the same type, so a type keeps only the tapped item
			// selected.
			foreach (AssistItemDataView dataview in makedDataViewList) {
				if (assistData.itemId != dataview.assistData.itemId && assistData.itemType == dataview.assistData.itemType) {
					dataview.SetItemActive(false);
				}
			}
			UtilComponent.SetLabel(lblSelectItemDescription, assistData.comment);

		} else {
			UtilComponent.SetLabel(lblSelectItemDescription, this.strDefaultSelectDescription);
		}

		// メダル
		int useCoin = Cache.user.param.gameCoin;
		// The balance is current coin minus the cost of every active, unowned view. For example,
		// 500 coins with selections costing 100 and 50 gives 350, animated from the previous
		// balance.
		foreach (AssistItemDataView dataview in makedDataViewList) {
			if (dataview.isActive == true && dataview.userItemCount <= 0) {
				useCoin -= dataview.lostCoin;
			}
		}
		this.cntLblNowUseCoin.InitCountUp(this.preCoinCount, useCoin, null);
		this.preCoinCount = useCoin;
	}

	/// <summary>
	/// トグル切り替え.
	/// </summary>
	public void ChangeToggleValue() {
		if (toggleNotAlwaysCheck) {
			Cache.kvsUser.isAlwaysCheckAssistItem = (toggleNotAlwaysCheck.value == false);
		}
	}

	/// <summary>
	/// ヘルプ表示.
	/// </summary>
	public void OnPushHelp() {
		UtilComponent.SetActive(helpImageView, true);
		if (helpImageView != null) {
			helpImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ASSIST_ITEM_HELP], false);
		}
		if (alphaTo != null) {
			alphaTo.ForceAlpha(0f);
			// Alpha is forced to zero before fading in, so the fade always starts from hidden.
			alphaTo.SetAlphaTo(1f);
		}
	}

	/// <summary>
	/// ヘルプを閉じる.
	/// </summary>
	public void OnPushHelpEnd() {
		if (alphaTo != null) {
			alphaTo.ForceAlpha(1f);
			// With no alphaTo, the help image is hidden at once instead of after a fade.
			alphaTo.SetAlphaTo(0f, (_alp)=>{
				UtilComponent.SetActive(helpImageView, false);
			});
		} else {
			UtilComponent.SetActive(helpImageView, false);
		}
	}

	/// <summary>
	/// Tweenの戻るアニメーション再生し終わり
	/// </summary>
	public void OnTweenEnd() {
		UtilComponent.SetActive(helpImageView, false);
	}

	/// <summary>
	/// OnPushExec
	/// </summary>
	public void OnPushExec() {
		// Rebuilt from the active views in list order. The modal is hidden before the action is
		// called, and the action receives the list even when it is empty.
		useAssitItemList = new List<MstAssistItemData>();
		foreach (AssistItemDataView dataview in makedDataViewList) {
			if (dataview.isActive == true) {
				useAssitItemList.Add(dataview.assistData);
			}
		}
		this.HideModal();
		if (this.actionExec != null) {
			actionExec(useAssitItemList);
		}
	}

}
