/*
 * Keeps the player's game state in memory as one lazily created shared instance, filled from
 * server AppData payloads. UpdateUserData checks each known key and hands that section to a
 * setter, and each setter builds a dictionary or list keyed by an id read from the parsed entry.
 * Character data and character up-status are loaded before decks, because deck construction reads
 * Cache.user.chara and slot loading recalculates every deck's stats. Most getters create an empty
 * collection on first read, but chara, charaStyle, deck, useItemHaving and userCureItemHaving stay
 * null until their setter runs. The rest of the class answers queries over this state, such as
 * capacity limits, unlocked steps, badges and equipped brooches, and shows lock or limit dialogs
 * when needed.
 */
using System.Collections.Generic;
using System.Linq;
using System;

public abstract class IUserData
{ }

/// <summary>
/// ユーザーデータ
/// </summary>
public class UserDataPack
{
	/// <summary>
	/// Backing field for the shared instance; it stays null until the instance getter first runs,
	/// and Reset sets it back to null so the next access builds a new, empty pack.
	/// </summary>
	private static UserDataPack _instance = null;

	/// <summary>
	/// Read only through param, which creates it on first access, so param never returns null.
	/// </summary>
	private UserParamData  _userData;                               //ユーザーデータのパラメタ群
	/// <summary>
	/// Stays null until SetUserCharaStyleData runs, so charaStyle returns null before the first
	/// load.
	/// </summary>
	IDictionary<int, UserCharaStyleData> _userCharaStyleData;
	/// <summary>
	/// Keyed by charaUniqueId; stays null until SetUserCharaData runs, so chara can return null.
	/// </summary>
	private IDictionary<string, UserCharaData>		_userCharaData;			//キャラクターデータ
	private IDictionary<string, UserCharaStorageData>  _userCharaStorageData;                   //キャラクター保管情報データ
	/// <summary>
	/// Keyed by deckNo; while this is null, SetUserDeckSlot drops incoming slot data.
	/// </summary>
	private IDictionary<int, UserDeckData>			_userDeckData;			//デッキデータ
	private IDictionary<int, UserStageData> _userStageData;                //ユーザーステージデータ
	private IDictionary<int, UserStageData> _userEventStageData;           //ユーザーイベントステージデータ
    private IDictionary<int, ChallengeClearApiData> _userChallengeData;           //ユーザーチャレンジデータ
	private IDictionary<int, UserAssistItemData> _userAssistItem;
	/// <summary>
	/// Holds only the badge types whose entries were active in the most recent SetUserBadgeData
	/// payload.
	/// </summary>
	private List<APP_DEFINE.BADGE_TYPE> _userbadgeTypeList;
	private List<UserGachaHistoryData> _userGachaHistoryData;
    /// <summary>
    /// Created at construction, so eventItemHaving and SetEventItemData(int,int) work before any
    /// event item load.
    /// </summary>
    private IDictionary<int, UserEventItemData> _eventItemHaving = new Dictionary<int, UserEventItemData>();
	/// <summary>
	/// Maps item id to count; created at construction and cleared and refilled on each load.
	/// </summary>
	private IDictionary<int, int> _puddingItemCountDict = new Dictionary<int, int>();
	private Dictionary<int, UserCharaUpStatusData> _charaUpStatus;
	/// <summary>
	/// Keyed by event id; created at construction and never replaced, only added to or overwritten
	/// entry by entry.
	/// </summary>
	private Dictionary<int, UserEventDeckData> _userEventDeckData = new Dictionary<int, UserEventDeckData>();
    private IDictionary<string, UserBroochData> _userBroochData;
    private IDictionary<string, UserCharaBroochData> _userCharaBroochData;
    /// <summary>
    /// Created at construction; SetUserOpenedStep either replaces it or appends to it.
    /// </summary>
    private List<int> _userOpenedStep = new List<int>();
	/// <summary>
	/// Public, so instances other than the shared one can be built; each starts with only the
	/// collections initialized at their declarations.
	/// </summary>
	public UserDataPack() { }
	/// <summary>
	/// DB
	/// </summary>
	public UserSqlite db { get { return UserSqlite.Instance; } }
	/// <summary>
	/// シングルトンインスタンス
	/// </summary>
	public static UserDataPack instance
	{
		get { if (_instance != null) { return _instance; }
			  _instance = new UserDataPack();
			  return _instance; }
	}
	/// <summary>
	/// Only drops the shared reference; the old instance keeps its data, and any reference held
	/// elsewhere still sees it.
	/// </summary>
	public static void Reset() { _instance = null; }
	/// <summary>
	/// Counts only characters whose master materialStorageFlg is 0; SetUserCharaData computes it,
	/// and isOverCharaCard compares it with param.charaMaxCount.
	/// </summary>
	public int charaCount { get; private set; }
	/// <summary>
	/// Set to the storage dictionary's total size after each storage load.
	/// </summary>
	public int charaStorageCount { get; private set; }
	/// <summary>
	/// ユーザーパラメタを更新する
	/// </summary>
	/// <param name="userData">ユーザーデータ</param>
	public void UpdateUserData(AppData userData)
	{
		// A null payload skips everything, including the header and footer refresh at the end.
		if (userData == null) { return; }
        if (userData.ContainsKey("user_param")) { param.UpdateData(userData["user_param"]); }
        // Passed as true, so characters, storage, styles and decks from a payload replace the held
        // data rather than merge into it.
        bool remove_data = true;

        if (userData.ContainsKey("user_chara_up_status"))	{ SetUserCharaUpStatusData(userData["user_chara_up_status"]); }
        // Characters must load before decks, because SetUserDeckParam builds each deck against
        // Cache.user.chara.
        if (userData.ContainsKey("user_chara")) { SetUserCharaData(userData["user_chara"], remove_data); }
        if (userData.ContainsKey("user_chara_storage")) { SetUserCharaStorageData(userData["user_chara_storage"], remove_data); }
        if (userData.ContainsKey("user_chara_style")) { SetUserCharaStyleData(userData["user_chara_style"], remove_data); }
		// With both deck keys the deck dictionary is rebuilt and then slotted; with only slots,
		// existing decks receive new slot data; params without slots are ignored.
		if (userData.ContainsKey("user_deck_param") && userData.ContainsKey("user_deck_slot")) { SetUserDeckParam(userData["user_deck_param"], userData["user_deck_slot"], remove_data); }
		else if (userData.ContainsKey("user_deck_slot")) { SetUserDeckSlot(userData["user_deck_slot"]); }
        // Event decks are merged by event id; earlier entries missing from this payload are kept.
        if (userData.ContainsKey("user_event_deck_param")) { SetUserEventDeckData(userData["user_event_deck_param"]); }
        if (userData.ContainsKey("user_badge")) { SetUserBadgeData(userData["user_badge"]);}
        if (userData.ContainsKey("user_assist_item")) { SetUserAssistItemData(userData["user_assist_item"]); }
        if (userData.ContainsKey("user_pudding_item")) { SetUserPuddingItem(userData["user_pudding_item"]); }
        if (userData.ContainsKey("user_cure_item")) { SetUseCureItemData(userData["user_cure_item"]); }
        if (userData.ContainsKey("user_item_list")) { SetUseItemData(userData["user_item_list"]); }
        // Both brooch sets are replaced rather than merged, because isReset is passed as true.
        if (userData.ContainsKey("user_brooch")) { SetUserBroochData(userData["user_brooch"], true); }
        if (userData.ContainsKey("user_chara_brooch")) { SetUserCharaBroochData(userData["user_chara_brooch"], true); }
        if (userData.ContainsKey("user_opened_step")) { SetUserOpenedStep(userData["user_opened_step"]); }

        //棚の取材タイム通知初期化
        if( userData.ContainsKey( "mofu_notify_date" ) )
        {
            string date_str = (string)userData[ "mofu_notify_date" ];
            DateTime date;
            // An empty or unparsable date resets the notify date to DateTime.MinValue; if the key
            // is absent, the cached date is left unchanged.
            if( !string.IsNullOrEmpty( date_str ) && DateTime.TryParse( date_str, out date ) )
            {
                Cache.mofuVisitNotifyDate = date;
            }
            else
            {
                Cache.mofuVisitNotifyDate = DateTime.MinValue;
            }
        }

        // The header and footer are refreshed only when the current scene has a header controller.
        if (AppMgrs.scene.headerCtrl == null) { return; }
        AppMgrs.scene.headerCtrl.UpdateHeader();
        AppMgrs.scene.footerCtrl.UpdateFooterBadge();
	}

	/// <summary>
	/// ユーザーデータのパラメタ
	/// </summary>
	public UserParamData param
	{
		get {
			if (_userData == null) {
				_userData = new UserParamData();
			}
			return _userData; }
	}
	public IDictionary<int, UserCharaStyleData> charaStyle { get { return _userCharaStyleData; } }
	/// <summary>
	/// When isRemoveData is true, earlier entries are discarded; when it is false, incoming styles
	/// are merged, overwriting entries with the same charaStyleId.
	/// </summary>
	public void SetUserCharaStyleData(AppData usrData, bool isRemoveData = true)
	{
		if (_userCharaStyleData != null && isRemoveData)
		{
			// Clearing before replacing also empties the old dictionary, so a caller still holding
			// the reference from charaStyle sees it empty.
			_userCharaStyleData.Clear();
			_userCharaStyleData = new Dictionary<int, UserCharaStyleData>();
		}
		else if (_userCharaStyleData == null) {
			_userCharaStyleData = new Dictionary<int, UserCharaStyleData>();
		}
		// Entries are keyed by the parsed charaStyleId, not the payload key, so two entries with
		// the same id leave the later one.
		foreach (KeyValuePair<object, object> dataPair in usrData)
		{
			var data = new UserCharaStyleData(dataPair.Value as AppData);
			if (_userCharaStyleData.ContainsKey(data.charaStyleId))
			{
				_userCharaStyleData[data.charaStyleId] = data;
			}
			else
			{
				_userCharaStyleData.Add(data.charaStyleId, data);
			}
		}
	}
    /// <summary>
    /// 所持キャラクターの一覧
    /// </summary>
    public IDictionary<string, UserCharaData> chara { get { return _userCharaData; } }
	/// <summary>
	/// ユーザー所持キャラクターの情報を更新する
	/// </summary>
	/// <param name="userData">ユーザーデータ</param>
	public void SetUserCharaData(AppData userData, bool isRemoveAll = true)
	{
		if (_userCharaData != null && isRemoveAll)
		{
			// Clearing empties the old dictionary that earlier callers of chara may still hold
			// before a fresh one is assigned.
			_userCharaData.Clear();
			_userCharaData = new Dictionary<string, UserCharaData>();
		}
		else if (_userCharaData == null)
		{
			_userCharaData = new Dictionary<string, UserCharaData>();
		}
		// The count restarts at 0 and covers only this payload; in merge mode, characters kept
		// from earlier loads are not counted, so 3 kept plus 2 incoming with flag 0 gives
		// charaCount 2.
		charaCount = 0;
		foreach (KeyValuePair<object, object> dataPair in userData)
		{
			var data = new UserCharaData(dataPair.Value as AppData);
			if (_userCharaData.ContainsKey(data.charaUniqueId))
			{
				_userCharaData[data.charaUniqueId] = data;
			}
			else
			{
				_userCharaData.Add(data.charaUniqueId, data);
			}

			// Only materialStorageFlg 0 adds to charaCount; any other value is stored but not
			// counted.
			switch (data.mstChara.materialStorageFlg)
			{
				case 0: charaCount++; break;
			}
		}
	}
    public IDictionary<string, UserCharaStorageData> charaStorage { get {if (_userCharaStorageData == null) { _userCharaStorageData = new Dictionary<string, UserCharaStorageData>();} return _userCharaStorageData; } }
    /// <summary>
    /// ユーザー所持キャラクター保管情報の情報を更新する
    /// </summary>
    private void SetUserCharaStorageData(AppData userData, bool isRemoveAll = true) 
    {
        if (_userCharaStorageData != null && isRemoveAll) 
        {
            _userCharaStorageData.Clear();
            _userCharaStorageData = new Dictionary<string, UserCharaStorageData>();
        }
        else if (_userCharaStorageData == null) 
        {
            _userCharaStorageData = new Dictionary<string, UserCharaStorageData>();
        }

        foreach (KeyValuePair<object, object> dataPair in userData)
        {
            var data = new UserCharaStorageData(dataPair.Value as AppData);
            if (_userCharaStorageData.ContainsKey(data.id))
            {
                _userCharaStorageData[data.id] = data;
            }
            else
            {
                _userCharaStorageData.Add(data.id, data);
            }
        }
        // Unlike charaCount, this is the whole dictionary size, so entries kept in merge mode are
        // included.
        charaStorageCount = _userCharaStorageData.Count;
    }
    /// <summary>
    /// デッキ
    /// </summary>
    public IDictionary<int, UserDeckData> deck { get { return _userDeckData; } }
	/// <summary>
	/// デッキのパラメタをセットする
	/// </summary>
	private void SetUserDeckParam(AppData deckParams, AppData deckSlots, bool isRemove = true)
	{
		if (_userDeckData != null && isRemove)
		{
			_userDeckData.Clear();
			_userDeckData = new Dictionary<int, UserDeckData>();
		}
		else if (_userDeckData == null)
		{
			_userDeckData = new Dictionary<int, UserDeckData>();
		}

		foreach (KeyValuePair<object, object> dataPair in deckParams)
		{
			// A hard cast, unlike the other setters' `as`, so a non-AppData value throws an
			// InvalidCastException here instead of reaching the constructor as null.
			var param = (AppData)dataPair.Value;
			// Each deck resolves its characters from Cache.user.chara, so character data has to be
			// loaded first, which UpdateUserData does.
			var data = new UserDeckData(param, Cache.user.chara);
			if (_userDeckData.ContainsKey(data.deckNo))
			{
				_userDeckData[data.deckNo] = data;
			}
			else
			{
				_userDeckData.Add(data.deckNo, data);
			}
		}
		// Slot data always follows the params, so freshly built decks get their slots and the stat
		// recalculation.
		SetUserDeckSlot(deckSlots);
	} 
	/// <summary>
	/// デッキにキャラクターのパラメタをセットする
	/// </summary>
	private void SetUserDeckSlot(AppData deckSlots) {
		// Without a deck dictionary, there is nothing to attach slots to, so the whole payload is
		// ignored.
		if (_userDeckData == null) { return; }
		foreach (KeyValuePair<object, object> pair in deckSlots) {
			var param = (AppData)pair.Value;
			// Slots are matched to decks by deck_no; slots for deck numbers that are not held are
			// skipped.
			int deckNo = (int)param["deck_no"];
			if (_userDeckData.ContainsKey(deckNo)) {
				_userDeckData[deckNo].SetSlot(param);
			}
		}
		// Stats are recalculated for every held deck, not just the ones this payload touched.
		SetUserCharaUpStatus();
	}
	/// <summary>
	/// デッキ編成中のキャラクター達の現在のパラメタを現在の育成状況から再計算する
	/// </summary>
	void SetUserCharaUpStatus() {
        // No null check is needed here, because the only caller, SetUserDeckSlot, returns early
        // when there are no decks.
        foreach (var deckUnit in _userDeckData)
        {
            deckUnit.Value.SetCharaUpStatus();
            deckUnit.Value.SetPassiveUpStatus(null);
        }
	}
	/** ステージ. */
	public IDictionary<int, UserStageData> stage { get { if (_userStageData == null) { _userStageData = new Dictionary<int, UserStageData>(); } return _userStageData; } }
	/** ステージデータ読み込み. */
	public void SetUserStageData(AppData userDataList)
	{
		// Always replaces the whole set, so stages missing from the payload disappear; a repeated
		// stageId keeps the later entry.
		_userStageData = new Dictionary<int, UserStageData>();
		foreach (KeyValuePair<object, object> pair in userDataList)
		{
			AppData param = pair.Value as AppData;
			UserStageData userData = new UserStageData(param);
			int stageId = userData.stageId;
			if (!_userStageData.ContainsKey(stageId))
			{
				_userStageData.Add(stageId, userData);
			}
			else
			{
				_userStageData[stageId] = userData;
			}
		}
	}
	/** ステージ. */
	public IDictionary<int, UserStageData> eventStage { get { if (_userEventStageData == null) { _userEventStageData = new Dictionary<int, UserStageData>(); } return _userEventStageData; } }
	/** ステージデータ読み込み. */
	public void SetUserEventStageData(AppData userDataList)
	{
		// Same full replacement as SetUserStageData, held separately for event stages.
		_userEventStageData = new Dictionary<int, UserStageData>();
		foreach (KeyValuePair<object, object> pair in userDataList)
		{
			AppData param = pair.Value as AppData;
			UserStageData userData = new UserStageData(param);
			int stageId = userData.stageId;
			if (!_userEventStageData.ContainsKey(stageId))
			{
				_userEventStageData.Add(stageId, userData);
			}
			else
			{
				_userEventStageData[stageId] = userData;
			}
		}
	}
    /// <summary>
    /// Null until SetUseItemData(AppData) runs; the count-update overload needs that load first.
    /// </summary>
    public IDictionary<int, UserUseItemData> useItemHaving
    {
        get;
        private set;
    }
    /// <summary>
    /// When isReset is true or nothing is held, a new dictionary is built; otherwise entries are
    /// merged, and the indexer lets a repeated itemId overwrite the earlier entry.
    /// </summary>
    public void SetUseItemData(AppData appData,bool isReset = true )
    {
        if ( isReset || useItemHaving == null)
        {
            useItemHaving = new Dictionary<int, UserUseItemData>();
        }

        foreach (KeyValuePair<object, object> item in appData)
        {
            var itemData = new UserUseItemData(item.Value as AppData);
            useItemHaving[itemData.itemId] = itemData;
        }
    }
    public IDictionary<int, UserCureItemData> userCureItemHaving
    {
        get;
        private set;
    }
    /// <summary>
    /// Always replaced, and it accepts a map or an array; entries are keyed by the master cure
    /// item's itemId, and any other payload shape leaves an empty dictionary.
    /// </summary>
    public void SetUseCureItemData(AppData appData)
    {
        userCureItemHaving = new Dictionary<int, UserCureItemData>();
        if(appData.IsMap)
        {
            foreach (KeyValuePair<object, object> item in appData)
            {
                var itemData = new UserCureItemData(item.Value as AppData);
                userCureItemHaving[ itemData.mstCureItemData.itemId ] = itemData;
            }
        }else if(appData.IsArray)
        {
            foreach (AppData item in appData)
            {
                var itemData = new UserCureItemData(item);
                userCureItemHaving[ itemData.mstCureItemData.itemId ] = itemData;
            }
        }
    }
	public IDictionary<int, UserEventItemData> eventItemHaving
	{
		get { return _eventItemHaving; }
	}

	/// <summary>
	/// Always replaces the held event items; map and array payloads are both read and keyed by
	/// itemId.
	/// </summary>
	public void SetEventItemData(AppData appData, bool isReset = true)
	{
		_eventItemHaving = new Dictionary<int,UserEventItemData>();
		if(appData.IsMap)
		{
			foreach (KeyValuePair<object, object> item in appData)
			{
				var itemData = new UserEventItemData(item.Value as AppData);
				_eventItemHaving[itemData.itemId] = itemData;
			}
		}
		else if(appData.IsArray)
		{
			foreach (AppData item in appData)
			{
				var itemData = new UserEventItemData(item);
				_eventItemHaving[itemData.itemId] = itemData;
			}
		} 
	}

	/// <summary>
	/// Updates the count only for items already held; unknown ids are ignored rather than added.
	/// </summary>
	public void SetEventItemData(int itemId,int itemCount)
	{
		if (! _eventItemHaving.ContainsKey(itemId))
		{
			return;
		}
		_eventItemHaving[itemId].UpdateItemCount(itemCount);
	}

    /// <summary>
    /// Requires a prior SetUseItemData(AppData) call, since useItemHaving is null until then;
    /// unknown ids are ignored.
    /// </summary>
    public void SetUseItemData(int itemId, int itemCount)
    {
        if ( !useItemHaving.ContainsKey(itemId))
        {
            return;
        }
        useItemHaving[itemId].UpdateItemCount(itemCount);
    }
    public int stockHallCoin { get; private set; }
    public void SetHallCoin(int count)
    {
        stockHallCoin = count;
    }
    public IDictionary<int, ChallengeClearApiData> challengeData { get { if(_userChallengeData == null) { _userChallengeData = new Dictionary<int, ChallengeClearApiData>(); } return _userChallengeData; } }
    /// <summary>
    /// Stores one stage's challenge result under the stageId the caller passes, overwriting any
    /// earlier entry.
    /// </summary>
    public void SetUserChallengeData(int stageId, AppData userChallengeList)
    {
        if (_userChallengeData == null)
        {
            _userChallengeData = new Dictionary<int, ChallengeClearApiData>();
        }
        var data = new ChallengeClearApiData(userChallengeList);
        if (!_userChallengeData.ContainsKey(stageId))
        {
            _userChallengeData.Add(stageId, data);
        }
        else
        {
            _userChallengeData[stageId] = data;
        }
    }
    /// <summary>
    /// Merges a map whose keys are stage ids; the keys are parsed from their string form, so a
    /// non-numeric key throws FormatException.
    /// </summary>
    public void SetUserChallengeData(AppData userChallengeList)
    {
        if (_userChallengeData == null)
        {
            _userChallengeData = new Dictionary<int, ChallengeClearApiData>();
        }
        foreach (KeyValuePair<object, object> data in userChallengeList)
        {
            int stageId = int.Parse(data.Key.ToString());
            var challengeClearData = new ChallengeClearApiData((AppData)data.Value);
            if (!_userChallengeData.ContainsKey(stageId))
            {
                _userChallengeData.Add(stageId, challengeClearData);
            }
            else
            {
                _userChallengeData[stageId] = challengeClearData;
            }
        }
    }

    public void ResetUserChallengeData() { _userChallengeData = new Dictionary<int, ChallengeClearApiData>(); }

	public IDictionary<int, UserAssistItemData> assistItem { get { if(_userAssistItem == null){ _userAssistItem= new Dictionary<int, UserAssistItemData>(); } return _userAssistItem;} }
	/// <summary>
	/// Rebuilds the assist items from a map of item id to count, where each value is converted from
	/// AppData to int.
	/// </summary>
	public void SetUserAssistItemData(AppData data)
	{
		_userAssistItem = new Dictionary<int, UserAssistItemData>();
		foreach(KeyValuePair<object, object> pair in data)
		{
			int itemId = int.Parse(pair.Key.ToString());
			int itemCount = (int)(pair.Value as AppData);
			UserAssistItemData assistItem = new UserAssistItemData(itemId, itemCount);
			if(_userAssistItem.ContainsKey(assistItem.itemId) == false)
			{
				_userAssistItem.Add(assistItem.itemId, assistItem);
			}
			else
			{
				_userAssistItem[assistItem.itemId] = assistItem;
			}
		}
	}
    /// <summary>
    /// Returns null for an item that is not held; through assistItem, it works before any load.
    /// </summary>
    public UserAssistItemData GetAssistItem(int itemId)
    {
        if(assistItem.ContainsKey(itemId))
        {
            return assistItem[itemId];
        }
        return null;
    }
	public List<APP_DEFINE.BADGE_TYPE> badgeTypeList { get { if(_userbadgeTypeList == null) {_userbadgeTypeList = new List<APP_DEFINE.BADGE_TYPE>(); } return _userbadgeTypeList; } }
	/// <summary>
	/// The list is cleared in place and refilled with active badges from an array or a map;
	/// repeated badge types are added again.
	/// </summary>
	public void SetUserBadgeData(AppData userBadgeData)
	{
		if(_userbadgeTypeList == null) { _userbadgeTypeList = new List<APP_DEFINE.BADGE_TYPE>(); }
		_userbadgeTypeList.Clear();
		if (userBadgeData.IsArray)
        {
			foreach (AppData param in userBadgeData)
			{
				UserBadgeData badgeData = new UserBadgeData(param);
				if (badgeData.isActive)
				{
					_userbadgeTypeList.Add(badgeData.badgeType);
				} 
			}

        }else if (userBadgeData.IsMap)
        {
            foreach (KeyValuePair<object, object> pair in userBadgeData)
            {
                AppData param = pair.Value as AppData;
                UserBadgeData badgeData = new UserBadgeData(param);
                if(badgeData.isActive)
                {
                    _userbadgeTypeList.Add(badgeData.badgeType);
                }
            }
        }
	}

	public bool IsShowBadge(APP_DEFINE.BADGE_TYPE type)
	{
		// Uses the lazily created list, so before any load it returns false.
		return badgeTypeList.Contains(type);
	}
	public List<UserGachaHistoryData> GachaHistoryData{
		get{
			if(_userGachaHistoryData == null){
				_userGachaHistoryData = new List<UserGachaHistoryData>();
			}
			return _userGachaHistoryData;
		}
	}
	public void SetUserGachaHistoryData (AppData userGachaHistoryData)
	{
		// Replaces the history with the payload's entries in iteration order.
		_userGachaHistoryData = new List<UserGachaHistoryData>();
		foreach (AppData param in userGachaHistoryData)
		{
			UserGachaHistoryData gachaHistoryData = new UserGachaHistoryData(param);
			_userGachaHistoryData.Add(gachaHistoryData);
		}
	}

	public void ResetUserGhataHistoryData () {
		_userGachaHistoryData = new List<UserGachaHistoryData>();
	}

	/// <summary>
	/// isOverMaterialStorage always returns false, so only the card limit decides this.
	/// </summary>
	public bool isOverCharaCount { get { return isOverCharaCard || isOverMaterialStorage; } }

	/// <summary>
	/// A strict comparison: with charaMaxCount 100, a charaCount of 101 is over but 100 is not.
	/// </summary>
	public bool isOverCharaCard { get { return (param.charaMaxCount < charaCount); } }

	public bool isOverMaterialStorage { get { return false; } }

	/// <summary>
	/// The storage limit, which is not part of isOverCharaCount.
	/// </summary>
	public bool isOverCharaStorage { get { return (param.charaStorageMax < charaStorageCount); } }
	/// <summary>
	/// プリン切り替え用ケモノアイテムの取得数
	/// </summary>
	public IDictionary<int, int> puddingItemCountDict { get { return _puddingItemCountDict; } }

	/// <summary>
	/// Dictionary.Add throws ArgumentException on a repeated item_id, so item ids must be unique
	/// within one payload.
	/// </summary>
	void SetUserPuddingItem(AppData puddingItemData) 
	{
		_puddingItemCountDict.Clear();
		foreach (KeyValuePair<object, object> puddingData in puddingItemData)
		{
			var kvp = (AppData)puddingData.Value;
			int itemId = (int)kvp["item_id"];
			int count = (int)kvp["item_count"];
			_puddingItemCountDict.Add(itemId, count);
		}
	}

    public Dictionary<int, UserCharaUpStatusData> charaUpStatus { get { if (_charaUpStatus == null) { _charaUpStatus = new Dictionary<int, UserCharaUpStatusData>(); } return _charaUpStatus; } }
    /// <summary>
    /// Only merges by profile_id and never clears, so up-status entries from earlier loads persist.
    /// </summary>
    public void SetUserCharaUpStatusData(AppData userCharaUpStatus) 
	{
		if (_charaUpStatus == null)
		{
			_charaUpStatus = new Dictionary<int, UserCharaUpStatusData>();
		}
		foreach(KeyValuePair<object, object> pair in userCharaUpStatus) 
		{
			UserCharaUpStatusData charaUpStatus = new UserCharaUpStatusData((AppData)pair.Value);
            if (_charaUpStatus.ContainsKey(charaUpStatus.profile_id)==false) { _charaUpStatus.Add(charaUpStatus.profile_id, charaUpStatus); }
            else { _charaUpStatus[charaUpStatus.profile_id] = charaUpStatus; }
		}

	}
    /// <summary>
    /// キャラ成長パラメータを取得
    /// </summary>
    /// <param name="profileId">プロフィールテーブルのID呼</param>
    public UserCharaUpStatusData GetCharaUpStatus( int profileId )
    {
        return charaUpStatus.ContainsKey( profileId ) ? charaUpStatus[ profileId ] : null;
    }
	/// <summary>
	/// どこかのモードで選択しているか
	/// </summary>
	public bool InDeckAll(string charaUniqueId)
	{
		// Searches only the event deck slots, not the regular deck dictionary, for the given
		// character.
		return _userEventDeckData.SelectMany(e => e.Value.SlotCharaUniqueId).Any(e => e == charaUniqueId);
	}

	public UserEventDeckData GetUserEventDeckData(int eventId)
	{
		// The indexer throws KeyNotFoundException when no deck is held for that event id.
		return _userEventDeckData[eventId];
	}
	/// <summary>
	/// イベントのデッキ設定を取得
	/// </summary>
	public void SetUserEventDeckData(AppData userEventDeckParam)
	{
		// Reads the payload as an array, and each entry replaces any deck held for the same
		// EventId.
		foreach(AppData data in userEventDeckParam)
		{
			var userEventDeckData = new UserEventDeckData(data);
			_userEventDeckData[userEventDeckData.EventId] = userEventDeckData;
		}
	} 
	/// <summary>
	/// イベントのデッキ設定を
	/// </summary>
	public void SetUserEventDeckData(UserEventDeckData userEventDeckData)
	{
		_userEventDeckData[userEventDeckData.EventId] = userEventDeckData;
	}
    public IDictionary<string, UserBroochData> userBrooch { get { if (_userBroochData == null) { _userBroochData = new Dictionary<string, UserBroochData>(); } return _userBroochData; } }
    
    /// <summary>
    /// When isReset is true or nothing is held, a new dictionary is built; entries are keyed by
    /// BroochUniqueId, so a repeated id keeps the later brooch.
    /// </summary>
    public void SetUserBroochData(AppData appdata, bool isReset = true)
    {
        if (_userBroochData == null || isReset)
        {
            _userBroochData = new Dictionary<string,UserBroochData>();
        }
        foreach( KeyValuePair<object, object> item in appdata)
        {
            var data = item.Value as AppData;
            var brooch = new UserBroochData(data);
            var broochUniqueId = brooch.BroochUniqueId;
            _userBroochData[broochUniqueId] = brooch;
        }
    }

    /// <summary>
    /// Gives an empty list for a null or empty id or for a character with no brooch entry; ids not
    /// found in userBrooch are skipped, and order follows SetBroochUniqueIds.
    /// </summary>
    public List<UserBroochData> GetCharaEquipBroochDataList(string charaUniqueId)
    {
        var userCharaBrooch = this.userCharaBrooch;
        var charaEquipBroochDataList = new List<UserBroochData>();
        if (!string.IsNullOrEmpty(charaUniqueId) && userCharaBrooch.ContainsKey(charaUniqueId))
        {
            var charaBroochData = userCharaBrooch[charaUniqueId];
            charaBroochData.SetBroochUniqueIds.ForEach(broochUniqueId => 
            { 
                if (userBrooch.ContainsKey(broochUniqueId))
                {
                    charaEquipBroochDataList.Add(userBrooch[broochUniqueId]); 
                }
            });
        }

        return charaEquipBroochDataList;
    }

    /// <summary>
    /// メインデッキのキャラがブローチを装備しているか
    /// </summary>
    public bool HasMainDeckCharaBrooch()
    {
        // Requires decks to be loaded and the main deck number present; null support means only
        // the deck's own characters are checked.
        return deck != null && deck.ContainsKey(param.mainDeckNo) && HasSelectionDeckBrooch(deck[param.mainDeckNo], null);
    }

    /// <summary>
    /// デッキのキャラ、またはフレンドの支援キャラがブローチを装備しているか
    /// </summary>
    public bool HasSelectionDeckBrooch(UserDeckData deckData, FriendParamData support)
    {
        // A friend's support character counts only when isFriend is true and it carries at least
        // one brooch; this is checked before the deck.
        if (support != null && support.isFriend && support.BroochList.Count > 0) { return true; }
        // Null slots are skipped; one slotted character with at least one resolvable brooch is
        // enough.
        return deckData != null && deckData.slotList.Values.Any(e => e != null && GetCharaEquipBroochDataList(e.charaUniqueId).Count > 0);
    }

    public IDictionary<string, UserCharaBroochData> userCharaBrooch { get { if (_userCharaBroochData == null) { _userCharaBroochData = new Dictionary<string, UserCharaBroochData>(); } return _userCharaBroochData; } }

    /// <summary>
    /// Same replace-or-merge rule as SetUserBroochData, keyed by the character's unique id.
    /// </summary>
    public void SetUserCharaBroochData(AppData appdata, bool isReset = true)
    {
        if (_userCharaBroochData == null || isReset)
        {
            _userCharaBroochData = new Dictionary<string, UserCharaBroochData>();
        }
        foreach (KeyValuePair<object, object> item in appdata)
        {
            var data = item.Value as AppData;
            var userCharaBroochData = new UserCharaBroochData(data);
            var charaUniqueId = userCharaBroochData.CharaUniqueId;
            _userCharaBroochData[charaUniqueId] = userCharaBroochData;
        }
    }  

    /// <summary>
    /// Shows the card-limit dialog and returns true when over the limit, so callers can stop their
    /// action.
    /// </summary>
    public bool CheckOverCharaCount()
    {
        if (isOverCharaCount)
        {
            DialogManager.Show<CardMaxDialogController>();
            return true;
        }
        return false;
    }

    public int LastAcceptTermsVersion{get; private set;}
    public int LastAcceptPrivacyPolicyVersion{get; private set;}

    public void SetUserTerms(AppData appData)
    {
        // Reads both accepted versions from the payload and stores them through the int overload.
        SetUserTerms( (int)appData[ "terms_version" ], (int)appData[ "policy_version" ] );
    }

    public void SetUserTerms( int terms, int policy )
    {
        LastAcceptTermsVersion = terms;
        LastAcceptPrivacyPolicyVersion = policy;
    }

	public List<int> userOpenedStep { get { return _userOpenedStep; } }
	public void SetUserOpenedStep(AppData appdata, bool isReset = true)
    {
		// A null payload leaves the held steps unchanged; with isReset false, steps are appended
		// and repeats are kept.
		if (appdata == null) { return; }
        if (_userOpenedStep == null || isReset)
        {
            _userOpenedStep = new List<int>();
        }
        foreach( AppData data in appdata)
        {
            _userOpenedStep.Add( (int)data );
        }
    }

    public bool IsOpenedStep( int targetStep)
    {
        // The list starts non-null, so this false branch applies only if it is somehow null.
        if( userOpenedStep == null) { return false; }
        return userOpenedStep.Contains( targetStep );
    }

    public bool IsOpenedStep( APP_DEFINE.USER_STEP.STEP_ID targetStep) { return IsOpenedStep( (int)targetStep ); }

    /// <summary>
    /// Checks through Cache.user rather than this instance; it is true only when inStep is opened
    /// and endStep is not.
    /// </summary>
    public bool IsBetweenStep(APP_DEFINE.USER_STEP.STEP_ID inStep, APP_DEFINE.USER_STEP.STEP_ID endStep) { return Cache.user.IsOpenedStep( inStep ) && ! Cache.user.IsOpenedStep( endStep ); }

    public bool IsBetweenStep(int inStep, int endStep) { return Cache.user.IsOpenedStep( inStep ) && ! Cache.user.IsOpenedStep( endStep ); }

    /// <summary>
    /// 開放条件にケモノ覚醒が含まれているなら以下の演出を行う
    /// ケモノ覚醒機能
    /// ロック中の場合はロック解放条件を表示するダイアログを表示しtrueを返す
    /// ロック中でない場合falseを返す
    /// </summary>
    /// <returns></returns>
    public bool ShowCheckDialogIfArousalLocked() 
    {
        // When arousal is not unlocked, the master step's selfUnlockId is used to show the unlock
        // conditions, and true tells the caller to stop.
        if (!IsOpenedStep(APP_DEFINE.USER_STEP.STEP_ID.AROUSAL))
        {
            var unlockId = Cache.mst.userStep[(int) APP_DEFINE.USER_STEP.STEP_ID.AROUSAL].selfUnlockId;
            DialogManager.Show<UnlockCheckDialogController>().SetTitle(MST_MESSAGE.MST_UNLOCK.CHARA_AROUSAL).
                                                              SetData(unlockId);
            return true;
        }
        return false;
    }

    public bool ShowCheckDialogIfDailyEventLocked()
    {
        // Same lock check and dialog flow, applied to the daily event step.
        if (!IsOpenedStep(APP_DEFINE.USER_STEP.STEP_ID.DAILY_EVENT))
        {
            var unlockId = Cache.mst.userStep[(int)APP_DEFINE.USER_STEP.STEP_ID.DAILY_EVENT].selfUnlockId;
            DialogManager.Show<UnlockCheckDialogController>().SetTitle(MST_MESSAGE.MST_UNLOCK.DAILY_EVENT).
                                                              SetData(unlockId);
            return true;
        }
        return false;
    }

    /**
     * 配属情報（ユーザの変動パラメータなどが急かれているJSON）.
     */
    public UserEventMofuStatusData EventMofuStatus { get; private set; }

    /**
     * 配属情報（ユーザの変動パラメータなど）を設定する.
     */
    public void SetUserEventMofuStatus(AppData appData)
    {
        // A null payload keeps the current status rather than clearing it.
        if (appData == null) { return; }
        EventMofuStatus = new UserEventMofuStatusData(appData);
    }

    /**
     * 配属情報を新規に作る.
     */
    public void SetUserEventMofuStatus()
    {
        // Replaces the status with a new one built by the parameterless constructor.
        EventMofuStatus = new UserEventMofuStatusData();
    }
}
