/// <summary>
/// Wraps a challenge-clear reward record and exposes three reward counts, each reading as 0 when
/// its key is missing, together with their sum.
/// </summary>
public class ChallengeClearApiData
{
    /// <summary>
    /// This field is public and can be replaced after construction. getAllCount returns 0 when it
    /// is null and otherwise adds the three counts; for example, grade 2, combo 1 and clear 0 give
    /// 3.
    /// </summary>
    public AppData appData;

    public ChallengeClearApiData(AppData appData)
    {
        this.appData = appData;
    }

    /// 等級報酬 [ャレンジライブで獲得可能な報酬、ランク報酬。遊べば遊ぶほど少なくなる]
    public int grade { get { return !appData.ContainsKey("grade") ? 0 : (int)appData["grade"]; } }
    /// フルコンボ報酬 [ライブストーリーのフルコンボでゲットできるやつ]
    public int comboCount { get { return !appData.ContainsKey("combo_count") ? 0 : (int)appData["combo_count"]; } }
    /// 初回クリア報酬 [LAB報酬。LAB初回報酬]
    public int clearCount { get { return !appData.ContainsKey("clear_count") ? 0 : (int)appData["clear_count"]; } }
    /// 受け取った報酬の数を合算
    public int getAllCount { get { return appData != null ? grade + comboCount + clearCount : 0; } }
}
