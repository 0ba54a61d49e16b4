/*
 * Keeps per-device settings and small records for the app in a key/value store: list sort choices,
 * read-state of info topics, loop-event progress flags, home voice history and login bonus data.
 * AppKvsLocal hands the local SQLite store and the name "local" to AppKvsBase, and every accessor
 * here reads or writes through the base GetInt, GetBool, GetAppData and SetValue helpers using the
 * string keys in KEY. GetDefaultData supplies the starting value for most keys. The structured
 * entries (maps and arrays) are changed by reading the whole AppData, editing it in memory and
 * writing the whole value back. Reset wipes the store and drops the singleton, so the next access
 * to instance builds a fresh object.
 */
using System;
using System.Collections.Generic;

public class AppKvsLocal : AppKvsBase
{
	/// <summary>
	/// The string values, not the field names, are the keys in the store, so a field can be renamed
	/// freely but changing a string orphans whatever is already saved under the old key.
	/// </summary>
	public static class KEY
	{
		public static readonly string SINGUPED = "SINGUPED";

		public static readonly string INFO_VERSION = "INFO_VERSION";

		public static readonly string READ_INFO_TOPIC = "READ_INFO_TOPIC";

		public static readonly string READ_INFO_WITH_TYPE = "READ_INFO_WITH_TYPE";

		public static readonly string BASE_SELECT_LIST_SORT_TYPE = "BASE_SELECT_LIST_SORT_TYPE";

		public static readonly string BASE_SELECT_LIST_SORT_ORDER_TYPE = "BASE_SELECT_LIST_SORT_ORDER_TYPE";

		public static readonly string BASE_SELECT_LIST_ATTR_TYPE = "BASE_SELECT_LIST_ATTR_TYPE";

		public static readonly string PRIN_BASE_SELECT_LIST_SORT_TYPE = "PRIN_BASE_SELECT_LIST_SORT_TYPE";

		public static readonly string PRIN_BASE_SELECT_LIST_SORT_ORDER_TYPE = "PRIN_BASE_SELECT_LIST_SORT_ORDER_TYPE";

		public static readonly string PRIN_BASE_SELECT_LIST_ATTR_TYPE = "PRIN_BASE_SELECT_LIST_ATTR_TYPE";

		public static readonly string MAT_SELECT_LIST_SORT_TYPE = "MAT_SELECT_LIST_SORT_TYPE";

		public static readonly string MAT_SELECT_LIST_SORT_ORDER_TYPE = "MAT_SELECT_LIST_SORT_ORDER_TYPE";

		public static readonly string MAT_SELECT_LIST_ATTR_TYPE = "MAT_SELECT_LIST_ATTR_TYPE";

		public static readonly string PRIN_MAT_SELECT_LIST_SORT_TYPE = "PRIN_MAT_SELECT_LIST_SORT_TYPE";

		public static readonly string PRIN_MAT_SELECT_LIST_SORT_ORDER_TYPE = "PRIN_MAT_SELECT_LIST_SORT_ORDER_TYPE";

		public static readonly string PRIN_MAT_SELECT_LIST_ATTR_TYPE = "PRIN_MAT_SELECT_LIST_ATTR_TYPE";

		public static readonly string LIST_SORT_TYPE = "LIST_SORT_TYPE";

		public static readonly string LIST_SORT_ORDER_TYPE = "LIST_SORT_ORDER_TYPE";

		public static readonly string LIST_ATTR_TYPE = "LIST_ATTR_TYPE";

		public static readonly string PRIN_LIST_SORT_TYPE = "PRIN_LIST_SORT_TYPE";

		public static readonly string PRIN_LIST_SORT_ORDER_TYPE = "PRIN_LIST_SORT_ORDER_TYPE";

		public static readonly string PRIN_LIST_ATTR_TYPE = "PRIN_LIST_ATTR_TYPE";

		public static readonly string FORMATION_LIST_SORT_TYPE = "FORMATION_LIST_SORT_TYPE";

		public static readonly string FORMATION_LIST_SORT_ORDER_TYPE = "FORMATION_LIST_SORT_ORDER_TYPE";

		public static readonly string FORMATION_LIST_ATTR_TYPE = "FORMATION_LIST_ATTR_TYPE";

		public static readonly string PRIN_FORMATION_LIST_SORT_TYPE = "PRIN_FORMATION_LIST_SORT_TYPE";

		public static readonly string PRIN_FORMATION_LIST_SORT_ORDER_TYPE = "PRIN_FORMATION_LIST_SORT_ORDER_TYPE";

		public static readonly string PRIN_FORMATION_LIST_ATTR_TYPE = "PRIN_FORMATION_LIST_ATTR_TYPE";

		public static readonly string FORCE_INIT_CHARA_LIST_TAB_BUTTON = "FORCE_INIT_CHARA_LIST_TAB_BUTTON";

		public static readonly string CHARA_STORAGE_SORT_TYPE = "CHARA_STORAGE_SORT_TYPE";

		public static readonly string CHARA_STORAGE_SORT_ORDER_TYPE = "CHARA_STORAGE_SORT_ORDER_TYPE";

		public static readonly string CHARA_STORAGE_ATTR_TYPE = "CHARA_STORAGE_ATTR_TYPE";

		public static readonly string FRIEND_LIST_SORT_TYPE = "FRIEND_LIST_SORT_TYPE";

		/// <summary>
		/// The stored key drops "SORT_" even though the field name has it; any code reading this
		/// setting by raw string must use the string as written here.
		/// </summary>
		public static readonly string FRIEND_LIST_SORT_ORDER_TYPE = "FRIEND_LIST_ORDER_TYPE";

		public static readonly string FRIEND_LIST_ATTR_TYPE = "FRIEND_LIST_ATTR_TYPE";

		public static readonly string LIVE_FRIEND_LIST_SORT_TYPE = "LIVE_FRIEND_LIST_SORT_TYPE";

		public static readonly string LIVE_FRIEND_LIST_SORT_ORDER_TYPE = "LIVE_FRIEND_LIST_ORDER_TYPE";

		public static readonly string LIVE_FRIEND_LIST_ATTR_TYPE = "LIVE_FRIEND_LIST_ATTR_TYPE";

		public static readonly string LIFE_RECOVERY_TIME = "LIFE_RECOVERY_TIME";

		public static readonly string HOLD_NOTICE = "HOLD_NOTICE";

		public static readonly string REDIRECT_DATA = "REDIRECT_DATA";

		public static readonly string ORNAMENT_SORT_TYPE = "ORNAMENT_SORT_TYPE";

		public static readonly string ORNAMENT_SORT_ORDER_TYPE = "ORNAMENT_SORT_ORDER_TYPE";

		public static readonly string ORNAMENT_CATEGORY_TYPE = "ORNAMENT_CATEGORY_TYPE";

		public static readonly string SHOP_SORT_TYPE = "SHOP_SORT_TYPE";

		public static readonly string SHOP_SORT_ORDER_TYPE = "SHOP_SORT_ORDER_TYPE";

		public static readonly string SHOP_CATEGORY_TYPE = "SHOP_CATEGORY_TYPE";

		public static readonly string COSTUME_SORT_TYPE = "COSTUME_SORT_TYPE";

		public static readonly string COSTUME_SORT_ORDER_TYPE = "COSTUME_SORT_ORDER_TYPE";

		/// <summary>
		/// This field and its string differ ("IDOL" versus "CATEGORY"); costumeIdolType reads and
		/// writes the string value.
		/// </summary>
		public static readonly string COSTUME_IDOL_TYPE = "COSTUME_CATEGORY_TYPE";

		public static readonly string LAST_OPEN_GRID_UNIQUE_ID = "LAST_OPEN_GRID_UNIQUE_ID";

		public static readonly string EVENT_UNIT_SORT_ORDER = "EVENT_UNIT_SORT_ORDER";

		public static readonly string EVENT_UNIT_FILTER = "EVENT_UNIT_FILTER";

		public static readonly string EVENT_UNIT_SORT = "EVENT_UNIT_SORT";

		public static readonly string PUDDING_FACTORY = "PUDDING_FACTORY_2019";

		public static readonly string PV_HISTORY = "PV_HISTORY";

		public static readonly string EVENT_LOOP_DIFFICULTY = "EVENT_LOOP_DIFFICULTY";

		public static readonly string EVENT_LOOP_EFFECT_FLG = "EVENT_LOOP_EFFECT_FLG";

		public static readonly string HOME_EVENT_VOICE = "HOME_EVENT_VOICE";

		public static readonly string LOGIN_BONUS_DATA = "LOGIN_BONUS_DATA";

		public static readonly string SUB_LOGIN_BONUS_DATA = "SUB_LOGIN_BONUS_DATA";
	}

	/// <summary>
	/// Backing field for the lazily created singleton; Reset sets it back to null.
	/// </summary>
	private static AppKvsLocal _instance;

	/// <summary>
	/// Creates the object on first access and returns the same object after that, until Reset
	/// clears it.
	/// </summary>
	public static AppKvsLocal instance
	{
		get
		{
			if (_instance != null)
			{
				return _instance;
			}
			_instance = new AppKvsLocal();
			return _instance;
		}
	}

	/// <summary>
	/// Stored as an int rather than a bool; GetDefaultData seeds 0, and int.MinValue is only the
	/// fallback argument handed to GetInt.
	/// </summary>
	public int singuped
	{
		get
		{
			return GetInt(KEY.SINGUPED, int.MinValue);
		}
		set
		{
			SetInt(KEY.SINGUPED, value, true);
		}
	}

	/// <summary>
	/// GetDefaultData seeds -1 here, so a stored value of -1 means no version has been written yet
	/// by this class.
	/// </summary>
	public int InfoVersion
	{
		get
		{
			return GetInt(KEY.INFO_VERSION, int.MinValue);
		}
		set
		{
			SetInt(KEY.INFO_VERSION, value, true);
		}
	}

	/// <summary>
	/// Binds this store to the shared LocalSqlite instance under the name "local"; the base class
	/// keeps that store, which Reset later reaches as sqlite.
	/// </summary>
	public AppKvsLocal()
		: base(LocalSqlite.Instance, "local")
	{
	}

	/// <summary>
	/// Starts from the base defaults and adds this class's keys. Keys not listed here, such as the
	/// shop, costume, pudding-factory and PV-history keys, get no seeded value, so their getters
	/// depend on the fallback arguments they pass.
	/// </summary>
	protected override TreeData GetDefaultData()
	{
		TreeData defaultData = base.GetDefaultData();
		defaultData[KEY.SINGUPED] = 0;
		defaultData[KEY.INFO_VERSION] = -1;
		// Seeds the earliest possible DateTime, formatted as a date-only string.
		defaultData[KEY.READ_INFO_TOPIC] = DateTime.MinValue.ToString("yyyy/MM/dd");
		// An empty map; IsViewInfoTopic and SetViewInfoTopic fill it with one entry per info type.
		defaultData[KEY.READ_INFO_WITH_TYPE] = TreeData.Map;
		defaultData[KEY.BASE_SELECT_LIST_SORT_TYPE] = 2;
		defaultData[KEY.BASE_SELECT_LIST_SORT_ORDER_TYPE] = 1;
		defaultData[KEY.BASE_SELECT_LIST_ATTR_TYPE] = 1;
		defaultData[KEY.PRIN_BASE_SELECT_LIST_SORT_TYPE] = 2;
		defaultData[KEY.PRIN_BASE_SELECT_LIST_SORT_ORDER_TYPE] = 1;
		defaultData[KEY.PRIN_BASE_SELECT_LIST_ATTR_TYPE] = 1;
		defaultData[KEY.MAT_SELECT_LIST_SORT_TYPE] = 2;
		defaultData[KEY.MAT_SELECT_LIST_SORT_ORDER_TYPE] = 0;
		defaultData[KEY.MAT_SELECT_LIST_ATTR_TYPE] = 1;
		defaultData[KEY.PRIN_MAT_SELECT_LIST_SORT_TYPE] = 2;
		defaultData[KEY.PRIN_MAT_SELECT_LIST_SORT_ORDER_TYPE] = 0;
		defaultData[KEY.PRIN_MAT_SELECT_LIST_ATTR_TYPE] = 1;
		defaultData[KEY.LIST_SORT_TYPE] = 2;
		defaultData[KEY.LIST_SORT_ORDER_TYPE] = 1;
		defaultData[KEY.LIST_ATTR_TYPE] = 1;
		defaultData[KEY.PRIN_LIST_SORT_TYPE] = 2;
		defaultData[KEY.PRIN_LIST_SORT_ORDER_TYPE] = 1;
		defaultData[KEY.PRIN_LIST_ATTR_TYPE] = 1;
		defaultData[KEY.FORMATION_LIST_SORT_TYPE] = 2;
		defaultData[KEY.FORMATION_LIST_SORT_ORDER_TYPE] = 1;
		defaultData[KEY.FORMATION_LIST_ATTR_TYPE] = 1;
		defaultData[KEY.PRIN_FORMATION_LIST_SORT_TYPE] = 2;
		defaultData[KEY.PRIN_FORMATION_LIST_SORT_ORDER_TYPE] = 1;
		defaultData[KEY.PRIN_FORMATION_LIST_ATTR_TYPE] = 1;
		// 0 means off; GetForceInitCharaListButton reports true only for a stored 1.
		defaultData[KEY.FORCE_INIT_CHARA_LIST_TAB_BUTTON] = 0;
		defaultData[KEY.CHARA_STORAGE_SORT_TYPE] = 2;
		defaultData[KEY.CHARA_STORAGE_SORT_ORDER_TYPE] = 1;
		defaultData[KEY.CHARA_STORAGE_ATTR_TYPE] = 1;
		defaultData[KEY.FRIEND_LIST_SORT_TYPE] = 1;
		defaultData[KEY.FRIEND_LIST_SORT_ORDER_TYPE] = 1;
		defaultData[KEY.FRIEND_LIST_ATTR_TYPE] = 1;
		// The friend list used in lives starts from sort type 5 and order 0, unlike the ordinary
		// friend list, which starts from 1 and 1.
		defaultData[KEY.LIVE_FRIEND_LIST_SORT_TYPE] = 5;
		defaultData[KEY.LIVE_FRIEND_LIST_SORT_ORDER_TYPE] = 0;
		defaultData[KEY.LIVE_FRIEND_LIST_ATTR_TYPE] = 1;
		defaultData[KEY.ORNAMENT_SORT_TYPE] = 1;
		defaultData[KEY.ORNAMENT_SORT_ORDER_TYPE] = 1;
		defaultData[KEY.ORNAMENT_CATEGORY_TYPE] = 0;
		defaultData[KEY.LAST_OPEN_GRID_UNIQUE_ID] = 0;
		// The event unit keys are seeded here, but no accessor in this class reads or writes them.
		defaultData[KEY.EVENT_UNIT_SORT] = 17;
		defaultData[KEY.EVENT_UNIT_FILTER] = 0;
		defaultData[KEY.EVENT_UNIT_SORT_ORDER] = 1;
		defaultData[KEY.LIFE_RECOVERY_TIME] = 0;
		// HOLD_NOTICE and HOME_EVENT_VOICE start as arrays; the remaining structured keys start as
		// maps keyed by id strings.
		defaultData[KEY.HOLD_NOTICE] = TreeData.Array;
		defaultData[KEY.REDIRECT_DATA] = TreeData.Map;
		defaultData[KEY.EVENT_LOOP_DIFFICULTY] = TreeData.Map;
		defaultData[KEY.EVENT_LOOP_EFFECT_FLG] = TreeData.Map;
		defaultData[KEY.HOME_EVENT_VOICE] = TreeData.Array;
		defaultData[KEY.LOGIN_BONUS_DATA] = TreeData.Map;
		defaultData[KEY.SUB_LOGIN_BONUS_DATA] = TreeData.Map;
		return defaultData;
	}

	/// <summary>
	/// Clears the whole local store and then discards the singleton, so the next read of instance
	/// constructs a new object against the reset store.
	/// </summary>
	public override void Reset()
	{
		sqlite.Reset();
		_instance = null;
	}

	/// <summary>
	/// Returns true when the topic for infoType should be shown. If no read time has been recorded
	/// for that type, the topic counts as unread and the result is true; otherwise the result is
	/// whatever AppDateTime.IsFuture reports for the stored read time against updateDate.
	/// </summary>
	public bool IsViewInfoTopic(int infoType, DateTime updateDate)
	{
		// The map is keyed by infoType as a decimal string, so type 3 is looked up under "3".
		AppData appData = GetAppData(KEY.READ_INFO_WITH_TYPE);
		AppDataDump.DumpData(appData, null, AppDebug.LogType.Devlop);
		// Only the ContainsKey check keeps the cast and DateTime.Parse below from running on a
		// missing entry.
		if (appData.ContainsKey(infoType.ToString()))
		{
			string readDateText = (string)appData[infoType.ToString()];
			AppDebug.Log(infoType + ": readDate=" + DateTime.Parse(readDateText) + ", updateDate=" + updateDate);
			// The stored text is written by SetViewInfoTopic as "yyyy/MM/dd HH:mm:ss" and read
			// back with DateTime.Parse, so a value that does not parse throws here.
			return AppDateTime.IsFuture(DateTime.Parse(readDateText), updateDate);
		}
		return true;
	}

	/// <summary>
	/// Records readDateTime as the read time for infoType, replacing any earlier entry for the same
	/// type, and writes the whole map back.
	/// </summary>
	public void SetViewInfoTopic(int infoType, DateTime readDateTime)
	{
		AppData appData = GetAppData(KEY.READ_INFO_WITH_TYPE);
		// Example: infoType 3 read at 14:05:09 on the first of a month stores "3" → "yyyy/MM/01
		// 14:05:09", the format IsViewInfoTopic parses.
		appData[infoType.ToString()] = readDateTime.ToString("yyyy/MM/dd HH:mm:ss");
		SetValue(KEY.READ_INFO_WITH_TYPE, appData, true);
	}

	/// <summary>
	/// IDOL reads the plain key and MATERIAL the PRIN_ key. For any other tab the value stays
	/// int.MinValue and is passed to ConvertEnumVaule unchanged, so the result there depends on
	/// that helper. The other tab-based getters and setters below follow this same split.
	/// </summary>
	internal APP_DEFINE.SORT.CARD_SORT_TYPE GetBaseSelectListSortType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		int sortType = int.MinValue;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			sortType = GetInt(KEY.BASE_SELECT_LIST_SORT_TYPE, int.MinValue);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			sortType = GetInt(KEY.PRIN_BASE_SELECT_LIST_SORT_TYPE, int.MinValue);
			break;
		}
		// Converts the stored int back to the sort enum; the setter below stores the enum's int
		// value.
		return UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_SORT_TYPE>(sortType);
	}

	/// <summary>
	/// Writes to the key matching the tab; for a tab other than IDOL or MATERIAL nothing is stored.
	/// </summary>
	internal void SetBaseSelectListSortType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, APP_DEFINE.SORT.CARD_SORT_TYPE sortType)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetInt(KEY.BASE_SELECT_LIST_SORT_TYPE, (int)sortType, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetInt(KEY.PRIN_BASE_SELECT_LIST_SORT_TYPE, (int)sortType, true);
			break;
		}
	}

	/// <summary>
	/// Returns false for tabs other than IDOL and MATERIAL without touching the store; for those
	/// two tabs the stored bool is read.
	/// </summary>
	internal bool GetBaseSelectListSortOrderType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		bool result = false;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			result = GetBool(KEY.BASE_SELECT_LIST_SORT_ORDER_TYPE, false);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			result = GetBool(KEY.PRIN_BASE_SELECT_LIST_SORT_ORDER_TYPE, false);
			break;
		}
		return result;
	}

	internal void SetBaseSelectListSortOrderType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, bool sortOrder)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetBool(KEY.BASE_SELECT_LIST_SORT_ORDER_TYPE, sortOrder, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetBool(KEY.PRIN_BASE_SELECT_LIST_SORT_ORDER_TYPE, sortOrder, true);
			break;
		}
	}

	/// <summary>
	/// Same tab-to-key split as the sort getters, but converts to the card attribute enum.
	/// </summary>
	internal APP_DEFINE.CARD.ATTRIBUTE GetBaseSelectListAttrType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		int attrType = int.MinValue;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			attrType = GetInt(KEY.BASE_SELECT_LIST_ATTR_TYPE, int.MinValue);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			attrType = GetInt(KEY.PRIN_BASE_SELECT_LIST_ATTR_TYPE, int.MinValue);
			break;
		}
		return UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.ATTRIBUTE>(attrType);
	}

	internal void SetBaseSelectListAttrType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, APP_DEFINE.CARD.ATTRIBUTE attribute)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetInt(KEY.BASE_SELECT_LIST_ATTR_TYPE, (int)attribute, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetInt(KEY.PRIN_BASE_SELECT_LIST_ATTR_TYPE, (int)attribute, true);
			break;
		}
	}

	/// <summary>
	/// The material-select keys follow the same IDOL/plain and MATERIAL/PRIN_ split; their sort
	/// order keys are seeded to 0, where the other card lists seed 1.
	/// </summary>
	internal APP_DEFINE.SORT.CARD_SORT_TYPE GetMatSelectListSortType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		int sortType = int.MinValue;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			sortType = GetInt(KEY.MAT_SELECT_LIST_SORT_TYPE, int.MinValue);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			sortType = GetInt(KEY.PRIN_MAT_SELECT_LIST_SORT_TYPE, int.MinValue);
			break;
		}
		return UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_SORT_TYPE>(sortType);
	}

	internal void SetMatSelectListSortType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, APP_DEFINE.SORT.CARD_SORT_TYPE sortType)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetInt(KEY.MAT_SELECT_LIST_SORT_TYPE, (int)sortType, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetInt(KEY.PRIN_MAT_SELECT_LIST_SORT_TYPE, (int)sortType, true);
			break;
		}
	}

	internal bool GetMatSelectListSortOrderType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		bool result = false;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			result = GetBool(KEY.MAT_SELECT_LIST_SORT_ORDER_TYPE, false);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			result = GetBool(KEY.PRIN_MAT_SELECT_LIST_SORT_ORDER_TYPE, false);
			break;
		}
		return result;
	}

	internal void SetMatSelectListSortOrderType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, bool sortOrder)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetBool(KEY.MAT_SELECT_LIST_SORT_ORDER_TYPE, sortOrder, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetBool(KEY.PRIN_MAT_SELECT_LIST_SORT_ORDER_TYPE, sortOrder, true);
			break;
		}
	}

	internal APP_DEFINE.CARD.ATTRIBUTE GetMatSelectListAttrType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		int attrType = int.MinValue;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			attrType = GetInt(KEY.MAT_SELECT_LIST_ATTR_TYPE, int.MinValue);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			attrType = GetInt(KEY.PRIN_MAT_SELECT_LIST_ATTR_TYPE, int.MinValue);
			break;
		}
		return UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.ATTRIBUTE>(attrType);
	}

	internal void SetMatSelectListAttrType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, APP_DEFINE.CARD.ATTRIBUTE attribute)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetInt(KEY.MAT_SELECT_LIST_ATTR_TYPE, (int)attribute, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetInt(KEY.PRIN_MAT_SELECT_LIST_ATTR_TYPE, (int)attribute, true);
			break;
		}
	}

	/// <summary>
	/// General card list settings, stored under keys separate from the base-select and
	/// material-select screens, so each screen keeps its own sort.
	/// </summary>
	internal APP_DEFINE.SORT.CARD_SORT_TYPE GetListSortType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		int sortType = int.MinValue;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			sortType = GetInt(KEY.LIST_SORT_TYPE, int.MinValue);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			sortType = GetInt(KEY.PRIN_LIST_SORT_TYPE, int.MinValue);
			break;
		}
		return UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_SORT_TYPE>(sortType);
	}

	internal void SetListSortType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, APP_DEFINE.SORT.CARD_SORT_TYPE sortType)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetInt(KEY.LIST_SORT_TYPE, (int)sortType, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetInt(KEY.PRIN_LIST_SORT_TYPE, (int)sortType, true);
			break;
		}
	}

	internal bool GetListSortOrderType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		bool result = false;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			result = GetBool(KEY.LIST_SORT_ORDER_TYPE, false);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			result = GetBool(KEY.PRIN_LIST_SORT_ORDER_TYPE, false);
			break;
		}
		return result;
	}

	internal void SetListSortOrderType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, bool sortOrder)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetBool(KEY.LIST_SORT_ORDER_TYPE, sortOrder, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetBool(KEY.PRIN_LIST_SORT_ORDER_TYPE, sortOrder, true);
			break;
		}
	}

	internal APP_DEFINE.CARD.ATTRIBUTE GetListAttrType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		int attrType = int.MinValue;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			attrType = GetInt(KEY.LIST_ATTR_TYPE, int.MinValue);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			attrType = GetInt(KEY.PRIN_LIST_ATTR_TYPE, int.MinValue);
			break;
		}
		return UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.ATTRIBUTE>(attrType);
	}

	internal void SetListAttrType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, APP_DEFINE.CARD.ATTRIBUTE attribute)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetInt(KEY.LIST_ATTR_TYPE, (int)attribute, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetInt(KEY.PRIN_LIST_ATTR_TYPE, (int)attribute, true);
			break;
		}
	}

	/// <summary>
	/// Formation list settings, again with their own plain and PRIN_ keys per tab.
	/// </summary>
	internal APP_DEFINE.SORT.CARD_SORT_TYPE GetFormationListSortType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		int sortType = int.MinValue;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			sortType = GetInt(KEY.FORMATION_LIST_SORT_TYPE, int.MinValue);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			sortType = GetInt(KEY.PRIN_FORMATION_LIST_SORT_TYPE, int.MinValue);
			break;
		}
		return UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_SORT_TYPE>(sortType);
	}

	internal void SetFormationListSortType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, APP_DEFINE.SORT.CARD_SORT_TYPE sortType)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetInt(KEY.FORMATION_LIST_SORT_TYPE, (int)sortType, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetInt(KEY.PRIN_FORMATION_LIST_SORT_TYPE, (int)sortType, true);
			break;
		}
	}

	internal bool GetFormationListSortOrderType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		bool result = false;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			result = GetBool(KEY.FORMATION_LIST_SORT_ORDER_TYPE, false);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			result = GetBool(KEY.PRIN_FORMATION_LIST_SORT_ORDER_TYPE, false);
			break;
		}
		return result;
	}

	internal void SetFormationListSortOrderType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, bool sortOrder)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetBool(KEY.FORMATION_LIST_SORT_ORDER_TYPE, sortOrder, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetBool(KEY.PRIN_FORMATION_LIST_SORT_ORDER_TYPE, sortOrder, true);
			break;
		}
	}

	internal APP_DEFINE.CARD.ATTRIBUTE GetFormationListAttrType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType)
	{
		int attrType = int.MinValue;
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			attrType = GetInt(KEY.FORMATION_LIST_ATTR_TYPE, int.MinValue);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			attrType = GetInt(KEY.PRIN_FORMATION_LIST_ATTR_TYPE, int.MinValue);
			break;
		}
		return UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.ATTRIBUTE>(attrType);
	}

	internal void SetFormationListAttrType(APP_DEFINE.SORT.CARD_TAB_TYPE tabType, APP_DEFINE.CARD.ATTRIBUTE attribute)
	{
		switch (tabType)
		{
		case APP_DEFINE.SORT.CARD_TAB_TYPE.IDOL:
			SetInt(KEY.FORMATION_LIST_ATTR_TYPE, (int)attribute, true);
			break;
		case APP_DEFINE.SORT.CARD_TAB_TYPE.MATERIAL:
			SetInt(KEY.PRIN_FORMATION_LIST_ATTR_TYPE, (int)attribute, true);
			break;
		}
	}

	/// <summary>
	/// Any stored value other than exactly 1, including 0 or 2, reads as false.
	/// </summary>
	internal bool GetForceInitCharaListButton()
	{
		return GetInt(KEY.FORCE_INIT_CHARA_LIST_TAB_BUTTON, 0).Equals(1);
	}

	/// <summary>
	/// Takes a raw int rather than a bool, so only passing 1 makes the getter return true.
	/// </summary>
	internal void SetForceInitCharaListButton(int flg)
	{
		SetInt(KEY.FORCE_INIT_CHARA_LIST_TAB_BUTTON, flg, true);
	}

	/// <summary>
	/// Storage settings have no tab split: one key each for sort type, order and attribute.
	/// </summary>
	internal APP_DEFINE.SORT.CARD_SORT_TYPE GetCharaStorageSortType()
	{
		return UtilComponent.ConvertEnumVaule<APP_DEFINE.SORT.CARD_SORT_TYPE>(GetInt(KEY.CHARA_STORAGE_SORT_TYPE, int.MinValue));
	}

	internal void SetCharaStorageSortType(APP_DEFINE.SORT.CARD_SORT_TYPE sortType)
	{
		SetInt(KEY.CHARA_STORAGE_SORT_TYPE, (int)sortType, true);
	}

	internal bool GetCharaStorageSortOrderType()
	{
		return GetBool(KEY.CHARA_STORAGE_SORT_ORDER_TYPE, false);
	}

	internal void SetCharaStorageSortOrderType(bool sortOrder)
	{
		SetBool(KEY.CHARA_STORAGE_SORT_ORDER_TYPE, sortOrder, true);
	}

	internal APP_DEFINE.CARD.ATTRIBUTE GetCharaStorageAttrType()
	{
		return UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.ATTRIBUTE>(GetInt(KEY.CHARA_STORAGE_ATTR_TYPE, int.MinValue));
	}

	internal void SetCharaStorageAttrType(APP_DEFINE.CARD.ATTRIBUTE attribute)
	{
		SetInt(KEY.CHARA_STORAGE_ATTR_TYPE, (int)attribute, true);
	}

	/// <summary>
	/// Shop and costume keys are not seeded by GetDefaultData, so until first set these getters
	/// return whatever GetInt yields with the int.MinValue fallback.
	/// </summary>
	public int shopSortType
	{
		get
		{
			return GetInt(KEY.SHOP_SORT_TYPE, int.MinValue);
		}
		set
		{
			SetInt(KEY.SHOP_SORT_TYPE, value, true);
		}
	}

	public int shopSortOrderType
	{
		get
		{
			return GetInt(KEY.SHOP_SORT_ORDER_TYPE, int.MinValue);
		}
		set
		{
			SetInt(KEY.SHOP_SORT_ORDER_TYPE, value, true);
		}
	}

	public int shopCategoryType
	{
		get
		{
			return GetInt(KEY.SHOP_CATEGORY_TYPE, int.MinValue);
		}
		set
		{
			SetInt(KEY.SHOP_CATEGORY_TYPE, value, true);
		}
	}

	public int ornamentSortType
	{
		get
		{
			return GetInt(KEY.ORNAMENT_SORT_TYPE, int.MinValue);
		}
		set
		{
			SetInt(KEY.ORNAMENT_SORT_TYPE, value, true);
		}
	}

	public int ornamentSortOrderType
	{
		get
		{
			return GetInt(KEY.ORNAMENT_SORT_ORDER_TYPE, int.MinValue);
		}
		set
		{
			SetInt(KEY.ORNAMENT_SORT_ORDER_TYPE, value, true);
		}
	}

	public int ornamentCategoryType
	{
		get
		{
			return GetInt(KEY.ORNAMENT_CATEGORY_TYPE, int.MinValue);
		}
		set
		{
			SetInt(KEY.ORNAMENT_CATEGORY_TYPE, value, true);
		}
	}

	public int costumeSortType
	{
		get
		{
			return GetInt(KEY.COSTUME_SORT_TYPE, int.MinValue);
		}
		set
		{
			SetInt(KEY.COSTUME_SORT_TYPE, value, true);
		}
	}

	public int costumeSortOrderType
	{
		get
		{
			return GetInt(KEY.COSTUME_SORT_ORDER_TYPE, int.MinValue);
		}
		set
		{
			SetInt(KEY.COSTUME_SORT_ORDER_TYPE, value, true);
		}
	}

	public int costumeIdolType
	{
		get
		{
			return GetInt(KEY.COSTUME_IDOL_TYPE, int.MinValue);
		}
		set
		{
			SetInt(KEY.COSTUME_IDOL_TYPE, value, true);
		}
	}

	public int lastOpenGridUniqueId
	{
		get
		{
			return GetInt(KEY.LAST_OPEN_GRID_UNIQUE_ID, int.MinValue);
		}
		set
		{
			SetInt(KEY.LAST_OPEN_GRID_UNIQUE_ID, value, true);
		}
	}

	/// <summary>
	/// Friend sort settings store the enum as an int and convert it back on read; the order setting
	/// is a bool.
	/// </summary>
	public APP_DEFINE.FRIEND.FRIEND_SORT_TYPE friendSortType
	{
		get
		{
			return UtilComponent.ConvertEnumVaule<APP_DEFINE.FRIEND.FRIEND_SORT_TYPE>(GetInt(KEY.FRIEND_LIST_SORT_TYPE, int.MinValue));
		}
		set
		{
			SetInt(KEY.FRIEND_LIST_SORT_TYPE, (int)value, true);
		}
	}

	public bool friendSortOrderType
	{
		get
		{
			return GetBool(KEY.FRIEND_LIST_SORT_ORDER_TYPE, false);
		}
		set
		{
			SetBool(KEY.FRIEND_LIST_SORT_ORDER_TYPE, value, true);
		}
	}

	public APP_DEFINE.CARD.ATTRIBUTE friendAttrType
	{
		get
		{
			return UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.ATTRIBUTE>(GetInt(KEY.FRIEND_LIST_ATTR_TYPE, int.MinValue));
		}
		set
		{
			SetInt(KEY.FRIEND_LIST_ATTR_TYPE, (int)value, true);
		}
	}

	public APP_DEFINE.FRIEND.FRIEND_SORT_TYPE liveFriendSortType
	{
		get
		{
			return UtilComponent.ConvertEnumVaule<APP_DEFINE.FRIEND.FRIEND_SORT_TYPE>(GetInt(KEY.LIVE_FRIEND_LIST_SORT_TYPE, int.MinValue));
		}
		set
		{
			SetInt(KEY.LIVE_FRIEND_LIST_SORT_TYPE, (int)value, true);
		}
	}

	public bool liveFriendSortOrderType
	{
		get
		{
			return GetBool(KEY.LIVE_FRIEND_LIST_SORT_ORDER_TYPE, false);
		}
		set
		{
			SetBool(KEY.LIVE_FRIEND_LIST_SORT_ORDER_TYPE, value, true);
		}
	}

	public APP_DEFINE.CARD.ATTRIBUTE liveFriendAttrType
	{
		get
		{
			return UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.ATTRIBUTE>(GetInt(KEY.LIVE_FRIEND_LIST_ATTR_TYPE, int.MinValue));
		}
		set
		{
			SetInt(KEY.LIVE_FRIEND_LIST_ATTR_TYPE, (int)value, true);
		}
	}

	public int LifeRecoveryTime
	{
		get
		{
			return GetInt(KEY.LIFE_RECOVERY_TIME, int.MinValue);
		}
		set
		{
			SetInt(KEY.LIFE_RECOVERY_TIME, value, true);
		}
	}

	/// <summary>
	/// Returns the stored AppData; changes to it are written only when the result is assigned back
	/// through the setter.
	/// </summary>
	public AppData HoldNotice
	{
		get
		{
			return GetAppData(KEY.HOLD_NOTICE);
		}
		set
		{
			SetValue(KEY.HOLD_NOTICE, value, true);
		}
	}

	public AppData RedirectData
	{
		get
		{
			return GetAppData(KEY.REDIRECT_DATA);
		}
		set
		{
			SetValue(KEY.REDIRECT_DATA, value, true);
		}
	}

	public AppData PuddingFactory
	{
		get
		{
			return GetAppData(KEY.PUDDING_FACTORY);
		}
		set
		{
			SetValue(KEY.PUDDING_FACTORY, value, true);
		}
	}

	/// <summary>
	/// Reads through GetTreeData with a null fallback rather than GetAppData, and the key has no
	/// seeded default.
	/// </summary>
	public AppData PVHistory
	{
		get
		{
			return GetTreeData(KEY.PV_HISTORY, null);
		}
		set
		{
			SetValue(KEY.PV_HISTORY, value, true);
		}
	}

	/// <summary>
	/// Returns the difficulty stored for the event, or 1 when that event has no entry.
	/// </summary>
	public int GetLoopEventDifficulty(int _eventId)
	{
		int result = 1;
		string eventKey = _eventId.ToString();
		AppData appData = GetAppData(KEY.EVENT_LOOP_DIFFICULTY);
		if (appData.ContainsKey(eventKey))
		{
			// Example: with {"105": 3} stored, event 105 returns 3 and event 106 returns 1.
			result = (int)appData[eventKey];
		}
		return result;
	}

	/// <summary>
	/// Overwrites any earlier difficulty for the event and writes the whole map back.
	/// </summary>
	public void SetLoopEventDifficulty(int _eventId, int _difficulty)
	{
		AppData appData = GetAppData(KEY.EVENT_LOOP_DIFFICULTY);
		appData[_eventId.ToString()] = _difficulty;
		SetValue(KEY.EVENT_LOOP_DIFFICULTY, appData, true);
	}

	/// <summary>
	/// Records that the effect for one stage has appeared, in a nested structure of event id string
	/// → round string → array of stage numbers. Missing levels are created, and a stage already in
	/// the array is not added again. Example: a first call with event 7, round 2, stage 5 on an
	/// empty map leaves {"7": {"2": [5]}}, and repeating the call leaves it unchanged.
	/// </summary>
	public void SetLoopEventEffectFlg(int _eventId, int _round, int _stageNumber)
	{
		string eventKey = _eventId.ToString();
		string roundKey = _round.ToString();
		AppData appData = GetAppData(KEY.EVENT_LOOP_EFFECT_FLG);
		// Creates the event level before the round lookup below indexes into it.
		if (!appData.ContainsKey(eventKey))
		{
			appData[eventKey] = TreeData.Map;
		}
		// Creates the round array so the scan below always has an array to walk.
		if (!appData[eventKey].ContainsKey(roundKey))
		{
			appData[eventKey][roundKey] = TreeData.Array;
		}
		bool isRecorded = false;
		// Linear scan of the stage numbers already recorded for this event and round.
		foreach (AppData item in appData[eventKey][roundKey].GetArray())
		{
			if ((int)item == _stageNumber)
			{
				isRecorded = true;
				break;
			}
		}
		// Index -1 is the form this file uses to add an item to an array; the same form appears in
		// SetHomeVoiceEventId.
		if (!isRecorded)
		{
			appData[eventKey][roundKey][-1] = _stageNumber;
		}
		// Writes the map back even when the stage was already recorded.
		SetValue(KEY.EVENT_LOOP_EFFECT_FLG, appData, true);
	}

	/// <summary>
	/// Read-only counterpart to SetLoopEventEffectFlg; returns false when the event, round or stage
	/// is absent.
	/// </summary>
	public bool IsLoopEventEffectAppeared(int _eventId, int _round, int _stageNumber)
	{
		string eventKey = _eventId.ToString();
		string roundKey = _round.ToString();
		bool result = false;
		AppData appData = GetAppData(KEY.EVENT_LOOP_EFFECT_FLG);
		// Checking both levels first keeps the lookup from indexing a missing event or round.
		if (appData.ContainsKey(eventKey) && appData[eventKey].ContainsKey(roundKey))
		{
			foreach (AppData item in appData[eventKey][roundKey].GetArray())
			{
				if ((int)item == _stageNumber)
				{
					result = true;
					break;
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Adds the event id to the array with no duplicate check, so repeated calls for one event
	/// store it repeatedly; IsEventHomeVoicePlayed returns true either way.
	/// </summary>
	public void SetHomeVoiceEventId(int _eventId)
	{
		AppData appData = GetAppData(KEY.HOME_EVENT_VOICE);
		appData[-1] = _eventId;
		SetValue(KEY.HOME_EVENT_VOICE, appData, true);
	}

	/// <summary>
	/// Scans the array and returns true on the first element equal to the id; an empty array gives
	/// false.
	/// </summary>
	public bool IsEventHomeVoicePlayed(int _eventId)
	{
		AppData appData = GetAppData(KEY.HOME_EVENT_VOICE);
		foreach (AppData item in appData)
		{
			if ((int)item == _eventId)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Map of login bonus data; as with the other AppData properties, edits persist only when the
	/// map is assigned back through the setter.
	/// </summary>
	public AppData LoginBonusData
	{
		get
		{
			return GetAppData(KEY.LOGIN_BONUS_DATA);
		}
		set
		{
			SetValue(KEY.LOGIN_BONUS_DATA, value, true);
		}
	}

	public AppData SubLoginBonusData
	{
		get
		{
			return GetAppData(KEY.SUB_LOGIN_BONUS_DATA);
		}
		set
		{
			SetValue(KEY.SUB_LOGIN_BONUS_DATA, value, true);
		}
	}

	/// <summary>
	/// Builds a new map holding every entry except the one whose key parses to subLoginBonusId,
	/// then stores it through the SubLoginBonusData setter. If the id is absent, every entry is
	/// copied and the map is written back unchanged. Example: keys "10" and "12" with id 12 leave
	/// only "10".
	/// </summary>
	public void RemoveSubLoginBonusData(int subLoginBonusId)
	{
		AppData appData = TreeData.Map;
		foreach (KeyValuePair<object, object> subLoginBonusDatum in SubLoginBonusData)
		{
			// Each key is parsed with int.Parse, so a key that is not a decimal integer throws and
			// nothing is written.
			if (subLoginBonusId != int.Parse(subLoginBonusDatum.Key.ToString()))
			{
				// Each kept value is cast through TreeData to AppData before being placed under
				// its original key string.
				appData[(string)subLoginBonusDatum.Key] = (AppData)(TreeData)subLoginBonusDatum.Value;
			}
		}
		// Assigning through the property is what persists the filtered map; editing the map
		// returned by the getter alone would not.
		SubLoginBonusData = appData;
	}
}
