/*
 * Shows one pick-up card in the scout catalog: pick-up title, character name, days left, remaining
 * scout count, and the normal and discounted scout point prices. It switches the card to a claimed
 * look when a limit is reached. Init must come first, because it stores the pick-up and looks up
 * the scout character entry that SetPickUpLabel then reads. A long tap opens the character's
 * detail panel.
 */
using System;
using UnityEngine;

public class ScoutCatalogCharaCardDataView : CharaCardDataView
{
	[Header("scout")]
	public GameObject objPickUp;

	public UILabel lblPickUp;

	public UILabel lblPickUpCharaName;

	public UILabel lblDayTitle;

	public UILabel lblDay;

	public UILabel lblCountTitle;

	public UILabel lblCount;

	public UILabel lblNomalSP;

	public UILabel lblDiscountSP;

	public UISprite twShadow;

	public GameObject objShadow;

	public BoxCollider cardBoxCollider;

	public ButtonComponent pressBtn;

	public LongTapContents longTapBtn;

	public GameObject objScoutBtn;

	public ButtonComponent scoutBtnPress;

	public UILabel lblScout;

	public GameObject objGetScoutBtn;

	public UILabel lblGetScout;

	public UILabel lblGetScoutStamp;

	[SerializeField]
	private UISprite additionalItemImage;

	private MstCharaData mstCharaData;

	private ViewCharaData viewCharaData;

	private ScoutDetailData scoutData;

	private const int PERCENTAGE = 100;

	public int scoutPickUpId
	{
		get;
		private set;
	}

	public MstScoutPickUpData pickUpData
	{
		get;
		private set;
	}

	public int scoutCharaId
	{
		get;
		private set;
	}

	public MstScoutCharaData scoutCharaData
	{
		get;
		private set;
	}

	/// <summary>
	/// scoutCharaId must exist in the master table for the held scout, or the lookup throws.
	/// </summary>
	public void Init(ViewCharaData charaData, MstScoutPickUpData pickUpData, ScoutDetailData scoutData, int scoutCharaId)
	{
		this.pickUpData = pickUpData;
		this.scoutPickUpId = pickUpData.scoutPickUpId;
		this.scoutCharaId = scoutCharaId;
		this.scoutData = scoutData;
		this.scoutCharaData = Cache.mst.scoutChara[this.scoutData.holdingScoutId][scoutCharaId];
		this.viewCharaData = charaData;
		this.InitMaster(charaData);
		this.SetPickUpLabel();
		APP_DEFINE.CARD.SetAdditionalItemImage(ref additionalItemImage, charaData.MCharaData.charaId);
	}

	public void SetPickUpLabel()
	{
		UtilComponent.SetActive(this.objPickUp, true);
		UtilComponent.SetLabel(lblPickUp, this.pickUpData.pickUpGameName);
		UtilComponent.SetLabel(lblPickUpCharaName, string.Format("{0} {1}", viewCharaData.MCharaData.mstCharaRare.name, viewCharaData.MCharaData.name));
		// Counts down to whichever ends first, the pick-up or the character's display window; the
		// label shows Days + 1, so 2 days 5 hours reads as 3.
		TimeSpan timeLeft = AppDateTime.LimitTime((pickUpData.endDate > scoutCharaData.displayEndDate) ? scoutCharaData.displayEndDate : pickUpData.endDate);
		int point = scoutCharaData.cost;
		// Integer arithmetic truncates: cost 999 at discount 15 gives 999 - 14985/100 = 999 - 149
		// = 850.
		int disCountPoint = point - scoutCharaData.cost * pickUpData.discount / 100;
		int stockCount = scoutCharaData.scoutMaxCount;

		// Without a monthly record the full scoutMaxCount is shown, the daily limit is not
		// checked, and the scout button's active state is left as it was.
		if(scoutData.monthlyScoutDataList.ContainsKey(scoutCharaData.scoutCharaId))
		{
			stockCount -= scoutData.monthlyScoutDataList[scoutCharaData.scoutCharaId].scoutCount;

			bool maxCount = !scoutData.dailyScoutDataList.ContainsKey(scoutCharaData.scoutCharaId) ? false : scoutData.dailyScoutDataList[scoutCharaData.scoutCharaId].scoutCount >= scoutCharaData.dailyMaxCount;

			// Sold out when the monthly stock is used up or today's count has reached
			// dailyMaxCount; the card then stops taking taps and shows the obtained button, stamp
			// and shadow. Example: max 5 with 5 used this month gives stock 0.
			if(0 >= stockCount || maxCount)
			{
				UtilComponent.SetBoxCollider(this.cardBoxCollider, false);
				UtilComponent.SetActive(this.objScoutBtn, false);
				UtilComponent.SetActive(this.objGetScoutBtn, true);
				UtilComponent.SetLabel(lblGetScout, MST_MESSAGE.SCOUT_CATALOG.SCOUT_EXECUTE);
				UtilComponent.SetLabel(lblGetScoutStamp, MST_MESSAGE.SCOUT_CATALOG.SCOUT_GET_STAMP);
				UtilComponent.SetActive(this.objShadow, true);
			}
			else
			{
				UtilComponent.SetActive(this.objScoutBtn, true);
			}
		}

		UtilComponent.SetLabel(lblScout, MST_MESSAGE.SCOUT_CATALOG.SCOUT_EXECUTE);
		UtilComponent.SetLabel(this.lblDayTitle, MST_MESSAGE.SCOUT_CATALOG.PICKUP_PIRIOD_TEXT);
		UtilComponent.SetLabel(this.lblDay, string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_DAY, timeLeft.Days + 1));
		UtilComponent.SetLabel(this.lblCountTitle, MST_MESSAGE.SCOUT_CATALOG.COUNT_LIMIT);
		UtilComponent.SetLabel(this.lblCount, string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_COUNT, stockCount));
		// The #,0 format adds group separators, so 12000 shows as 12,000.
		UtilComponent.SetLabel(this.lblNomalSP, string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_GRAY_SP, point.ToString("#,0")));
		UtilComponent.SetLabel(this.lblDiscountSP, string.Format(MST_MESSAGE.SCOUT_CATALOG.SCOUT_PINK_SP, disCountPoint.ToString("#,0")));
	}

	/// <summary>
	/// Clears the press shadow first, then opens the detail panel only when master character data
	/// is present.
	/// </summary>
	public void LogTapGoToScoutDetail()
	{
		if(this.twShadow != null)
		{
			this.twShadow.alpha = 0f;
		}

		if(viewCharaData.MCharaData == null)
		{
			return;
		}

		PanelDisplayOption displayOption = new ScoutCatalogCardDetailPanelDislpayOption(this.viewCharaData.MCharaData.charaId, this.viewCharaData.IsSecret);

		AppMgrs.scene.Next(displayOption, false);
	}
}
