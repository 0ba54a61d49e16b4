/*
 * Holds one event mission map master row. The constructor copies scalar columns, reads boss_flg as
 * true only for 1, and parses "clear_reward" JSON into clearReward. isOpenDate compares openDate
 * with AppDateTime.Now on each read, and GetMapName builds a fallback name from mapNo when mapName
 * is empty.
 */
using System;
using System.Collections.Generic;

public class MstEventMissionMapData
{
    public AppData appData
    {
        get;
        protected set;
    }

    /// <summary>
    /// マップID
    /// </summary>
    public int mapId
    {
        get;
        private set;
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
    /// イベントシーンID
    /// </summary>
    public int eventSceneId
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
    /// マップ番号
    /// </summary>
    public int mapNo
    {
        get;
        private set;
    }

    /// <summary>
    /// マップ名称
    /// </summary>
    public string mapName
    {
        get;
        private set;
    }

    /// <summary>
    /// ミッションクリア報酬
    /// </summary>
    public List<ItemApiData> clearReward
    {
        get;
        private set;
    }

    /// <summary>
    /// ボス判定
    /// </summary>
    public bool isBossFlg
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
    /// 出現日時
    /// </summary>
    public DateTime openDate
    {
        get;
        private set;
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
            // Inclusive boundary: when openDate equals AppDateTime.Now the map already counts as
            // open; the result is computed on each read, not cached.
            return openDate <= datetime;
        }
    }
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData"></param>
    public MstEventMissionMapData(AppData appData)
    {
        this.appData = appData;

        mapId = (int)appData["map_id"];
        areaId = (int)appData["area_id"];
        eventSceneId = (int)appData["event_scene_id"];
        eventId = (int)appData["event_id"];
        mapNo = (int)appData["map_no"];
        mapName = (string)appData["map_name"];
        // Only a boss_flg of exactly 1 marks a boss map.
        isBossFlg = (int)appData["boss_flg"] == 1 ? true : false;
        clearMissionCount = (int)appData["clear_mission_count"];
        openDate = (DateTime)appData["open_date"];

        var clearRewardJson = (string)appData["clear_reward"];
        // clearReward is never null and stays empty when the column is null or empty.
        clearReward = new List<ItemApiData>();

        if (!string.IsNullOrEmpty(clearRewardJson))
        {
            AppData itemList = MiniJsonData.Deserialize(clearRewardJson);

            ItemApiData itemApiData;

            // Both a JSON array of item objects and an object whose values are item objects are
            // accepted, added in enumeration order; any other shape leaves the list empty.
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
    /// mapNameが空ならフォーマット文字を使用した名前を返します
    /// </summary>
    /// <param name="strFormatMapName">文字列フォーマット名</param>
    /// <returns>マップ名</returns>
    public string GetMapName(string strFormatMapName = "")
    {
        // Null and empty map names both take the fallback path.
        if (mapName == null || mapName == string.Empty)
        {
            if (strFormatMapName.Length == 0)
            {
                // An empty format argument, the default, is replaced with
                // MESSAGE_DEFINE.EVENT.MISSION_MAP_NAME.
                strFormatMapName = MESSAGE_DEFINE.EVENT.MISSION_MAP_NAME;
            }

            // Uses mapNo, not mapId, as {0}: mapNo 2 with format "Map {0}" gives "Map 2" even if
            // mapId is 1502.
            return string.Format(strFormatMapName, mapNo);
        }

        return mapName;
    }
}
