/*
 * Binds one grid cell of the scout catalog: the character icon through the base view, a sold-out
 * shadow once the monthly stock or daily limit is used up, and a scout-point price with pick-up
 * discounts applied. ScoutCatalogAllDataView calls Init, then SetDiscountLabel and SetInfoLabel.
 * SetInfoLabel decides whether the price or a sort value is shown.
 */
using System;
using UnityEngine;

public class ScoutCatalogCharaDataView : CharaDataView
{
	[Header("scout")]
	public UISprite spGet;

	public UILabel lblSP;

	public GameObject objDiscount;

	public GameObject objGetShadow;

	public UILabel lblGetStamp;

	private MstScoutCharaData scoutCharaData;

	private ScoutDetailData scoutData;

	private const int PERCENTAGE = 100;

	public void Init(MstScoutCharaData scoutCharaData, ScoutDetailData scoutData)
	{
		this.scoutData = scoutData;
		Init(new ViewCharaData(scoutCharaData.mChara, scoutCharaData.isSecret));

		// Resets the cell to tappable and unshadowed first, so state from an earlier bind does not
		// carry over.
		UtilComponent.SetBoxCollider(cardBoxCollider, true);
		UtilComponent.SetActive(objGetShadow, false);

		if(this.scoutData.monthlyScoutDataList.ContainsKey(scoutCharaData.scoutCharaId))
		{
			int stockCount = Cache.mst.scoutChara[this.scoutData.holdingScoutId][scoutCharaData.scoutCharaId].scoutMaxCount;
			stockCount -= scoutData.monthlyScoutDataList[scoutCharaData.scoutCharaId].scoutCount;

			var maxCount = !this.scoutData.dailyScoutDataList.ContainsKey(scoutCharaData.scoutCharaId) ? false : this.scoutData.dailyScoutDataList[scoutCharaData.scoutCharaId].scoutCount >= scoutCharaData.dailyMaxCount;

			// Same limit rule as the pick-up card: scoutMaxCount 3 with 3 used this month gives
			// stock 0 and locks the cell.
			if(0 >= stockCount || maxCount)
			{
				UtilComponent.SetBoxCollider(cardBoxCollider, false);
				UtilComponent.SetActive(objGetShadow, true);
			}
		}

		UtilComponent.SetActive(deckMark, false);
		UtilComponent.SetActive(lockMark, false);
		UtilComponent.SetActive(homeMark, false);

		int point = Cache.mst.scoutChara[this.scoutData.holdingScoutId][scoutCharaData.scoutCharaId].cost;
		// Each matching pick-up discounts the already reduced price, with integer truncation: 1000
		// at 20% then 10% becomes 800, then 720.
		if(0 != this.scoutData.holdingPickUpDatas.Count)
		{
			foreach(var pickUpData in this.scoutData.holdingPickUpDatas.Values)
			{
				var isDiscount = !scoutCharaData.isSecret ? pickUpData.scoutPickUpCharaIdsDict.ContainsKey(scoutCharaData.charaId) : pickUpData.scoutPickUpSecretCharaIdsDict.ContainsKey(scoutCharaData.charaId);
				if(isDiscount)
				{
					point -= point * pickUpData.discount / PERCENTAGE;
				}
			}
		}

		UtilComponent.SetLabel(lblSP, string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[APP_DEFINE.DROP_TYPE.SCOUT_POINT], point.ToString("#,0")));
		UtilComponent.SetLabel(lblGetStamp, MST_MESSAGE.SCOUT_CATALOG.SCOUT_GET_STAMP_SHORT);
	}

	public void SetDiscountLabel(bool isLabel)
	{
		UtilComponent.SetActive(objDiscount, isLabel);
	}

	/// <summary>
	/// Unlike the pick-up card, this also stops when isDisplayCharaDetail is false or viewCharaData
	/// is null.
	/// </summary>
	public void LogTapGoToScoutDetail()
	{
		if(this.twShadow != null)
		{
			this.twShadow.alpha = 0f;
		}

		if(!isDisplayCharaDetail)
		{
			return;
		}

		if(viewCharaData == null || viewCharaData.MCharaData == null)
		{
			return;
		}
		PanelDisplayOption displayOption = new ScoutCatalogCardDetailPanelDislpayOption(viewCharaData.MCharaData.charaId, viewCharaData.IsSecret);

		AppMgrs.scene.Next(displayOption, false);
	}

	public override void SetInfoLabel(APP_DEFINE.SORT.CARD_SORT_TYPE sortType, bool isMax = false)
	{
		// Trust, attribute and arousal sorts replace the price with the sort icon and value. The
		// value comes from the owned user data when there is one and from master data otherwise;
		// every other sort shows the price.
		switch(sortType)
		{
			case APP_DEFINE.SORT.CARD_SORT_TYPE.TRUST:
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
			case APP_DEFINE.SORT.CARD_SORT_TYPE.AROUSAL_COUNT:
			{
				UtilComponent.SetSprite(spInfoFormat, APP_DEFINE.SORT.sortIconDic[sortType]);
				if(userCharaData != null)
				{
					UtilComponent.SetLabel(lblInfo, SortLogic.GetSortInfoValue(sortType, userCharaData));
				}
				else
				{
					UtilComponent.SetLabel(lblInfo, SortLogic.GetSortInfoValue(sortType, viewCharaData.MCharaData, false));
				}

				UtilComponent.SetActive(lblSP, false);
				UtilComponent.SetActive(spInfoFormat, true);
				UtilComponent.SetActive(lblInfo, true);
			}
			break;

			default:
			{
				UtilComponent.SetActive(lblSP, true);
				UtilComponent.SetActive(spInfoFormat, false);
				UtilComponent.SetActive(lblInfo, false);
			}
			break;
		}
	}
}
