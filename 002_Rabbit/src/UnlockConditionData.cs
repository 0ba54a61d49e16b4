/*
 * Describes one unlock condition row and turns it into a display message. The constructor parses
 * the row's type string into CONDITIONS_TYPE and picks that type's format string. GetUnlockMessage
 * then fills the format with the row's fields and with names from master data. Both the switch and
 * the format depend on the type set at construction.
 */
using System;
using static APP_DEFINE;

public class UnlockConditionData
{

    #region プロパティ

    public AppData appData;

    public MST_UNLOCK.CONDITIONS_TYPE conditionType;

    public string formtatUnlockMessage;

    #endregion

    #region 生成

    public UnlockConditionData(AppData appData)
    {
        this.appData = appData;

        // Enum.Parse matches the type string against the enum member names, case-sensitively, and
        // throws if none matches, so an unknown type fails construction.
        this.conditionType = (MST_UNLOCK.CONDITIONS_TYPE)System.Enum.Parse(typeof(MST_UNLOCK.CONDITIONS_TYPE), (string)(appData["type"]));

        // The format is fixed here; GetUnlockMessage reuses it for every type that has a case.
        this.formtatUnlockMessage = MESSAGE_DEFINE.MST_UNLOCK.CONDITIONS_TYPE_MESSAGE_FORMAT[this.conditionType];
    }

    #endregion

    #region パブリックメソッド

    /// <summary>
    /// アンロックメッセージの取得
    /// </summary>
    /// <returns>アンロックメッセージの取得</returns>
    public string GetUnlockMessage()
    {
        // Starts from the NONE format, which is returned unformatted for any type without a case
        // below.
        string unlockMessage = MESSAGE_DEFINE.MST_UNLOCK.CONDITIONS_TYPE_MESSAGE_FORMAT[MST_UNLOCK.CONDITIONS_TYPE.NONE];

        // ステージグループ名
        string stageName = string.Empty;
        // カテゴリ名
        string stageCategoryName = string.Empty;

        // ステージがあれば行う
        if (appData.ContainsKey("stage_id"))
        {
            // マスターステージデータ取得
            MstStageData mstStageData = Cache.mst.GetMstStageDataOne((int)appData["stage_id"]);

            // デフィカルト取得
            LIVE.DIFFICULTY difficulty = LIVE.GetDifficulty(mstStageData.difficulty_label);

            // ステージ価名称
            stageName = Cache.mst.stageGroup[mstStageData.stage_group_id].name;
            // カテゴリ名称
            stageCategoryName = LIVE.DEFFICULTY_NAME[difficulty];
        }

        // 条件のタイプごとのメッセージ生成
        switch (this.conditionType)
        {
            // ランク条件
            case MST_UNLOCK.CONDITIONS_TYPE.RANK:
                // Example: a RANK row with rank 20 passes 20 as the only format argument.
                unlockMessage = string.Format(this.formtatUnlockMessage, (int)appData["rank"]);
                break;
            // ライブクリア条件
            case MST_UNLOCK.CONDITIONS_TYPE.LIVE_CLEAR:
                // Stage types use the stage group name and difficulty name resolved above; both
                // stay empty when the row has no stage_id.
                unlockMessage = string.Format(this.formtatUnlockMessage, stageName, stageCategoryName);
                break;
            // ライブクリアカウント条件
            case MST_UNLOCK.CONDITIONS_TYPE.LIVE_CLEAR_COUNT:
                unlockMessage = string.Format(this.formtatUnlockMessage, stageName, stageCategoryName, (int)appData["count"]);
                break;
            // ライブグレード条件
            case MST_UNLOCK.CONDITIONS_TYPE.LIVE_GRADE:
                // LIVE_GRADE passes four arguments: stage, difficulty, count and the grade string.
                unlockMessage = string.Format(this.formtatUnlockMessage, stageName, stageCategoryName, (int)appData["count"], (string)appData["grade"]);
                break;
            // ライブフルコンボ条件
            case MST_UNLOCK.CONDITIONS_TYPE.LIVE_FULL_COMBO:
                unlockMessage = string.Format(this.formtatUnlockMessage, stageName, stageCategoryName);
                break;
            // ライブパーフェクトコンボ条件
            case MST_UNLOCK.CONDITIONS_TYPE.LIVE_PERFECT_COMBO:
                unlockMessage = string.Format(this.formtatUnlockMessage, stageName, stageCategoryName);
                break;
            // ストーリークリア条件
            case MST_UNLOCK.CONDITIONS_TYPE.STORY_CLEAR:
                // Chapter and story numbers come from the scenario story master entry for
                // story_id.
                int chapter = Cache.mst.scenarioStory[(int)appData["story_id"]].chapterData.chapterNo;
                int story = Cache.mst.scenarioStory[(int)appData["story_id"]].storyNo;
                unlockMessage = string.Format(this.formtatUnlockMessage, chapter, story);
                break;
            // スタイルLv条件
            case MST_UNLOCK.CONDITIONS_TYPE.STYLE_LV:
                // Style conditions pass the raw chara_style_id number, not a resolved name,
                // followed by the type's own numeric field.
                unlockMessage = string.Format(this.formtatUnlockMessage, (int)appData["chara_style_id"], (int)appData["lv"]);
                break;
            // スタイル覚醒条件
            case MST_UNLOCK.CONDITIONS_TYPE.STYLE_AROUSAL:
                unlockMessage = string.Format(this.formtatUnlockMessage, (int)appData["chara_style_id"], (int)appData["count"]);
                break;
            // スタイル絆ランク条件
            case MST_UNLOCK.CONDITIONS_TYPE.STYLE_TRUST:
                unlockMessage = string.Format(this.formtatUnlockMessage, (int)appData["chara_style_id"], (int)appData["trust"]);
                break;
            // スタイルオーバーリミット条件
            case MST_UNLOCK.CONDITIONS_TYPE.STYLE_OVER_LIMIT:
                unlockMessage = string.Format(this.formtatUnlockMessage, (int)appData["chara_style_id"], (int)appData["count"]);
                break;
        }

        return unlockMessage;
    }

    #endregion
}
