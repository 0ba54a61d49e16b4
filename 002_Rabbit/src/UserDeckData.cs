/*
 * Holds a user's deck as slot lookups keyed by slot id, attribute totals loaded from server data,
 * and bonus totals rebuilt on demand from the slotted cards, their equipped brooches and an
 * optional support friend. SetSlot fills the slots and keeps the slot dictionaries, the
 * card-to-slot map and the centre card in step. SetCharaUpStatus, SetPassiveUpStatus and
 * UpdateTotalAttribute then rebuild totals from slotList, and the sum properties read whatever
 * those calls last stored. UserEventDeckData keeps a five-entry array deck in which "-1" marks an
 * empty slot, and UserEventItemData reads an event item whose count is optional.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// User deck data
/// </summary>
public class UserDeckData
{
	/// <summary>Attribute total value red</summary>
	protected int _totalAttributeRedValue = 0;
	/// <summary>Attribute total value blue</summary>
	protected int _totalAttributeBlueValue = 0;
	/// <summary>Attribute total value green</summary>
	protected int _totalAttributeGreenValue = 0;

	/// <summary>Attribute total value red</summary>
	protected int _upStatusRedValue = 0;
	/// <summary>Attribute total value green</summary>
	protected int _upStatusGreenValue = 0;
	/// <summary>Attribute total value blue</summary>
	protected int _upStatusBlueValue = 0;

	/// <summary> ぶっつけ本番status加算 </summary>
	private int passiveUpStatusShout = 0;
	/// <summary> ドキドキJump加算 </summary>
	private int passiveUpStatusBeat = 0;
	/// <summary> うるうるprincess加算 </summary>
	private int passiveUpStatusMelody = 0;

	/// <summary>
	/// Only GetCenterSlotId compares against this; SetSlot picks the centre with
	/// APP_DEFINE.CARD.DECK_CENTER_SLOT_NO instead.
	/// </summary>
	public const int CENTER_SLOT_NUM = 3;

	/// <summary>Slot data dictionary</summary>
	public IDictionary<string, UserDeckSlotData> slotDataDic = null;
	/// <summary>Chara data list</summary>
	public IDictionary<string, UserCharaData> slotList = null;
	/// <summary>Slot No list</summary>
	public IDictionary<string, int> slotNoList = null;
	/// <summary>Chara Unique Id list</summary>
	public IDictionary<string, string> slotCharaUniqueList = null;
	/// <summary>Center Chara data </summary>
	public UserCharaData centerCharaData = null;

	/// <summary>
	/// Chara data list
	/// </summary>
	public IDictionary<int, string> slotGroupDict;

	#region プロパティ
    /// <summary>app data</summary>
	public AppData appData { get; protected set; }

	/// <summary>Id</summary>
	public virtual string id {
		get;
		protected set;
	}
	/// <summary>User Id</summary>
	public virtual string userID {
		get;
		protected set;
	}
	/// <summary>Deck No</summary>
	public virtual int deckNo {
		get;
		protected set;
	}
	/// <summary>Name</summary>
	public virtual string name {
		get;
		protected set;
	}
	/// <summary>Center Chara Unique Id</summary>
	public virtual string centerCharaUniqueId {
		get;
		protected set;
	}
	/// <summary>属性合計値</summary>
	public int totalAttributeRedValue { get { return _totalAttributeRedValue; } }
	/// <summary>属性合計値</summary>
	public int totalAttributeGreenValue { get { return _totalAttributeGreenValue; } }
	/// <summary>属性合計値</summary>
	public int totalAttributeBlueValue { get { return _totalAttributeBlueValue; } }

	/// <summary>属性合計値</summary>
	public int upStatusRedValue { get { return _upStatusRedValue; } }
	/// <summary>属性合計値</summary>
	public int upStatusGreenValue { get { return _upStatusGreenValue; } }
	/// <summary>属性合計値</summary>
	public int upStatusBlueValue { get { return _upStatusBlueValue; } }
	/// <summary>up効果アリ</summary>
	public bool isUpStatus { get { return (upStatusRedValue + upStatusGreenValue + upStatusBlueValue) > 0; } }

	/// <summary> ブローチパッシブスキルによるアップステータスを持っているか </summary>
	public bool HasBroochPassiveUpStatus { get { return (passiveUpStatusShout + passiveUpStatusBeat + passiveUpStatusMelody) > 0; } }

	/// <summary> ブローチパッシブスキルを加味して算出した属性合計値 </summary>
	public int sumAttributeRedValue { get { return totalAttributeRedValue + upStatusRedValue + passiveUpStatusShout; } }
	/// <summary>
	/// Green pairs with the beat totals and blue with the melody totals, the same pairing
	/// SetCharaUpStatus and SetPassiveUpStatus use when they add bonuses.
	/// </summary>
	public int sumAttributeGreenValue { get { return totalAttributeGreenValue + upStatusGreenValue + passiveUpStatusBeat; } }
	public int sumAttributeBlueValue { get { return totalAttributeBlueValue + upStatusBlueValue + passiveUpStatusMelody; } }

	/// <summary>メインデッキ</summary>
	public bool isMain { get { return deckNo == Cache.user.param.mainDeckNo; } }
	/// <summary>センター未設定</summary>
	public bool isNotSet { get { return (centerCharaUniqueId == "0" || centerCharaUniqueId == "-1"); } }
	/// <summary>編集可</summary>
	public bool isEdit { get { return (0 != deckNo); } }
	
	#endregion

	/// <summary>
	/// Builds a deck from server data; slots start empty and are filled afterwards through SetSlot.
	/// </summary>
	public UserDeckData(AppData deckParam, IDictionary<string, UserCharaData> charaList)
	{
		// A null parameter returns before any dictionary is created, so every dictionary stays
		// null and a later SetSlot on this instance throws NullReferenceException.
		if (deckParam == null) return;

		this.appData = deckParam;

		appData.GetData("id", (val) => { this.id = (string)val; });
		appData.GetData("user_id", (val) => { this.userID = (string)val; });
		appData.GetData("deck_no", (val) => { this.deckNo = (int)val; });
		appData.GetData("name", (val) => { this.name = (string)val; });
		appData.GetData("center_chara_unique_id", (val) => { this.centerCharaUniqueId = (string)val; });
		// The three totals are read straight through the indexer and cast, unlike the callback
		// reads above, and UpdateTotalAttribute overwrites them later.
		this._totalAttributeRedValue = (int)appData["total_attribute_red_value"];
		this._totalAttributeBlueValue = (int)appData["total_attribute_blue_value"];
		this._totalAttributeGreenValue = (int)appData["total_attribute_green_value"];

		this.slotDataDic = new Dictionary<string, UserDeckSlotData>();
		this.slotList = new Dictionary<string, UserCharaData>();
		this.slotNoList = new Dictionary<string, int>();
		this.slotCharaUniqueList = new Dictionary<string, string> ();
		this.slotGroupDict = new Dictionary<int, string> ();

		// The centre card is taken from the passed charaList, not from Cache.user.chara as SetSlot
		// does; an id missing from the list leaves centerCharaData null.
		if( charaList.ContainsKey( centerCharaUniqueId ) )
		{
			this.centerCharaData = charaList[ centerCharaUniqueId ];
		}
		
	}

	/// <summary>
	/// Constructors
	/// </summary>
	public UserDeckData(string _id, int _no, string _name)
	{
		// Builds a blank local deck with five empty slots, ids "1" to "5", whose slot numbers
		// match their ids.
		this.appData = null;
		this.id = _id;
		this.deckNo = _no;
		this.name = _name;
		// An empty centre id lets the centre-slot branch in SetSlot set it later. The loop below
		// passes string.Empty as the card id, so the centre stays empty until a real id arrives.
		this.centerCharaUniqueId = string.Empty;
		this._totalAttributeRedValue = 0;
		this._totalAttributeBlueValue = 0;
		this._totalAttributeGreenValue = 0;

		this.slotDataDic = new Dictionary<string, UserDeckSlotData>();
		this.slotList = new Dictionary<string, UserCharaData>();
		this.slotNoList = new Dictionary<string, int> ();
		this.slotCharaUniqueList = new Dictionary<string, string> ();
		this.slotGroupDict = new Dictionary<int, string> ();
		this.centerCharaData = null;

		for (int i = 1; i <= 5; ++i) 
		{
			SetSlot (i.ToString (), i, string.Empty, null);
		}
	}

	/// <summary>
	/// スロットセット
	/// </summary>
	public void SetSlot(AppData slotData)
	{
		// Reads the slot row, looks its card up in Cache.user.chara and passes null when the card
		// is not cached, so the slot still records the id without card data.
		string _slotId = (string)slotData["id"];
		int _slotNo = (int)slotData["slot_no"];
		string _charaUniqueId = (string)slotData["chara_unique_id"];
		UserCharaData _userChara = null;
		if (Cache.user.chara.ContainsKey(_charaUniqueId))
		{
			_userChara = Cache.user.chara[_charaUniqueId];
		}
		SetSlot(_slotId, _slotNo, _charaUniqueId, _userChara);
	}

	/// <summary>
	/// スロットセット
	/// </summary>
	public virtual void SetSlot(string slotId, int slotNo, string charaUniqueId, UserCharaData userChara)
	{
		// Each entry is overwritten by key, so calling this again for the same slotId replaces
		// that slot rather than adding one; slotGroupDict is keyed by slot number instead.
		this.slotDataDic[slotId] = new UserDeckSlotData(slotId, slotNo, charaUniqueId);
		this.slotList[slotId] = userChara;
		this.slotNoList[slotId] = slotNo;
		this.slotGroupDict [slotNo] = charaUniqueId;
		// The card that left this slot drops its entry (a card already moved to another slot keeps
		// its own); a null card adds no entry.
		foreach (string oldCharaUniqueId in this.slotCharaUniqueList.Where(e => e.Value == slotId).Select(e => e.Key).ToList())
		{
			// The ToList above copies the matching keys first, because removing entries from the
			// dictionary while enumerating it directly would throw InvalidOperationException.
			this.slotCharaUniqueList.Remove(oldCharaUniqueId);
		}
		if (userChara != null)
		{
			this.slotCharaUniqueList[userChara.charaUniqueId] = slotId;
		}

		// The centre is taken only while centerCharaUniqueId is null or empty, so once one is set,
		// later cards placed in the centre slot leave it unchanged.
		if (APP_DEFINE.CARD.DECK_CENTER_SLOT_NO == slotNo && string.IsNullOrEmpty(centerCharaUniqueId))
		{
			centerCharaUniqueId = charaUniqueId;
			if (Cache.user.chara.ContainsKey(charaUniqueId))
			{
				centerCharaData = Cache.user.chara[charaUniqueId];
			}
		}
	}

	/// <summary>
	/// アップステータス
	/// </summary>
	public void SetCharaUpStatus()
	{
		// Totals are cleared first, so each call rebuilds them from the current slots instead of
		// adding on top of the previous result.
		_upStatusRedValue = 0;
		_upStatusGreenValue = 0;
		_upStatusBlueValue = 0;

		List<int> charaProfileIdList = new List<int> ();
		foreach (var userchara in slotList)
		{
			if (userchara.Value == null) continue;
			int charaProfileId = userchara.Value.mstProfile.charaProfileId;
			// Each chara profile counts once: with two cards of profile 7 and one of profile 9,
			// profile 7's bonus is added once and profile 9's once.
			if (charaProfileIdList.Contains (charaProfileId) == true) continue;
			charaProfileIdList.Add (charaProfileId);
			if (Cache.user.charaUpStatus.ContainsKey (charaProfileId) == false) continue;
			UserCharaUpStatusData charaUpStatus = Cache.user.charaUpStatus [charaProfileId];
			// Shout feeds red, beat green and melody blue, matching the sum properties.
			_upStatusRedValue += charaUpStatus.shout;
			_upStatusGreenValue += charaUpStatus.beat;
			_upStatusBlueValue += charaUpStatus.melody;
		}
	}

	/// <summary>
	/// パッシブスキルによるアップステータス算出
	/// </summary>
	public void SetPassiveUpStatus (FriendParamData support)
	{
		passiveUpStatusShout = 0;
		passiveUpStatusBeat = 0;
		passiveUpStatusMelody = 0;

		// フレンド時は支援キャラのブローチも参照
		IEnumerable<UserBroochData> supportBroochs = Enumerable.Empty<UserBroochData> ();
		// Support brooches join only for a friend who has some; the support's centre chara below
		// is added whenever it is in master data, friend or not.
		if (support != null && support.isFriend && support.BroochList.Count > 0)
		{
			supportBroochs = support.BroochList;
		}

		// 装着済みのブローチのうちパッシブスキルを持つもの
		var passiveBroochs = this.slotList.Select (e => e.Value)
			.Where (e => e != null)
			.SelectMany (e => Cache.user.GetCharaEquipBroochDataList (e.charaUniqueId))
			.Concat (supportBroochs)
			.Select (e => Cache.mst.Brooch [e.BroochData.BroochId])
			.Distinct (new MstBroochData.SkillCompare())
			.Where (e => Cache.mst.BroochPassiveSkill.ContainsKey (e.BroochPassiveSkillId))
			.Select (e => Cache.mst.BroochPassiveSkill [e.BroochPassiveSkillId])
			.ToList ();

		// 自分のセンター、サブのMstCharaのList
		var charaList = this.slotList.Select (e => e.Value)
			.Where (e => e != null)
			.Select (e => e.mstChara).ToList ();

		// 支援キャラを加える
		if (support != null && Cache.mst.chara.ContainsKey (support.mainCenterCharaId))
		{
			charaList.Add (Cache.mst.chara [support.mainCenterCharaId]);
		}

		// Every chara is tested against every passive skill, and each match adds the whole effect.
		// For example, a skill whose condition holds for three charas, with UnitUpStatusShout 5,
		// adds 15 to shout.
		charaList.ForEach (chara =>
		{
			passiveBroochs.ForEach (brooch =>
			{
				var skilLCondition = OtoSkillUtility.IsSkillCondition (Cache.mst.SkillCondition [brooch.SkillConditionId], chara);
				if (skilLCondition == true)
				{
                    var passiveEffect = Cache.mst.PassiveEffect[brooch.PassiveEffectId];
					passiveUpStatusShout += passiveEffect.UnitUpStatusShout;
					passiveUpStatusBeat += passiveEffect.UnitUpStatusBeat;
					passiveUpStatusMelody += passiveEffect.UnitUpStatusMelody;
                }
            });
		});
    }

	/// <summary>
	///  装着済みのブローチのうちパッシブスキルを持つMstBroochIdのListを取得
	/// </summary>
	public IEnumerable<int> GetEquipPassiveBroochIds ()
	{
		// Unlike SetPassiveUpStatus, this skips support brooches and Distinct, so a brooch worn by
		// two cards appears twice. The query is deferred and reads slotList and the caches only
		// when enumerated.
		return this.slotList.Select (e => e.Value)
						.Where (e => e != null)
						.SelectMany (e => Cache.user.GetCharaEquipBroochDataList (e.charaUniqueId))
						.Select (e => Cache.mst.Brooch [e.BroochData.BroochId])
						.Where (e => Cache.mst.BroochPassiveSkill.ContainsKey(e.BroochPassiveSkillId))
						.Select (e => e.BroochId);
	}

	/// <summary>
	/// ターゲットカードのSlotNoを取得
	/// </summary>
	public int GetTargetSlotNo( UserCharaData userCharaData )
	{
		// Returns -1 both for a null card and for a card that is in no slot.
		if ( userCharaData == null )
		{
			return -1;
		}

		foreach ( var charaUniqueIdToSlotId in slotCharaUniqueList )
		{
			if ( charaUniqueIdToSlotId.Key == userCharaData.charaUniqueId )
			{
				// The card's slot id is translated to its slot number through slotNoList, which
				// SetSlot fills for the same slot id.
				return slotNoList[ charaUniqueIdToSlotId.Value ];
			}
		}

		return -1;
	}

	/// <summary>
	/// ターゲットSlotId
	/// </summary>
	public string GetTargetSlotId( UserCharaData userCharaData )
	{
		if ( userCharaData == null )
		{
			// Mirrors GetTargetSlotNo but returns the slot id, using the string "-1" where that
			// method returns -1.
			return "-1";
		}

		foreach ( var charaUniqueIdToSlotId in slotCharaUniqueList )
		{
			if ( charaUniqueIdToSlotId.Key == userCharaData.charaUniqueId )
			{
				return charaUniqueIdToSlotId.Value;
			}
		}

		return "-1";
	}

	/// <summary>
	/// センターカードスロット取得
	/// </summary>
	public string GetCenterSlotId()
	{
		// Finds the first slot whose number equals CENTER_SLOT_NUM (3) and returns its id, or "-1"
		// if no slot has that number.
		foreach( var dic in slotNoList )
		{
			if ( dic.Value == CENTER_SLOT_NUM )
			{
				return dic.Key;
			}
		}

		return "-1";
	}

	/// <summary>
	/// ステータス更新
	/// </summary>
	public void UpdateTotalAttribute()
	{
		// Replaces the server totals with sums over the slotted cards; empty slots add nothing.
		// For example, cards with red 100 and 250 give a red total of 350.
		_totalAttributeRedValue = 0;
		_totalAttributeBlueValue = 0;
		_totalAttributeGreenValue = 0;

		foreach (var slot in slotList)
		{
			var chara = slot.Value; 
			if (chara != null)
			{
				_totalAttributeRedValue += chara.redValue;
				_totalAttributeBlueValue += chara.blueValue;
				_totalAttributeGreenValue += chara.greenValue;
			}
		}
	}

	public void UpdateCharaFromCache()
	{
		// A deck with no centre yet (the three-argument constructor) keeps none, and a centre card
		// that has left the cache keeps its old data, as the slots below do.
		if (this.centerCharaData != null && Cache.user.chara.ContainsKey(this.centerCharaData.charaUniqueId))
		{
			this.centerCharaData = Cache.user.chara [this.centerCharaData.charaUniqueId];
		}

		// The keys are copied so the loop below does not enumerate the same dictionary it writes
		// to.
		List<string> keys = new List<string>(slotList.Keys);
		foreach (string slotId in keys)
		{
			if (slotList [slotId] == null) continue;
			UserCharaData data;
			// A card missing from the cache keeps its old object here, whereas the slot records
			// below are set to null in that case.
			Cache.user.chara.TryGetValue(slotList [slotId].charaUniqueId, out data);
			if (data != null)
			{
				slotList [slotId] = data;
			}
		}

		foreach (var slotKV in this.slotDataDic) 
		{
			// Only the slot record is refreshed in place; the dictionary itself is not written, so
			// enumerating it directly is fine.
			slotDataDic [slotKV.Key].UpdateCharaFromCache ();
		}
	}
}


/// <summary>
/// User deck data
/// </summary>
public class UserDeckSlotData
{
	/// <summary>
	/// Constructors
	/// </summary>
	public UserDeckSlotData(string slotId, int slotNo, string charaUniqueId)
	{
		// If Cache.user.chara is null, the card data stays null until UpdateCharaFromCache runs.
		this.slotId = slotId;
		this.slotNo = slotNo;
		this.charaUniqueId = charaUniqueId;
		if (Cache.user.chara == null)
		{
			return;
		}
		this.userCharaData = Cache.user.chara.ContainsKey(charaUniqueId) ? Cache.user.chara[charaUniqueId] : null;
	}

	/// <summary>媒体スロットId</summary>
	public string slotId { get; private set; }
	/// <summary>スロットNo</summary>
	public int slotNo { get; private set; }
	/// <summary>キャラクターユニークId</summary>
	public string charaUniqueId { get; private set; }
	/// <summary>ユーザーキャラクターデータ</summary>
	public UserCharaData userCharaData { get; private set; }

	/// <summary>
	/// キャラクターユニークId 代入
	/// </summary>
	public void SetCharaUniqueId(string charaUniqueId)
	{
		// Only the id changes here; userCharaData keeps the previous card until
		// UpdateCharaFromCache looks the new id up.
		this.charaUniqueId = charaUniqueId;
	}

	/// <summary>
	/// キャッシュからキャラクターデータ更新
	/// </summary>
	public void UpdateCharaFromCache()
	{
		// A card id that is not in the cache sets userCharaData to null rather than keeping the
		// old card.
		UserCharaData data;
		Cache.user.chara.TryGetValue(charaUniqueId, out data);
		this.userCharaData = data;
	}
}

/// <summary>
/// イベントデッキデータ
/// </summary>
public class UserEventDeckData
{
	private readonly string _id;
	private readonly string _userId;
	private readonly int _eventId;
	private readonly int _deckNo;
	/// <summary>
	/// Array index i holds the card for slot number i + 1, as the constructor and Add(int, string)
	/// write it; "-1" marks an empty slot.
	/// </summary>
	private string[] _slotCharaUniqueIdArray; // セットされるのでreadonlyじゃない。
	private readonly string _name;
	private readonly string _centerCharaUniqueId;
	private readonly int _totalAttributeRedValue;
	private readonly int _totalAttributeGreenValue;
	private readonly int _totalAttributeBlueValue;

	/// <summary>
	/// Maps array index to slot number (0→3, 1→2, 2→4, 3→1, 4→5), which sets the order in which
	/// GetEmptySlotNumber searches and the value SlotNumberOf returns.
	/// </summary>
	private static readonly Dictionary<int, int> SlotNoIndexDictionay;
	private static readonly Dictionary<int, int> SlotMarkIndexDictionay;

	public UserEventDeckData(AppData userEventDeckParam)
	{
		_id = (string)userEventDeckParam["id"];
		_userId = (string)userEventDeckParam["user_id"];
		_eventId = (int)userEventDeckParam["event_id"];
		_deckNo = (int)userEventDeckParam["deck_no"];
		_name = (string)userEventDeckParam["name"];
		_centerCharaUniqueId = (string)userEventDeckParam["center_chara_unique_id"];
		_totalAttributeRedValue = (int)userEventDeckParam["total_attribute_red_value"];
		_totalAttributeGreenValue = (int)userEventDeckParam["total_attribute_green_value"];
		_totalAttributeBlueValue= (int)userEventDeckParam["total_attribute_blue_value"];

		// The five slot ids are read from slot_1 to slot_5 into indices 0 to 4.
		_slotCharaUniqueIdArray = new string[5];
		_slotCharaUniqueIdArray[0] = (string)userEventDeckParam["slot_1_chara_unique_id"];
		_slotCharaUniqueIdArray[1] = (string)userEventDeckParam["slot_2_chara_unique_id"];
		_slotCharaUniqueIdArray[2] = (string)userEventDeckParam["slot_3_chara_unique_id"];
		_slotCharaUniqueIdArray[3] = (string)userEventDeckParam["slot_4_chara_unique_id"];
		_slotCharaUniqueIdArray[4] = (string)userEventDeckParam["slot_5_chara_unique_id"];
	}

	public UserEventDeckData(UserEventDeckData userEventDeck)
	{
		_id = userEventDeck.Id;
		_userId = userEventDeck.UserId;
		_eventId = userEventDeck.EventId;
		_deckNo = userEventDeck.DeckNo;
		_name = userEventDeck.Name;
		_centerCharaUniqueId = userEventDeck.CenterCharaUniqueId;
		_totalAttributeRedValue = userEventDeck.TotalAttributeRedValue;
		_totalAttributeGreenValue = userEventDeck.TotalAttributeGreenValue;
		_totalAttributeBlueValue = userEventDeck.TotalAttributeBlueValuetal;

		// The copy has its own slot array, so Add, Remove and Reset on it leave the source as it was.
		_slotCharaUniqueIdArray = (string[])userEventDeck.SlotCharaUniqueId.Clone();
	}

	public string Id { get { return _id; } }
	public string UserId { get { return _userId; } }
	public int EventId { get { return _eventId; } }
	public int DeckNo { get { return _deckNo; } }
	public string[] SlotCharaUniqueId { get { return _slotCharaUniqueIdArray; } }
	public string Name { get { return _name; } }
	public string CenterCharaUniqueId { get { return _centerCharaUniqueId; } }
	public int TotalAttributeRedValue { get { return _totalAttributeRedValue; } }
	public int TotalAttributeGreenValue { get { return _totalAttributeGreenValue; } }
	public int TotalAttributeBlueValuetal { get { return _totalAttributeBlueValue; } }

	/// <summary>
	/// 指定情報のユニークIDが本データのスロットに含まれているか
	/// </summary>
	public bool InDeck (string charaUniqueId)
	{
		// True if any slot holds exactly this id; passing "-1" tests whether any slot is empty.
		return _slotCharaUniqueIdArray.Any (e => e == charaUniqueId);
	}

	/// <summary>
	/// デッキがMAXクラス数を持っているか
	/// </summary>
	public bool IsMax()
	{
		// Anything other than "-1", including null, counts as filled, so five filled slots give
		// true.
		return _slotCharaUniqueIdArray.Where (e => e != "-1").Count () >= 5;
	}

	public int SlotNumberOf(string charaUniqueId)
	{
		// A card at array index 0 gives slot number 3. An id that is not in the array gives index
		// -1, which is not a key, so the dictionary indexer throws KeyNotFoundException.
		var index = System.Array.IndexOf(_slotCharaUniqueIdArray, charaUniqueId);
		var value = SlotNoIndexDictionay[index];
		return value;
	}

	public int SlotMarkNoOf(int slotNo)
	{
		// Maps a slot number from 1 to 5 to its mark number (3→2, 2→4, 4→1, 1→5, 5→6); any other
		// value throws KeyNotFoundException.
		return SlotMarkIndexDictionay[slotNo];
	}

	/// <summary>
	/// 空スロット番号（なければ-1）を返す
	/// </summary>
	public int GetEmptySlotNumber()
	{
		// Slots are checked in the order 3, 2, 4, 1, 5. If slots 3 and 2 are filled and slot 4 is
		// empty, i stops at 2 and the result is 4; if no slot is empty, index stays 5 and the
		// result is -1.
		var result = -1;
		var index = 5;
		for ( var i = 0; i < _slotCharaUniqueIdArray.Length; i++ )
		{
			if ( _slotCharaUniqueIdArray[SlotNoIndexDictionay[i] - 1] == "-1" )
			{
				index = i;
				break;
			}
		}

		if ( index < _slotCharaUniqueIdArray.Length )
		{
			result = SlotNoIndexDictionay[index];
		}

		return result;
	}

	/// <summary>
	/// 指定情報のカードをデッキから抜く
	/// </summary>
	public void Remove (string charaUniqueId)
	{
		// An id that is not in the deck gives index -1, and Remove(int) then throws
		// IndexOutOfRangeException.
		var index = System.Array.IndexOf (_slotCharaUniqueIdArray, charaUniqueId);
		Remove (index);
	}

	/// <summary>
	/// 指定情報のカードをデッキから抜く
	/// </summary>
	public void Remove(int slotIndex)
	{
		// The slot is marked empty with "-1" rather than being shifted, so every other card stays
		// at its index.
		_slotCharaUniqueIdArray[slotIndex] = "-1";
	}

	/// <summary>
	/// デッキをリセット
	/// </summary>
	public void Reset()
	{
		for ( var i = 0; i < _slotCharaUniqueIdArray.Length; i++ )
		{
			_slotCharaUniqueIdArray[i] = "-1";
		}
	}

	/// <summary>
	/// デッキに挿入
	/// </summary>
	public void Add(int slotNo, string charaUniqueId)
	{
		// slotNo is one-based, so slot 1 writes index 0; whatever was in that slot is overwritten.
		_slotCharaUniqueIdArray[slotNo - 1] = charaUniqueId;
	}

	/// <summary>
	/// デッキを挿入
	/// </summary>
	public void Add( string[] charaUniqueIdArray )
	{
		// The deck keeps the caller's array itself, so later changes to that array show up in this
		// deck and the reverse.
		_slotCharaUniqueIdArray = charaUniqueIdArray;
	}

	static UserEventDeckData()
	{
		SlotNoIndexDictionay = new Dictionary<int, int>()
		{
			{0, 3},
			{1, 2},
			{2, 4},
			{3, 1},
			{4, 5}
		};
		SlotMarkIndexDictionay = new Dictionary<int, int>()
		{
			{3, 2},
			{2, 4},
			{4, 1},
			{1, 5},
			{5, 6}
		};
	}
}

public class UserEventItemData : UserItemData 
{
	public UserEventItemData (AppData appData) : base (appData) {
		// event_id is cast directly, while item_count falls back to 0 when the key is absent.
		eventId = (int)this.appData ["event_id"];
		if (this.appData.ContainsKey ("item_count")) {
			itemCount = (int)this.appData ["item_count"];
		} else {
			itemCount = 0;
		}
		// Every instance built here starts with itemGetFlg at 0, whatever the data contains.
		itemGetFlg = 0;
	}

	public int eventId { get; private set; }
	public override int itemCount { get; protected set; }
	public override int itemGetFlg { get; protected set; }
}
