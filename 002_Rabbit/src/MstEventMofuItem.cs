/// <summary>
/// Holds one mofu item row: its ID, its type, the mofu character it belongs to (MofuCharaId,
/// matching MstEventMofuChara.MofuCharaId), its name and its description, all set once in the
/// constructor.
/// </summary>
public class MstEventMofuItem
{
    public MstEventMofuItem(AppData appData)
    {
        ItemId = (int)appData["item_id"];
        ItemType = (int)appData["item_type"];
        MofuCharaId = (int)appData["mofu_chara_id"];
        Name = (string)appData["name"];
        Description = (string)appData["description"];
    }

    public int ItemId
    {
        get; private set;
    }

    public int ItemType
    {
        get; private set;
    }

    public int MofuCharaId
    {
        get; private set;
    }

    public string Name
    {
        get; private set;
    }

    public string Description
    {
        get; private set;
    }
}
