/*
 * Persists per-user client state as keyed entries in a tree-shaped key/value store. This state
 * covers tutorial and effect flags, per-event selections, run-game counts, purchase records and
 * encrypted blobs. The base class is given UserSqlite.Instance and the name "user". GetDefaultData
 * seeds each key with either a scalar or an empty map. Typed properties read and write scalars
 * through the base GetInt/GetString/SetInt family. Per-event and per-id data sits in nested maps:
 * setters fetch the map with GetAppData, change one entry and store the whole map back with
 * SetValue, while getters return a fallback when the entry is absent.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;


public sealed class AppKvsUser : AppKvsBase
{
    /// <summary>
    /// Key names for the stored entries. RUN_GAME_PLAY_COUNT and RUN_GAME_LOOK_CLEAR_RANK are also
    /// used as prefixes: the run-game revision number is appended, so each revision gets its own
    /// entries.
    /// </summary>
    public static class KEY
    {
        // MyUser : 自身のステップ
        public static readonly string MY_USER_STEP = "MY_USER_STEP";
        /// <summary>
        /// Holds the open steps as comma-separated integer text, which myUserOpenStep parses and
        /// writes.
        /// </summary>
        public static readonly string MY_USER_OPEN_STEP = "MY_USER_OPEN_STEP";

        // サブチュートリアルを見たかどうか
        public static readonly string LOOKED_SUB_TUTORIAL = "LOOKED_SUB_TUTORIAL";

        // 購入履歴
        public static readonly string PURCHASE_RECORD = "PURCHASE_RECORD";
        public static readonly string MY_INVITE_CODE = "MY_INVITE_CODE";

        // サブチュートリアルを見たかどうか(イベント)
        public static readonly string LOOKED_EVENT_SUB_TUTORIAL = "LOOKED_EVENT_SUB_TUTORIAL";
        public static readonly string LOOKED_SIDE_STORY_EFFECT = "LOOKED_SIDE_STORY_EFFECT";

        // ツムおまかせのON/OFF
        public static readonly string ALWAYS_CHECK_ASSIST_ITEM = "ALWAYS_CHECK_ASSIST_ITEM";

        // LAST VIEW PART_ID
        public static readonly string LAST_VIEW_PART_ID = "LAST_VIEW_PART_ID_";

        // LAST VIEW STORY_ID
        public static readonly string LAST_VIEW_STORY_ID = "LAST_VIEW_STORY_ID";

        // 既読のイベントストーリータイトル一覧
        public static readonly string LOCKED_EVENT_STORY_TITLE = "LOCKED_EVENT_STORY_TITLE";

        // LAST VIEW GATE INDEX
        public static readonly string EVENT_GATE_INDEX = "EVENT_GATE_INDEX";
        
        // LAST READ RABITTER
        public static readonly string EVENT_RABITTER_READ_ID = "EVENT_RABITTER_READ_ID";

        // ウサギトビーチのチャット背景
        public static readonly string CHAT_BACKGROUND = "CHAT_BACKGROUND";

        // ぷっちゃんランゲームのプレイ回数
        public static readonly string RUN_GAME_PLAY_COUNT = "RUN_GAME_PLAY_COUNT";

        // ぷっちゃんランゲームの過去読んだ感情エフェクト
        public static readonly string RUN_GAME_LOOK_CLEAR_RANK = "RUN_GAME_LOOK_CLEAR_RANK";

        public static readonly string LOOKED_SP_EVENT = "LOOKED_SP_EVENT";
        public static readonly string STORY_EVENT_LOOKED_STORY = "STORY_EVENT_LOOKED_STORY";

        // ぷっちゃんランゲーム：選択中消費商品

        public static readonly string EVENT_HALL_SELECTED_CONSUME = "EVENT_HALL_SELECTED_CONSUME";

        // 交換商品（無期限マイメッセージ）
        public static readonly string EVENT_EXCHANGE_ENTRY_DATE = "EVENT_EXCHANGE_ENTRY_DATE";

        // エリア
        public static readonly string EVENT_LAST_VIEW_AREA_ID = "EVENT_LAST_VIEW_AREA_NO";
        public static readonly string EVENT_IS_OPEN_AREA = "EVENT_IS_OPEN_AREA";

        // レジェンド向け
        // プリン工場
        public static readonly string PUDDING_FACTORY_DECIDED = "PUDDING_FACTORY_DECIDED";

        public static readonly string EVENT_COST_RATIO_ID = "EVENT_COST_RATIO_ID";
        //02_00067_助っ人ハチ分配
        public static readonly string EVENT_FIRST_DECK_SELECT = "EVENT_FIRST_DECK_SELECT";

        //03_00011_ハチのレコメンド
        public static readonly string EVENT_RECOMMEND_EVENT_SKILL = "EVENT_RECOMMEND_EVENT_SKILL";

        public static readonly string MOFU_REWARD_POINT = "MOFU_REWARD_POINT";
        public static readonly string MOFU_COMPLETE_FLG = "MOFU_COMPLETE_FLG";
        public static readonly string MOFU_DUST_REACH_LIMIT_DATE = "MOFU_DUST_REACH_LIMIT_DATE";

    }

    #region singleton
    /// <summary>
    /// Backing field of the lazily created singleton; Reset clears it.
    /// </summary>
    private static AppKvsUser _instance;

    /// <summary>
    /// Passes the user store and the name "user" to the base, which handles loading and saving the
    /// entries.
    /// </summary>
    public AppKvsUser()
        : base(UserSqlite.Instance, "user")
    {
    }

    /// <summary>
    /// Builds the object on first access and returns the same one until Reset nulls the field; the
    /// next access after Reset creates a fresh object.
    /// </summary>
    public static AppKvsUser instance
    {
       get
       {
            if (_instance != null) return _instance;
            _instance = new AppKvsUser();
            return _instance;
       }
    }
    #endregion if Singleton


    /// <summary>
    /// Starts from the base defaults and adds one entry per key. Keys read through per-id lookups
    /// start as empty maps. With an empty map, IsMap is true and ContainsKey is false, so those
    /// getters return their fallback values.
    /// </summary>
    protected override TreeData GetDefaultData()
    {
        TreeData defaultData = base.GetDefaultData();

        //MyStepの初期設定
        defaultData[AppKvsUser.KEY.MY_USER_STEP] = 0;
        // Kept as text rather than an int so it matches the format parsed by myUserOpenStep; "0"
        // reads back as the list [0].
        defaultData[AppKvsUser.KEY.MY_USER_OPEN_STEP] = "0";


        //サブチュートリアルを見たか
        defaultData[AppKvsUser.KEY.LOOKED_SUB_TUTORIAL] = TreeData.Map;  //mapだよ
        defaultData[AppKvsUser.KEY.LOOKED_EVENT_SUB_TUTORIAL] = TreeData.Map;
        defaultData[AppKvsUser.KEY.PURCHASE_RECORD] = TreeData.Map;
        defaultData[AppKvsUser.KEY.MY_INVITE_CODE] = string.Empty;
        defaultData[AppKvsUser.KEY.LOOKED_SIDE_STORY_EFFECT] = TreeData.Map;
        // Stored as an int but read back through GetBool by isAlwaysCheckAssistItem.
        defaultData[AppKvsUser.KEY.ALWAYS_CHECK_ASSIST_ITEM] = 1;
        defaultData[AppKvsUser.KEY.LAST_VIEW_PART_ID] = 101;
        defaultData[AppKvsUser.KEY.LAST_VIEW_STORY_ID] = 1;
        defaultData[AppKvsUser.KEY.LOCKED_EVENT_STORY_TITLE] = TreeData.Map;  //mapだよ
        defaultData[AppKvsUser.KEY.EVENT_GATE_INDEX] = TreeData.Map;  // mapだよ
        defaultData[AppKvsUser.KEY.EVENT_RABITTER_READ_ID] = 0; 
        defaultData[AppKvsUser.KEY.CHAT_BACKGROUND] = 0;
        defaultData[AppKvsUser.KEY.RUN_GAME_PLAY_COUNT] = 0;
        defaultData[AppKvsUser.KEY.RUN_GAME_LOOK_CLEAR_RANK] = TreeData.Map;
        defaultData[AppKvsUser.KEY.LOOKED_SP_EVENT] = 0;
        defaultData[AppKvsUser.KEY.STORY_EVENT_LOOKED_STORY] = TreeData.Map;
        defaultData[AppKvsUser.KEY.EVENT_HALL_SELECTED_CONSUME] = 0;

        defaultData[AppKvsUser.KEY.EVENT_EXCHANGE_ENTRY_DATE] = TreeData.Map;
        defaultData[AppKvsUser.KEY.EVENT_LAST_VIEW_AREA_ID] = TreeData.Map;
        defaultData[AppKvsUser.KEY.EVENT_IS_OPEN_AREA] = TreeData.Map;

        // レジェンド向け
        defaultData[AppKvsUser.KEY.PUDDING_FACTORY_DECIDED] = 0;
        defaultData[AppKvsUser.KEY.EVENT_COST_RATIO_ID] = TreeData.Map;

        // 助っ人ハチチーム編成
        defaultData[AppKvsUser.KEY.EVENT_FIRST_DECK_SELECT] = TreeData.Map;
        // ハチのレコメンド廻復量選択状態
        defaultData[AppKvsUser.KEY.EVENT_RECOMMEND_EVENT_SKILL] = TreeData.Map;
        // 03_00009_モフリース画面改修
        defaultData[AppKvsUser.KEY.MOFU_REWARD_POINT] = 0;
        defaultData[AppKvsUser.KEY.MOFU_COMPLETE_FLG] = 0;
        defaultData[AppKvsUser.KEY.MOFU_DUST_REACH_LIMIT_DATE] = string.Empty;

        return defaultData;
    }

    /// <summary>
    /// Only drops the cached singleton, so the next `instance` access builds a new object with
    /// empty _myUserOpenStep and _musicBreakData caches; nothing here removes stored values.
    /// </summary>
    public override void   Reset() { _instance = null; }

    /// <summary>
    /// Passes null as the fallback, so an absent entry yields null rather than an empty string.
    /// </summary>
    public string      myInviteCode { get { return GetString(KEY.MY_INVITE_CODE, null); } set { SetString(KEY.MY_INVITE_CODE, value); } }

    public int          myUserStep { get { return GetInt(KEY.MY_USER_STEP); } set { SetInt(KEY.MY_USER_STEP, value); } }

    /// <summary>
    /// Parsed cache of MY_USER_OPEN_STEP: filled on the first get and replaced on each set.
    /// </summary>
    private List<int>   _myUserOpenStep;

    //kvsにつっこむのは"0,1,2,4..."のように同じ型の羅列で保存しといて
    public List<int>    myUserOpenStep
    {
        // Parses the stored text once. Pieces that are not integers are skipped, so "0,,3" gives
        // [0, 3]. The cached list is returned as is, so adding to it in place doesn't write
        // anything back; assign the property to persist a change.
        get
        {
            if (_myUserOpenStep == null)
            {
                _myUserOpenStep = new List<int>();

                string openStep = GetString(KEY.MY_USER_OPEN_STEP, "0");
                foreach (string v in openStep.Split(','))
                {
                    int value;
                    if (int.TryParse(v, out value))
                    {
                        _myUserOpenStep.Add(value);
                    }
                }
            }
            return _myUserOpenStep;
        }

        set
        {
            _myUserOpenStep = value;

            // Joins the values back into the stored text format, e.g. [0, 1, 4] becomes "0,1,4".
            string stepText = string.Join(",", _myUserOpenStep.Select(a => a.ToString()).ToArray());

            // An empty list joins to "", which is stored as "0" instead, so the next read returns
            // [0] rather than an empty list.
            if (string.IsNullOrEmpty(stepText)) stepText = "0";

            SetString(KEY.MY_USER_OPEN_STEP, stepText);
        }
    }

    public bool     isAlwaysCheckAssistItem { get { return GetBool(KEY.ALWAYS_CHECK_ASSIST_ITEM, false); } set { SetBool(KEY.ALWAYS_CHECK_ASSIST_ITEM, value); } }
    public int      lastViewPartId { get { return GetInt(KEY.LAST_VIEW_PART_ID); } set { SetInt(KEY.LAST_VIEW_PART_ID, value); } }
    public int      lastViewStoryId { get { return GetInt(KEY.LAST_VIEW_STORY_ID); } set { SetInt(KEY.LAST_VIEW_STORY_ID, value); } }
    /// <summary>
    /// Reads the int with int.MinValue as the fallback and converts it with Enum.ToObject, which
    /// does not check the value. A stored number with no matching member still comes back typed as
    /// the enum.
    /// </summary>
    public APP_DEFINE.RABBIT_CHAT_BACKGROUND chatBackgroundSetting { get {return (APP_DEFINE.RABBIT_CHAT_BACKGROUND)Enum.ToObject(typeof(APP_DEFINE.RABBIT_CHAT_BACKGROUND), GetInt(KEY.CHAT_BACKGROUND, int.MinValue)); } set { SetInt(KEY.CHAT_BACKGROUND, (int)value); } }

    public int      eventHallSelectedConsume { get { return GetInt(KEY.EVENT_HALL_SELECTED_CONSUME); } set { SetInt(KEY.EVENT_HALL_SELECTED_CONSUME, value); } }
    
    //プリン工場お手伝い選択
    public bool     isPuddingFactoryDecided { get { return GetBool(KEY.PUDDING_FACTORY_DECIDED, false); } set { SetBool(KEY.PUDDING_FACTORY_DECIDED, value); } }

	//ハチのレコメンド迴復量選択状態
	public AppData GetEventRecommendEventSkillData(int eventId)
	{
		// When an entry exists for the event id it must be a TreeData and that sub-map is
		// returned. Otherwise the whole map stored under EVENT_RECOMMEND_EVENT_SKILL is returned.
		string key = eventId.ToString();
		var eventSkillData = this.GetAppData(KEY.EVENT_RECOMMEND_EVENT_SKILL);
		if (eventSkillData.ContainsKey(key))
		{
			eventSkillData = (TreeData)eventSkillData[key];
		}
		return eventSkillData;
	}

	public void SetEventRecommendEventSkillData(int eventId, AppData eventSkillData)
	{
		// Replaces any earlier entry for the event, then writes the whole map back.
		string key = eventId.ToString();
		var appData = this.GetAppData(KEY.EVENT_RECOMMEND_EVENT_SKILL);
		appData[key] = eventSkillData;
		this.SetValue(KEY.EVENT_RECOMMEND_EVENT_SKILL, appData);
	}

    #region Looked (common)

    /// <summary>
    /// Converts the int to its string form, so callers passing 7 and "7" hit the same entry as the
    /// string-keyed setters.
    /// </summary>
    private bool IsLooked(AppData appData, int key)
    {
        return IsLooked(appData, key.ToString());
    }

    /// <summary>
    /// Returns false for a null map, a non-map value or a missing key. Otherwise the stored value
    /// must be a bool, because it is cast directly.
    /// </summary>
    private bool IsLooked(AppData appData, string key)
    {
        if (appData == null) return false;
        if (!appData.IsMap) return false;
        if (!appData.ContainsKey(key)) return false;

        return (bool)appData[key];
    }

	private void SetLooked(string keyName, int setKey)
	{
		this.SetLooked(keyName, setKey.ToString());
	}

	private void SetLooked(string keyName, string setKey)
	{
		// Read-modify-write: fetches the map, sets the flag and stores the whole map again through
		// SetValue.
		var appData = this.GetAppData(keyName);
		appData[setKey] = true;
		this.SetValue(keyName, appData);
	}

	/// <summary>
	/// Stores false instead of removing the key, so the entry still exists but every looked check
	/// on it returns false.
	/// </summary>
	private void SetUnLooked(string keyName, string setKey)
	{
		var appData = this.GetAppData(keyName);
		appData[setKey] = false;
		this.SetValue(keyName, appData);
	}

    #endregion

    #region Looked (panel)

    public bool IsLookedPanel(APP_DEFINE.PANEL_ID panelId)
    {
        // The key is the enum member name produced by ToString.
        return IsLooked(GetAppData(KEY.LOOKED_SUB_TUTORIAL), panelId.ToString());
    }
    
    public void SetPanelLooked(APP_DEFINE.PANEL_ID panelId)
	{
        this.SetLooked(KEY.LOOKED_SUB_TUTORIAL, panelId.ToString());
	}

    public void SetSpecifiedPanelLooked(APP_DEFINE.PANEL_ID panelId, APP_DEFINE.SUB_TUTORIAL.CONDITION condition)
    {
        // Combines the panel and condition names with an underscore into one key. The key lives in
        // the same map as the bare panel flags, so SetPanelLooked and this method track separate
        // entries.
        string saveKey = String.Format("{0}_{1}", panelId, condition);

        this.SetLooked(KEY.LOOKED_SUB_TUTORIAL, saveKey);
    }

    public bool IsLookedSpecifiedPanelLooked(APP_DEFINE.PANEL_ID panelId, APP_DEFINE.SUB_TUTORIAL.CONDITION condition)
    {
        string saveKey = String.Format("{0}_{1}", panelId, condition);

        return IsLooked(GetAppData(KEY.LOOKED_SUB_TUTORIAL), saveKey);
    }

    // 見た？
    public bool IsLookedEventPanel(int event_id, APP_DEFINE.EVENT.EVENT_TYPE eventType, APP_DEFINE.EVENT.PANEL_ID eventPanelId)
    {
        // Joins the id and the two enum names with colons. For event 12 the key is "12:" followed
        // by the type name, a colon and the panel name.
        string key = event_id + ":" + eventType + ":" + eventPanelId;
        return IsLooked(GetAppData(KEY.LOOKED_EVENT_SUB_TUTORIAL), key);
    }

// 見たよ
    public void SetEventPanelLooked(int event_id, APP_DEFINE.EVENT.EVENT_TYPE eventType, APP_DEFINE.EVENT.PANEL_ID eventPanelId)
    {
        string key = event_id + ":" + eventType + ":" + eventPanelId;
        this.SetLooked(KEY.LOOKED_EVENT_SUB_TUTORIAL, key);
        return;
    }

    #endregion
  
	#region LookedEventStory

    public bool IsLookedEventTitleEffect(int event_id, APP_DEFINE.EVENT.EVENT_TYPE eventType)
		{
        // Key is "event_id:eventType", with no panel part, stored in the LOCKED_EVENT_STORY_TITLE
        // map.
        string key = event_id + ":" + eventType;
        return IsLooked(GetAppData(KEY.LOCKED_EVENT_STORY_TITLE), key);
		}

    public void SetEventTitleEffectLooked(int event_id, APP_DEFINE.EVENT.EVENT_TYPE eventType)
    {
        string key = event_id + ":" + eventType;
        this.SetLooked(KEY.LOCKED_EVENT_STORY_TITLE, key);
        return;
    }
    #endregion

    #region Looked (EventStory)

    public bool IsLookedEventStory(int event_id, int sceneid)
    {
        // Key is "event_id:sceneid", e.g. event 5 and scene 3 give "5:3".
        string key = event_id + ":" + sceneid;
        return IsLooked(GetAppData(KEY.STORY_EVENT_LOOKED_STORY), key);
    }

    public void SetEventStoryLooked(int event_id, int sceneid)
    {
        string key = event_id + ":" + sceneid;
        this.SetLooked(KEY.STORY_EVENT_LOOKED_STORY, key);
        return;
    }
    #endregion

    #region EventMapAreaNo
    public int GetLastActionGateIndex(int event_id)
    {
        // Starts at 0 and is then replaced by the areaNo of the first entry enumerated for the
        // event. The loop breaks after one item, so if the collection is empty the default stays
        // 0. A stored index overrides either value.
        int gateIndex = 0;

        // Fisrt key is Default
        foreach(var eventAreadata in Cache.mst.eventMissionAreaData[event_id])
        {
            gateIndex = eventAreadata.Value.areaNo;
            break;
        }

        var key = event_id.ToString();
        var appData = GetAppData(KEY.EVENT_GATE_INDEX);
        if (appData.IsMap && appData.ContainsKey(key))
        {
            // The stored value must be an int, as written by SetLastActionGateIndex.
            gateIndex = (int)appData[key];
        }
        return gateIndex;
    }

    public void SetLastActionGateIndex(int event_id, int gateIndex)
    {
        var key = event_id.ToString();
        var appData = GetAppData(KEY.EVENT_GATE_INDEX);
        appData[key] = gateIndex;
        SetValue(KEY.EVENT_GATE_INDEX, appData);
    }

    public int GetEventLastViewAreaId(int event_id)
    {
        // Same pattern as GetLastActionGateIndex: 0, then the first tourAreaId enumerated for the
        // event, then any stored id.
        var areaId = 0;

        // 初期値
        foreach (var eventDatas in Cache.mst.eventTourAreaData[event_id])
        {
            areaId = eventDatas.Value.tourAreaId;
            break;

        }

        var key = event_id.ToString();
        var appData = GetAppData(KEY.EVENT_LAST_VIEW_AREA_ID);
        if (appData.IsMap && appData.ContainsKey(key))
        {
            areaId = (int)appData[key];
        }

        return areaId;
    }

    public void SetEventLastViewAreaId(int event_id, int areaId)
    {
        var key = event_id.ToString();
        var appData = GetAppData(KEY.EVENT_LAST_VIEW_AREA_ID);
        appData[key] = areaId;
        SetValue(KEY.EVENT_LAST_VIEW_AREA_ID, appData);
    }

    public bool GetOpenAreaBool(int event_id)
    {
        // Returns false when nothing has been stored for the event.
        bool openAreaBool = false;

        var key = event_id.ToString();
        var appData = GetAppData(KEY.EVENT_IS_OPEN_AREA);
        if (appData.IsMap && appData.ContainsKey(key))
        {
            openAreaBool = (bool)appData[key];
        }

        return openAreaBool;
    }

    public void SetOpenAreaBool(int event_id, bool isOpenArea)
    {
        var key = event_id.ToString();
        var appData = GetAppData(KEY.EVENT_IS_OPEN_AREA);
        appData[key] = isOpenArea;
        SetValue(KEY.EVENT_IS_OPEN_AREA, appData);
    }

    #endregion EventMapAreaNo

    public int GetExchangeItemId(int eventId)
    {
        // Item ids are kept per event under the EVENT_EXCHANGE_ENTRY_DATE key; 0 is returned when
        // the event has no entry.
        int exchangeItemId = 0;

        var key = eventId.ToString();
        var appData = GetAppData(KEY.EVENT_EXCHANGE_ENTRY_DATE);
        if (appData.IsMap && appData.ContainsKey(key))
        {
            exchangeItemId = (int)appData[key];
        }
        return exchangeItemId;
    }

    public void SetExchangeItemId(int evnetId, int exchangeItemId)
    {
        var key = evnetId.ToString();
        var appData = GetAppData(KEY.EVENT_EXCHANGE_ENTRY_DATE);
        appData[key] = exchangeItemId;
        SetValue(KEY.EVENT_EXCHANGE_ENTRY_DATE, appData);
    }

    public int eventRabitterReadId { get { return GetInt(KEY.EVENT_RABITTER_READ_ID); } set { SetInt(KEY.EVENT_RABITTER_READ_ID, value); } }

    #region Looked  (SideStoryEffect)
    public bool IsLookedSideStoryEffect(int chapterId)
    {
        // Uses the int overload, so chapter 3 is stored and looked up under the key "3".
        return IsLooked(GetAppData(KEY.LOOKED_SIDE_STORY_EFFECT), chapterId);
    }

    public void SetSideStoryEffectLooked(int chapterId)
    {
        SetLooked(KEY.LOOKED_SIDE_STORY_EFFECT, chapterId);
    }
    #endregion

    #region ぷっちゃんランゲーム
//ぷっちゃんランプレイ回数
    public int runGamePlayCount
    {
        get {
            // The key depends on MST_CONFING.RUN_GAME_REVISION. Revision 3 gives
            // "RUN_GAME_PLAY_COUNT3", while 0 or less uses the bare key. A new revision therefore
            // counts from 0 again, because its key has no default entry and the fallback 0
            // applies.
            string key = string.Empty;
            int revision = MST_CONFING.RUN_GAME_REVISION;
            if (revision > 0)
            {
                key = KEY.RUN_GAME_PLAY_COUNT + revision;
            }
            else 
            {
                key = KEY.RUN_GAME_PLAY_COUNT;
            }
    
            return GetInt(key, 0);
        }
        set
        {
            // Must build the key exactly like the getter, or writes would land on a different
            // entry than reads.
            string key = string.Empty;
            int revision = MST_CONFING.RUN_GAME_REVISION;
            if (revision > 0)
            {
                key = KEY.RUN_GAME_PLAY_COUNT + revision;
            }
            else 
            {
                key = KEY.RUN_GAME_PLAY_COUNT;
            }
    
            SetInt(key, value);
        }
    }

#region ぷっちゃんランの感情エフェクトを今までみたか
    public bool IsLookedRunGameClearEffect(int clearRank)
    {
        // Same revision suffix rule as runGamePlayCount.
        string key = string.Empty;
        int revision = MST_CONFING.RUN_GAME_REVISION;
        if (revision > 0)
        {
            key = KEY.RUN_GAME_LOOK_CLEAR_RANK + revision;
        }
        else 
        {
            key = KEY.RUN_GAME_LOOK_CLEAR_RANK;
        }

        // Revision-suffixed keys are not seeded by GetDefaultData. This seeds an empty map first
        // so that GetAppData finds a map for the new key.
        if (!kvsData.ContainsKey(key))
        {
            SetRunGameClearEffectDefault(key);
        }
        // Clear ranks are stored by their string form, e.g. rank 2 under "2".
        string skey = clearRank.ToString();
        return IsLooked(GetAppData(key), skey);
    }

    public void SetRunGameClearEffectLooked(int clearRank)
    {
        string key = string.Empty;
        int revision = MST_CONFING.RUN_GAME_REVISION;
        if (revision > 0)
        {
            key = KEY.RUN_GAME_LOOK_CLEAR_RANK + revision;
        }
        else 
        {
            key = KEY.RUN_GAME_LOOK_CLEAR_RANK;
        }

        // Seeds the map before SetLooked does its read-modify-write on a key that may not exist
        // yet.
        if (!kvsData.ContainsKey(key))
        {
            SetRunGameClearEffectDefault(key);
        }

        string skey = clearRank.ToString();
        SetLooked(key, skey);
    }

    void SetRunGameClearEffectDefault(string key)
    {
        // Stores an empty map under the given key through SetTreeData.
        SetTreeData(key, TreeData.Map, false);
    }
    #endregion ぷっちゃんランの演出を今までみたか
    
    #endregion ぷっちゃんランゲーム

    // モフリース20%チャレンジ
    // 追加: モフリース報酬ポイント
    public int MofuRewardPoint
    {
        get { return GetInt(KEY.MOFU_REWARD_POINT); }
        set { SetInt(KEY.MOFU_REWARD_POINT, value); }
    }

    /// <summary>
    /// モフリース報酬取得済み
    /// </summary>
    public bool MofuCompleteFlg
    {
        // Stored as an int and converted with IntExtension/BoolExtension on each read and write.
        get { return IntExtension.ToBool(GetInt(KEY.MOFU_COMPLETE_FLG)); }
        set { SetInt(KEY.MOFU_COMPLETE_FLG, BoolExtension.ToInt(value)); }
    }

    public DateTime MofuDustReachLimitDate
    {
        get
        {
            // Stored as the text from DateTime.ToString. The default is an empty string, and when
            // TryParse fails the result is left at DateTime.MinValue.
            string date = GetString(KEY.MOFU_DUST_REACH_LIMIT_DATE, null);
            DateTime resultDate;
            DateTime.TryParse(date, out resultDate);
            return resultDate;
        }
        set { SetString(KEY.MOFU_DUST_REACH_LIMIT_DATE, value.ToString()); }
    }

    public bool IsNotLookedSpEvent(int revision)
    {
        // With the default stored value 0, IsNotLookedSpEvent(0) returns false and any other
        // revision returns true. SetSpEventLooked keeps only the most recent revision.
        var lookedRevision = GetInt(KEY.LOOKED_SP_EVENT, int.MinValue);
        // Returns true while the stored revision differs from the one passed in.
        return revision == lookedRevision ? false : true;
    }

    public void SetSpEventLooked(int revision)
    {
        SetInt(KEY.LOOKED_SP_EVENT, revision);
    }

	public int GetEventCostRatioId(int event_id)
	{
        // Returns -1 when the event has no entry. Unlike the other per-event getters, it does not
        // check IsMap first.
        int costRatioId = -1;
        var eventKey = event_id.ToString();
		var appData = GetAppData(KEY.EVENT_COST_RATIO_ID);
        if (appData.ContainsKey(eventKey))
        {
            costRatioId = (int)appData[eventKey];
		}
        return costRatioId;
	}

    public void SetEventCostRatioId(int event_id, int CostRatioId)
	{
		var appData = GetAppData(KEY.EVENT_COST_RATIO_ID);
        appData[event_id.ToString()] = CostRatioId;
		SetValue(KEY.EVENT_COST_RATIO_ID, appData);
	}

    public bool IsLookedEventFirstDeckSelect(int eventId)
    {
        var key = eventId.ToString();
        var data = GetAppData(KEY.EVENT_FIRST_DECK_SELECT);

        // True only when an entry exists and is true; SetEventFirstDeckSelectUnLooked makes it
        // false again.
        return data.ContainsKey(key) && (bool)data[key];
    }

    public void SetEventFirstDeckSelectLooked(int eventId)
    {
        this.SetLooked(KEY.EVENT_FIRST_DECK_SELECT, eventId.ToString());
    }

    public void SetEventFirstDeckSelectUnLooked(int eventId)
    {
        this.SetUnLooked(KEY.EVENT_FIRST_DECK_SELECT, eventId.ToString());
    }

    /// <summary>
    /// Returns the whole map of per-event flags, keyed by event id strings.
    /// </summary>
    public AppData GetEventFirstDeckSelectLooked()
    {
        return GetAppData(KEY.EVENT_FIRST_DECK_SELECT);
    }

    /// <summary>暗号化されたJSONの保存</summary>
    public void SaveBreakData(string key, TreeData treeData)
    {
        // Converts the tree to plain objects, serializes them to JSON, encrypts the JSON with the
        // configured key and stores the resulting text under the caller's key. GetBreakData
        // reverses these steps.
        var json = MiniJSON.Json.Serialize(AppDataDump.GetObject(treeData));
        json = UtilSecurity.EncryptionString(json, APP_CONFIG.SECURITY.RIJINDAEL_MANAGED);
        AppDebug.Log("Save:" + json);

        this.SetString(key, json);

		return;
    }

    /// <summary>暗号化されたJSONの取得</summary>
    public TreeData GetBreakData(string key)
    {
        // A missing or empty entry reads as an empty map.
        string json = GetString(key, null);
        if (string.IsNullOrEmpty(json)) return TreeData.Map;

        // Any failure while decrypting or deserializing is logged and turns into an empty map, so
        // unreadable data looks the same as no data.
        try 
        {
            json = UtilSecurity.DecryptionString(json, APP_CONFIG.SECURITY.RIJINDAEL_MANAGED);
            AppData appData = MiniJsonData.Deserialize(json);
            var treeData = new TreeData(appData);
            return treeData;
        }
        catch
        {
            AppDebug.LogError("Error.Convert.Json");
        }

        return TreeData.Map;
    }

    #region MusicBreakData

    /// <summary>
    /// Created lazily and held only on this object. XmlIgnore keeps it out of XML serialization,
    /// and the object goes away when Reset discards the singleton.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore] public MusicBreakData musicBreakData { 
        get 
        { 
            if (_musicBreakData == null) 
            {
                _musicBreakData = new MusicBreakData(); 
            }
            return _musicBreakData; 
        } 
    }
    [System.Xml.Serialization.XmlIgnore] private MusicBreakData _musicBreakData;

    #endregion MusicBreakData

    #region PurchaseRecord
    /// <summary>
    /// Map keyed by product id. Each entry is a map holding "transaction_id" and "isEnd".
    /// </summary>
    public TreeData purchaseLog
    {
        get
        {
            return GetAppData(AppKvsUser.KEY.PURCHASE_RECORD);
        }
    }

    /// <summary>
    /// True when the log is empty or every entry is finished. Entries without "isEnd" count as
    /// finished, so {A:{isEnd:false}, B:{}} gives false and {B:{}} gives true. Each value must be a
    /// TreeData because of the cast, and each one is dumped to the debug log.
    /// </summary>
    public bool isCleanPurchaseLog
    {
        get
        {
            var log = this.purchaseLog;
            if (log.Count == 0) return true;

            AppDebug.Log("Check.CleanPurchaseLog");

            bool isClean = true;
            foreach (KeyValuePair<object, object> kv in log)
            {
                TreeData tempData = (TreeData)kv.Value;
                AppDataDump.DumpData(tempData, null, AppDebug.LogType.Devlop);

                bool isEnd = false;
                if (tempData.ContainsKey("isEnd")) isEnd = (bool)tempData["isEnd"];
                else                               isEnd = true;

                isClean = isClean && isEnd;
            }

            return isClean;
        }
    }

    /// <summary>
    /// Records a purchase as still open (isEnd false). A second purchase of the same product id
    /// overwrites the earlier entry and its transaction id.
    /// </summary>
    public void SetPurchaseLog(ProductInfo product, string transactionId)
    {
        var log = purchaseLog;

        // Create Product Data
        TreeData productData = TreeData.Map;
        productData["transaction_id"] = transactionId;
        productData["isEnd"] = false;

        log[product.productId] = productData;

        SetTreeData(AppKvsUser.KEY.PURCHASE_RECORD, log);
    }

    /// <summary>
    /// Removes the product's entry once the purchase completes. A null product is only logged, and
    /// an id not in the log changes nothing.
    /// </summary>
    public void EndPurchaseLog(ProductInfo product)
    {
        var log = purchaseLog;

        if (product == null)
        {
            AppDebug.Log("product is null");
            return;
        }

        string key = product.productId;
        if (log != null && log.IsMap && log.ContainsKey(key))
        {
            AppDebug.Log("endPurchase:" + key);

            log.RemoveKey(key);
            SetTreeData(AppKvsUser.KEY.PURCHASE_RECORD, log);
        }
    }

    /// <summary>
    /// Marks every entry that has "isEnd" as finished but keeps the entries, so isCleanPurchaseLog
    /// returns true afterwards.
    /// </summary>
    public void ResetPurchaseLog()
    {
        // Reset Log.
        var log = purchaseLog;

        foreach (KeyValuePair<object, object> kv in log)
        {
            string key = (string)kv.Key;
            if (log[key].ContainsKey("isEnd")) log[key]["isEnd"] = true;
        }

        SetTreeData(AppKvsUser.KEY.PURCHASE_RECORD, log);
    }

    #endregion PurchaseRecord
    
}
