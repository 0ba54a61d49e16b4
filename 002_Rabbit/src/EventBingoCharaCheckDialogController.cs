/*
 * Shows a confirmation for picking a character from a catalog item and throws an error for set
 * items. It labels the item and draws a character card under the image root when the item drops a
 * character or secret character. It also shows the character name, looked up by the item id,
 * together with a caution text.
 */
using UnityEngine;

public class EventBingoCharaCheckDialogController : CatalogItemSelectDialogController
{
    /// <summary>プレハブ名</summary>
    public override string PrefabName { get { return "EventBingoCharaCheckDialog"; } }

    protected override void ViewActionPrep()
    {
        // セットアイテムの場合は表示しない
        if (mstCatalogItemData.IsSetItem)
        {
            throw new AppException(
                APP_DEFINE.ERROR.FE31101
            );
        }

        ItemApiData itemApiData = mstCatalogItemData.GetItemData();

        // アイテム装飾表示
        if (null != itemDataView)
        {
            itemDataView.SetItemLabel(itemApiData);
        }

        // カード表示
        APP_DEFINE.DROP_TYPE dropType = mstCatalogItemData.GetItemData().dropType;
        if (dropType == APP_DEFINE.DROP_TYPE.CHARA || dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA)
        {
            CharaCardDataView charaCardView = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, trImageRoot);
            // The second argument marks the card as secret when the drop type is a secret
            // character.
            charaCardView.InitMaster(new ViewCharaData(
                        Cache.mst.chara[mstCatalogItemData.GetItemData().itemId],
                        dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA
                    ));
            charaCardView.ViewWillApper();
        }


        // ラベル表示
        UtilComponent.SetLabel(lblItemName, string.Format(Cache.mst.chara[itemApiData.itemId].mstProfile.name));
        UtilComponent.SetLabel(lblDecideCharaText, MESSAGE_DEFINE.EVENT.EVENT_BINGO_DECIDE_CHARA_CAUTION);

        ViewPreped();
    }
}
