/*
 * Fills the character-check modal from the catalog entry in option["catalog_data"]. When the item
 * drops a character, it loads a character card under trImageRoot. It then sets the item label, the
 * character name and the caution text, and marks the view prepared.
 */
using UnityEngine;

public class EventBingoCharaCheckModalController : CatalogItemSelectModalController {
	protected override void ViewActionPrep() {

		MstCatalogItemData catalogData = (MstCatalogItemData)modalDispOpt.option["catalog_data"];
		//画像
		if(catalogData.GetItemData().dropType == APP_DEFINE.DROP_TYPE.CHARA) {
			CharaCardDataView charaCardView = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, trImageRoot);
			charaCardView.InitMaster(new ViewCharaData(Cache.mst.chara[catalogData.GetItemData().itemId]));
			charaCardView.ViewWillApper(null);
		}
		if(itemDataView != null) {
			itemDataView.SetItemLabel(catalogData.GetItemData());
		}
		// The name is looked up in the character master by itemId even when the drop type is not a
		// character, so the item id must be a key there.
		UtilComponent.SetLabel(lblItemName, string.Format(Cache.mst.chara[catalogData.GetItemData().itemId].mstProfile.name));
		UtilComponent.SetLabel(lblDecideCharaText, MESSAGE_DEFINE.MODAL.EVENT_BINGO_DECIDE_CHARA_CAUTION);
		ViewPreped();
	}
}
