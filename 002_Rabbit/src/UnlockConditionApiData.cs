/*
 * Describes one unlock condition from master data and builds the text shown for it. The
 * constructor parses the condition type, swaps in the nested record for API conditions, and picks
 * the message format for the type. It then loads the stage, the story and the style id that the
 * record names. unlockMessage fills the format with the values that type needs. The stage and
 * story getters also load lazily from appData, so they work whether or not the constructor found
 * the keys.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 解放条件情報（MST）のデータクラス
/// </summary>
public class UnlockConditionApiData
{

    public AppData appData;

    public APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE conditionType;

    /// <summary>
    /// Format string from CONDITIONS_TYPE_MESSAGE_FORMAT for conditionType, which unlockMessage
    /// fills in.
    /// </summary>
    public string formtatUnlockMessage;

    public UnlockConditionApiData(AppData appData)
    {
        this.appData = appData;
        // The type field is parsed as a name or number of CONDITIONS_TYPE, for example "RANK";
        // Enum.Parse throws on text that matches neither.
        conditionType = (APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE)Enum.Parse(typeof(APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE), ((string)appData["type"]));
        if (conditionType == APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.API)
        {
            AppData tempAppData = appData["unlock_condition"];
            // For an API condition, the first element of unlock_condition replaces appData, taken
            // from an array or from a map's values, so every later read uses that nested record;
            // an empty unlock_condition leaves TreeData.Map in place.
            AppData setAppData = TreeData.Map;
            if (tempAppData.IsArray)
            {
                foreach (AppData data in tempAppData)
                {
                    setAppData = data;
                    break;
                }
            }
            else
            {
                foreach (KeyValuePair<object, object> data in tempAppData)
                {
                    AppData mapData = (AppData)data.Value;
                    setAppData = mapData;
                    break;
                }
            }
            this.appData = setAppData;
        }
        formtatUnlockMessage = MST_MESSAGE.MST_UNLOCK.CONDITIONS_TYPE_MESSAGE_FORMAT[conditionType];
        // These keys are read from the record chosen above, which for API conditions is the nested
        // one.
        if (this.appData.ContainsKey("stage_id"))
        {
            mStageData = Cache.mst.GetMstStageDataOne((int)this.appData["stage_id"]);
        }
        if (this.appData.ContainsKey("story_id"))
        {
            mStoryData = Cache.mst.scenarioStory[(int)this.appData["story_id"]];
        }
        if (this.appData.ContainsKey("chara_style_id"))
        {
            charaStyleId = (int)this.appData["chara_style_id"];
        }
    }

    /// <summary>
    /// 　条件グループの取得
    /// </summary>
    public APP_DEFINE.MST_UNLOCK.CONDITION_GROUP conditionGroup
    {
        get
        {
            return APP_DEFINE.MST_UNLOCK.GetConditionGroup(conditionType);
        }
    }

    /// <summary>
    /// 条件メッセージの表示
    /// </summary>
    public string unlockMessage
    {
        get
        {
            // Fallback text for types the switch does not handle, taken from the NONE format.
            string returnUnlockMessage = MST_MESSAGE.MST_UNLOCK.CONDITIONS_TYPE_MESSAGE_FORMAT[APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.NONE];
            switch (conditionType)
            {
                // Types with arguments pass them into the format's placeholders, so RANK with rank
                // 20 and a format like "Rank {0}" gives "Rank 20"; types without arguments return
                // the format unchanged.
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.RANK:
                    return String.Format(formtatUnlockMessage, (int)appData["rank"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CLEAR:
                    return formtatUnlockMessage;
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_FULL_COMBO:
                    return formtatUnlockMessage;
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_PERFECT_COMBO:
                    return formtatUnlockMessage;
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CLEAR_COUNT:
                    return String.Format(formtatUnlockMessage, (int)appData["count"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_GRADE:
                    return String.Format(formtatUnlockMessage, (string)appData["grade"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.SCENARIO_LIVE:
                    return formtatUnlockMessage;
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_MISS_COUNT:
                    return String.Format(formtatUnlockMessage, (int)appData["count"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_COMBO:
                    return String.Format(formtatUnlockMessage, (int)appData["count"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_PERFECT_COUNT:
                    return String.Format(formtatUnlockMessage, (int)appData["count"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_PLAY_COUNT:
                    return String.Format(formtatUnlockMessage, (int)appData["count"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_SCORE:
                    return String.Format(formtatUnlockMessage, (int)appData["score"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.STORY_CLEAR:
                    // partNo, chapterNo and storyNo all come from mStoryData, so a STORY_CLEAR
                    // record must carry story_id.
                    return String.Format(formtatUnlockMessage, partNo, chapterNo, storyNo);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.STYLE_LV:
                    // The style cases pass charaStyleId as the first argument and the level, count
                    // or trust value as the second.
                    return String.Format(formtatUnlockMessage, charaStyleId, (int)appData["lv"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.STYLE_AROUSAL:
                    return String.Format(formtatUnlockMessage, charaStyleId, (int)appData["count"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.STYLE_OVER_LIMIT:
                    return String.Format(formtatUnlockMessage, charaStyleId, (int)appData["count"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.STYLE_TRUST:
                    return String.Format(formtatUnlockMessage, charaStyleId, (int)appData["trust"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.ITEM_SUM:
                    return String.Format(formtatUnlockMessage, (int)appData["count"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.API:
                    return String.Format(formtatUnlockMessage, (int)appData["count"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CHARA_INCLUDE:
                    // The include, exclude and team cases append a built name list after the fixed
                    // text instead of formatting it.
                    return formtatUnlockMessage + GetCharaName(appData["profile_ids"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_TEAM_INCLUDE:
                    return formtatUnlockMessage + GetCharaCountInTeam(appData["content"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_DECK_LEVEL:
                    return String.Format(formtatUnlockMessage, (int)appData["count"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_DECK_TRUST:
                    return String.Format(formtatUnlockMessage, (int)appData["count"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_CHARA_EXCLUDE:
                    return formtatUnlockMessage + GetCharaName(appData["profile_ids"]);
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.LIVE_TEAM_EXCLUDE:
                    return formtatUnlockMessage + GetTeamName(appData["team_ids"]);
                //イベントアイテム所持数
                case APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE.EVENT_ITEM:
                    return String.Format(formtatUnlockMessage, (int)appData["count"]);
                default:
                    return returnUnlockMessage;
            }
        }
    }

    //キャラ名取得
    private string GetCharaName(AppData profileIdsData)
    {
        // Adds each profile name followed by the separator, drops the trailing separator, and
        // closes with [-], so ids 3 and 5 named A and B give A・B between the opening marker and
        // [-]. TrimEnd removes every trailing ・, including one that ends the last name.
        string charaNames = "[ED5298]";
        string istrim = "・";
        foreach (AppData charaIdData in profileIdsData)
        {
            int charaId = (int)charaIdData;
            charaNames += Cache.mst.charaProfile[charaId].name + istrim;
        }
        charaNames = charaNames.TrimEnd(istrim.ToCharArray());
        charaNames += "[-]";
        return charaNames;
    }
    //チーム名取得
    private string GetTeamName(AppData teamIdsData)
    {
        // Follows the same pattern as GetCharaName, but over team names from Cache.mst.team; an
        // empty id list yields only the two markers.
        string teamNames = "[ED5298]";
        string istrim = "・";
        foreach (AppData teamIdData in teamIdsData)
        {
            int teamId = (int)teamIdData;
            teamNames += Cache.mst.team[teamId].name + istrim;
        }
        teamNames = teamNames.TrimEnd(istrim.ToCharArray());
        teamNames += "[-]";
        return teamNames;
    }
    //フォーマット化したキャラ名取得
    private string GetCharaCountInTeam(AppData contentData)
    {
        // Each map entry has a team id string as its key and a count string as its value, and both
        // are parsed as ints. Each pair is formatted with CHARA_COUNT_IN_TEAM_FORMAT, so team 2
        // with value "3" gives that format filled with team 2's name and 3.
        string teamNames = "[ED5298]";
        string istrim = "・";
        foreach (KeyValuePair<object, object> charaIdData in contentData)
        {
            int count = int.Parse((string)(charaIdData.Value as AppData));
            int teamId = int.Parse((string)charaIdData.Key);
            teamNames += String.Format(MST_MESSAGE.MST_UNLOCK.CHARA_COUNT_IN_TEAM_FORMAT, Cache.mst.team[teamId].name, count) + istrim;
        }
        teamNames = teamNames.TrimEnd(istrim.ToCharArray());
        teamNames += "[-]";
        return teamNames;
    }



    private MstStageData _mStageData;

    /// <summary>
    /// ステージ情報（MST）のデータクラス
    /// </summary>
    public MstStageData mStageData
    {
        get
        {
            // Loads on first access and keeps the result; a null result is looked up again on the
            // next access.
            if (_mStageData == null && appData.ContainsKey("stage_id"))
            {
                _mStageData = Cache.mst.GetMstStageDataOne((int)appData["stage_id"]);
            }
            return _mStageData;
        }
        private set
        {
            _mStageData = value;
        }
    }

    /// <summary>
    /// ステージ名取得
    /// </summary>
    public string stageName
    {
        get
        {
            // Needs stage_id in appData, since mStageData is null without it.
            return Cache.mst.stageGroup[mStageData.stage_group_id].name;
        }
    }

    /// <summary>
    /// 難易度取得
    /// </summary>
    public string difficultyName
    {
        get
        {
            // Maps difficulty_label through GetDifficulty, then to its display name in
            // DEFFICULTY_NAME.
            return APP_DEFINE.LIVE.DEFFICULTY_NAME[APP_DEFINE.LIVE.GetDifficulty(mStageData.difficulty_label)];
        }
    }

    private MstScenarioStoryData _mStoryData;

    /// <summary>
    /// ストーリー情報（MST）のデータクラス
    /// </summary>
    public MstScenarioStoryData mStoryData
    {
        get
        {
            // Uses the same lazy load as mStageData, keyed by story_id in scenarioStory.
            if (_mStoryData == null && appData.ContainsKey("story_id"))
            {
                _mStoryData = Cache.mst.scenarioStory[(int)appData["story_id"]];
            }
            return _mStoryData;
        }
        private set
        {
            _mStoryData = value;
        }
    }

    /// <summary>
    /// シナリオパート
    /// </summary>
    public int partNo
    {
        get
        {
            // Read through the story's part data, so story_id must be present in appData here too.
            return mStoryData.partData.partNo;
        }
    }

    /// <summary>
    /// シナリオ章
    /// </summary>
    public int chapterNo
    {
        get
        {
            return mStoryData.chapterData.chapterNo;
        }
    }
    /// <summary>
    /// シナリオ話
    /// </summary>
    public int storyNo
    {
        get
        {
            return mStoryData.storyNo;
        }
    }

    /// <summary>
    /// Set only in the constructor; it is 0 when the record has no chara_style_id.
    /// </summary>
    public int charaStyleId { get; private set; }
}
