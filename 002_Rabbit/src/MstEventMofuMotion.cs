/// <summary>
/// Holds one mofu motion row, linking a motion_id, its file and its effect resource to a mofu
/// character through MofuCharaId. Id is the row's own key, separate from MotionId. rate and
/// situation are stored as plain ints with no range check.
/// </summary>
public class MstEventMofuMotion
{
    public MstEventMofuMotion(AppData appData)
    {
        Id = (int)appData["id"];
        MotionId = (int)appData["motion_id"];
        MofuCharaId = (int)appData["mofu_chara_id"];
        FileName = (string)appData["file_name"];
        EffectResourceId = (int)appData["effect_resource_id"];
        Rate = (int)appData["rate"];
        Situation = (int)appData["situation"];
    }

    public int Id
    {
        get; private set;
    }

    public int MotionId
    {
        get; private set;
    }

    public int MofuCharaId
    {
        get; private set;
    }

    public string FileName
    {
        get; private set;
    }

    public int EffectResourceId
    {
        get; private set;
    }

    public int Rate
    {
        get; private set;
    }

    public int Situation
    {
        get; private set;
    }
}
