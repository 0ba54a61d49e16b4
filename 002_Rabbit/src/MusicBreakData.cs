/*
 * Persists what an interrupted music game needs in order to resume, as a tree of keyed values
 * (treeData, from BreakDataBase) under the string keys in KEY. SaveMusicInterfaceInfo copies a
 * MusicInterface's stage, deck, support, event and scenario data into the tree and saves it.
 * SaveGameResultInfo and SaveResultApiData then move breakState to RESULT_API_START and
 * RESULT_API_END and save the result request and response alongside. isMoveToResult and
 * isRestartMusicGame read breakState to choose between going on to the result and restarting the
 * game. Most properties are typed wrappers over GetInt, GetString and GetAppData with SetValue and
 * SetAppData, and the collection properties build new objects from the tree on every get.
 */
using System;
using System.Collections.Generic;
using static APP_DEFINE;
using UnityEngine;

public class MusicBreakData : BreakDataBase
{
	/// <summary>
	/// Logs the current tree at the Devlop level; the base constructor has already run by this
	/// point, so this shows whatever treeData it set up.
	/// </summary>
	public MusicBreakData()
	{
		AppDataDump.DumpData(this.treeData, null, AppDebug.LogType.Devlop);
	}

	/// <summary>
	/// Fixed key this data is known by in BreakDataBase.
	/// </summary>
	protected override string saveKey
	{
		get
		{
			return "musicBreakData";
		}
	}

	/// <summary>
	/// Keys into treeData. Some values differ from their field names (EVENT_DATE_COUNT is stored as
	/// "EVENT_COUNT", USER_DECK_NO as "MUSIC_BREAK_USER_DECK"), so a field can be renamed without
	/// effect, but changing a string value means entries already saved under the old value are no
	/// longer read.
	/// </summary>
	public static class KEY
	{
		public static readonly string BREAK_STATE = "MUSIC_BREAK_STATE";

		public static readonly string STAGE_DATA = "MUSIC_BREAK_STAGE_DATA";

		public static readonly string STAGE_GROUP_DATA = "MUSIC_BREAK_STAGE_GROUP_DATA";

		public static readonly string USER_DECK_NO = "MUSIC_BREAK_USER_DECK";

		public static readonly string USER_DECK_CHARA = "USER_DECK_CHARA";

		public static readonly string SUPPORT_DATA = "MUSIC_BREAK_SUPPORT_DATA";

		public static readonly string SUPPORT_BROOCH_DATA = "MUSIC_BREAK_SUPPORT_BROOCH_DATA";

		public static readonly string STAGE_RESULT_INFO = "STAGE_RESULT_INFO";

		public static readonly string RESULT_SEND_PARAM = "MUSIC_BREAK_RESULT_SEND_PARAM";

		public static readonly string RESULT_APP_DATA = "MUSIC_BREAK_RESULT_APPDATA";

		public static readonly string RESULT_PAGE_ID = "RESULT_PAGE_ID";

		public static readonly string RESULT_PANEL_ID = "RESULT_PANEL_ID";

		public static readonly string RESULT_PANEL_PARAM = "RESULT_PANEL_PARAM";

		public static readonly string NEXT_PAGE_ID = "NEXT_PAGE_ID";

		public static readonly string NEXT_PANEL_ID = "NEXT_PANEL_ID";

		public static readonly string NEXT_PAGE_PARAM = "NEXT_PAGE_PARAM";

		public static readonly string NEXT_PANEL_PARAM = "NEXT_PANEL_PARAM";

		public static readonly string PREB_PANEL_OPTIONS = "PREB_PANEL_OPTIONS";

		public static readonly string SCENARIO_STAGE_DATA = "MUSIC_BREAK_SCENARIO_STAGE_DATA";

		public static readonly string IS_SCENARIO_RELEASE = "IS_SCENARIO_RELEASE";

		public static readonly string NOTICE_INFO = "NOTICE_INFO";

		public static readonly string STAGE_KIND = "STAGE_KIND";

		public static readonly string EVENT_ID = "EVENT_ID";

		public static readonly string EVENT_DATE_COUNT = "EVENT_COUNT";

		public static readonly string EVENT_CARD_ID = "EVENT_CARD_ID";

		public static readonly string EVENT_CARD_UNIQUE_ID = "EVENT_CARD_UNIQUE_ID";

		public static readonly string EVENT_SKILL_VALUES = "EVENT_SKILL_VALUES";

		public static readonly string TARGET_EVENT_SKILL_VALUES = "TARGET_EVENT_SKILL_VALUES";

		public static readonly string EVENT_COST_RATIO_ID = "EVENT_COST_RATIO_ID";

		public static readonly string STAGE_COUNT = "STAGE_COUNT";

		public static readonly string EVENT_MISSION_AREA_ID = "EVENT_MISSION_AREA_ID";

		public static readonly string EVENT_STAMINA = "EVENT_STAMINA";

		public static readonly string EVENT_STAMINA_UPDATE_DATE = "EVENT_STAMINA_UPDATE_DATE";

		public static readonly string USED_ASSIST_ITEM_LIST = "USED_ASSIST_ITEM_LIST";

		public static readonly string SELECT_STORY_ID = "SELECT_STORY_ID";

		public static readonly string SAVE_RESPONSE_KEY = "SAVE_RESPONSE_KEY";

		public static readonly string IS_SAMPLE_MODE = "IS_SAMPLE_MODE";

		public static readonly string BREAKE_UNIX_TIME = "BREAKE_UNIX_TIME";
	}

	/// <summary>
	/// Stored as its int value, so reordering or inserting members changes the meaning of numbers
	/// already saved.
	/// </summary>
	public enum BREAK_STATE
	{
		NONE,
		START_API_START,
		START_API_END,
		GAME_START,
		GAME_END,
		RESULT_API_START,
		RESULT_API_END,
		READ_RESULT_PAGE_2,
		READ_SCENARIO_LIVE_PAGE,
		MEDLEY_STAY				// メドレーの次ステージ前で中断
	}

	public TreeData GetTreeData
	{
		get
		{
			return this.treeData;
		}
	}

	public MusicBreakData.BREAK_STATE breakState
	{
		get
		{
			// With no stored state the result is NONE without calling GetInt.
			if (!this.treeData.ContainsKey(MusicBreakData.KEY.BREAK_STATE))
			{
				return MusicBreakData.BREAK_STATE.NONE;
			}
			// Enum.ToObject does not validate, so a stored number outside the enum comes back as
			// an unnamed BREAK_STATE value.
			return (MusicBreakData.BREAK_STATE)Enum.ToObject(typeof(MusicBreakData.BREAK_STATE), this.GetInt(MusicBreakData.KEY.BREAK_STATE));
		}
		set
		{
			int state = (int)value;
			this.treeData[MusicBreakData.KEY.BREAK_STATE] = (TreeData)state;
		}
	}

	/// <summary>
	/// True once play has finished, from GAME_END through READ_SCENARIO_LIVE_PAGE; NONE, the
	/// start-API states, GAME_START and MEDLEY_STAY give false. For example RESULT_API_START gives
	/// true, but not in sample mode.
	/// </summary>
	public bool isMoveToResult
	{
		get
		{
			if (this.isSampleMode)
			{
				return false;
			}
			switch (this.breakState)
			{
			case MusicBreakData.BREAK_STATE.GAME_END:
			case MusicBreakData.BREAK_STATE.RESULT_API_START:
			case MusicBreakData.BREAK_STATE.RESULT_API_END:
			case MusicBreakData.BREAK_STATE.READ_RESULT_PAGE_2:
			case MusicBreakData.BREAK_STATE.READ_SCENARIO_LIVE_PAGE:
				return true;
			default:
				return false;
			}
		}
	}

	/// <summary>
	/// Only START_API_END counts: the start API has finished but play has not begun, and sample
	/// mode never restarts.
	/// </summary>
	public bool isRestartMusicGame
	{
		get
		{
			return !this.isSampleMode && this.breakState == MusicBreakData.BREAK_STATE.START_API_END;
		}
	}

	/// <summary>
	/// Builds MstStageData from the stored AppData on first use and caches it in _playedStage; if
	/// the key is absent the cache stays null and every later get tries again. The setter reads
	/// value.appData, so it needs a non-null value, and it writes the tree and the cache together.
	/// </summary>
	public MstStageData playedStage
	{
		get
		{
			if (this._playedStage == null)
			{
				AppData appData = this.GetAppData(MusicBreakData.KEY.STAGE_DATA);
				if (appData != null)
				{
					this._playedStage = new MstStageData(appData);
				}
			}
			return this._playedStage;
		}
		private set
		{
			this.SetAppData(MusicBreakData.KEY.STAGE_DATA, value.appData);
			this._playedStage = value;
		}
	}

	/// <summary>
	/// Unlike playedStage there is no null check, so MstStageGroupData is constructed even when no
	/// group is stored, from whatever GetAppData returns.
	/// </summary>
	public MstStageGroupData playedStageGroup
	{
		get
		{
			if (this._playedStageGroup == null)
			{
				this._playedStageGroup = new MstStageGroupData(this.GetAppData(MusicBreakData.KEY.STAGE_GROUP_DATA));
			}
			return this._playedStageGroup;
		}
		private set
		{
			this.SetAppData(MusicBreakData.KEY.STAGE_GROUP_DATA, value.appData);
			this._playedStageGroup = value;
		}
	}

	public int userDeckNo
	{
		get
		{
			return this.GetInt(MusicBreakData.KEY.USER_DECK_NO);
		}
		private set
		{
			this.SetValue(MusicBreakData.KEY.USER_DECK_NO, value);
		}
	}

	/// <summary>
	/// Returns a new dictionary on each get, keyed by slot number: stored map keys are strings, so
	/// {"2": "u1"} is read back as {2: "u1"}. A key that is not an integer makes int.Parse throw.
	/// </summary>
	public Dictionary<int, string> userDeckCharaDict
	{
		get
		{
			Dictionary<int, string> dictionary = new Dictionary<int, string>();
			AppData appData = this.GetAppData(MusicBreakData.KEY.USER_DECK_CHARA);
			if (appData != null)
			{
				foreach (object obj in appData)
				{
					KeyValuePair<object, object> keyValuePair = (KeyValuePair<object, object>)obj;
					int key = int.Parse(keyValuePair.Key.ToString());
					AppData treeData = keyValuePair.Value as AppData;
					// Each map value is converted to the stored character unique id with the
					// AppData-to-string cast.
					dictionary.Add(key, (string)treeData);
				}
			}
			return dictionary;
		}
		private set
		{
			// The setter builds a new map and replaces the whole stored entry, so slots missing
			// from value are dropped.
			AppData treeData = TreeData.Map;
			foreach (KeyValuePair<int, string> keyValuePair in value)
			{
				string key = keyValuePair.Key.ToString();
				treeData[key] = (TreeData)keyValuePair.Value;
			}
			this.SetAppData(MusicBreakData.KEY.USER_DECK_CHARA, treeData);
		}
	}

	public AppData supportAppData
	{
		get
		{
			return this.GetAppData(MusicBreakData.KEY.SUPPORT_DATA);
		}
		private set
		{
			this.SetAppData(MusicBreakData.KEY.SUPPORT_DATA, value);
		}
	}

	/// <summary>
	/// Returns null only when nothing is stored; once the setter has run, even with null or an
	/// empty list, a node exists and the getter returns a list.
	/// </summary>
	public List<UserBroochData> SupportBroochList
	{
		get
		{
			AppData appData = this.GetAppData(MusicBreakData.KEY.SUPPORT_BROOCH_DATA);
			if (appData == null)
			{
				return null;
			}
			List<UserBroochData> list = new List<UserBroochData>();
			foreach (object obj in appData)
			{
				// Each element becomes its own UserBroochData; the list is rebuilt on every get.
				list.Add(new UserBroochData((TreeData)obj));
			}
			return list;
		}
		private set
		{
			AppData treeData = new TreeData(null);
			if (value != null && value.Count > 0)
			{
				value.ForEach(delegate(UserBroochData e)
				{
					// Each brooch is written as its ConvertToAppData form, the same shape the
					// getter hands back to the UserBroochData constructor.
					treeData[-1] = e.ConvertToAppData();
				});
			}
			this.SetAppData(MusicBreakData.KEY.SUPPORT_BROOCH_DATA, treeData);
		}
	}

	public LIVE.STAGE_KIND stageKind
	{
		get
		{
			int @int = this.GetInt(MusicBreakData.KEY.STAGE_KIND);
			// As with breakState, an unknown stored number is not rejected by Enum.ToObject.
			return (LIVE.STAGE_KIND)Enum.ToObject(typeof(LIVE.STAGE_KIND), @int);
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.STAGE_KIND, (int)value);
		}
	}

	/// <summary>
	/// Each get creates a new OtoStageResult filled by InitFromReserveData from the stored node,
	/// which is passed on even if absent; the setter stores the GetSaveAppData form of the value.
	/// </summary>
	public OtoStageResult stageResultInfo
	{
		get
		{
			AppData appData = this.GetAppData(MusicBreakData.KEY.STAGE_RESULT_INFO);
			OtoStageResult otoStageResult = new OtoStageResult();
			otoStageResult.InitFromReserveData(appData);
			return otoStageResult;
		}
		set
		{
			this.SetAppData(MusicBreakData.KEY.STAGE_RESULT_INFO, value.GetSaveAppData());
		}
	}

	public int eventId
	{
		get
		{
			return this.GetInt(MusicBreakData.KEY.EVENT_ID);
		}
		private set
		{
			this.SetValue(MusicBreakData.KEY.EVENT_ID, value);
		}
	}

	public int eventDateCount
	{
		get
		{
			return this.GetInt(MusicBreakData.KEY.EVENT_DATE_COUNT);
		}
		private set
		{
			this.SetValue(MusicBreakData.KEY.EVENT_DATE_COUNT, value);
		}
	}

	public int eventCardId
	{
		get
		{
			return this.GetInt(MusicBreakData.KEY.EVENT_CARD_ID);
		}
		private set
		{
			this.SetValue(MusicBreakData.KEY.EVENT_CARD_ID, value);
		}
	}

	public string eventCardUniqueId
	{
		get
		{
			return this.GetString(MusicBreakData.KEY.EVENT_CARD_UNIQUE_ID);
		}
		private set
		{
			this.SetValue(MusicBreakData.KEY.EVENT_CARD_UNIQUE_ID, value);
		}
	}

	public int stageCount
	{
		get
		{
			return this.GetInt(MusicBreakData.KEY.STAGE_COUNT);
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.STAGE_COUNT, value);
		}
	}

	public int eventMissionAreaId
	{
		get
		{
			return this.GetInt(MusicBreakData.KEY.EVENT_MISSION_AREA_ID);
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.EVENT_MISSION_AREA_ID, value);
		}
	}

	/// <summary>
	/// A missing entry is treated as an empty map and a non-map node is ignored, so the result is
	/// an empty dictionary rather than null. Keys are the skill type's int value as a string: a
	/// type whose value is 3 is stored under "3" and read back through int.Parse and Enum.ToObject.
	/// </summary>
	public Dictionary<EVENT.EVENT_SKILL_TYPE, int> eventSkillEffectValues
	{
		get
		{
			Dictionary<EVENT.EVENT_SKILL_TYPE, int> dictionary = new Dictionary<EVENT.EVENT_SKILL_TYPE, int>();
			AppData treeData = this.GetAppData(MusicBreakData.KEY.EVENT_SKILL_VALUES);
			if (treeData == null)
			{
				treeData = TreeData.Map;
			}
			if (treeData.IsMap)
			{
				foreach (object obj in treeData)
				{
					KeyValuePair<object, object> keyValuePair = (KeyValuePair<object, object>)obj;
					int skillTypeId = int.Parse(keyValuePair.Key.ToString());
					int value = (int)(keyValuePair.Value as AppData);
					dictionary.Add((EVENT.EVENT_SKILL_TYPE)Enum.ToObject(typeof(EVENT.EVENT_SKILL_TYPE), skillTypeId), value);
				}
			}
			return dictionary;
		}
		private set
		{
			AppData treeData = TreeData.Map;
			foreach (KeyValuePair<EVENT.EVENT_SKILL_TYPE, int> keyValuePair in value)
			{
				string key = ((int)keyValuePair.Key).ToString();
				treeData[key] = (TreeData)keyValuePair.Value;
			}
			this.SetAppData(MusicBreakData.KEY.EVENT_SKILL_VALUES, treeData);
		}
	}

	/// <summary>
	/// Same int-keyed map layout as eventSkillEffectValues, but keys stay plain ints.
	/// </summary>
	public Dictionary<int, int> targetEventItemSkillValues
	{
		get
		{
			Dictionary<int, int> dictionary = new Dictionary<int, int>();
			AppData treeData = this.GetAppData(MusicBreakData.KEY.TARGET_EVENT_SKILL_VALUES);
			if (treeData == null)
			{
				treeData = TreeData.Map;
			}
			if (treeData.IsMap)
			{
				foreach (object obj in treeData)
				{
					KeyValuePair<object, object> keyValuePair = (KeyValuePair<object, object>)obj;
					int key = int.Parse(keyValuePair.Key.ToString());
					int value = (int)(keyValuePair.Value as AppData);
					dictionary.Add(key, value);
				}
			}
			return dictionary;
		}
		private set
		{
			AppData treeData = TreeData.Map;
			foreach (KeyValuePair<int, int> keyValuePair in value)
			{
				string key = keyValuePair.Key.ToString();
				treeData[key] = (TreeData)keyValuePair.Value;
			}
			this.SetAppData(MusicBreakData.KEY.TARGET_EVENT_SKILL_VALUES, treeData);
		}
	}

	/// <summary>
	/// Only the id is stored; the getter looks it up again in Cache.mst.eventCostRatioData and
	/// returns null if the master cache has no such id. The setter reads EventCostRatioId, so it
	/// needs a non-null value.
	/// </summary>
	public MstEventCostRatioData eventCostRatioData
	{
		get
		{
			MstEventCostRatioData result = null;
			int @int = this.GetInt(MusicBreakData.KEY.EVENT_COST_RATIO_ID);
			if (Cache.mst.eventCostRatioData.ContainsKey(@int))
			{
				result = Cache.mst.eventCostRatioData[@int];
			}
			return result;
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.EVENT_COST_RATIO_ID, value.EventCostRatioId);
		}
	}

	/// <summary>
	/// Stored as an array of item ids; each get resolves them again through
	/// Cache.mst.GetAssistItemData and adds whatever that returns, in stored order. A null value is
	/// saved as an empty array.
	/// </summary>
	public List<MstAssistItemData> useAssistItemList
	{
		get
		{
			List<MstAssistItemData> list = new List<MstAssistItemData>();
			AppData treeData = this.GetAppData(MusicBreakData.KEY.USED_ASSIST_ITEM_LIST);
			if (treeData == null)
			{
				treeData = TreeData.Array;
			}
			if (treeData.IsArray)
			{
				foreach (object obj in treeData)
				{
					int itemId = (int)(obj as AppData);
					MstAssistItemData assistItemData = Cache.mst.GetAssistItemData(itemId);
					list.Add(assistItemData);
				}
			}
			return list;
		}
		set
		{
			AppData treeData = TreeData.Array;
			if (value != null)
			{
				foreach (MstAssistItemData mstAssistItemData in value)
				{
					treeData[-1] = (TreeData)mstAssistItemData.itemId;
				}
			}
			this.SetAppData(MusicBreakData.KEY.USED_ASSIST_ITEM_LIST, treeData);
		}
	}

	public string saveResponceKey
	{
		get
		{
			return this.GetString(MusicBreakData.KEY.SAVE_RESPONSE_KEY);
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.SAVE_RESPONSE_KEY, value);
		}
	}

	/// <summary>
	/// Stored as 1 or 0; any other stored number reads as false.
	/// </summary>
	public bool isSampleMode
	{
		get
		{
			return this.GetInt(MusicBreakData.KEY.IS_SAMPLE_MODE) == 1;
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.IS_SAMPLE_MODE, (!value) ? 0 : 1);
		}
	}

	/// <summary>
	/// Seconds since UNIX_EPOCH as an int, written by SaveMusicInterfaceInfo through FromDateTime.
	/// </summary>
	public int breakUnixTime
	{
		get
		{
			return this.GetInt(MusicBreakData.KEY.BREAKE_UNIX_TIME);
		}
		private set
		{
			this.SetValue(MusicBreakData.KEY.BREAKE_UNIX_TIME, value);
		}
	}

	public AppData resultSendParam
	{
		get
		{
			return this.GetAppData(MusicBreakData.KEY.RESULT_SEND_PARAM);
		}
		set
		{
			this.SetAppData(MusicBreakData.KEY.RESULT_SEND_PARAM, value);
		}
	}

	/// <summary>
	/// Removes the entry so later gets return whatever GetAppData gives for a missing key; nothing
	/// is saved until Save runs.
	/// </summary>
	public void ResetResultSendParam()
	{
		this.treeData.RemoveKey(MusicBreakData.KEY.RESULT_SEND_PARAM);
	}

	public AppData resultAppData
	{
		get
		{
			return this.GetAppData(MusicBreakData.KEY.RESULT_APP_DATA);
		}
		set
		{
			this.SetAppData(MusicBreakData.KEY.RESULT_APP_DATA, value);
		}
	}

	public void ResetResultAppData()
	{
		this.treeData.RemoveKey(MusicBreakData.KEY.RESULT_APP_DATA);
	}

	/// <summary>
	/// Page and panel ids below are stored as ints and cast back without checking.
	/// </summary>
	public PAGE_ID resultPageID
	{
		get
		{
			int @int = this.GetInt(MusicBreakData.KEY.RESULT_PAGE_ID);
			return (PAGE_ID)Enum.ToObject(typeof(PAGE_ID), @int);
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.RESULT_PAGE_ID, (int)value);
		}
	}

	public PANEL_ID resultPanelID
	{
		get
		{
			int @int = this.GetInt(MusicBreakData.KEY.RESULT_PANEL_ID);
			return (PANEL_ID)Enum.ToObject(typeof(PANEL_ID), @int);
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.RESULT_PANEL_ID, (int)value);
		}
	}

	public AppData resultPanelParam
	{
		get
		{
			return this.GetAppData(MusicBreakData.KEY.RESULT_PANEL_PARAM);
		}
		set
		{
			this.SetAppData(MusicBreakData.KEY.RESULT_PANEL_PARAM, value);
		}
	}

	public PAGE_ID nextPageID
	{
		get
		{
			int @int = this.GetInt(MusicBreakData.KEY.NEXT_PAGE_ID);
			return (PAGE_ID)Enum.ToObject(typeof(PAGE_ID), @int);
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.NEXT_PAGE_ID, (int)value);
		}
	}

	public AppData nextPageParam
	{
		get
		{
			return this.GetAppData(MusicBreakData.KEY.NEXT_PAGE_PARAM);
		}
		set
		{
			this.SetAppData(MusicBreakData.KEY.NEXT_PAGE_PARAM, value);
		}
	}

	public PANEL_ID nextPanelID
	{
		get
		{
			int @int = this.GetInt(MusicBreakData.KEY.NEXT_PANEL_ID);
			return (PANEL_ID)Enum.ToObject(typeof(PANEL_ID), @int);
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.NEXT_PANEL_ID, (int)value);
		}
	}

	public AppData nextPanelParam
	{
		get
		{
			return this.GetAppData(MusicBreakData.KEY.NEXT_PANEL_PARAM);
		}
		set
		{
			this.SetAppData(MusicBreakData.KEY.NEXT_PANEL_PARAM, value);
		}
	}

	/// <summary>
	/// Stored as an array of maps, each {"panel_id": int, "appData": node}. The getter returns null
	/// when the key is absent but a list (possibly empty) otherwise; the setter saves an empty
	/// array for null and logs the stored result at the Devlop level.
	/// </summary>
	public List<AppDisplayOptions.PanelMakeSet> prebPageMakeSet
	{
		get
		{
			List<AppDisplayOptions.PanelMakeSet> list = new List<AppDisplayOptions.PanelMakeSet>();
			AppData appData = this.GetAppData(MusicBreakData.KEY.PREB_PANEL_OPTIONS);
			if (appData == null)
			{
				return null;
			}
			foreach (object obj in appData)
			{
				AppData panelEntry = (AppData)obj;
				// The panel id is read back as an int and turned into PANEL_ID, mirroring the int
				// cast the setter writes.
				int panelIdNumber = (int)panelEntry["panel_id"];
				AppData panelAppData = panelEntry["appData"];
				PANEL_ID panelId = (PANEL_ID)Enum.ToObject(typeof(PANEL_ID), panelIdNumber);
				AppDisplayOptions.PanelMakeSet item = new AppDisplayOptions.PanelMakeSet(panelId, panelAppData);
				list.Add(item);
			}
			return list;
		}
		set
		{
			TreeData treeData = TreeData.Array;
			if (value != null)
			{
				foreach (AppDisplayOptions.PanelMakeSet panelMakeSet in value)
				{
					TreeData panelEntry = TreeData.Map;
					panelEntry["panel_id"] = (TreeData)((int)panelMakeSet.panelId);
					panelEntry["appData"] = panelMakeSet.appData;
					treeData[-1] = panelEntry;
				}
			}
			this.SetAppData(MusicBreakData.KEY.PREB_PANEL_OPTIONS, treeData);
			AppDataDump.DumpData(this.GetAppData(MusicBreakData.KEY.PREB_PANEL_OPTIONS), null, AppDebug.LogType.Devlop);
		}
	}

	public AppData noticeInfo
	{
		get
		{
			return this.GetAppData(MusicBreakData.KEY.NOTICE_INFO);
		}
		set
		{
			this.SetAppData(MusicBreakData.KEY.NOTICE_INFO, value);
		}
	}

	public int storyId
	{
		get
		{
			return this.GetInt(MusicBreakData.KEY.SELECT_STORY_ID);
		}
		private set
		{
			this.SetValue(MusicBreakData.KEY.SELECT_STORY_ID, value);
		}
	}

	public AppData playedScenarioStageGroup
	{
		get
		{
			return this.GetAppData(MusicBreakData.KEY.SCENARIO_STAGE_DATA);
		}
		set
		{
			this.SetAppData(MusicBreakData.KEY.SCENARIO_STAGE_DATA, value);
		}
	}

	/// <summary>
	/// True only for a SCENARIO stage with a stored scenario stage group whose MstScenarioStageData
	/// reports HasLivePlayOnly; a new MstScenarioStageData is built on each call.
	/// </summary>
	public bool IsForceTransitionToStory
	{
		get
		{
			return this.stageKind == LIVE.STAGE_KIND.SCENARIO && this.playedScenarioStageGroup != null && new MstScenarioStageData(this.playedScenarioStageGroup).HasLivePlayOnly();
		}
	}

	/// <summary>
	/// Same 1-or-0 encoding as isSampleMode.
	/// </summary>
	public bool isScenarioRelease
	{
		get
		{
			return this.GetInt(MusicBreakData.KEY.IS_SCENARIO_RELEASE) == 1;
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.IS_SCENARIO_RELEASE, (!value) ? 0 : 1);
		}
	}

	/// <summary>
	/// Copies stage, group, deck and support data from the interface into the tree without saving;
	/// SaveMusicInterfaceInfo calls Save afterwards. mstStageData and mstStageGroup must be
	/// non-null because their setters read appData.
	/// </summary>
	public void SetMusicData(MusicInterface musicInterface)
	{
		this.playedStage = musicInterface.mstStageData;
		this.playedStageGroup = musicInterface.mstStageGroup;
		UserDeckData userDeckData = musicInterface.userDeckData;
		// With no deck, userDeckNo and userDeckCharaDict keep whatever was stored earlier.
		if (userDeckData != null)
		{
			this.userDeckNo = userDeckData.deckNo;
			Dictionary<int, string> dictionary = new Dictionary<int, string>();
			foreach (KeyValuePair<string, UserCharaData> keyValuePair in userDeckData.slotList)
			{
				if (keyValuePair.Value != null)
				{
					// Finds each character's slot number through two lookups: its unique id gives
					// a key into slotNoList, which gives the slot number. If unique id "u1" leads
					// to slot 2, the entry is {2: "u1"}. Two characters with the same slot number
					// make Add throw.
					dictionary.Add(userDeckData.slotNoList[userDeckData.slotCharaUniqueList[keyValuePair.Value.charaUniqueId]], keyValuePair.Value.charaUniqueId);
				}
			}
			this.userDeckCharaDict = dictionary;
		}
		// Without support data both support entries are overwritten: the support node with null
		// and the brooch list with an empty node.
		this.supportAppData = ((musicInterface.supportData != null) ? musicInterface.supportData.appData : null);
		this.SupportBroochList = ((musicInterface.supportData != null) ? musicInterface.supportData.BroochList : null);
	}

	public int eventStamina
	{
		get
		{
			return this.GetInt(MusicBreakData.KEY.EVENT_STAMINA);
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.EVENT_STAMINA, value);
		}
	}

	/// <summary>
	/// Written with DateTime.ToString and read with DateTime.TryParse, both in the current culture.
	/// If parsing fails the returned result is DateTime.MinValue, because TryParse's result is
	/// ignored.
	/// </summary>
	public DateTime eventStaminaUpdateDate
	{
		get
		{
			DateTime result;
			DateTime.TryParse(this.GetString(MusicBreakData.KEY.EVENT_STAMINA_UPDATE_DATE), out result);
			return result;
		}
		set
		{
			this.SetValue(MusicBreakData.KEY.EVENT_STAMINA_UPDATE_DATE, value.ToString());
		}
	}

	/// <summary>
	/// Writes all fields in memory, then calls Save once at the end so they are stored together.
	/// breakState is not changed here. The scenario stage group and cost ratio are written only
	/// when the interface has them, so otherwise values from an earlier save remain.
	/// </summary>
	public void SaveMusicInterfaceInfo(MusicInterface musicInterface)
	{
		this.stageKind = musicInterface.stageKind;
		this.SetMusicData(musicInterface);
		// isSampleMode is set here and checked by isMoveToResult and isRestartMusicGame.
		this.isSampleMode = musicInterface.isSampleMode;
		this.storyId = musicInterface.storyId;
		this.eventId = musicInterface.playEventId;
		this.eventCardId = musicInterface.cardId;
		this.eventCardUniqueId = musicInterface.cardUniqueId;
		this.eventSkillEffectValues = musicInterface.eventSkillEffectValues;
		this.targetEventItemSkillValues = musicInterface.targetEventItemSkillValues;
		this.eventDateCount = musicInterface.dateCount;
		this.useAssistItemList = musicInterface.useAssistItemList;
		if (musicInterface.mstScenarioStageData != null)
		{
			this.playedScenarioStageGroup = musicInterface.mstScenarioStageData.appData;
		}
		this.isScenarioRelease = musicInterface.isScenarioRelease;
		this.stageCount = musicInterface.stageCount;
		this.eventMissionAreaId = musicInterface.eventMissionAreaId;
		// Records when the break data was written, in whole seconds since UNIX_EPOCH.
		this.breakUnixTime = this.FromDateTime(AppDateTime.Now.ToUniversalTime());
		if (musicInterface.eventCostRatioData != null)
		{
			this.eventCostRatioData = musicInterface.eventCostRatioData;
		}
		this.eventStamina = musicInterface.eventStamina;
		this.eventStaminaUpdateDate = musicInterface.eventStaminaUpdateDate;
		this.Save();
	}

	/// <summary>
	/// Marks the state as RESULT_API_START and stores the result request converted to AppData, so a
	/// later resume can tell the result API was started and has the parameters it was sent; one
	/// Save writes both.
	/// </summary>
	public void SaveGameResultInfo(IDictionary<object, object> requestParams)
	{
		this.breakState = MusicBreakData.BREAK_STATE.RESULT_API_START;
		AppData treeData = AppDataUtil.ConvertToAppDataFromDictionary(requestParams);
		AppDataDump.DumpData(treeData, null, AppDebug.LogType.Devlop);
		this.resultSendParam = treeData;
		this.Save();
	}

	/// <summary>
	/// Marks RESULT_API_END together with the API response so that, after a break, the result can
	/// be read back without the request state alone.
	/// </summary>
	public void SaveResultApiData(AppData resultAppData)
	{
		this.breakState = MusicBreakData.BREAK_STATE.RESULT_API_END;
		this.resultAppData = resultAppData;
		this.Save();
	}

	/// <summary>
	/// UTC epoch that FromUnixTime and FromDateTime both count from.
	/// </summary>
	private readonly DateTime UNIX_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Adds the seconds to the UTC epoch and converts to local time: 86400 gives the instant one
	/// day after UNIX_EPOCH, shown in the device's zone.
	/// </summary>
	public DateTime FromUnixTime(int unixTime)
	{
		DateTime unix_EPOCH = this.UNIX_EPOCH;
		return unix_EPOCH.AddSeconds((double)unixTime).ToLocalTime();
	}

	/// <summary>
	/// Converts to UTC first, so local and UTC inputs give the same count; the cast drops
	/// fractions, so an instant 90.7 seconds after UNIX_EPOCH gives 90.
	/// </summary>
	public int FromDateTime(DateTime dateTime)
	{
		double totalSeconds = (dateTime.ToUniversalTime() - this.UNIX_EPOCH).TotalSeconds;
		return (int)totalSeconds;
	}

	/// <summary>
	/// Caches for playedStage and playedStageGroup, filled by their getters or setters.
	/// </summary>
	private MstStageData _playedStage;

	private MstStageGroupData _playedStageGroup;
}
