/*
 * Holds one event mission area master row. The constructor copies scalar columns, turns flag
 * columns into booleans that are true only for 1, and parses the "clear_reward" JSON into
 * clearReward. isOpenDate checks openDate against AppDateTime.Now on each read, and GetAreaName
 * falls back to a formatted name built from areaId when areaName is empty.
 */
using System;
using System.Collections.Generic;

public class MstEventMissionAreaData
{
    public AppData appData
    {
        get;
        protected set;
    }

    /// <summary>
    /// エリアID
    /// </summary>
    public int areaId
    {
        get;
        private set;
    }

    /// <summary>
    /// イベントID
    /// </summary>
    public int eventId
    {
        get;
        private set;
    }

    /// <summary>
    /// エリア番号
    /// </summary>
    public int areaNo
    {
        get;
        private set;
    }

    /// <summary>
    /// エリア名称
    /// </summary>
    public string areaName
    {
        get;
        private set;
    }

    /// <summary>
    /// イベントシーンID
    /// </summary>
    public int eventSceneId
    {
        get;
        private set;
    }

    /// <summary>
    /// クリア報酬
    /// </summary>
    public List<ItemApiData> clearReward
    {
        get;
        private set;
    }

    /// <summary>
    /// 出現日時
    /// </summary>
    public DateTime openDate
    {
        get;
        private set;
    }

    /// <summary>
    /// 強制解放フラグ
    /// 1のみ対象
    /// </summary>
    public bool isForceOpen
    {
        get;
        private set;
    }

    /// <summary>
    /// クリアミッション数
    /// </summary>
    public int clearMissionCount
    {
        get;
        private set;
    }

    /// <summary>
    /// クリアマップ数
    /// </summary>
    public int clearMapCount
    {
        get;
        private set;
    }

    /// <summary>
    /// 非表示
    /// </summary>
    public bool isHideArea
    {
        get;
        private set;
    }

    /// <summary>
    /// 背景画像名
    /// </summary>
    public string backgroundName
    {
        get;
        private set;
    }

    /// <summary>
    /// エリアの場所
    /// </summary>
    public readonly int areaLocation;

    /// <summary>
    /// True only when chara_select_flg is exactly 1; the value is fixed after construction.
    /// </summary>
    public bool isCharaSelect
    {
        get;
        private set;
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData"></param>
    public MstEventMissionAreaData(AppData appData)
    {
        this.appData = appData;

        areaId = (int)appData["area_id"];
        eventId = (int)appData["event_id"];
        areaNo = (int)appData["area_no"];
        areaName = (string)appData["area_name"];
        eventSceneId = (int)appData["event_scene_id"];

        openDate = (DateTime)appData["open_date"];
        // force_open_flg, hide_flg and chara_select_flg are compared with 1 exactly, so any other
        // value, such as 2, reads as false.
        isForceOpen = (int)appData["force_open_flg"] == 1;

        clearMissionCount = (int)appData["clear_mission_count"];
        clearMapCount = (int)appData["clear_map_count"];
        isHideArea = (int)appData["hide_flg"] == 1 ? true : false;
        isCharaSelect = (int)appData["chara_select_flg"] == 1 ? true : false;

        backgroundName = (string)appData["background_name"];

        // AreaLocation.
        areaLocation = (int)appData["area_location"];

        var clearRewardJson = (string)appData["clear_reward"];
        // clearReward is never null; it stays empty when clear_reward is null or empty.
        clearReward = new List<ItemApiData>();

        if (!string.IsNullOrEmpty(clearRewardJson))
        {
            AppData itemList = MiniJsonData.Deserialize(clearRewardJson);

            ItemApiData itemApiData;

            // Accepts either a JSON array of item objects or an object whose values are item
            // objects; any other shape ends with an empty list.
            if (itemList.IsArray)
            {
                foreach (AppData itemData in itemList)
                {
                    itemApiData = new ItemApiData(itemData);
                    clearReward.Add(itemApiData);
                }
            }
            else if (itemList.IsMap)
            {

                foreach (KeyValuePair<object, object> itr in itemList)
                {
                    itemApiData = new ItemApiData(itr.Value as AppData);
                    clearReward.Add(itemApiData);
                }
            }
            else
            {
                clearReward.Clear();
            }
        }
    }
    /// <summary>
    /// 出現日時判定
    /// </summary>
    /// <returns>true:出現日時を過ぎている false:出現日時を過ぎていない</returns>
    public bool isOpenDate
    {
        get
        {
            var datetime = AppDateTime.Now;
            // Inclusive: an openDate equal to the current AppDateTime.Now already counts as open,
            // and the check is redone on every read.
            return openDate <= datetime;
        }
    }

    /// <summary>
    /// areaNameが空ならフォーマット文字を使用した名前を返します
    /// </summary>
    /// <param name="strFormatAreaName">文字列フォーマット名</param>
    /// <returns>エリア名</returns>
    public string GetAreaName(string strFormatAreaName = "")
    {
        // Null and empty names both take the fallback path.
        if (areaName == null || areaName == string.Empty)
        {
            // Only an empty format, the default, falls back to
            // MESSAGE_DEFINE.EVENT.MISSION_AREA_NAME; a caller-supplied format is used as given.
            if (strFormatAreaName.Length == 0)
            {
                strFormatAreaName = MESSAGE_DEFINE.EVENT.MISSION_AREA_NAME;
            }

            // The format receives areaId as its {0} argument, e.g. format "Area {0}" with areaId 3
            // gives "Area 3".
            return string.Format(strFormatAreaName, areaId);
        }

        return areaName;
    }
}
