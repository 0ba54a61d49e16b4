/*
 * Shows one unlock condition after a live as a key label and a value label, both tinted in a color
 * chosen by the condition type. Init reads the type, clear flag and optional new flag from the
 * condition record and keeps the stage result and result API data. It then picks which number to
 * show. Grade and play count come from the result API data, while miss, combo, perfect and score
 * come from the stage result. A type outside these six leaves both labels unchanged.
 */
using UnityEngine;

public class ScenarioLiveConditionAnimator : ContentsBehaviour
{
    /// <summary>アニメーター</summary>
    public Animator animator;

    /// <summary>項目</summary>
    public UILabel lblKey;

    /// <summary>値</summary>
    public UILabel lblValue;


    /// <summary>条件種別</summary>
    private APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE conditionType;


    /// <summary>クリアフラグ</summary>
    public bool isClear { get; private set; }

    /// <summary>NEWフラグ</summary>
    public bool isNew { get; private set; }

    /// <summary>条件データ</summary>
    public AppData conditionData { get; private set; }

    /// <summary>ステージリザルト</summary>
    public OtoStageResult stageResult { get; private set; }

    /// <summary>結果APIデータ</summary>
    public PlayResultApiData resultData { get; private set; }


    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="conditionData"></param>
    /// <param name="stageResult"></param>
    /// <param name="resultData"></param>
    public void Init(AppData conditionData, OtoStageResult stageResult, PlayResultApiData resultData)
    {
        this.conditionData = conditionData;
        // The record stores the type as an int, which is converted to the enum for the switch.
        this.conditionType = UtilComponent.ConvertEnumVaule<APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE>((int)conditionData["type"]);
        // Any nonzero clear_flg counts as cleared.
        this.isClear = (int)conditionData["clear_flg"] != 0;
        // is_new is optional. When the key is absent, isNew keeps its previous value, which is
        // false on a fresh component.
        if (conditionData.ContainsKey("is_new")) this.isNew = (int)conditionData["is_new"] != 0;

        this.stageResult = stageResult;
        this.resultData = resultData;

        switch (conditionType)
        {
            case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_GRADE:

                this.SetInfo("GRADE", this.resultData.grade, Util.ConvertColor(90, 197, 20));
                break;

            case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_MISS_COUNT:

                this.SetInfo("MISS", this.stageResult.NumMissed, Util.ConvertColor(112, 72, 255));
                break;

            case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_COMBO:

                // NumMaxCombo and Score are cast to int so that they use the int overload of
                // SetInfo.
                this.SetInfo("COMBO", (int)this.stageResult.NumMaxCombo, Util.ConvertColor(244, 244, 244));
                break;

            case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_PERFECT_COUNT:

                // The PERFECT value is taken from NumGreatPerformance.
                this.SetInfo("PERFECT", this.stageResult.NumGreatPerformance, Util.ConvertColor(250, 52, 141));
                break;

            case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_PLAY_COUNT:

                this.SetInfo("COUNT", this.resultData.finishCount, Util.ConvertColor(74, 255, 250));
                break;

            case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_SCORE:

                this.SetInfo("SCORE", (int)this.stageResult.Score, Util.ConvertColor(249, 193, 56));
                break;
        }
    }

    /// <summary>
    /// Converts the number with ToString and then delegates to the string overload.
    /// </summary>
    private void SetInfo(string key, int value, Color color) { this.SetInfo(key, value.ToString(), color); }
    private void SetInfo(string key, string value, Color color)
    {
        UtilComponent.SetLabel(lblKey, key);
        UtilComponent.SetLabel(lblValue, value);
        // The key and the value always share one color.
        this.lblKey.color = color;
        this.lblValue.color = color;
    }
}
