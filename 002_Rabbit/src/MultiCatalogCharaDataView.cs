/// <summary>
/// キャラデータ
/// </summary>
public class MultiCatalogCharaDataView : CharaDataView
{
    public MstMultiCatalogCharaData MstMultiCatalogCharaData { get; private set; }

    public void Init(MstMultiCatalogCharaData _charaData)
    {
        MstMultiCatalogCharaData = _charaData;
        // Builds view data from the master character found by CharaId and passes the catalog level
        // to the inherited Init overload.
        Init(new ViewCharaData(Cache.mst.chara[_charaData.CharaId], _charaData.IsSecret), _charaData.Lv);
    }
}
