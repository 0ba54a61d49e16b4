/// <summary>
/// プリンドリンクのアイテムデータ
/// </summary>
public class MstPuddingItemData
{
    /// <summary>
    /// These fields are written only in the constructor, and the public properties merely return
    /// them, so the object does not change after it is built.
    /// </summary>
    int _itemId;
    int _rareId;
    string _name;
    int _powerupExp;
    int _powerupMaterialPrice;
    int _powerupSkillExp;
    int _mainAttributeId;
    int _sortingOrder;
    string _description;
    APP_DEFINE.CARD.RARE _rare;

    public int ItemId { get { return _itemId; } }
    public int RareId { get { return _rareId; } }
    public string Name { get { return _name; } }
    public int PowerupExp { get { return _powerupExp; } }
    public int PowerupMaterialPrice { get { return _powerupMaterialPrice; } }
    public int PowerupSkillExp { get { return _powerupSkillExp; } }
    public int MainAttributeId { get { return _mainAttributeId; } }
    public int SortingOrder { get { return _sortingOrder; } }
    public string Description { get { return _description; } }
    public APP_DEFINE.CARD.RARE Rare { get { return _rare; } }
    /// <summary>
    /// Looks the rare id up in Cache.mst.charaRare on every read and caches nothing, so that cache
    /// must be loaded before this property is used.
    /// </summary>
    public MstCharaRareData MstCharaRare { get { return Cache.mst.charaRare[_rareId]; } }

    /// <summary>
    /// Unlike most records here, no reference to appData is kept; every column is copied out, so a
    /// missing key fails during construction.
    /// </summary>
    public MstPuddingItemData(AppData appData)
    {
        this._itemId = (int)appData["item_id"];
        this._rareId = (int)appData["rare_id"];
        this._name = (string)appData["name"];
        this._powerupExp = (int)appData["powerup_exp"];
        this._powerupMaterialPrice = (int)appData["powerup_material_price"];
        this._powerupSkillExp = (int)appData["powerup_skill_exp"];
        this._mainAttributeId = (int)appData["main_attribute_id"];
        this._sortingOrder = (int)appData["sorting_order"];
        this._description = (string)appData["description"];
        // The same rare_id value feeds both RareId and the Rare enum, so the two always agree.
        this._rare = UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.RARE>(this._rareId);
    }
}
