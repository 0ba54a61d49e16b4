/*
 * Displays one assist item slot for a live and toggles whether it is selected. InitAssistItem
 * fills the slot from master and user data, applies a discounted coin cost when the stage matches,
 * and chooses between showing the coin cost or the owned count. OnPushItem toggles selection
 * through SetItemActive, asking the caller's check before turning on and notifying the caller
 * after every toggle. isActive, userItemCount and the callbacks stored by InitAssistItem are what
 * the later calls read.
 */
using System;
using UnityEngine;

public class AssistItemDataView : BaseDataView
{
	public GameObject		objUseRoot;
	public GameObject		objUnUseRoot;
	public GameImageView	itemImageOn;
	public GameImageView	itemImageOff;
	public GameImageView	itemType;
	public GameObject		objItemOn;
	public GameObject		objItemOff;
	public GameObject		objDiscountIcon;
	public UILabel			lblItemName;
	public UILabel			lblDescription;
	public GameObject		objUseCoinRoot;
	public UILabel			lblLostCoin;
	public GameObject		objUseItemRoot;
	public UILabel			lblItemCount;
	public UILabel			lblAssitTitleUnUse;
	public UILabel			lblAssitTitle;
	private Action<AssistItemDataView> tapAction;
	private Func<AssistItemDataView, bool> checkCanUse;

	/// <summary>
	/// Formats with digit grouping and no decimals, so 12345 becomes 12,345 under a culture that
	/// groups with commas.
	/// </summary>
	public string strFormatLostCoin = "{0:#,0}";

	public string strFormatItemCount = "{0:#,0}";

	public bool			isActive				{ get; private set; }
	public MstAssistItemData assistData			{ get; private set; }
	public int			userItemCount			{ get; private set; }
	public int			lostCoin				{ get; private set; }

	//
	// Public methods
	//
	public void InitAssistItem( MstAssistItemData assistData
							  , UserAssistItemData userItemData
							  , Func<AssistItemDataView, bool> checkCanUse
							  , Action<AssistItemDataView> tapAction
							  , APP_DEFINE.LIVE.STAGE_KIND stageKind = APP_DEFINE.LIVE.STAGE_KIND.NORMAL )
	{
		// Clears any selection left from an earlier init; the count label written here is
		// rewritten further down once userItemCount is known.
		SetItemActive( false );

		this.tapAction = tapAction;
		this.checkCanUse = checkCanUse;

		this.assistData = assistData;

		userItemCount = 0;
		if( userItemData != null )
		{
			userItemCount = userItemData.itemCount;
		}

		// With no master data the slot shows only the unused root and its title, and returns
		// before any image or other label is filled.
		bool isValidUse = (this.assistData != null);

		UtilComponent.SetActive( objUseRoot, isValidUse );
		UtilComponent.SetActive( objUnUseRoot, !isValidUse );

		UtilComponent.SetActive( objDiscountIcon, false );
		UtilComponent.SetLabel( lblAssitTitleUnUse, MST_MESSAGE.LIVE.ASSIST_COMMING_SOON );

		if( !isValidUse )
		{
			return;
		}

		if( itemImageOn != null )
		{
			itemImageOn.LoadItemImage( assistData.itemId );
		}

		if( itemImageOff != null )
		{
			itemImageOff.LoadItemImage( assistData.itemId );
		}

		if( itemType != null )
		{
			itemType.LoadItemImage( assistData.itemType );
		}

		lostCoin = this.assistData.lostCoin;

		// 割引対象なら割引価格を適用する
		if( this.assistData.discountIdList.Count != 0 )
		{
			// The value matched against discountIdList is the current event id for event stages
			// and the enum's integer value for any other stage kind.
			int stageKindInt = 1;

			if( stageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT )
			{
				stageKindInt = MusicInterface.Instance.playEventId;
			}
			else
			{
				stageKindInt = (int)stageKind;
			}

			// 割引対象に該当の値がある かつ 対象の獲得状態がONなら
			if( this.assistData.discountIdList.Contains( stageKindInt ) && this.assistData.isHoldingDiscount )
			{
				// 割引価格を適用する
				lostCoin = this.assistData.lostCoinDiscount;
				UtilComponent.SetActive( objDiscountIcon, true );
			}
		}

		// Owned items are shown as a count; with none owned the coin cost root is shown instead.
		bool isUserItemUse = userItemCount > 0;

		UtilComponent.SetActive( objUseCoinRoot, !isUserItemUse );
		UtilComponent.SetActive( objUseItemRoot, isUserItemUse );

		UtilComponent.SetLabel( lblItemName, this.assistData.name );
		UtilComponent.SetLabel( lblLostCoin, string.Format( strFormatLostCoin, lostCoin ) );
		UtilComponent.SetLabel( lblItemCount, string.Format( strFormatItemCount, userItemCount ) );
		UtilComponent.SetLabel( lblDescription, this.assistData.comment );

		// Item ids outside the listed types leave lblAssitTitle unchanged.
		switch( assistData.itemId )
		{
		case ( int )APP_DEFINE.LIVE.ASSIST_ITEM_TYPE.FORWARD:	UtilComponent.SetLabel( lblAssitTitle, MST_MESSAGE.LIVE.ASSIST_START );	break;
		case ( int )APP_DEFINE.LIVE.ASSIST_ITEM_TYPE.BACK:		UtilComponent.SetLabel( lblAssitTitle, MST_MESSAGE.LIVE.ASSIST_CHORUS );	break;
		case ( int )APP_DEFINE.LIVE.ASSIST_ITEM_TYPE.LOCK:		UtilComponent.SetLabel( lblAssitTitle, MST_MESSAGE.LIVE.ASSIST_LANE );		break;
		case ( int )APP_DEFINE.LIVE.ASSIST_ITEM_TYPE.SCORE:		UtilComponent.SetLabel( lblAssitTitle, MST_MESSAGE.LIVE.ASSIST_SCORE );		break;

		case ( int )APP_DEFINE.LIVE.ASSIST_ITEM_TYPE.BLUE:
		case ( int )APP_DEFINE.LIVE.ASSIST_ITEM_TYPE.RED:
		case ( int )APP_DEFINE.LIVE.ASSIST_ITEM_TYPE.YELLOW:
			UtilComponent.SetLabel( lblAssitTitle, MST_MESSAGE.LIVE.ASSIST_CHANGE );
			break;
		}
	}

	public void OnPushItem()
	{
		// Turning on needs checkCanUse to approve when it is set; turning off is always allowed.
		if( checkCanUse != null)
		{
			if(!isActive && !checkCanUse(this) )
			{
				return;
			}
		}

		SetItemActive( !isActive );

		if( tapAction != null )
		{
			tapAction( this );
		}
	}

	public void SetItemActive( bool isActive )
	{
		this.isActive = isActive;

		// While selected the label shows one fewer than owned, so 3 owned reads 2.
		int shownCount = userItemCount;

		if( this.isActive )
		{
			--shownCount;
		}
		UtilComponent.SetLabel( lblItemCount, string.Format( strFormatItemCount, shownCount ) );

		UtilComponent.SetActive( objItemOn, this.isActive );
		UtilComponent.SetActive( objItemOff, !this.isActive );
	}
}
