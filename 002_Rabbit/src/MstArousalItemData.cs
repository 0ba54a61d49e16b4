//================================================================================
/*!
    @brief 「MstArousalItem」のマスターデータ
*/
//================================================================================
public class MstArousalItemData
{
    /// <summary>
    /// Copies six columns out of the row into properties. Unlike MstApiErrorControllerData, it
    /// keeps no reference to the row, so any column not read here is unavailable after
    /// construction.
    /// </summary>
    public MstArousalItemData(AppData appData)
    {
        itemId = (int)appData["item_id"];
        name = (string)appData["name"];
        comment = (string)appData["comment"];
        type = (int)appData["type"];
        rareValue = (int)appData["rare_value"];
        charaPorofileId = (int)appData["chara_profile_id"];
    }

    //! アイテムID.
    public int itemId
    {
        // The private setters mean only this class can change these values, and only the
        // constructor does so.
        get;
        private set;
    }

    //! 名前.
    public string name
    {
        get;
        private set;
    }

    //! 説明.
    public string comment
    {
        get;
        private set;
    }

    //! 種類.
    public int type
    {
        get;
        private set;
    }

    //! 熟練度値.
    public int rareValue
    {
        get;
        private set;
    }

    //! キャラクター識別ID.
    public int charaPorofileId
    {
        get;
        private set;
    }
}
