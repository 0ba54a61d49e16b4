/*
 * Reads a medley setting master row whose combo, score and tap columns each hold a small JSON
 * object, then pulls named integers out of them with GetValue. Combo and score each give a
 * threshold under "require" and an amount under "score". Tap gives one amount for each judgement:
 * perfect, good, bad and miss. Every GetValue call deserializes its JSON string again, so combo
 * and score are each parsed twice, and tap four times.
 */
using UnityEngine;

public class MstEventMedleySettingData
{
    private const string RANGE_KEY = "require";
    private const string VALUE_KEY = "score";
    private const string PERFECT_KEY = "perfect";
    private const string GOOD_KEY = "good";
    private const string BAD_KEY = "bad";
    private const string MISS_KEY = "miss";

    public AppData appData { get; private set; }
    public int medleySettingId { get; private set; }

    // combo          
    public int comboRange { get; private set; }
    public int comboValue { get; private set; }

    // score          
    public int scoreRange { get; private set; }
    public int scoreValue { get; private set; }

    // tap
    public int perfectValue { get; private set; }
    public int goodValue { get; private set; }
    public int badValue { get; private set; }
    public int missValue { get; private set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MstEventMedleySettingData(AppData appData)
    {
        this.appData = appData;

        medleySettingId = (int)appData["medley_setting_id"];

        // combo
        comboRange = GetValue((string)appData["combo"], RANGE_KEY);
        comboValue = GetValue((string)appData["combo"], VALUE_KEY);

        // score
        scoreRange = GetValue((string)appData[VALUE_KEY], RANGE_KEY);
        scoreValue = GetValue((string)appData[VALUE_KEY], VALUE_KEY);

        // tap
        string tapJson = (string)appData["tap"];
        perfectValue = GetValue(tapJson, PERFECT_KEY);
        goodValue = GetValue(tapJson, GOOD_KEY);
        badValue = GetValue(tapJson, BAD_KEY);
        missValue = GetValue(tapJson, MISS_KEY);

    }

    /// <summary>
    /// json解析から指定Keyに対応するValueを取得（存在しない場合は0を返す）
    /// </summary>
    private int GetValue(string tapJson, string key)
    {
        int val = 0;

        AppData responseJson = MiniJsonData.Deserialize(tapJson);

        if (responseJson.IsMap)
        {
            val = (int)responseJson[key];
        }

        return val;
    }
}
