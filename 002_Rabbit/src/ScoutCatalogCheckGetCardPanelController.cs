/*
 * Confirmation panel shown before getting a card from the scout catalog. From the display option
 * it reads the scout entry, the pick-up id and the user's scout data. From these it works out the
 * SP cost, discounted when a pick-up applies, along with the days left and the remaining scout
 * count, then fills the labels and loads the card image. When the user's SP is below the cost, the
 * scout button is swapped for a disabled one. OnScout passes useCost to the confirmation dialog,
 * so it relies on Init having run, and OnCharaDetail opens either an item dialog or the card
 * detail panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
public class ScoutCatalogCheckGetCardPanelController : PanelController
{
	public UILabel lblCharaName;

	public UILabel lblPiriodText;

	public UILabel lblPiriod;

	public UILabel lblCount;

	public UILabel lblNomalSP;

	public UILabel lblDiscountSP;

	public UILabel lblHaveSP;

	public Transform objCardImage;

	public UIGrid gridButton;

	public GameObject objScoutBtn;

	public GameObject objUnScoutBtn;

	public GameImageView discountIcon;

	[Header("TitleLabel")]
	public UILabel lblShowDetail;

	public UILabel lblMessage;

	public UILabel lblRemaining;

	public UILabel lblHaving;

	public UILabel lblCansel;

	public UILabel[] lblExcute;

	[SerializeField]
	private UISprite additionalItemImage;

	private MstScoutCharaData scoutCharaData;

	private bool isPickUp;

	private int pickUpId;

	private int useCost;

	private ViewCharaData viewCharaData;

	private MstScoutPickUpData pickUpData;

	private ScoutDetailData scoutData;

	private const int PERCENTAGE = 100;

	private ScoutCatalogCheckGetCardPanelDisplayOption checkGetCardDispOpt => prefabDispOpt as ScoutCatalogCheckGetCardPanelDisplayOption;

	protected override void ViewActionPrep()
	{
		lblMessage.SetLabel(MST_MESSAGE.SCOUT_CATALOG.GET_MESSAGE);
		lblRemaining.SetLabel(MST_MESSAGE.SCOUT_CATALOG.REMAINING);
		lblHaving.SetLabel(MST_MESSAGE.SCOUT_CATALOG.HAVING);
		lblCansel.SetLabel(MESSAGE_DEFINE.BUTTON.CANCEL);
		int i;
		for (i = 0; i < lblExcute.Length; i++)
		{
			lblExcute[i].SetLabel(MST_MESSAGE.SCOUT_CATALOG.SCOUT_EXECUTE);
		}
		ScoutCatalogPageController scoutCatalogPageController = AppMgrs.page.CurrentPageInfo.Page as ScoutCatalogPageController;
		if (scoutCatalogPageController != null)
		{
			scoutCatalogPageController.IsHeaderInfo(false);
		}
		scoutCharaData = checkGetCardDispOpt.scoutCharaData;
		pickUpId = checkGetCardDispOpt.pickUpId;
		scoutData = checkGetCardDispOpt.scoutData;
		// isPickUp and pickUpData are set only when master data has this pick-up id; otherwise the
		// regular price and period apply.
		if (Cache.mst.scoutPickUpData.ContainsKey(pickUpId))
		{
			isPickUp = true;
			pickUpData = Cache.mst.scoutPickUpData[pickUpId];
		}
		string txt = (scoutCharaData.mChara.materialStorageFlg != 1) ? MST_MESSAGE.SCOUT_CATALOG.SHOW_DETAIL : MST_MESSAGE.SCOUT_CATALOG.SHOW_ITEM_DETAIL;
		lblShowDetail.SetLabel(txt);
		Init();
		ViewPreped();
	}

	private void Init()
	{
		// Without a holding scout id nothing is filled in, so useCost stays 0 and viewCharaData
		// stays unset.
		if (scoutData.holdingScoutId == 0)
		{
			return;
		}
		int cost = scoutCharaData.cost;
		useCost = cost;
		// The period ends on whichever is earlier, the held scout's end date or the entry's
		// display end date.
		TimeSpan timeSpan = AppDateTime.LimitTime((Cache.mst.scoutData[scoutData.holdingScoutId].endDate > scoutCharaData.displayEndDate) ? scoutCharaData.displayEndDate : Cache.mst.scoutData[scoutData.holdingScoutId].endDate);
		int remainingCount = scoutCharaData.scoutMaxCount;
		// Remaining count is the maximum minus this month's scouts of this entry; e.g. a maximum
		// of 3 with 1 already scouted shows 2.
		if (scoutData.monthlyScoutDataList.Count != 0 && scoutData.monthlyScoutDataList.ContainsKey(scoutCharaData.scoutCharaId))
		{
			remainingCount -= scoutData.monthlyScoutDataList[scoutCharaData.scoutCharaId].scoutCount;
		}
		viewCharaData = new ViewCharaData(Cache.mst.chara[scoutCharaData.charaId], scoutCharaData.isSecret);
		lblCharaName.SetLabel(string.Format("{0} {1}", viewCharaData.MCharaData.mstCharaRare.name, viewCharaData.MCharaData.name));
		lblCount.SetLabel(string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_COUNT, remainingCount));
		lblHaveSP.SetLabel(scoutData.haveSP.ToString("#,0"));
		if (isPickUp)
		{
			// Integer arithmetic: cost 1000 with discount 30 gives 1000 - 30000/100 = 700, and
			// cost 999 with discount 15 gives 999 - 149 = 850 because the division truncates.
			useCost = cost - cost * pickUpData.discount / PERCENTAGE;
			// For a pick-up, the period uses the earlier of the pick-up end date and the display
			// end date.
			timeSpan = AppDateTime.LimitTime((pickUpData.endDate > scoutCharaData.displayEndDate) ? scoutCharaData.displayEndDate : pickUpData.endDate);
			lblPiriodText.SetLabel(MST_MESSAGE.SCOUT_CATALOG.PICKUP_PIRIOD_TEXT);
			// Adding one counts a partial day as a full day, e.g. 2 days 5 hours shows 3.
			lblPiriod.SetLabel(string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_DAY, timeSpan.Days + 1));
			lblNomalSP.SetLabel(string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_GRAY_SP, cost.ToString("#,0")));
			lblDiscountSP.SetLabel(string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_PINK_SP, useCost.ToString("#,0")));
		}
		else
		{
			lblPiriodText.SetLabel(MST_MESSAGE.SCOUT_CATALOG.NOMAL_PIRIOD_TEXT);
			lblPiriod.SetLabel(string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_DAY, timeSpan.Days + 1));
			// Without a pick-up, the regular price uses the pink format and the discount label is
			// hidden.
			lblNomalSP.SetLabel(string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_PINK_SP, cost.ToString("#,0")));
			lblDiscountSP.SetActive(false);
		}
		// The check uses the discounted cost, so a pick-up can make a scout affordable that the
		// regular price would not.
		if (scoutData.haveSP < useCost)
		{
			UtilComponent.SetActive(objScoutBtn, false);
			UtilComponent.SetActive(objUnScoutBtn, true);
			gridButton.Reposition();
		}
		// The discount icon loads only for a pick-up whose discountType is non-zero.
		if (pickUpData != null && pickUpData.discountType != 0)
		{
			discountIcon.LoadDiscountIconImage(pickUpData.discountType);
		}
		CharaCardDataView charaCardDataView = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, objCardImage);
		charaCardDataView.InitMaster(viewCharaData);
		charaCardDataView.ViewWillApper();
		APP_DEFINE.CARD.SetAdditionalItemImage(ref additionalItemImage, viewCharaData.MCharaData.charaId);
	}

	public void OnCancel()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
		AppMgrs.scene.BackPanel();
	}

	public void OnScout()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		DialogManager.Show<CheckGetCardDialogController>().SetData(scoutData, scoutCharaData, useCost).SetCancelButton(MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL);
	}

	public void OnCharaDetail()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		if (scoutCharaData.mChara.materialStorageFlg == 1)
		{
			// Single throws unless exactly one convert item matches this chara with base item type
			// 5 or 24, and the same holds for the pudding item lookup below.
			KeyValuePair<int, MstConvertItem> convertItem = Enumerable.Single(Cache.mst.ConvertItem, (KeyValuePair<int, MstConvertItem> e) => e.Value.BaseItemId == scoutCharaData.charaId && (e.Value.BaseItemType == 5 || e.Value.BaseItemType == 24));
			MstPuddingItemData value = Enumerable.Single<KeyValuePair<int, MstPuddingItemData>>(Cache.mst.puddingItem, (KeyValuePair<int, MstPuddingItemData> e) => e.Value.ItemId == convertItem.Value.ConvertItemId).Value;
			DialogManager.Show<PuddingItemDetailDialogController>().SetData(value);
		}
		else
		{
			// Regular characters open the card detail panel with the same chara id and secret
			// flag.
			PanelDisplayOption pdo = new ScoutCatalogCardDetailPanelDislpayOption(viewCharaData.MCharaData.charaId, viewCharaData.IsSecret);
			AppMgrs.scene.Next(pdo);
		}
	}
}
