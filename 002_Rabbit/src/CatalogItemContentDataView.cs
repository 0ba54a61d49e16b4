/*
 * Shows a catalog item's labels and, for chara or secret-chara drops, a button that opens the
 * chara detail panel. Init must run before a click, because the click reads the item data and
 * callback that Init stores.
 */
using System;
using UnityEngine;

public class CatalogItemContentDataView : ItemInfoDataView
{
	[SerializeField] private GameObject _charaDetailButton;
	[SerializeField] private UILabel _charaDetailButtonText;

	private ItemApiData _itemApiData;
	private Action _onDetailAction;

	public void Init(ItemApiData itemApiData, bool isHideDetailButton, Action onDetailAction = null)
	{
		var isCharaItem = itemApiData.dropType == APP_DEFINE.DROP_TYPE.CHARA || itemApiData.dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA;
		// The button shows only when the caller allows it and the drop is a chara or secret chara.
		// Every other drop type hides it.
		UtilComponent.SetActive(_charaDetailButton, !isHideDetailButton && isCharaItem);
		UtilComponent.SetLabel(_charaDetailButtonText, MST_MESSAGE.CHARA_SELECT.CHARA_DETAIL_BUTTON_TEXT);

		SetItemLabel(itemApiData);
		_itemApiData = itemApiData;
		_onDetailAction = onDetailAction;
	}

	public void OnClickCharaDetailButton()
	{
		_onDetailAction?.Invoke();

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);

		// The master chara row is looked up by the item's ID, so the ID must exist in
		// Cache.mst.chara. The secret flag goes into ViewCharaData along with that row.
		var charaData = Cache.mst.chara[_itemApiData.itemId];
		var isSecret = _itemApiData.dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA;
		var displayOption = new CharaDetailPanelDisplayOption(new ViewCharaData(charaData, isSecret), false);
		AppMgrs.scene.Next(displayOption);
	}
}
