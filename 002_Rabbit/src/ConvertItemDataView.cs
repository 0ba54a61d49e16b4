/*
 * Shows a conversion as two item views, filling one with the data's BeforeItem and the other with
 * its AfterItem.
 */
using UnityEngine;

public class ConvertItemDataView : BaseDataView
{
    [SerializeField] ItemInfoDataView beforeItem = null;
    [SerializeField] ItemInfoDataView afterItem = null;

    public void Init(ConvertItemData _convertData)
    {
        beforeItem.SetItemLabel(_convertData.BeforeItem);
        afterItem.SetItemLabel(_convertData.AfterItem);
    }
}
