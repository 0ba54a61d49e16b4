using System;
using UnityEngine;

/// <summary>
/// Catalog entry that reports the selected character's id instead of the catalog index.
/// </summary>
public class BingoEventCatalogItemDataView : CatalogItemDataView
{
    /// <summary>
    /// 選択したキャラのId
    /// </summary>
    private int selectId;

    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="catalogData"></param>
    /// <param name="index"></param>
    /// <param name="maxCount"></param>
    /// <param name="isHideItem"></param>
    /// <param name="anchorTarget"></param>
    /// <param name="selectAction"></param>
    public override void InitCatalogData(global::MstCatalogItemData catalogData, int index, int maxCount, bool isHideItem, GameObject anchorTarget, System.Action<int> selectAction)
    {
        // 初期化
        base.InitCatalogData(catalogData, index, maxCount, isHideItem, anchorTarget, selectAction);

        // Assumes the catalog data is EventSelectCharaData; any other type makes imageData null
        // and the next line throws.
        var imageData = catalogData as EventSelectCharaData;
        this.selectId = imageData.selectId;
    }

    /// <summary>
    /// クリック判定
    /// </summary>
    public override void OnClick()
    {
        // A missing select action makes the click do nothing.
        if (selectAction != null)
        {
            this.selectAction(this.selectId);
        }
    }
}
