/*
 * Wraps rows of three daily-mission master tables (category, mission and rank) around a parsed
 * AppData record and reads each field from it by key and cast on every access. Columns that hold
 * JSON text (page_id, panel_ids and item_data) are parsed the first time they are read and cached
 * in private fields. The parser accepts either a JSON array of objects or a map whose values are
 * such objects. A rank finds its category by scanning Cache.mst.mstDailyMissionCategory and caches
 * the first match. pageId and pageParam expose only the first entry of the parsed page list.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// デイリーミッションカテゴリーマスタデータ
/// </summary>
public class MstMissionCategoryData
{
    /// <summary>
    /// JSON展開したデータ
    /// </summary>
    public AppData appData { get; protected set; }

    /// <summary>
    /// デイリーミッションカテゴリーID
    /// </summary>
    public int missionCategoryId { get { return (int)appData["mission_category_id"]; } }

    /// <summary>
    /// カテゴリーごとに設定するID
    /// </summary>
    public int categoryId { get { return (int)appData["category_id"]; } }

    /// <summary>
    /// タイトル文言
    /// </summary>
    public string title { get { return (string)appData["title"]; } }

    /// <summary>
    /// 単位
    /// </summary>
    public string unit { get { return (string)appData["unit"]; } }

    /// <summary>
    /// 説明文
    /// </summary>
    public string description { get { return (string)appData["description"]; } }

    /// <summary>
    /// 移動先画面ID
    /// </summary>
    APP_DEFINE.PAGE_ID _pageId;
    /// <summary>
    /// Returns the key of the first entry enumerated from pageIds, or PAGE_ID.NONE when that
    /// dictionary is empty. Unlike pageIds, this value is recomputed and written to _pageId on
    /// every read.
    /// </summary>
    public APP_DEFINE.PAGE_ID pageId
    {
        get
        {
            // Reading pageIds here runs the JSON parse if it has not run yet.
            if (this.pageIds.Count == 0)
            {
                this._pageId = APP_DEFINE.PAGE_ID.NONE;
            }
            else
            {
                // マスタ１１１番目から両方に対応している為、先頭しか返せない
                foreach (KeyValuePair<APP_DEFINE.PAGE_ID, string> val in this.pageIds)
                {
                    this._pageId = val.Key;
                    // Stopping after the first entry means any further ids in the page list are
                    // never returned by this property.
                    break;
                }
            }
            return this._pageId;
        }
    }

    string _pageParam;
    /// <summary>
    /// Returns the param of the same first enumerated entry that pageId uses, or string.Empty when
    /// there are no entries. An empty param in the JSON was stored as null, so this can still
    /// return null.
    /// </summary>
    public string pageParam
    {
        get
        {
            if (this.pageIds.Count == 0)
            {
                this._pageParam = string.Empty;
            }
            else
            {
                // マスタ１１１番目から両方に対応している為、先頭しか返せない
                foreach (KeyValuePair<APP_DEFINE.PAGE_ID, string> val in this.pageIds)
                {
                    this._pageParam = val.Value;
                    break;
                }
            }
            return this._pageParam;
        }
    }

    /// <summary>
    /// 移動先画面IDGroup
    /// </summary>
    Dictionary<APP_DEFINE.PAGE_ID, string> _pageIds;
    /// <summary>
    /// Parses the page_id column once and returns the same dictionary instance on every later read,
    /// so changes a caller makes to it are seen by pageId, pageParam and every other reader.
    /// </summary>
    public Dictionary<APP_DEFINE.PAGE_ID, string> pageIds
    {
        get
        {
            if (this._pageIds != null)
                return this._pageIds;
            // The cache is assigned before the empty check, so a null or empty column also yields
            // a cached empty dictionary that is never parsed again.
            _pageIds = new Dictionary<APP_DEFINE.PAGE_ID, string>();

            if (string.IsNullOrEmpty((string)this.appData["page_id"])) return this._pageIds; //NULLの場合は処理しない
            // Example: [{"id":3,"param":"x"}] takes the array branch, and
            // {"a":{"id":3,"param":"x"}} takes the map branch. In the map form the outer keys are
            // ignored and only each value object is read.
            AppData jsonData = MiniJsonData.Deserialize((string)this.appData["page_id"]);
            if (jsonData.IsArray)
            {
                foreach (AppData tmp in jsonData)
                {
                    var tmp_id = UtilComponent.ConvertEnumVaule<APP_DEFINE.PAGE_ID>((int)tmp["id"]);
                    // An empty or null param is stored as null, so callers see a single "no param"
                    // value.
                    var tmp_param = !string.IsNullOrEmpty((string)tmp["param"]) ? (string)tmp["param"] : (string)null;
                    // Dictionary.Add throws on a duplicate key, so two entries with the same id
                    // make this getter throw. Because the field was already assigned, later reads
                    // then return the partly filled dictionary.
                    _pageIds.Add(tmp_id, tmp_param);
                }
            }
            else if (jsonData.IsMap)
            {
                foreach (KeyValuePair<object, object> tmpPair in jsonData)
                {
                    var tmp = (AppData)tmpPair.Value;
                    var tmp_id = UtilComponent.ConvertEnumVaule<APP_DEFINE.PAGE_ID>((int)tmp["id"]);
                    var tmp_param = !string.IsNullOrEmpty((string)tmp["param"]) ? (string)tmp["param"] : (string)null; ;
                    _pageIds.Add(tmp_id, tmp_param);
                }
            }
            return this._pageIds;
        }
    }

    /// <summary>
    /// クリックパネルIDGroup
    /// </summary>
    Dictionary<APP_DEFINE.PANEL_ID, string> _panelIds;
    /// <summary>
    /// Parses panel_ids exactly as pageIds parses page_id, keyed by PANEL_ID, with the same
    /// caching, null-param and duplicate-key behaviour.
    /// </summary>
    public Dictionary<APP_DEFINE.PANEL_ID, string> panelIds
    {
        get
        {
            if (this._panelIds != null)
                return this._panelIds;
            _panelIds = new Dictionary<APP_DEFINE.PANEL_ID, string>();

            if (string.IsNullOrEmpty((string)this.appData["panel_ids"])) return this._panelIds; //NULLの場合は処理しない
            AppData jsonData = MiniJsonData.Deserialize((string)this.appData["panel_ids"]);
            if (jsonData.IsArray)
            {
                foreach (AppData tmp in jsonData)
                {
                    var tmp_id = UtilComponent.ConvertEnumVaule<APP_DEFINE.PANEL_ID>((int)tmp["id"]);
                    var tmp_param = !string.IsNullOrEmpty((string)tmp["param"]) ? (string)tmp["param"] : (string)null;
                    _panelIds.Add(tmp_id, tmp_param);
                }
            }
            else if (jsonData.IsMap)
            {
                foreach (KeyValuePair<object, object> tmpPair in jsonData)
                {
                    var tmp = (AppData)tmpPair.Value;
                    var tmp_id = UtilComponent.ConvertEnumVaule<APP_DEFINE.PANEL_ID>((int)tmp["id"]);
                    var tmp_param = !string.IsNullOrEmpty((string)tmp["param"]) ? (string)tmp["param"] : (string)null; ;
                    _panelIds.Add(tmp_id, tmp_param);
                }
            }
            return this._panelIds;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData">mst_missionのレスポンスデータ</param>
    public MstMissionCategoryData(AppData appData)
    {
        // Only stores the record and reads nothing here, so a missing key or wrong type only
        // surfaces when the matching property is read.
        this.appData = appData;
    }
}

/// <summary>
/// デイリーミッションマスタデータ
/// </summary>
public class MstMissionData
{
    /// <summary>
    /// JSON展開したデータ
    /// </summary>
    public AppData appData { get; protected set; }

    /// <summary>
    /// ミッションID
    /// </summary>
    public int missionId { get { return (int)appData["mission_id"]; } }

    /// <summary>
    /// ミッション区分タイプ
    /// </summary>
    public int missionType { get { return (int)appData["mission_type"]; } }

    /// <summary>
    /// 背景画像URL
    /// </summary>
    public string bgImageUrl { get { return (string)appData["bg_img_url"]; } }

    /// <summary>
    /// お知らせ
    /// </summary>
    public string noticeText { get { return (string)appData["notice_text"]; } }

    /// <summary>
    /// 開催日時
    /// </summary>
    public DateTime openDate { get { return (DateTime)appData["open_date"]; } }

    /// <summary>
    /// 終了日時
    /// </summary>
    public DateTime closeDate { get { return (DateTime)appData["close_date"]; } }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData">mst_missionのレスポンスデータ</param>
    public MstMissionData(AppData appData)
    {
        // As with the category record, nothing is read here; openDate and closeDate cast the
        // stored value to DateTime on each access.
        this.appData = appData;
    }
}

/// <summary>
/// デイリーミッションランクマスタデータ
/// </summary>
public class MstMissionRankData
{
    /// <summary>
    /// JSON展開したデータ
    /// </summary>
    public AppData appData { get; protected set; }

    /// <summary>
    /// デイリーミッションランクID
    /// </summary>
    public int missionRankId { get { return (int)appData["mission_rank_id"]; } }

    /// <summary>
    /// ミッションタイプ
    /// </summary>
    public int missionType { get { return (int)appData["mission_type"]; } }

    /// <summary>
    /// カテゴリーID
    /// </summary>
    public int categoryId { get { return (int)appData["category_id"]; } }

    /// <summary>
    /// ランク
    /// </summary>
    public int rank { get { return (int)appData["rank"]; } }

    /// <summary>
    /// ノルマ達成値[クリア状態チェック用]
    /// </summary>
    public int norma { get { return (int)appData["norma"]; } }

    /// <summary>
    /// ギフトの種類
    /// </summary>
    public int giftType { get { return (int)appData["gift_type"]; } }

    /// <summary>
    /// デイリーミッションカテゴリーデータ
    /// </summary>
    MstMissionCategoryData _mstCategoryData;
    /// <summary>
    /// Matches on categoryId, not on missionCategoryId or the cache's dictionary key, and returns
    /// the first category found. A match is cached, but a miss returns null and the full scan runs
    /// again on the next read.
    /// </summary>
    public MstMissionCategoryData mstCategoryData
    {
        get
        {
            if (this._mstCategoryData != null)
                return this._mstCategoryData;
            // The cache must already be loaded; an empty cache simply yields null.
            foreach (KeyValuePair<int, MstMissionCategoryData> val in Cache.mst.mstDailyMissionCategory)
            {
                var _val = val.Value;
                if (_val.categoryId == this.categoryId)
                {
                    this._mstCategoryData = _val;
                    break;
                }
            }
            return this._mstCategoryData;
        }
    }

    /// <summary>
    /// アイテムデータ
    /// </summary>
    List<ItemApiData> _itemDataList;
    /// <summary>
    /// Returns null only when the item list is empty; any other out-of-range index throws from the
    /// List indexer.
    /// </summary>
    public ItemApiData RewardItemData(int itemIndex)
    {
        if (this.itemDataList.Count == 0)
            return null;
		return this.itemDataList[itemIndex];
    }


    /// <summary>
    /// Parses item_data once into ItemApiData objects, in array order or map-value order, and
    /// caches the list even when it is empty, so later reads never parse again.
    /// </summary>
    public List<ItemApiData> itemDataList
    {
        get
        {
            if (this._itemDataList != null)
                return this._itemDataList;
            _itemDataList = new List<ItemApiData>();

            if (string.IsNullOrEmpty((string)this.appData["item_data"])) return this._itemDataList; //NULLの場合は処理しない
            AppData jsonData = MiniJsonData.Deserialize((string)this.appData["item_data"]);
            if (jsonData.IsArray)
            {
                foreach (AppData tmp in jsonData)
                {
                    var tmp_data = new ItemApiData(tmp);
                    _itemDataList.Add(tmp_data);
                }
            }
            else if (jsonData.IsMap)
            {
                foreach (KeyValuePair<object, object> tmpPair in jsonData)
                {
                    var tmp = (AppData)tmpPair.Value;
                    var tmp_data = new ItemApiData(tmp);
                    _itemDataList.Add(tmp_data);
                }
            }
            return this._itemDataList;
        }
    }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="appData">mst_missionのレスポンスデータ</param>
    public MstMissionRankData(AppData appData)
    {
        this.appData = appData;
    }
}
