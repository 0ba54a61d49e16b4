/// <summary>
/// マスター：エンディング演者設定
/// </summary>
public class MstEndingActorData
{
    /// <summary>
    /// One actor line of an ending; every key is required and is cast once at construction.
    /// </summary>
    public MstEndingActorData(AppData appData)
    {
        this.appData = appData;
        this.endingId = (int)this.appData["ending_id"];
        this.charaProfileId = (int)this.appData["chara_profile_id"];
        this.charaName = (string)this.appData["chara_name"];
        this.teamId = (int)this.appData["team_id"];
        this.actorName = (string)this.appData["actor_name"];
        this.voiceName = (string)this.appData["voice_name"];
    }

    /// <summary> データ </summary>
    public AppData appData { get; private set; }
    /// <summary> エンディングID </summary>
    public int endingId { get; private set; }
    /// <summary> エンド演者ID </summary>
    public int charaProfileId { get; private set; }
    /// <summary> キャラクタ名 </summary>
    public string charaName { get; private set; }
    /// <summary> 所属チームID </summary>
    public int teamId { get; private set; }
    /// <summary> 演者名 </summary>
    public string actorName { get; private set; }
    /// <summary> ボイス </summary>
    public string voiceName { get; private set; }
}
