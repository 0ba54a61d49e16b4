/// <summary>
/// Holds one mofu character row in properties set only by the constructor.
/// </summary>
public class MstEventMofuChara
{
    public MstEventMofuChara(AppData appData)
    {
        MofuCharaId = (int)appData["mofu_chara_id"];
        Type = (int)appData["type"];
        CharaProfileId = (int)appData["chara_profile_id"];
        Name = (string)appData["name"];
    }

    public int MofuCharaId
    {
        get; private set;
    }

    public int Type
    {
        get; private set;
    }

    public int CharaProfileId
    {
        get; private set;
    }

    public string Name
    {
        get; private set;
    }

    public bool IsMainAvatar
    {
        // Type 0 marks the main avatar; every other value, negatives included, gives false.
        get { return Type == 0; }
    }
}
