/*
 * A character detail view for the multi catalog. It shows a notice, the catalog's level, and the
 * attribute values at their maximum plus the full arousal bonus on the main attribute.
 */
using UnityEngine;

public class MultiCatalogCharaDetailView : BaseCharaDetailDataView
{
    /// <summary>注意文言表示ラベル</summary>
    [SerializeField, DisplayName("注意文言")] private UILabel noticeLabel;

    private MstMultiCatalogCharaData multiCatalogCharaData;

    public void Init(MstMultiCatalogCharaData _multiCatalogCharaData)
    {
        UtilComponent.SetLabel(this.noticeLabel, MST_MESSAGE.MULTI_CATALOG.DETAIL_NOTICE);
        // SetCharaData reads multiCatalogCharaData.Lv, so the field has to be assigned before
        // anything calls it.
        this.multiCatalogCharaData = _multiCatalogCharaData;
        this.SetMaxStatus(new ViewCharaData(Cache.mst.chara[this.multiCatalogCharaData.CharaId], this.multiCatalogCharaData.IsSecret));
    }

    protected override void SetCharaData(MstCharaData _mstChara)
    {
        base.SetCharaData(_mstChara);

        UtilComponent.SetLabel(this.lblLevel, string.Format(this.formatLevel , this.multiCatalogCharaData.Lv));

        MstCharaStyleData charaStyleData = Cache.mst.charaStyle[_mstChara.charaStyleId];

        // The bonus is the per-step value times the maximum step count: UR-or-above characters use
        // the UR values, so 10 per step over 5 steps gives 50.
        int arousalStatusUp = _mstChara.isRarityOverUR ? charaStyleData.arousalUrStatusUpValue * charaStyleData.maxUrArousalCount : charaStyleData.arousalStatusUpValue * charaStyleData.maxArousalCount;

        int red = 0;
        int green = 0;
        int blue = 0;

        // Only attribute ids 1, 2 and 3 (red, green and blue) receive the bonus. Any other id
        // leaves all three values at their master maximum.
        switch (_mstChara.mainAttributeId)
        {
            case 1: red = arousalStatusUp; break;
            case 2: green = arousalStatusUp; break;
            case 3: blue = arousalStatusUp; break;
        }

        UtilComponent.SetLabel(this.lblRed, string.Format(this.formatAttribute, _mstChara.maxAttributeRedValue + red));
        UtilComponent.SetLabel(this.lblGreen, string.Format(this.formatAttribute, _mstChara.maxAttributeGreenValue + green));
        UtilComponent.SetLabel(this.lblBlue, string.Format(this.formatAttribute, _mstChara.maxAttributeBlueValue + blue));
    }
}
