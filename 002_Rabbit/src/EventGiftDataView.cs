/*
 * Fills one row of event exchange rewards. SetActiveNote finds the item's display name by drop
 * type, from cached master data or fixed message strings. It formats the quantity with a unit
 * format chosen per type and shows a note label in place of the content object. SetGiftInfo sets
 * the required-point label, picks pink or blue backgrounds by colorType, and chooses the get icon
 * by comparing the user's points with the cost.
 */
using System;
using UnityEngine;
public class EventGiftDataView : ItemInfoDataView
{
	public GameObject  objContent;
	public UILabel     lblNote;
	public UILabel     lblPoint;
	public UISprite    spBackground;
	public UISprite    spPointBack;
	public UISprite    spItemBack;
	public UISprite    spGetIcon;
	
	private bool       spcialFlg = false;

	public void SetActiveNote( MstEventExchangeData exchangeData, string pointFormat )
	{
		String itemName = string.Empty;
		String itemQuantity = string.Empty;

		// Character types use the chara master, and item and arousal types use their own tables.
		// Currency types use fixed message names, and any other type falls back to GetItemName.
		switch (exchangeData.itemType) {
		case (int)APP_DEFINE.DROP_TYPE.CHARA:
		case (int)APP_DEFINE.DROP_TYPE.SECRET_CHARA:
			MstCharaData charaData = Cache.mst.chara[exchangeData.itemId];
			itemName = charaData.name;
			break;
		case (int)APP_DEFINE.DROP_TYPE.ITEM:
			itemName = Cache.mst.item[exchangeData.itemId].name;
			break;
		case (int)APP_DEFINE.DROP_TYPE.AROUSAL_ITEM:
			itemName = Cache.mst.arousalItem[exchangeData.itemId].name;
			break;
		case (int)APP_DEFINE.DROP_TYPE.GACHA_PT:
			itemName = MST_MESSAGE.ITEM.GACHA_PT_NAME;
			break;
		case (int)APP_DEFINE.DROP_TYPE.PAID_COIN:
		case (int)APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
			itemName = MST_MESSAGE.ITEM.MELODY_STAR_NAME;
			break;
		case (int)APP_DEFINE.DROP_TYPE.GAME_COIN:
			itemName = MST_MESSAGE.ITEM.GAME_COIN;
			break;
		default:
			itemName = APP_DEFINE.ITEM.GetItemName((APP_DEFINE.DROP_TYPE)exchangeData.itemType, exchangeData.itemId);
			break;
		}
		// The unit format is looked up by drop type and then filled with the quantity.
		itemQuantity = String.Format (APP_DEFINE.ITEM.DROP_UNIT_FORMAT[(APP_DEFINE.DROP_TYPE)exchangeData.itemType], exchangeData.itemQuantity);

		// The text is formatted in two passes. The inner Format puts pointFormat at {0} and writes
		// "{1}" and "{2}" back as placeholders. The outer Format then fills repeatValue into
		// pointFormat's own placeholder, followed by the item name and quantity.
		String noteLabel = String.Format(String.Format(MESSAGE_DEFINE.EVENT.EVENT_REWARD_NOTE, pointFormat, "{1}", "{2}") , exchangeData.repeatValue, itemName, itemQuantity);
		UtilComponent.SetLabel(lblNote, noteLabel);
		UtilComponent.SetActive (objContent, false);
		UtilComponent.SetActive(lblNote.gameObject, true);
	}
	
	public void SetGiftInfo( MstEventExchangeData exchangeData, int userPoint, string pointFormat)
	{
		UtilComponent.SetLabel(lblPoint, String.Format(pointFormat, exchangeData.needPoint));
		// A colorType of 1 selects pink. Any other value falls back to blue.
		if (exchangeData.colorType == 1) {
			UtilComponent.SetSprite (spBackground, "back_pink");
			UtilComponent.SetSprite (spPointBack, APP_DEFINE.COLOR.colorEventExchagePink);
			UtilComponent.SetSprite (spItemBack, APP_DEFINE.COLOR.colorEventExchagePink);
		} else {
			UtilComponent.SetSprite (spBackground, "back_blue");
			UtilComponent.SetSprite (spPointBack, APP_DEFINE.COLOR.colorEventExchageBlue);
			UtilComponent.SetSprite (spItemBack, APP_DEFINE.COLOR.colorEventExchageBlue);
		}

		// Having exactly needPoint points already counts as obtainable.
		if (exchangeData.needPoint <= userPoint) {
			UtilComponent.SetSprite (spGetIcon, "get_front");
		} else {
			UtilComponent.SetSprite (spGetIcon, "get_back");
		}
	}
}
