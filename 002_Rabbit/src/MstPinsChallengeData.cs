/// <summary>
/// ピンズチャレンジマスタデータ
/// </summary>
public class MstPinsChallengeData
{
    /// <summary>
    /// JSON展開したデータ
    /// </summary>
    public AppData appData { get; protected set; }

    /// <summary>
    /// ピンズチャレンジID
    /// </summary>
    public int pinsChallengeId { get { return (int)appData["pins_challenge_id"]; } }

    /// <summary>
    /// メッセージ
    /// </summary>
    public string message { get { return (string)appData["message"]; } }

    /// <summary>
    /// 選択するピンズのタイプ
    /// </summary>
    public int challengeType { get { return (int)appData["challenge_type"]; } }

    /// <summary>
    /// 選択するピンズの値
    /// </summary>
    public int challengeValue { get { return (int)appData["challenge_value"]; } }

    /// <summary>
    /// キャラ指定時の条件フラグ
    /// </summary>
    public int challengeCondition { get { return (int)appData["challenge_condition"]; } }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData">mst_pins_challengeのレスポンスデータ</param>
    public MstPinsChallengeData(AppData appData)
    {
        this.appData = appData;
    }
}
