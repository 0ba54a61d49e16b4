/*
 * Loads master-data tables from the MasterSqlite database on first use and keeps them in memory as
 * typed records indexed for the screens that query them. Each table takes the same path: GetRows
 * fetches the raw AppData tree, CollectRows flattens it to one map per row, a record constructor
 * wraps each row, and ToDictionary, ToGroup, ToNested or ToGroupList index the records by one or
 * more ID columns. The result is stored in a private field and reused until Reset drops the
 * singleton, after which instance builds a new object that reloads on demand. Lookup methods
 * filter, order or pick from these caches.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// マスターデータ
/// 各テーブルは初回アクセス時にマスターDBから読み込み、Resetで破棄する
/// </summary>
public class MasterDataPack
{
	/// <summary>
	/// Shared instance returned by instance. It is null until the first read and again after Reset,
	/// so a discarded instance's caches are never reached through instance afterwards.
	/// </summary>
	private static MasterDataPack _instance;

	// 独自.
	public MasterDataPack() { }

	/// <summary>
	/// DB
	/// </summary>
	public MasterSqlite db { get { return MasterSqlite.Instance; } }

	/// <summary>
	/// シングルトンインスタンス
	/// </summary>
	public static MasterDataPack instance
	{
		get
		{
			if (_instance != null) { return _instance; }
			// Created on the first read. A caller that still holds the earlier reference after
			// Reset keeps reading that object's already loaded tables, which are not reloaded.
			_instance = new MasterDataPack();
			return _instance;
		}
	}
	/// <summary>
	/// Drops only the static reference. The next read of instance builds a new object on which
	/// every table, including the scene dictionaries that callers fill, starts empty.
	/// </summary>
	public static void Reset() { _instance = null; }

	#region 読み込み共通処理
	/// <summary>
	/// テーブルの全レコードを1行ずつのリストで返す（主キーの入れ子は展開する）
	/// </summary>
	private List<AppData> GetRows(string tableName)
	{
		// ダウンロード前はマスターDBが無いので空（ダウンロード後のResetで読み直す）
		if (!db.Exists) { return new List<AppData>(); }
		// Every lazy property stores whatever this returns, and the empty list is non-null. A read
		// made while db.Exists is false therefore caches an empty table that stays empty on this
		// instance until Reset replaces it.
		return ToRowList(db.GetAllRecords(tableName));
	}

	/// <summary>
	/// 指定カラムが値と一致するレコードを1行ずつのリストで返す
	/// </summary>
	private List<AppData> GetRows(string tableName, string column, string value)
	{
		// Filters in the database on one column compared with a string value. The methods that use
		// this overload cache nothing, so each of their calls queries again.
		if (!db.Exists) { return new List<AppData>(); }
		return ToRowList(db.GetRecordsFromTableByKey(tableName, column, value));
	}

	private static List<AppData> ToRowList(AppData data)
	{
		List<AppData> rows = new List<AppData>();
		// A null result from the database becomes an empty list rather than null, so the Select
		// and dictionary builders downstream always receive a sequence.
		if (data != null) { CollectRows(data, rows); }
		return rows;
	}

	/// <summary>
	/// 主キー毎にネストしたTreeDataから行（値が文字列のMap）だけを取り出す
	/// </summary>
	private static void CollectRows(AppData node, List<AppData> rows)
	{
		// Walks the tree depth-first in the node's enumeration order. For a table nested by two
		// keys, such as {1:{10:row,11:row},2:{10:row}}, it descends through the key levels and
		// appends the three row maps.
		foreach (KeyValuePair<object, object> pair in node)
		{
			AppData child = pair.Value as AppData;
			// Leaf values such as strings, and AppData values that are not maps, are skipped. Only
			// map children can become rows or be descended into.
			if (child == null || !child.IsMap) { continue; }
			if (IsRow(child)) { rows.Add(child); }
			else { CollectRows(child, rows); }
		}
	}

	private static bool IsRow(AppData node)
	{
		foreach (KeyValuePair<object, object> pair in node)
		{
			AppData value = pair.Value as AppData;
			// Decides from the first entry alone: if that entry's value is not a map, the whole
			// node counts as a row. The loop always exits on its first pass.
			return value == null || !value.IsMap;
		}
		// An empty map has no entry to inspect and is treated as a row, so it is added to the
		// result rather than descended into.
		return true;
	}

	private List<T> CreateList<T>(string tableName, Func<AppData, T> create)
	{
		// Creates one record per row, in the order CollectRows produced them. The list is
		// materialized at once, so the record constructors run during the first property read.
		return GetRows(tableName).Select(create).ToList();
	}

	private IDictionary<int, T> CreateDictionary<T>(string tableName, Func<AppData, T> create, Func<T, int> key)
	{
		// Indexes the records by a single key. Most table properties use this, each passing its
		// record constructor and the record's ID selector.
		return ToDictionary(CreateList(tableName, create), key);
	}

	private static Dictionary<int, T> ToDictionary<T>(IEnumerable<T> list, Func<T, int> key)
	{
		Dictionary<int, T> dict = new Dictionary<int, T>();
		// Assigns through the indexer rather than Add, so a duplicate key does not throw; the
		// later row in load order replaces the earlier one.
		foreach (T data in list) { dict[key(data)] = data; }
		return dict;
	}

	/// <summary>
	/// 2つのキーで入れ子にした辞書を作る（内側は具象型）
	/// </summary>
	private static Dictionary<int, Dictionary<int, T>> ToGroup<T>(IEnumerable<T> list, Func<T, int> key1, Func<T, int> key2)
	{
		Dictionary<int, Dictionary<int, T>> dict = new Dictionary<int, Dictionary<int, T>>();
		foreach (T data in list)
		{
			int k1 = key1(data);
			if (!dict.ContainsKey(k1)) { dict.Add(k1, new Dictionary<int, T>()); }
			// Outer buckets are created on the first record with each key1. Within a bucket a
			// repeated key2 overwrites, so for records (1,5,a) and (1,5,b) only b remains under
			// [1][5].
			dict[k1][key2(data)] = data;
		}
		return dict;
	}

	/// <summary>
	/// 2つのキーで入れ子にした辞書を作る（内側はIDictionary）
	/// </summary>
	private static IDictionary<int, IDictionary<int, T>> ToNested<T>(IEnumerable<T> list, Func<T, int> key1, Func<T, int> key2)
	{
		IDictionary<int, IDictionary<int, T>> dict = new Dictionary<int, IDictionary<int, T>>();
		foreach (KeyValuePair<int, Dictionary<int, T>> pair in ToGroup(list, key1, key2))
		{
			// Only re-types the inner dictionaries as IDictionary; they are the same objects that
			// ToGroup built.
			dict.Add(pair.Key, pair.Value);
		}
		return dict;
	}

	/// <summary>
	/// キー毎にリストでまとめる
	/// </summary>
	private static IDictionary<int, List<T>> ToGroupList<T>(IEnumerable<T> list, Func<T, int> key)
	{
		IDictionary<int, List<T>> dict = new Dictionary<int, List<T>>();
		foreach (T data in list)
		{
			int k = key(data);
			if (!dict.ContainsKey(k)) { dict.Add(k, new List<T>()); }
			// Keeps every record, duplicates included, and appends in input order. Sorting the
			// input first, as eventBingoGrid does, therefore orders each group.
			dict[k].Add(data);
		}
		return dict;
	}

	/// <summary>
	/// キーのMapで返す（MST_CONFING・MST_MESSAGEのようにカラムを直接読む用）
	/// </summary>
	private AppData CreateKeyMap(string tableName, string keyColumn)
	{
		TreeData map = TreeData.Map;
		foreach (AppData row in GetRows(tableName))
		{
			// Keys the map by the row's keyColumn value cast to string. A repeated key replaces
			// the earlier row, and a key value that is not a string makes the cast throw.
			map[(string)row[keyColumn]] = row;
		}
		return map;
	}
	#endregion

	#region 設定・メッセージ
	/// <summary>
	/// Cached m_config rows keyed by their key column. Each value is the whole row, so callers read
	/// individual columns from it.
	/// </summary>
	private AppData _mstConfig;
	/// <summary>
	/// MST_CONFINGで参照する設定値（key毎）
	/// </summary>
	public AppData mstConfig { get { if (_mstConfig == null) { _mstConfig = CreateKeyMap("m_config", "key"); } return _mstConfig; } }

	/// <summary>
	/// Cached m_message rows keyed by their key column, loaded once per instance like the other
	/// tables.
	/// </summary>
	private AppData _mMessage;
	/// <summary>
	/// MST_MESSAGE・MESSAGE_DEFINEで参照する文言（key毎）
	/// </summary>
	public AppData mMessage { get { if (_mMessage == null) { _mMessage = CreateKeyMap("m_message", "key"); } return _mMessage; } }
	#endregion

	#region ホール（アバター）
	private IDictionary<int, MstAvatarAttribute> _avatarAttribute;
	/// <summary>
	/// Typical table property: the first read loads m_avatar_attribute and indexes it by
	/// AttributeID. Later reads return the same dictionary until Reset.
	/// </summary>
	public IDictionary<int, MstAvatarAttribute> AvatarAttribute { get { if (_avatarAttribute == null) { _avatarAttribute = CreateDictionary("m_avatar_attribute", e => new MstAvatarAttribute(e), e => e.AttributeID); } return _avatarAttribute; } }

	private IDictionary<int, MstAvatarExchange> _avatarExchange;
	public IDictionary<int, MstAvatarExchange> AvatarExchange { get { if (_avatarExchange == null) { _avatarExchange = CreateDictionary("m_avatar_exchange", e => new MstAvatarExchange(e), e => e.ExchangeID); } return _avatarExchange; } }

	private IDictionary<int, MstAvatarItem> _avatarItem;
	public IDictionary<int, MstAvatarItem> AvatarItem { get { if (_avatarItem == null) { _avatarItem = CreateDictionary("m_avatar_item", e => new MstAvatarItem(e), e => e.AvatarItemID); } return _avatarItem; } }

	private IDictionary<int, MstAvatarTalk> _avatarTalk;
	public IDictionary<int, MstAvatarTalk> AvatarTalk { get { if (_avatarTalk == null) { _avatarTalk = CreateDictionary("m_avatar_talk", e => new MstAvatarTalk(e), e => e.TalkID); } return _avatarTalk; } }

	private List<MstAvatarTalkScene> _avatarTalkScene;
	/// <summary>
	/// Kept as a plain list in table order because no single key indexes it.
	/// </summary>
	public List<MstAvatarTalkScene> AvatarTalkScene { get { if (_avatarTalkScene == null) { _avatarTalkScene = CreateList("m_avatar_talk_scene", e => new MstAvatarTalkScene(e)); } return _avatarTalkScene; } }

	private IDictionary<int, MstAvatarMessage> _avatarMessage;
	public IDictionary<int, MstAvatarMessage> AvatarMessage { get { if (_avatarMessage == null) { _avatarMessage = CreateDictionary("m_avatar_message", e => new MstAvatarMessage(e), e => e.MessageID); } return _avatarMessage; } }

	private IDictionary<int, MstAvatarMotion> _avatarMotion;
	public IDictionary<int, MstAvatarMotion> AvatarMotion { get { if (_avatarMotion == null) { _avatarMotion = CreateDictionary("m_avatar_motion", e => new MstAvatarMotion(e), e => e.MotionID); } return _avatarMotion; } }

	private IDictionary<int, MstAvatarSkill> _avatarSkill;
	public IDictionary<int, MstAvatarSkill> AvatarSkill { get { if (_avatarSkill == null) { _avatarSkill = CreateDictionary("m_avatar_skill", e => new MstAvatarSkill(e), e => e.SkillID); } return _avatarSkill; } }

	private IDictionary<int, MstAvatarUnlock> _avatarUnlock;
	public IDictionary<int, MstAvatarUnlock> AvatarUnlock { get { if (_avatarUnlock == null) { _avatarUnlock = CreateDictionary("m_avatar_unlock", e => new MstAvatarUnlock(e), e => e.AvatarUnlockId); } return _avatarUnlock; } }

	private List<MstAvatarSampleData> _avatarSample;
	/// <summary>
	/// 公開期間中のサンプルセット一覧
	/// </summary>
	public List<MstAvatarSampleData> GetOpenAvatarSampleList()
	{
		// The full table is cached once, but the period filter runs on every call, so the result
		// follows AppDateTime as time passes.
		if (_avatarSample == null) { _avatarSample = CreateList("m_avatar_sample", e => new MstAvatarSampleData(e)); }
		// Builds a new list on each call, so callers may modify it without touching the cache.
		return _avatarSample.Where(e => AppDateTime.IsWithIn(e.openDate, e.closeDate)).ToList();
	}

	private IDictionary<int, MstBackgroundData> _backgroundData;
	/// <summary>
	/// ホーム背景
	/// </summary>
	public IDictionary<int, MstBackgroundData> BackgroundData { get { if (_backgroundData == null) { _backgroundData = CreateDictionary("m_background", e => new MstBackgroundData(e), e => e.BackgroundId); } return _backgroundData; } }
	#endregion

	#region ブローチ
	private IDictionary<int, MstBroochData> _brooch;
	public IDictionary<int, MstBroochData> Brooch { get { if (_brooch == null) { _brooch = CreateDictionary("m_brooch", e => new MstBroochData(e), e => e.BroochId); } return _brooch; } }

	private IDictionary<int, MstBroochSkillData> _broochSkill;
	public IDictionary<int, MstBroochSkillData> BroochSkill { get { if (_broochSkill == null) { _broochSkill = CreateDictionary("m_brooch_skill", e => new MstBroochSkillData(e), e => e.SkillId); } return _broochSkill; } }

	private IDictionary<int, MstBroochPassiveSkillData> _broochPassiveSkill;
	public IDictionary<int, MstBroochPassiveSkillData> BroochPassiveSkill { get { if (_broochPassiveSkill == null) { _broochPassiveSkill = CreateDictionary("m_brooch_passive_skill", e => new MstBroochPassiveSkillData(e), e => e.BroochPassiveSkillId); } return _broochPassiveSkill; } }

	private IDictionary<int, MstSkillConditionData> _skillCondition;
	public IDictionary<int, MstSkillConditionData> SkillCondition { get { if (_skillCondition == null) { _skillCondition = CreateDictionary("m_skill_condition", e => new MstSkillConditionData(e), e => e.SkillConditionId); } return _skillCondition; } }

	private IDictionary<int, MstPassiveEffectData> _passiveEffect;
	public IDictionary<int, MstPassiveEffectData> PassiveEffect { get { if (_passiveEffect == null) { _passiveEffect = CreateDictionary("m_passive_effect", e => new MstPassiveEffectData(e), e => e.PassiveEffectId); } return _passiveEffect; } }

	/// <summary>
	/// ブローチのスキル表示用データ（アクティブスキル優先、無ければパッシブスキル、どちらも無ければnull）
	/// </summary>
	public IBroochSkillViewData GetSkillViewData(MstBroochData broochData)
	{
		// broochData must not be null. An active skill ID found in BroochSkill wins even when the
		// passive skill ID also resolves.
		if (BroochSkill.ContainsKey(broochData.BroochSkillId)) { return BroochSkill[broochData.BroochSkillId]; }
		// Reached only when the active skill ID is absent from BroochSkill. It returns null when
		// neither ID resolves, for example IDs of 0 with no row 0 in either table.
		if (BroochPassiveSkill.ContainsKey(broochData.BroochPassiveSkillId)) { return BroochPassiveSkill[broochData.BroochPassiveSkillId]; }
		return null;
	}
	#endregion

	#region キャラクター
	private IDictionary<int, MstCharaData> _chara;
	public IDictionary<int, MstCharaData> chara { get { if (_chara == null) { _chara = CreateDictionary("m_chara", e => new MstCharaData(e), e => e.charaId); } return _chara; } }

	private IDictionary<int, MstCharaActorData> _charaActor;
	public IDictionary<int, MstCharaActorData> charaActor { get { if (_charaActor == null) { _charaActor = CreateDictionary("m_chara_actor", e => new MstCharaActorData(e), e => e.charaActorId); } return _charaActor; } }

	private IDictionary<int, MstCharaProfileData> _charaProfile;
	public IDictionary<int, MstCharaProfileData> charaProfile { get { if (_charaProfile == null) { _charaProfile = CreateDictionary("m_chara_profile", e => new MstCharaProfileData(e), e => e.charaProfileId); } return _charaProfile; } }

	private IDictionary<int, MstCharaProfileCommentData> _charaProfileComment;
	public IDictionary<int, MstCharaProfileCommentData> charaProfileComment { get { if (_charaProfileComment == null) { _charaProfileComment = CreateDictionary("m_chara_profile_comment", e => new MstCharaProfileCommentData(e), e => e.profile_comment_id); } return _charaProfileComment; } }

	private IDictionary<int, MstCharaRareData> _charaRare;
	public IDictionary<int, MstCharaRareData> charaRare { get { if (_charaRare == null) { _charaRare = CreateDictionary("m_chara_rare", e => new MstCharaRareData(e), e => e.rareId); } return _charaRare; } }

	private IDictionary<int, MstCharaStyleData> _charaStyle;
	public IDictionary<int, MstCharaStyleData> charaStyle { get { if (_charaStyle == null) { _charaStyle = CreateDictionary("m_chara_style", e => new MstCharaStyleData(e), e => e.charaStyleId); } return _charaStyle; } }

	private IDictionary<int, MstCharaFilterData> _charaFilter;
	public IDictionary<int, MstCharaFilterData> charaFilter { get { if (_charaFilter == null) { _charaFilter = CreateDictionary("m_chara_filter", e => new MstCharaFilterData(e), e => e.charaFilterId); } return _charaFilter; } }

	private IDictionary<int, MstCharaPositionData> _charaPosition;
	/// <summary>
	/// Keyed by positionType rather than by a row ID, so when two rows share a position type only
	/// the later one is kept.
	/// </summary>
	public IDictionary<int, MstCharaPositionData> charaPosition { get { if (_charaPosition == null) { _charaPosition = CreateDictionary("m_chara_position", e => new MstCharaPositionData(e), e => e.positionType); } return _charaPosition; } }

	private IDictionary<int, Dictionary<int, MstCharaFaceData>> _charaFace;
	/// <summary>
	/// 表情データ [chara_actor_id][face_type]
	/// </summary>
	public IDictionary<int, Dictionary<int, MstCharaFaceData>> charaFace
	{
		get
		{
			if (_charaFace == null)
			{
				_charaFace = new Dictionary<int, Dictionary<int, MstCharaFaceData>>();
				// Builds the [chara_actor_id][face_type] grouping and copies the outer entries
				// into the field. The inner dictionaries are the objects ToGroup created.
				foreach (var pair in ToGroup(CreateList("m_chara_face", e => new MstCharaFaceData(e)), e => e.charaActorId, e => e.faceType)) { _charaFace.Add(pair.Key, pair.Value); }
			}
			return _charaFace;
		}
	}

	/// <summary>
	/// 表情データ（無い場合は例外）
	/// </summary>
	public MstCharaFaceData GetCharaFace(int charaActorId, int faceType)
	{
		// Both indexers throw KeyNotFoundException when either ID is absent, so callers must pass
		// IDs that are known to exist.
		return charaFace[charaActorId][faceType];
	}

	private IDictionary<int, IDictionary<int, MstCharaEpisodeData>> _charaEpisode;
	/// <summary>
	/// キャラエピソード [chara_style_id][episode_no]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstCharaEpisodeData>> charaEpisode { get { if (_charaEpisode == null) { _charaEpisode = ToNested(CreateList("m_chara_episode", e => new MstCharaEpisodeData(e)), e => e.charaStyleId, e => e.episodeNo); } return _charaEpisode; } }

	/// <summary>
	/// スタイルのエピソード一覧（無い場合は空）
	/// </summary>
	public IDictionary<int, MstCharaEpisodeData> GetCharaEpisode(int charaStyleId)
	{
		// Returns the cached inner dictionary itself when the style exists. The empty fallback is
		// a new object on every call, so anything written to it is lost.
		if (charaEpisode.ContainsKey(charaStyleId)) { return charaEpisode[charaStyleId]; }
		return new Dictionary<int, MstCharaEpisodeData>();
	}

	private IDictionary<int, MstCharaStoryData> _charaStoryData;
	/// <summary>
	/// キャラストーリー [scene_story_id]
	/// </summary>
	public IDictionary<int, MstCharaStoryData> charaStoryData { get { if (_charaStoryData == null) { _charaStoryData = CreateDictionary("m_chara_story", e => new MstCharaStoryData(e), e => e.sceneStoryId); } return _charaStoryData; } }

	private IDictionary<int, IDictionary<int, MstCharaStoryData>> _charaStoryDict;
	/// <summary>
	/// キャラストーリー [chara_style_id][episode_no]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstCharaStoryData>> GetCharaStoryDict()
	{
		// Built from charaStoryData instead of reloading m_chara_story, so both views share the
		// same record objects. Stories with the same style and episode keep the later one.
		if (_charaStoryDict == null) { _charaStoryDict = ToNested(charaStoryData.Values, e => e.charaStyleId, e => e.episodeNo); }
		return _charaStoryDict;
	}

	/// <summary>
	/// ギャラリーに表示するキャラ（素材以外で公開日を過ぎたもの）
	/// </summary>
	public IDictionary<int, MstCharaData> GetGalleryChara()
	{
		// Builds a new dictionary on each call, using the current AppDateTime.Now, and keeps only
		// non-material cards whose gallery open date has passed.
		return chara.Where(e => e.Value.materialStorageFlg == 0 && e.Value.charaGalleryOpenDate <= AppDateTime.Now).ToDictionary(e => e.Key, e => e.Value);
	}
	#endregion

	#region ボイス
	private IDictionary<int, MstVoiceData> _voice;
	/// <summary>
	/// Private, so voices are reached only through the lookup methods below, which apply the rules
	/// on which voices belong to a card.
	/// </summary>
	private IDictionary<int, MstVoiceData> voice { get { if (_voice == null) { _voice = CreateDictionary("m_voice", e => new MstVoiceData(e), e => e.voiceId); } return _voice; } }

	/// <summary>
	/// Union of every card's voiceIds, without duplicates. A voice listed here belongs to a card
	/// and is excluded from the profile-wide sets. It is built from chara on first use, so reading
	/// it also loads m_chara.
	/// </summary>
	private List<int> _uniqueVoiceIds;
	/// <summary>
	/// いずれかのカード固有に割り当てられたボイスID
	/// </summary>
	private List<int> uniqueVoiceIds { get { if (_uniqueVoiceIds == null) { _uniqueVoiceIds = chara.Values.SelectMany(e => e.voiceIds).Distinct().ToList(); } return _uniqueVoiceIds; } }

	/// <summary>
	/// キャラプロフィールの再生タイプのボイス
	/// </summary>
	public List<MstVoiceData> GetVoiceList(APP_DEFINE.VOICE.PLAY_TYPE playType, int charaProfileId)
	{
		// Matches by profile only, so voices that belong to a card of that profile are included
		// here, unlike in the card overload.
		return voice.Values.Where(e => e.playType == (int)playType && e.charaProfileId == charaProfileId).ToList();
	}

	/// <summary>
	/// カードの再生タイプのボイス（プロフィール共通のボイス＋カード固有のボイス）
	/// </summary>
	public List<MstVoiceData> GetVoiceList(APP_DEFINE.VOICE.PLAY_TYPE playType, MstCharaData charaData)
	{
		// Narrows GetCharaVoices to one play type, so the result combines the card's own voices
		// with the profile voices that no card claims.
		return GetCharaVoices(charaData).Where(e => e.playType == (int)playType).ToList();
	}

	private IEnumerable<MstVoiceData> GetCharaVoices(MstCharaData charaData)
	{
		// A voice qualifies if the card lists it, or if it belongs to the card's profile and no
		// card claims it. Example: profile 5 has voices 100, 101 and 102, card A lists [101] and
		// card B lists [102]; for A this yields 100 and 101, and 102 stays B's alone.
		return voice.Values.Where(e => (e.charaProfileId == charaData.charaProfileId && !uniqueVoiceIds.Contains(e.voiceId)) || charaData.voiceIds.Contains(e.voiceId));
	}

	/// <summary>
	/// プロフィール共通ボイスのAcbファイル（グループ単位）
	/// </summary>
	public List<string> GetGroupingAcbList(APP_DEFINE.VOICE.GROUPING_ELEMENT groupingElement, int charaProfileId)
	{
		// Applies the same profile-wide rule as GetCharaVoices but leaves out the card's own
		// voices. It then reduces the records to distinct, non-empty file names.
		return voice.Values.Where(e => e.groupingElement == groupingElement && e.charaProfileId == charaProfileId && !uniqueVoiceIds.Contains(e.voiceId))
			.Select(e => e.fileName).Where(e => !string.IsNullOrEmpty(e)).Distinct().ToList();
	}

	/// <summary>
	/// カード固有ボイスのAcbファイル
	/// </summary>
	public List<string> GetUniqueAcbList(APP_DEFINE.VOICE.GROUPING_ELEMENT groupingElement, MstCharaData charaData)
	{
		// Takes only the voices listed on the card and ignores the profile, so it covers exactly
		// what GetGroupingAcbList leaves out.
		return voice.Values.Where(e => e.groupingElement == groupingElement && charaData.voiceIds.Contains(e.voiceId))
			.Select(e => e.fileName).Where(e => !string.IsNullOrEmpty(e)).Distinct().ToList();
	}

	/// <summary>
	/// ボイスで名前を表示するキャラプロフィールID
	/// </summary>
	public List<int> GetSpeakProfileIds(APP_DEFINE.VOICE.GROUPING_ELEMENT groupingElement, MstCharaData charaData)
	{
		// Returns each distinct display profile among the card's voices in the group. A voice
		// spoken by another character therefore adds that character's profile.
		return GetCharaVoices(charaData).Where(e => e.groupingElement == groupingElement).Select(e => e.displayCharaProfileId).Distinct().ToList();
	}

	/// <summary>
	/// ガチャ演出のボイス（gacha_voice_idsの順）
	/// </summary>
	public List<MstVoiceData> GetGachaVoiceList(MstCharaData charaData)
	{
		// Keeps the order and any repeats of gachaVoiceIds, and skips IDs that have no voice row.
		return charaData.gachaVoiceIds.Where(e => voice.ContainsKey(e)).Select(e => voice[e]).ToList();
	}

	/// <summary>
	/// ガチャ演出ボイスのAcbファイル
	/// </summary>
	public List<string> GetGachaAcbList(MstCharaData charaData)
	{
		// Reduces the gacha voices to distinct, non-empty file names, so two voices stored in one
		// file produce a single entry.
		return GetGachaVoiceList(charaData).Select(e => e.fileName).Where(e => !string.IsNullOrEmpty(e)).Distinct().ToList();
	}

	private IDictionary<int, MstTitleData> _title;
	/// <summary>
	/// タイトル画面の差し替え
	/// </summary>
	public IDictionary<int, MstTitleData> title { get { if (_title == null) { _title = CreateDictionary("m_title", e => new MstTitleData(e), e => e.id); } return _title; } }

	/// <summary>
	/// 開放ステップで表示されるタイトルのボイスID（該当するタイトルが無い、ボイス未設定ならnull）
	/// </summary>
	public List<int> GetTitleVoiceIds(List<int> userOpenStep)
	{
		// Among the titles whose IsDisplay accepts the open steps, the one with the highest id is
		// chosen. For example, with ids 1 and 3 displayable and 2 not, title 3's voice list is
		// returned.
		MstTitleData displayTitle = title.Values.Where(e => e.IsDisplay(userOpenStep)).OrderBy(e => e.id).LastOrDefault();
		return displayTitle == null ? null : displayTitle.voiceIdList;
	}
	#endregion

	#region アイテム
	private IDictionary<int, MstItemData> _item;
	public IDictionary<int, MstItemData> item { get { if (_item == null) { _item = CreateDictionary("m_item", e => new MstItemData(e), e => e.itemId); } return _item; } }

	private IDictionary<int, MstArousalItemData> _arousalItem;
	public IDictionary<int, MstArousalItemData> arousalItem { get { if (_arousalItem == null) { _arousalItem = CreateDictionary("m_arousal_item", e => new MstArousalItemData(e), e => e.itemId); } return _arousalItem; } }

	private IDictionary<int, MstAssistItemData> _assistItem;
	public IDictionary<int, MstAssistItemData> assistItem { get { if (_assistItem == null) { _assistItem = CreateDictionary("m_assist_item", e => new MstAssistItemData(e), e => e.itemId); } return _assistItem; } }

	/// <summary>
	/// アシストアイテム（無い場合はnull）
	/// </summary>
	public MstAssistItemData GetAssistItemData(int itemId)
	{
		MstAssistItemData data;
		// TryGetValue sets data to null when the ID is missing, and that null is what the method
		// returns.
		assistItem.TryGetValue(itemId, out data);
		return data;
	}

	private IDictionary<int, MstCureItemData> _cureItem;
	public IDictionary<int, MstCureItemData> cureItem { get { if (_cureItem == null) { _cureItem = CreateDictionary("m_cure_item", e => new MstCureItemData(e), e => e.itemId); } return _cureItem; } }

	private IDictionary<int, MstOverLimitItemData> _overlimitItem;
	public IDictionary<int, MstOverLimitItemData> overlimitItem { get { if (_overlimitItem == null) { _overlimitItem = CreateDictionary("m_over_limit_item", e => new MstOverLimitItemData(e), e => e.itemId); } return _overlimitItem; } }

	private IDictionary<int, MstPuddingItemData> _puddingItem;
	public IDictionary<int, MstPuddingItemData> puddingItem { get { if (_puddingItem == null) { _puddingItem = CreateDictionary("m_pudding_item", e => new MstPuddingItemData(e), e => e.ItemId); } return _puddingItem; } }

	private IDictionary<int, MstConvertItem> _convertItem;
	public IDictionary<int, MstConvertItem> ConvertItem { get { if (_convertItem == null) { _convertItem = CreateDictionary("m_convert_item", e => new MstConvertItem(e), e => e.ConvertId); } return _convertItem; } }

	private IDictionary<int, MstCatalogData> _catalogData;
	public IDictionary<int, MstCatalogData> catalogData { get { if (_catalogData == null) { _catalogData = CreateDictionary("m_catalog", e => new MstCatalogData(e), e => e.ItemId); } return _catalogData; } }

	private IDictionary<int, MstMultiCatalogItemData> _multiCatalogItem;
	public IDictionary<int, MstMultiCatalogItemData> MstMultiCatalogItem { get { if (_multiCatalogItem == null) { _multiCatalogItem = CreateDictionary("m_multi_catalog_item", e => new MstMultiCatalogItemData(e), e => e.ItemId); } return _multiCatalogItem; } }

	private List<MstMultiCatalogCharaData> _multiCatalogChara;
	/// <summary>
	/// 複数選択カタログで選べるキャラ
	/// </summary>
	public List<MstMultiCatalogCharaData> GetMultiCatalogCharaList(int itemId)
	{
		if (_multiCatalogChara == null) { _multiCatalogChara = CreateList("m_multi_catalog_chara", e => new MstMultiCatalogCharaData(e)); }
		return _multiCatalogChara.Where(e => e.ItemId == itemId).ToList();
	}

	private IDictionary<int, MstPinsData> _mstPins;
	public IDictionary<int, MstPinsData> mstPins { get { if (_mstPins == null) { _mstPins = CreateDictionary("m_pins", e => new MstPinsData(e), e => e.pinsId); } return _mstPins; } }
	#endregion

	#region ライブ（楽曲・ステージ）
	private IDictionary<int, MstMusicData> _music;
	public IDictionary<int, MstMusicData> music { get { if (_music == null) { _music = CreateDictionary("m_music", e => new MstMusicData(e), e => e.music_id); } return _music; } }

	private IDictionary<int, MstTeamData> _team;
	public IDictionary<int, MstTeamData> team { get { if (_team == null) { _team = CreateDictionary("m_team", e => new MstTeamData(e), e => e.team_id); } return _team; } }

	private IDictionary<int, MstStageCategory> _stageCategory;
	public IDictionary<int, MstStageCategory> stageCategory { get { if (_stageCategory == null) { _stageCategory = CreateDictionary("m_stage_category", e => new MstStageCategory(e), e => e.categoryId); } return _stageCategory; } }

	private IDictionary<int, MstStageGroupData> _stageGroup;
	public IDictionary<int, MstStageGroupData> stageGroup { get { if (_stageGroup == null) { _stageGroup = CreateDictionary("m_stage_group", e => new MstStageGroupData(e), e => e.stage_group_id); } return _stageGroup; } }

	private IDictionary<int, IDictionary<int, MstStageData>> _stage;
	/// <summary>
	/// ステージ [stage_group_id][stage_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstStageData>> stage { get { if (_stage == null) { _stage = ToNested(CreateList("m_stage", e => new MstStageData(e)), e => e.stage_group_id, e => e.stage_id); } return _stage; } }

	/// <summary>
	/// ステージ（無い場合はnull）
	/// </summary>
	public MstStageData GetMstStageDataOne(int stageId)
	{
		// Scans every stage group in turn, so the cost grows with the table. The first record with
		// the ID, in enumeration order, is returned.
		return stage.Values.SelectMany(e => e.Values).FirstOrDefault(e => e.stage_id == stageId);
	}

	private IDictionary<int, MstStageGroupData> _toolStageGroup;
	/// <summary>
	/// 開発ツール用の楽曲一覧
	/// </summary>
	public IDictionary<int, MstStageGroupData> toolStageGroup { get { if (_toolStageGroup == null) { _toolStageGroup = CreateDictionary("m_tool_stage_group", e => new MstStageGroupData(e), e => e.stage_group_id); } return _toolStageGroup; } }

	private IDictionary<int, MstStageData> _tutorialStage;
	/// <summary>
	/// チュートリアルのステージ [stage_id]
	/// </summary>
	public IDictionary<int, MstStageData> GetTutorialStageDict()
	{
		// Tutorial stages come from their own table and are not part of stage, so
		// GetMstStageDataOne never finds them.
		if (_tutorialStage == null) { _tutorialStage = CreateDictionary("m_tutorial_stage", e => new MstStageData(e), e => e.stage_id); }
		return _tutorialStage;
	}

	/// <summary>
	/// チュートリアルのステージ（無い場合はnull）
	/// </summary>
	public MstStageData GetTutorialStageData(int stageId)
	{
		MstStageData data;
		GetTutorialStageDict().TryGetValue(stageId, out data);
		return data;
	}

	private IDictionary<int, MstStageGroupData> _tutorialStageGroup;
	/// <summary>
	/// チュートリアルの楽曲（無い場合はnull）
	/// </summary>
	public MstStageGroupData GetTutorialStageGroupData(int stageGroupId)
	{
		// Loaded inside the lookup method because no property exposes this table.
		if (_tutorialStageGroup == null) { _tutorialStageGroup = CreateDictionary("m_tutorial_stage_group", e => new MstStageGroupData(e), e => e.stage_group_id); }
		MstStageGroupData data;
		_tutorialStageGroup.TryGetValue(stageGroupId, out data);
		return data;
	}

	private IDictionary<int, MstStageChallengeData> _challengeData;
	/// <summary>
	/// チャレンジライブ [stage_id]
	/// </summary>
	public IDictionary<int, MstStageChallengeData> challengeData { get { if (_challengeData == null) { _challengeData = CreateDictionary("m_stage_challenge", e => new MstStageChallengeData(e), e => e.stageId); } return _challengeData; } }

	private IDictionary<int, MstEventStageChallengeData> _eventChallengeData;
	/// <summary>
	/// イベントのチャレンジライブ [stage_id]
	/// </summary>
	public IDictionary<int, MstEventStageChallengeData> eventChallengeData { get { if (_eventChallengeData == null) { _eventChallengeData = CreateDictionary("m_event_stage_challenge", e => new MstEventStageChallengeData(e), e => e.stageId); } return _eventChallengeData; } }

	private IDictionary<int, IDictionary<int, MstDailyEventStageGroupData>> _eventDailystageGroup;
	/// <summary>
	/// デイリーイベントの楽曲 [stage_group_id][daily_id(曜日)]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstDailyEventStageGroupData>> EventDailystageGroup { get { if (_eventDailystageGroup == null) { _eventDailystageGroup = ToNested(CreateList("m_daily_event_stage_group", e => new MstDailyEventStageGroupData(e)), e => e.stage_group_id, e => e.daily_id); } return _eventDailystageGroup; } }

	private IDictionary<int, IDictionary<int, MstDailyEventStageData>> _dailyStage;
	/// <summary>
	/// デイリーイベントのステージ [stage_group_id][difficulty_label]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstDailyEventStageData>> dailyStage { get { if (_dailyStage == null) { _dailyStage = ToNested(CreateList("m_daily_event_stage", e => new MstDailyEventStageData(e)), e => e.stage_group_id, e => e.difficulty_label); } return _dailyStage; } }

	private List<MstStageRatioData> _stageRatio;
	/// <summary>
	/// イベント中の通常ライブの収集アイテム設定（無い場合はnull）
	/// </summary>
	public MstStageRatioData GetStageRatioData(int eventId, int stageGroupId)
	{
		if (_stageRatio == null) { _stageRatio = CreateList("m_stage_ratio", e => new MstStageRatioData(e)); }
		// Returns the first matching row in table order; a later row for the same event and stage
		// group is never reached.
		return _stageRatio.FirstOrDefault(e => e.eventId == eventId && e.stageGroupId == stageGroupId);
	}

	/// <summary>
	/// アシストアイテムを使えるライブか
	/// </summary>
	public bool canUseAssitItem(APP_DEFINE.LIVE.STAGE_KIND stageKind, MstStageData stageData)
	{
		// Stage kinds other than SCENARIO and EVENT always allow assist items.
		switch (stageKind)
		{
			case APP_DEFINE.LIVE.STAGE_KIND.SCENARIO:
				MstScenarioStageData scenarioStage = stageData as MstScenarioStageData;
				// If the stage is not a scenario stage record, the item is allowed. Otherwise only
				// the DISABLED use type forbids it.
				return scenarioStage == null || scenarioStage.assistUseType != APP_DEFINE.MST_UNLOCK.ASSIST_USE_TYPE.DISABLED;
			case APP_DEFINE.LIVE.STAGE_KIND.EVENT:
				MstEventStageData eventStage = stageData as MstEventStageData;
				// A record that is not an event stage, or an event stage whose event is unknown,
				// allows assist items. This check also loads m_event if it is not yet cached.
				if (eventStage == null || !mstEventData.ContainsKey(eventStage.eventId)) { return true; }
				return mstEventData[eventStage.eventId].canUseAssistItem;
		}
		// Reached by every kind that no case handles, including any added to STAGE_KIND later.
		return true;
	}
	#endregion

	#region スキル
	private IDictionary<int, Dictionary<int, MstSkillData>> _skill;
	/// <summary>
	/// スキル [skill_id][lv]
	/// </summary>
	public IDictionary<int, Dictionary<int, MstSkillData>> skill
	{
		get
		{
			if (_skill == null)
			{
				_skill = new Dictionary<int, Dictionary<int, MstSkillData>>();
				// Builds the [skill_id][lv] grouping; a repeated level for the same skill keeps
				// the later row.
				foreach (var pair in ToGroup(CreateList("m_skill", e => new MstSkillData(e)), e => e.skillId, e => e.lv)) { _skill.Add(pair.Key, pair.Value); }
			}
			return _skill;
		}
	}

	/// <summary>
	/// スキルのレベル毎のデータ（無い場合はnull）
	/// </summary>
	public MstSkillData GetSkillData(int skillId, int skillLv)
	{
		// Checks both levels first, so a missing skill or level yields null instead of the
		// exception the indexers would throw.
		if (!skill.ContainsKey(skillId) || !skill[skillId].ContainsKey(skillLv)) { return null; }
		return skill[skillId][skillLv];
	}

	private List<AppData> _skillSortType;
	/// <summary>
	/// スキル絞り込みの種類（sort_type → 表示名）
	/// </summary>
	public IDictionary<int, string> GetSkillTypeData(int skillType)
	{
		// Caches raw rows rather than records, so columns are read by name and unboxed to int on
		// every call.
		if (_skillSortType == null) { _skillSortType = GetRows("m_skill_sort_type"); }
		IDictionary<int, string> dict = new Dictionary<int, string>();
		// Orders by sort_no before filling the dictionary. If two rows share a sort_type, the one
		// with the larger sort_no is written last and kept.
		foreach (AppData row in _skillSortType.Where(e => (int)e["skill_type"] == skillType).OrderBy(e => (int)e["sort_no"]))
		{
			dict[(int)row["sort_type"]] = (string)row["name"];
		}
		return dict;
	}
	#endregion

	#region ストーリー
	private IDictionary<int, MstScenarioPartData> _scenarioPart;
	public IDictionary<int, MstScenarioPartData> scenarioPart { get { if (_scenarioPart == null) { _scenarioPart = CreateDictionary("m_scenario_part", e => new MstScenarioPartData(e), e => e.partId); } return _scenarioPart; } }

	private IDictionary<int, MstScenarioChapterData> _scenarioChapter;
	public IDictionary<int, MstScenarioChapterData> scenarioChapter { get { if (_scenarioChapter == null) { _scenarioChapter = CreateDictionary("m_scenario_chapter", e => new MstScenarioChapterData(e), e => e.chapterId); } return _scenarioChapter; } }

	/// <summary>
	/// パートの章（同じ章番号ではメインの章を優先、無い場合はnull）
	/// </summary>
	public MstScenarioChapterData GetScenarioChapterData(int partId, int chapterNo)
	{
		// Several chapters may share a part and chapter number; all matches are gathered in table
		// order before one is chosen.
		var chapters = scenarioChapter.Values.Where(e => e.partId == partId && e.chapterNo == chapterNo).ToList();
		MstScenarioChapterData main = chapters.FirstOrDefault(e => e.GetChapterType() == APP_DEFINE.STORY.CHAPTER_TYPE.MAIN);
		// Falls back to the first match of any chapter type, and to null when nothing matches.
		return main ?? chapters.FirstOrDefault();
	}

	private IDictionary<int, MstScenarioStoryData> _scenarioStory;
	public IDictionary<int, MstScenarioStoryData> scenarioStory { get { if (_scenarioStory == null) { _scenarioStory = CreateDictionary("m_scenario_story", e => new MstScenarioStoryData(e), e => e.storyId); } return _scenarioStory; } }

	private IDictionary<int, MstScenarioStageGroupData> _scenarioStageGroupData;
	public IDictionary<int, MstScenarioStageGroupData> scenarioStageGroupData { get { if (_scenarioStageGroupData == null) { _scenarioStageGroupData = CreateDictionary("m_scenario_stage_group", e => new MstScenarioStageGroupData(e), e => e.stage_group_id); } return _scenarioStageGroupData; } }

	private IDictionary<int, MstScenarioStageData> _scenarioStage;
	/// <summary>
	/// ストーリーライブのステージ（無い場合はnull）
	/// </summary>
	public MstScenarioStageData GetMstScenarioStageDataOne(int stageId)
	{
		// This table is cached only through this method, keyed by stage_id with later duplicates
		// winning.
		if (_scenarioStage == null) { _scenarioStage = CreateDictionary("m_scenario_stage", e => new MstScenarioStageData(e), e => e.stage_id); }
		MstScenarioStageData data;
		_scenarioStage.TryGetValue(stageId, out data);
		return data;
	}

	private IDictionary<int, MstUnlockData> _unlock;
	public IDictionary<int, MstUnlockData> unlock { get { if (_unlock == null) { _unlock = CreateDictionary("m_unlock", e => new MstUnlockData(e), e => e.unlockId); } return _unlock; } }

	private IDictionary<int, MstUserStepData> _userStep;
	public IDictionary<int, MstUserStepData> userStep { get { if (_userStep == null) { _userStep = CreateDictionary("m_user_step", e => new MstUserStepData(e), e => e.stepId); } return _userStep; } }

	private IDictionary<int, MstUserRankData> _userRank;
	public IDictionary<int, MstUserRankData> userRank { get { if (_userRank == null) { _userRank = CreateDictionary("m_user_rank", e => new MstUserRankData(e), e => e.rank); } return _userRank; } }

	private IDictionary<int, MstTutorialData> _tutorial;
	/// <summary>
	/// チュートリアルのステップ [step_id]
	/// </summary>
	public IDictionary<int, MstTutorialData> tutorial { get { if (_tutorial == null) { _tutorial = CreateDictionary("m_tutorial", e => new MstTutorialData(e), e => e.tutorialStep); } return _tutorial; } }

	private List<MstSubTutorialData> _subTutorial;
	/// <summary>
	/// パネルのサブチュートリアル（sub_tutorial_id順）
	/// </summary>
	public List<MstSubTutorialData> GetSubTutorial(APP_DEFINE.PANEL_ID panelId)
	{
		// Sorted once at load time, so every filtered result comes back in subTutorialId order.
		if (_subTutorial == null) { _subTutorial = CreateList("m_sub_tutorial", e => new MstSubTutorialData(e)).OrderBy(e => e.subTutorialId).ToList(); }
		return _subTutorial.Where(e => e.panelId == panelId).ToList();
	}
	#endregion

	#region アドベンチャー（シナリオファイルから作るシーン）
	/// <summary>
	/// ストーリーのシーン [scene_id][sequence_no]（シナリオファイル読み込み時に作る）
	/// </summary>
	public IDictionary<int, IDictionary<int, MstSceneData>> sceneData { get; set; }

	/// <summary>
	/// キャラストーリーのシーン [scene_story_id][sequence_no]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstSceneStoryData>> sceneStoryData { get; set; }

	/// <summary>
	/// エピソードのシーン [scene_episode_id][sequence_no]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstSceneEpisodeData>> sceneEpisode { get; set; }

	public void CreateSceneData(MstSceneData data)
	{
		if (sceneData == null) { sceneData = new Dictionary<int, IDictionary<int, MstSceneData>>(); }
		if (!sceneData.ContainsKey(data.sceneId)) { sceneData.Add(data.sceneId, new Dictionary<int, MstSceneData>()); }
		// Called for each scene line while scenario files are read. It creates the outer and
		// per-scene dictionaries on first use and stores the line at its sequence number,
		// replacing any line already there.
		sceneData[data.sceneId][data.sequenceNo] = data;
	}

	public void CreateSceneStoryData(MstSceneStoryData data)
	{
		if (sceneStoryData == null) { sceneStoryData = new Dictionary<int, IDictionary<int, MstSceneStoryData>>(); }
		if (!sceneStoryData.ContainsKey(data.sceneId)) { sceneStoryData.Add(data.sceneId, new Dictionary<int, MstSceneStoryData>()); }
		// Same fill rule as CreateSceneData, for character-story scenes keyed by sceneId.
		sceneStoryData[data.sceneId][data.sequenceNo] = data;
	}

	public void CreateSceneEpisodeData(MstSceneEpisodeData data)
	{
		if (sceneEpisode == null) { sceneEpisode = new Dictionary<int, IDictionary<int, MstSceneEpisodeData>>(); }
		if (!sceneEpisode.ContainsKey(data.sceneEpisodeId)) { sceneEpisode.Add(data.sceneEpisodeId, new Dictionary<int, MstSceneEpisodeData>()); }
		// Same fill rule, keyed by sceneEpisodeId.
		sceneEpisode[data.sceneEpisodeId][data.sequenceNo] = data;
	}

	/// <summary>
	/// シーンの会話（sequence_no毎）
	/// </summary>
	public IDictionary<int, MstSceneData> GetStoryData(int sceneId)
	{
		// Throws if no scene has been created yet or the scene ID was never added; nothing here
		// loads scenes on demand.
		return sceneData[sceneId];
	}

	/// <summary>
	/// キャラストーリーのシーンの会話（sequence_no毎）
	/// </summary>
	public IDictionary<int, MstSceneData> GetStoryDataFromSceneStory(int sceneId)
	{
		// Builds a new dictionary on each call, with every value cast to MstSceneData. A missing
		// scene, or sceneStoryData still null, throws.
		return sceneStoryData[sceneId].ToDictionary(e => e.Key, e => (MstSceneData)e.Value);
	}

	/// <summary>
	/// エピソードの会話（sequence_no毎）
	/// </summary>
	public IDictionary<int, MstSceneEpisodeData> GetSceneEpisode(int sceneId)
	{
		// Like GetStoryData, throws when the episode scene was never added.
		return sceneEpisode[sceneId];
	}
	#endregion

	#region エンディング
	private IDictionary<int, MstEndingData> _ending;
	public IDictionary<int, MstEndingData> ending { get { if (_ending == null) { _ending = CreateDictionary("m_ending", e => new MstEndingData(e), e => e.endingId); } return _ending; } }

	/// <summary>
	/// Cast rows grouped into one list per ending, in table order.
	/// </summary>
	private IDictionary<int, List<MstEndingActorData>> _endingActor;
	/// <summary>
	/// エンディングのキャスト [ending_id]
	/// </summary>
	public IDictionary<int, List<MstEndingActorData>> endingActor { get { if (_endingActor == null) { _endingActor = ToGroupList(CreateList("m_ending_actor", e => new MstEndingActorData(e)), e => e.endingId); } return _endingActor; } }

	private List<MstEndingStaffRollData> _endingStaffRollList;
	/// <summary>
	/// Single loaded copy of the staff-roll rows, shared by endingStaffRoll and mEndingStaffRoll so
	/// that both hold the same record objects.
	/// </summary>
	private List<MstEndingStaffRollData> endingStaffRollList { get { if (_endingStaffRollList == null) { _endingStaffRollList = CreateList("m_ending_staff_roll", e => new MstEndingStaffRollData(e)); } return _endingStaffRollList; } }

	private IDictionary<int, List<MstEndingStaffRollData>> _endingStaffRoll;
	/// <summary>
	/// エンディングのスタッフロール [ending_id]
	/// </summary>
	public IDictionary<int, List<MstEndingStaffRollData>> endingStaffRoll { get { if (_endingStaffRoll == null) { _endingStaffRoll = ToGroupList(endingStaffRollList, e => e.endingId); } return _endingStaffRoll; } }

	private IDictionary<int, MstEndingStaffRollData> _mEndingStaffRoll;
	/// <summary>
	/// スタッフロールの全行（1から始まる行番号毎）
	/// </summary>
	public IDictionary<int, MstEndingStaffRollData> mEndingStaffRoll
	{
		get
		{
			if (_mEndingStaffRoll == null)
			{
				_mEndingStaffRoll = new Dictionary<int, MstEndingStaffRollData>();
				// Keys are 1-based positions in load order, not IDs from the table; three rows
				// become keys 1, 2 and 3.
				for (int i = 0; i < endingStaffRollList.Count; i++) { _mEndingStaffRoll.Add(i + 1, endingStaffRollList[i]); }
			}
			return _mEndingStaffRoll;
		}
	}

	private IDictionary<int, Dictionary<int, MstEndingStaffRollGroupData>> _endingStaffRollGroup;
	/// <summary>
	/// スタッフロールのグループ [ending_id][roll_group_id]
	/// </summary>
	public IDictionary<int, Dictionary<int, MstEndingStaffRollGroupData>> endingStaffRollGroup
	{
		get
		{
			if (_endingStaffRollGroup == null)
			{
				_endingStaffRollGroup = new Dictionary<int, Dictionary<int, MstEndingStaffRollGroupData>>();
				// Builds [ending_id][roll_group_id]; a repeated group ID within an ending keeps
				// the later row.
				foreach (var pair in ToGroup(CreateList("m_ending_staff_roll_group", e => new MstEndingStaffRollGroupData(e)), e => e.endingId, e => e.groupId)) { _endingStaffRollGroup.Add(pair.Key, pair.Value); }
			}
			return _endingStaffRollGroup;
		}
	}
	#endregion

	#region ギャラリー・ヘルプ・その他
	private IDictionary<int, MstPhotoData> _photo;
	public IDictionary<int, MstPhotoData> photo { get { if (_photo == null) { _photo = CreateDictionary("m_photo", e => new MstPhotoData(e), e => e.photoId); } return _photo; } }

	private IDictionary<int, MstPhotoGroupData> _photoGroup;
	public IDictionary<int, MstPhotoGroupData> photoGroup { get { if (_photoGroup == null) { _photoGroup = CreateDictionary("m_photo_group", e => new MstPhotoGroupData(e), e => e.photoGroupId); } return _photoGroup; } }

	private IDictionary<int, MstMovieData> _movie;
	public IDictionary<int, MstMovieData> movie { get { if (_movie == null) { _movie = CreateDictionary("m_movie", e => new MstMovieData(e), e => e.movieId); } return _movie; } }

	private IDictionary<int, MstHelpData> _help;
	public IDictionary<int, MstHelpData> help { get { if (_help == null) { _help = CreateDictionary("m_help", e => new MstHelpData(e), e => e.helpId); } return _help; } }

	/// <summary>
	/// ヘルプの項目（help_idで検索）
	/// </summary>
	public IDictionary<int, MstHelpItemData> mstHelpItemDataWithKeyValue(string helpId)
	{
		// Not cached: each call queries m_help_item by help_id and indexes the items by
		// helpItemId, with later duplicates winning.
		return ToDictionary(GetRows("m_help_item", "help_id", helpId).Select(e => new MstHelpItemData(e)), e => e.helpItemId);
	}

	private IDictionary<int, MstFaqData> _faq;
	public IDictionary<int, MstFaqData> faq { get { if (_faq == null) { _faq = CreateDictionary("m_faq", e => new MstFaqData(e), e => e.faqId); } return _faq; } }

	private IDictionary<int, MstTipsData> _tips;
	public IDictionary<int, MstTipsData> tips { get { if (_tips == null) { _tips = CreateDictionary("m_tips", e => new MstTipsData(e), e => e.tipsId); } return _tips; } }

	private IDictionary<int, MstMailContentData> _mailContent;
	public IDictionary<int, MstMailContentData> mailContent { get { if (_mailContent == null) { _mailContent = CreateDictionary("m_mail_content", e => new MstMailContentData(e), e => e.contentId); } return _mailContent; } }

	private List<MstRabitterData> _rabitter;
	/// <summary>
	/// 公開日時を過ぎたラビッター（新しい順）
	/// </summary>
	public List<MstRabitterData> GetViewRabitterData(DateTime now)
	{
		if (_rabitter == null) { _rabitter = CreateList("m_rabitter", e => new MstRabitterData(e)); }
		// Uses the time the caller passes rather than AppDateTime. Rows with the same openDate are
		// ordered by the higher rabitterId first.
		return _rabitter.Where(e => e.openDate <= now).OrderByDescending(e => e.openDate).ThenByDescending(e => e.rabitterId).ToList();
	}
	#endregion

	#region イベント共通
	private IDictionary<int, MstEventData> _mstEventData;
	public IDictionary<int, MstEventData> mstEventData { get { if (_mstEventData == null) { _mstEventData = CreateDictionary("m_event", e => new MstEventData(e), e => e.eventId); } return _mstEventData; } }

	/// <summary>
	/// イベント（無い場合はnull）
	/// </summary>
	public MstEventData GetEventData(int eventId)
	{
		MstEventData data;
		mstEventData.TryGetValue(eventId, out data);
		return data;
	}

	/// <summary>
	/// 開催期間中のイベント
	/// </summary>
	public List<MstEventData> GetOpeningEventData()
	{
		// Evaluated from the cached table on every call, so the result reflects each record's
		// isOpenDate at that moment; openEventIds builds on it.
		return mstEventData.Values.Where(e => e.isOpenDate).ToList();
	}

	/// <summary>
	/// 開催期間中のイベントID
	/// </summary>
	public List<int> openEventIds { get { return GetOpeningEventData().Select(e => e.eventId).ToList(); } }

	private IDictionary<int, MstEventItemData> _eventItem;
	public IDictionary<int, MstEventItemData> eventItem { get { if (_eventItem == null) { _eventItem = CreateDictionary("m_event_item", e => new MstEventItemData(e), e => e.itemId); } return _eventItem; } }

	/// <summary>
	/// イベントのアイテム [item_id]
	/// </summary>
	public Dictionary<int, MstEventItemData> GetEventItemFromEventId(int eventId)
	{
		// eventItem is keyed by itemId, so the filtered values have distinct itemIds and
		// ToDictionary cannot meet a duplicate.
		return eventItem.Values.Where(e => e.eventId == eventId).ToDictionary(e => e.itemId, e => e);
	}

	private IDictionary<int, IDictionary<int, MstEventStageData>> _eventStage;
	/// <summary>
	/// イベントのステージ [stage_group_id][stage_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventStageData>> eventStage { get { if (_eventStage == null) { _eventStage = ToNested(CreateList("m_event_stage", e => new MstEventStageData(e)), e => e.stage_group_id, e => e.stage_id); } return _eventStage; } }

	/// <summary>
	/// イベントのステージ（無い場合はnull）
	/// </summary>
	public MstEventStageData GetMstEventStageDataOne(int stageId)
	{
		// Same linear scan as GetMstStageDataOne, over the event stage groups.
		return eventStage.Values.SelectMany(e => e.Values).FirstOrDefault(e => e.stage_id == stageId);
	}

	private IDictionary<int, MstEventStageGroupData> _eventStageGroup;
	public IDictionary<int, MstEventStageGroupData> eventStageGroup { get { if (_eventStageGroup == null) { _eventStageGroup = CreateDictionary("m_event_stage_group", e => new MstEventStageGroupData(e), e => e.stage_group_id); } return _eventStageGroup; } }

	private List<MstEventStageRatioData> _eventStageRatio;
	/// <summary>
	/// イベントステージのドロップアイテム設定（無い場合はnull）
	/// </summary>
	public MstEventStageRatioData GetEventStageRatioData(int eventId, int stageId)
	{
		if (_eventStageRatio == null) { _eventStageRatio = CreateList("m_event_stage_ratio", e => new MstEventStageRatioData(e)); }
		return _eventStageRatio.FirstOrDefault(e => e.eventId == eventId && e.stageId == stageId);
	}

	private IDictionary<int, MstEventCostRatioData> _eventCostRatioData;
	/// <summary>
	/// ライブの消費倍率 [m_event_cost_ratio_id]
	/// </summary>
	public IDictionary<int, MstEventCostRatioData> eventCostRatioData { get { if (_eventCostRatioData == null) { _eventCostRatioData = CreateDictionary("m_event_cost_ratio", e => new MstEventCostRatioData(e), e => e.EventCostRatioId); } return _eventCostRatioData; } }

	/// <summary>
	/// イベントで選べる消費倍率
	/// </summary>
	public List<MstEventCostRatioData> GetEventCostRatioDataList(int eventId)
	{
		return eventCostRatioData.Values.Where(e => e.EventId == eventId).ToList();
	}

	private IDictionary<int, IDictionary<int, IDictionary<int, MstEventStorySceneData>>> _eventStoryScene;
	/// <summary>
	/// イベントストーリーの会話 [event_id][scene_id][sequence_no]
	/// </summary>
	public IDictionary<int, IDictionary<int, IDictionary<int, MstEventStorySceneData>>> eventStoryScene
	{
		get
		{
			if (_eventStoryScene == null)
			{
				_eventStoryScene = new Dictionary<int, IDictionary<int, IDictionary<int, MstEventStorySceneData>>>();
				foreach (var pair in ToGroupList(CreateList("m_event_story_scene", e => new MstEventStorySceneData(e)), e => e.eventId))
				{
					// Splits the rows by event, then each event's rows into
					// [scene_id][sequence_no]; a repeated sequence number within a scene keeps the
					// later line.
					_eventStoryScene.Add(pair.Key, ToNested(pair.Value, e => e.sceneId, e => e.sequenceNo));
				}
			}
			return _eventStoryScene;
		}
	}

	/// <summary>
	/// イベントストーリーの会話（sequence_no毎、無い場合は空）
	/// </summary>
	public IDictionary<int, MstEventStorySceneData> GetEventStoryScene(int eventId, int sceneId)
	{
		// Both levels are checked, so a missing event or scene gives a new empty dictionary
		// instead of throwing.
		if (!eventStoryScene.ContainsKey(eventId) || !eventStoryScene[eventId].ContainsKey(sceneId)) { return new Dictionary<int, MstEventStorySceneData>(); }
		return eventStoryScene[eventId][sceneId];
	}

	private IDictionary<int, IDictionary<int, MstEventSpecialStoryData>> _eventSpecialStoryData;
	/// <summary>
	/// イベントの特別ストーリー [event_id][special_story_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventSpecialStoryData>> eventSpecialStoryData { get { if (_eventSpecialStoryData == null) { _eventSpecialStoryData = ToNested(CreateList("m_event_special_story", e => new MstEventSpecialStoryData(e)), e => e.eventId, e => e.specialStoryId); } return _eventSpecialStoryData; } }

	private List<MstEventBackgroundData> _eventBackground;
	/// <summary>
	/// イベントの現在の背景（切り替え日時を過ぎた最新のもの、無い場合はnull）
	/// </summary>
	public MstEventBackgroundData GetCurrentEventBackground(int eventId)
	{
		if (_eventBackground == null) { _eventBackground = CreateList("m_event_background", e => new MstEventBackgroundData(e)); }
		// Picks the latest changeDate that is not after now. OrderBy is stable, so among rows with
		// equal dates the later row in table order wins. Returns null before the first change
		// date.
		return _eventBackground.Where(e => e.eventId == eventId && e.changeDate <= AppDateTime.Now).OrderBy(e => e.changeDate).LastOrDefault();
	}

	private List<MstEventHomeButtonData> _eventHomeButton;
	/// <summary>
	/// ホームに表示する開催中イベントのボタン（無い場合はnull）
	/// </summary>
	public MstEventHomeButtonData GetCurrentEventHomeData()
	{
		if (_eventHomeButton == null) { _eventHomeButton = CreateList("m_event_home_button", e => new MstEventHomeButtonData(e)); }
		// Returns the first row in table order whose open window contains the current time, even
		// when several windows overlap.
		return _eventHomeButton.FirstOrDefault(e => AppDateTime.IsWithIn(e.OpenDate, e.CloseDate));
	}

	private IDictionary<int, IDictionary<APP_DEFINE.EVENT.PANEL_ID, List<MstEventSubTutorialData>>> _eventSubTutorialData;
	/// <summary>
	/// イベントのサブチュートリアル [event_id][event_panel_id]
	/// </summary>
	public IDictionary<int, IDictionary<APP_DEFINE.EVENT.PANEL_ID, List<MstEventSubTutorialData>>> eventSubTutorialData
	{
		get
		{
			if (_eventSubTutorialData == null)
			{
				_eventSubTutorialData = new Dictionary<int, IDictionary<APP_DEFINE.EVENT.PANEL_ID, List<MstEventSubTutorialData>>>();
				foreach (MstEventSubTutorialData data in CreateList("m_event_sub_tutorial", e => new MstEventSubTutorialData(e)))
				{
					if (!_eventSubTutorialData.ContainsKey(data.eventId)) { _eventSubTutorialData.Add(data.eventId, new Dictionary<APP_DEFINE.EVENT.PANEL_ID, List<MstEventSubTutorialData>>()); }
					var panels = _eventSubTutorialData[data.eventId];
					if (!panels.ContainsKey(data.eventPanelId)) { panels.Add(data.eventPanelId, new List<MstEventSubTutorialData>()); }
					// Groups by event and then by panel. Unlike the dictionary groupings, every
					// row is kept, in table order, and none is overwritten.
					panels[data.eventPanelId].Add(data);
				}
			}
			return _eventSubTutorialData;
		}
	}

	/// <summary>
	/// イベント・イベント種別・パネル・表示タイミングが一致するサブチュートリアル（イベントID 0、種別NONEは共通、表示タイミング0はすべてのタイミング: EventSubTutorialModelが自分で絞る）
	/// </summary>
	public List<MstEventSubTutorialData> GetEventSubTutorialData(int eventId, APP_DEFINE.EVENT.EVENT_TYPE eventType, APP_DEFINE.EVENT.PANEL_ID eventPanelId, int displayTiming)
	{
		if (!eventSubTutorialData.ContainsKey(eventId) || !eventSubTutorialData[eventId].ContainsKey(eventPanelId)) { return new List<MstEventSubTutorialData>(); }
		// Matches the exact event ID and event type passed in, with no fallback, so shared entries
		// under ID 0 or type NONE come back only when those values are passed.
		return eventSubTutorialData[eventId][eventPanelId].Where(e => e.eventType == eventType && (displayTiming == 0 || e.displayTiming == displayTiming)).ToList();
	}

	private IDictionary<int, MstEventSkillData> _eventSkillData;
	public IDictionary<int, MstEventSkillData> eventSkillData { get { if (_eventSkillData == null) { _eventSkillData = CreateDictionary("m_event_skill", e => new MstEventSkillData(e), e => e.eventSkillId); } return _eventSkillData; } }

	private IDictionary<int, List<MstEventSkillCharaData>> _eventSkillChara;
	private IDictionary<int, List<MstEventSkillCharaData>> eventSkillChara { get { if (_eventSkillChara == null) { _eventSkillChara = ToGroupList(CreateList("m_event_skill_chara", e => new MstEventSkillCharaData(e)), e => e.CharaId); } return _eventSkillChara; } }

	/// <summary>
	/// キャラのイベントスキル [event_id]
	/// </summary>
	public IDictionary<int, List<MstEventSkillData>> GetEventSkillCharaDatas(int charaId)
	{
		IDictionary<int, List<MstEventSkillData>> dict = new Dictionary<int, List<MstEventSkillData>>();
		// A character with no link rows gets an empty dictionary, never null.
		if (!eventSkillChara.ContainsKey(charaId)) { return dict; }
		foreach (MstEventSkillCharaData skillChara in eventSkillChara[charaId])
		{
			// Links whose event skill is missing are skipped, so they count neither here nor in
			// IsHaveEventSkill.
			if (!eventSkillData.ContainsKey(skillChara.EventSkillId)) { continue; }
			MstEventSkillData skillData = eventSkillData[skillChara.EventSkillId];
			// Groups the resolved skills by their event, in link order.
			if (!dict.ContainsKey(skillData.eventId)) { dict.Add(skillData.eventId, new List<MstEventSkillData>()); }
			dict[skillData.eventId].Add(skillData);
		}
		return dict;
	}

	/// <summary>
	/// イベントスキルを持つキャラか
	/// </summary>
	public bool IsHaveEventSkill(int charaId)
	{
		// Builds the whole grouping only to test its size. The result is true only when at least
		// one link resolves to an existing event skill.
		return GetEventSkillCharaDatas(charaId).Count > 0;
	}

	private IDictionary<int, MstEventExchangeData> _mstEventExchangeData;
	/// <summary>
	/// イベントの交換所 [exchange_id]
	/// </summary>
	public IDictionary<int, MstEventExchangeData> mstEventExchangeData { get { if (_mstEventExchangeData == null) { _mstEventExchangeData = CreateDictionary("m_event_exchange", e => new MstEventExchangeData(e), e => e.exchangeId); } return _mstEventExchangeData; } }

	/// <summary>
	/// イベントの交換所（event_idで検索）
	/// </summary>
	public IDictionary<int, MstEventExchangeData> mstEventExchangeDataWithKeyValue(string eventId)
	{
		// Queries the database on every call, unlike the cached mstEventExchangeData; the event ID
		// is passed as the string used in the comparison.
		return ToDictionary(GetRows("m_event_exchange", "event_id", eventId).Select(e => new MstEventExchangeData(e)), e => e.exchangeId);
	}

	/// <summary>
	/// イベントのランキング報酬（event_idで検索）
	/// </summary>
	public IDictionary<int, MstEventRankingData> mstEventRankingDataWithKeyValue(string eventId)
	{
		return ToDictionary(GetRows("m_event_ranking", "event_id", eventId).Select(e => new MstEventRankingData(e)), e => e.rankingId);
	}

	/// <summary>
	/// イベントのランキング種別の報酬
	/// </summary>
	public IDictionary<int, MstEventRankingData> mstEventRankingDataInType(string eventId, int rankingType)
	{
		// Runs the uncached ranking query on every call, then keeps only rows of the requested
		// ranking type.
		return mstEventRankingDataWithKeyValue(eventId).Where(e => e.Value.rankingType == rankingType).ToDictionary(e => e.Key, e => e.Value);
	}

	private IDictionary<int, IDictionary<int, MstEventExchangeItemData>> _exchangeItem;
	/// <summary>
	/// イベントアイテムの交換 [event_id][id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventExchangeItemData>> exchangeItem { get { if (_exchangeItem == null) { _exchangeItem = ToNested(CreateList("m_event_exchange_item", e => new MstEventExchangeItemData(e)), e => e.eventId, e => e.id); } return _exchangeItem; } }

	/// <summary>
	/// イベントアイテムの交換（無い場合は空）
	/// </summary>
	public IDictionary<int, MstEventExchangeItemData> GetExchangeItem(int eventId)
	{
		// Returns the cached inner dictionary when the event exists; otherwise a new empty one on
		// each call.
		if (exchangeItem.ContainsKey(eventId)) { return exchangeItem[eventId]; }
		return new Dictionary<int, MstEventExchangeItemData>();
	}

	/// <summary>
	/// Keyed by event, so only one selection row per event survives, the later one.
	/// </summary>
	private IDictionary<int, MstEventCharaSelectData> _eventCharaSelect;
	/// <summary>
	/// イベントのキャラ選択 [event_id]
	/// </summary>
	public IDictionary<int, MstEventCharaSelectData> eventCharaSelect { get { if (_eventCharaSelect == null) { _eventCharaSelect = CreateDictionary("m_event_chara_select", e => new MstEventCharaSelectData(e), e => e.eventId); } return _eventCharaSelect; } }
	#endregion

	#region コレクトイベント
	private IDictionary<int, IDictionary<int, IDictionary<int, MstEventCollectData>>> _eventCollect;
	/// <summary>
	/// 収集楽曲 [event_id][date_count][stage_group_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, IDictionary<int, MstEventCollectData>>> eventCollect
	{
		get
		{
			if (_eventCollect == null)
			{
				_eventCollect = new Dictionary<int, IDictionary<int, IDictionary<int, MstEventCollectData>>>();
				foreach (var pair in ToGroupList(CreateList("m_event_collect", e => new MstEventCollectData(e)), e => e.eventId))
				{
					// Each event's rows become [date_count][stage_group_id], with later duplicates
					// winning.
					_eventCollect.Add(pair.Key, ToNested(pair.Value, e => e.dateCount, e => e.stageGroupId));
				}
			}
			return _eventCollect;
		}
	}

	/// <summary>
	/// 収集楽曲（無い場合はnull）
	/// </summary>
	public MstEventCollectData GetEventCollectData(int eventId, int dateCount, int stageGroupId)
	{
		// Checks all three levels, so a missing event, day count or stage group yields null
		// instead of KeyNotFoundException.
		if (!eventCollect.ContainsKey(eventId) || !eventCollect[eventId].ContainsKey(dateCount) || !eventCollect[eventId][dateCount].ContainsKey(stageGroupId)) { return null; }
		return eventCollect[eventId][dateCount][stageGroupId];
	}

	/// <summary>
	/// 属性の収集アイテムID（無い場合は0）
	/// </summary>
	public int GetEventItemIdFromColectData(int eventId, OtoAttribute.ATTRIB attribute)
	{
		if (!eventCollect.ContainsKey(eventId)) { return 0; }
		// Searches every day and stage group of the event and returns the first record with the
		// attribute, in enumeration order. A return of 0 also means no match.
		MstEventCollectData data = eventCollect[eventId].Values.SelectMany(e => e.Values).FirstOrDefault(e => e.mainAttribute == attribute);
		return data == null ? 0 : data.lostItemId;
	}
	#endregion

	#region ミッションイベント（エリアミッション）
	private IDictionary<int, MstEventMissionData> _eventMissionData;
	/// <summary>
	/// Keyed by eventId, so each event has one mission row, the later one on duplicates.
	/// </summary>
	public IDictionary<int, MstEventMissionData> eventMissionData { get { if (_eventMissionData == null) { _eventMissionData = CreateDictionary("m_event_mission", e => new MstEventMissionData(e), e => e.eventId); } return _eventMissionData; } }

	private IDictionary<int, IDictionary<int, MstEventMissionAreaData>> _eventMissionAreaData;
	/// <summary>
	/// エリア [event_id][area_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventMissionAreaData>> eventMissionAreaData { get { if (_eventMissionAreaData == null) { _eventMissionAreaData = ToNested(CreateList("m_event_mission_area", e => new MstEventMissionAreaData(e)), e => e.eventId, e => e.areaId); } return _eventMissionAreaData; } }

	private IDictionary<int, IDictionary<int, MstEventMissionMapData>> _eventMissionMapData;
	/// <summary>
	/// マップ [event_id][map_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventMissionMapData>> eventMissionMapData { get { if (_eventMissionMapData == null) { _eventMissionMapData = ToNested(CreateList("m_event_mission_map", e => new MstEventMissionMapData(e)), e => e.eventId, e => e.mapId); } return _eventMissionMapData; } }

	private IDictionary<int, IDictionary<int, MstEventMissionContentData>> _eventMissionContentData;
	/// <summary>
	/// ミッション [event_id][mission_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventMissionContentData>> eventMissionContentData { get { if (_eventMissionContentData == null) { _eventMissionContentData = ToNested(CreateList("m_event_mission_content", e => new MstEventMissionContentData(e)), e => e.eventId, e => e.missionId); } return _eventMissionContentData; } }
	#endregion

	#region アピールイベント
	private IDictionary<int, MstEventAppealData> _eventAppealData;
	/// <summary>
	/// Keyed by eventId like the mission table, one row per event.
	/// </summary>
	public IDictionary<int, MstEventAppealData> eventAppealData { get { if (_eventAppealData == null) { _eventAppealData = CreateDictionary("m_event_appeal", e => new MstEventAppealData(e), e => e.eventId); } return _eventAppealData; } }

	private IDictionary<int, IDictionary<int, MstEventAppealMapData>> _eventAppealMapData;
	/// <summary>
	/// マップ [event_id][map_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventAppealMapData>> eventAppealMapData { get { if (_eventAppealMapData == null) { _eventAppealMapData = ToNested(CreateList("m_event_appeal_map", e => new MstEventAppealMapData(e)), e => e.eventId, e => e.mapId); } return _eventAppealMapData; } }

	private IDictionary<int, IDictionary<int, MstEventAppealContentData>> _eventAppealContentData;
	/// <summary>
	/// ミッション [event_id][mission_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventAppealContentData>> eventAppealContentData { get { if (_eventAppealContentData == null) { _eventAppealContentData = ToNested(CreateList("m_event_appeal_content", e => new MstEventAppealContentData(e)), e => e.eventId, e => e.missionId); } return _eventAppealContentData; } }
	#endregion

	#region ツアーイベント
	private IDictionary<int, MstEventTourData> _eventTourData;
	public IDictionary<int, MstEventTourData> eventTourData { get { if (_eventTourData == null) { _eventTourData = CreateDictionary("m_event_tour", e => new MstEventTourData(e), e => e.eventId); } return _eventTourData; } }

	private IDictionary<int, IDictionary<int, MstEventTourArea>> _eventTourAreaData;
	/// <summary>
	/// エリア [event_id][tour_area_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventTourArea>> eventTourAreaData { get { if (_eventTourAreaData == null) { _eventTourAreaData = ToNested(CreateList("m_event_tour_area", e => new MstEventTourArea(e)), e => e.eventId, e => e.tourAreaId); } return _eventTourAreaData; } }

	private IDictionary<int, IDictionary<int, MstEventTourMissionData>> _eventTourMissionData;
	/// <summary>
	/// ミッション [event_id][tour_mission_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventTourMissionData>> eventTourMissionData { get { if (_eventTourMissionData == null) { _eventTourMissionData = ToNested(CreateList("m_event_tour_mission", e => new MstEventTourMissionData(e)), e => e.eventId, e => e.tourMissionId); } return _eventTourMissionData; } }
	#endregion

	#region ゲリラライブ
	private IDictionary<int, Dictionary<int, MstEventGuerrillaRankData>> _guerrillaEventRankData;
	/// <summary>
	/// ランク [event_id][rank]
	/// </summary>
	public IDictionary<int, Dictionary<int, MstEventGuerrillaRankData>> guerrillaEventRankData
	{
		get
		{
			if (_guerrillaEventRankData == null)
			{
				_guerrillaEventRankData = new Dictionary<int, Dictionary<int, MstEventGuerrillaRankData>>();
				foreach (var pair in ToGroup(CreateList("m_event_guerrilla_rank", e => new MstEventGuerrillaRankData(e)), e => e.eventId, e => e.rank)) { _guerrillaEventRankData.Add(pair.Key, pair.Value); }
			}
			return _guerrillaEventRankData;
		}
	}

	private IDictionary<int, Dictionary<int, MstGuerrillaTimetableData>> _guerrillaTimetable;
	/// <summary>
	/// 開催時間割 [day_id(曜日)][guerrilla_id]
	/// </summary>
	public IDictionary<int, Dictionary<int, MstGuerrillaTimetableData>> guerrillaTimetable
	{
		get
		{
			if (_guerrillaTimetable == null)
			{
				_guerrillaTimetable = new Dictionary<int, Dictionary<int, MstGuerrillaTimetableData>>();
				// Builds [day_id][guerrilla_id]; a repeated guerrilla ID on the same day keeps the
				// later row.
				foreach (var pair in ToGroup(CreateList("m_guerrilla_timetable", e => new MstGuerrillaTimetableData(e)), e => e.dayId, e => e.guerrillaId)) { _guerrillaTimetable.Add(pair.Key, pair.Value); }
			}
			return _guerrillaTimetable;
		}
	}
	#endregion

	#region ビンゴイベント
	private IDictionary<int, MstEventBingoData> _bingoData;
	public IDictionary<int, MstEventBingoData> bingoData { get { if (_bingoData == null) { _bingoData = CreateDictionary("m_event_bingo", e => new MstEventBingoData(e), e => e.eventId); } return _bingoData; } }

	private IDictionary<int, IDictionary<int, MstEventBingoCardData>> _eventBingoCard;
	/// <summary>
	/// ビンゴカード [event_id][card_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventBingoCardData>> eventBingoCard { get { if (_eventBingoCard == null) { _eventBingoCard = ToNested(CreateList("m_event_bingo_card", e => new MstEventBingoCardData(e)), e => e.eventId, e => e.bingoCardId); } return _eventBingoCard; } }

	/// <summary>
	/// Grids per card, sorted by gridNo before grouping. Because ToGroupList keeps input order,
	/// each card's list is in grid order.
	/// </summary>
	private IDictionary<int, List<MstEventBingoGridData>> _eventBingoGrid;
	/// <summary>
	/// ビンゴカードのマス [card_id]（grid_no順）
	/// </summary>
	public IDictionary<int, List<MstEventBingoGridData>> eventBingoGrid { get { if (_eventBingoGrid == null) { _eventBingoGrid = ToGroupList(CreateList("m_event_bingo_grid", e => new MstEventBingoGridData(e)).OrderBy(e => e.gridNo), e => e.bingoCardId); } return _eventBingoGrid; } }

	private IDictionary<int, IDictionary<int, MstEventBingoListData>> _eventBingoItemList;
	/// <summary>
	/// ビンゴのライン報酬 [card_id][bingo_no]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventBingoListData>> eventBingoItemList { get { if (_eventBingoItemList == null) { _eventBingoItemList = ToNested(CreateList("m_event_bingo_list", e => new MstEventBingoListData(e)), e => e.bingoCardId, e => e.bingoNo); } return _eventBingoItemList; } }

	private IDictionary<int, Dictionary<int, MstEventBingoStoryMapData>> _bingoStoryMapData;
	/// <summary>
	/// ビンゴストーリーのマップ [event_id][map_id]
	/// </summary>
	public IDictionary<int, Dictionary<int, MstEventBingoStoryMapData>> bingoStoryMapData
	{
		get
		{
			if (_bingoStoryMapData == null)
			{
				_bingoStoryMapData = new Dictionary<int, Dictionary<int, MstEventBingoStoryMapData>>();
				foreach (var pair in ToGroup(CreateList("m_event_bingo_story_map", e => new MstEventBingoStoryMapData(e)), e => e.eventId, e => e.mapId)) { _bingoStoryMapData.Add(pair.Key, pair.Value); }
			}
			return _bingoStoryMapData;
		}
	}

	public MstEventBingoStoryMapData GetBingoStoryMapData(int eventId, int mapId)
	{
		// Throws KeyNotFoundException when the event or the map is missing; there is no null
		// fallback.
		return bingoStoryMapData[eventId][mapId];
	}

	private IDictionary<int, IDictionary<int, IDictionary<int, MstEventBingoStorySceneData>>> _bingoStoryScene;
	/// <summary>
	/// ビンゴストーリーの会話（sequence_no毎、無い場合は空）
	/// </summary>
	public IDictionary<int, MstEventBingoStorySceneData> GetBingoStoryScene(int eventId, int sceneId)
	{
		// Builds the [event_id][scene_id][sequence_no] cache on the first call of this method,
		// since no property exposes it.
		if (_bingoStoryScene == null)
		{
			_bingoStoryScene = new Dictionary<int, IDictionary<int, IDictionary<int, MstEventBingoStorySceneData>>>();
			foreach (var pair in ToGroupList(CreateList("m_event_bingo_story_scene", e => new MstEventBingoStorySceneData(e)), e => e.eventId))
			{
				_bingoStoryScene.Add(pair.Key, ToNested(pair.Value, e => e.sceneId, e => e.sequenceNo));
			}
		}
		// A missing event or scene returns a new empty dictionary.
		if (!_bingoStoryScene.ContainsKey(eventId) || !_bingoStoryScene[eventId].ContainsKey(sceneId)) { return new Dictionary<int, MstEventBingoStorySceneData>(); }
		return _bingoStoryScene[eventId][sceneId];
	}

	/// <summary>
	/// ビンゴイベントで使うアイテム [item_id]
	/// </summary>
	public IDictionary<int, MstEventItemData> GetAllBingoEventItemData(int eventId)
	{
		// Returns the same result as GetEventItemFromEventId; nothing here restricts the items to
		// bingo.
		return GetEventItemFromEventId(eventId);
	}

	private List<MstEventBingoGachaData> _bingoGacha;
	/// <summary>
	/// 開催期間中のビンゴガチャ [event_bingo_gacha_id]
	/// </summary>
	public IDictionary<int, MstEventBingoGachaData> GetActiveBingoGachaData(int eventId)
	{
		if (_bingoGacha == null) { _bingoGacha = CreateList("m_event_bingo_gacha", e => new MstEventBingoGachaData(e)); }
		// Throws ArgumentException if two open rows of the event share a bingoGachaId, since
		// ToDictionary rejects duplicate keys.
		return _bingoGacha.Where(e => e.eventId == eventId && e.isOpenEventData).ToDictionary(e => e.bingoGachaId, e => e);
	}

	private IDictionary<int, IDictionary<int, List<MstEventBingoGachaItemData>>> _bingoGachaItemData;
	/// <summary>
	/// ビンゴガチャの景品 [event_bingo_gacha_data_id][rare_rank]
	/// </summary>
	public IDictionary<int, IDictionary<int, List<MstEventBingoGachaItemData>>> bingoGachaItemData
	{
		get
		{
			if (_bingoGachaItemData == null)
			{
				_bingoGachaItemData = new Dictionary<int, IDictionary<int, List<MstEventBingoGachaItemData>>>();
				foreach (var pair in ToGroupList(CreateList("m_event_bingo_gacha_item", e => new MstEventBingoGachaItemData(e)), e => e.bingoGachaDataId))
				{
					// Splits each gacha's prizes again into lists per rareRank, keeping table
					// order within each rank.
					_bingoGachaItemData.Add(pair.Key, ToGroupList(pair.Value, e => e.rareRank));
				}
			}
			return _bingoGachaItemData;
		}
	}

	/// <summary>
	/// ビンゴガチャの景品（無い場合はnull）
	/// </summary>
	public MstEventBingoGachaItemData GetBingoGachaItemData(int bingoGachaDataId, int bingoGachaUniqueId)
	{
		if (!bingoGachaItemData.ContainsKey(bingoGachaDataId)) { return null; }
		// Searches every rarity of the gacha for the unique ID; returns null when the gacha or the
		// prize is missing.
		return bingoGachaItemData[bingoGachaDataId].Values.SelectMany(e => e).FirstOrDefault(e => e.bingoGachaUniqueId == bingoGachaUniqueId);
	}
	#endregion

	#region ボックスガチャ
	private List<MstEventBoxGachaData> _eventBoxGacha;
	/// <summary>
	/// イベントのボックスガチャ [id]（無い場合はnull）
	/// </summary>
	public IDictionary<int, MstEventBoxGachaData> GetEventBoxGachaDictionary(int eventId)
	{
		if (_eventBoxGacha == null) { _eventBoxGacha = CreateList("m_event_box_gacha", e => new MstEventBoxGachaData(e)); }
		var dict = _eventBoxGacha.Where(e => e.eventId == eventId).ToDictionary(e => e.id, e => e);
		// Unlike most lookups here, an event with no box gacha gives null rather than an empty
		// dictionary. A duplicate id within the event throws ArgumentException.
		return dict.Count == 0 ? null : dict;
	}

	private List<MstEventBoxGachaStepData> _eventBoxGachaStep;
	/// <summary>
	/// Sorted by stepNo once at load, which makes the first match in the lookups below the lowest
	/// step.
	/// </summary>
	private List<MstEventBoxGachaStepData> eventBoxGachaStep { get { if (_eventBoxGachaStep == null) { _eventBoxGachaStep = CreateList("m_event_box_gacha_step", e => new MstEventBoxGachaStepData(e)).OrderBy(e => e.stepNo).ToList(); } return _eventBoxGachaStep; } }

	/// <summary>
	/// ボックスガチャの段階 [id]（step_no順）
	/// </summary>
	public IDictionary<int, MstEventBoxGachaStepData> GetEventBoxGachaStepDictionary(int eventBoxGachaId)
	{
		return eventBoxGachaStep.Where(e => e.eventBoxGachaId == eventBoxGachaId).ToDictionary(e => e.id, e => e);
	}

	/// <summary>
	/// ボックスガチャの段階（無い場合はnull）
	/// </summary>
	public MstEventBoxGachaStepData GetEventBoxGachaStep(int eventBoxGachaId, int stepId)
	{
		// Finds a step by its id within the gacha by scanning the sorted list; returns null if
		// absent.
		return eventBoxGachaStep.FirstOrDefault(e => e.eventBoxGachaId == eventBoxGachaId && e.id == stepId);
	}

	/// <summary>
	/// ボックスガチャの最初の段階（無い場合はnull）
	/// </summary>
	public MstEventBoxGachaStepData GetEventBoxGachaFirstStep(int eventBoxGachaId)
	{
		// The first row for the gacha in stepNo order; steps with equal stepNo keep table order.
		return eventBoxGachaStep.FirstOrDefault(e => e.eventBoxGachaId == eventBoxGachaId);
	}

	private List<MstEventBoxGachaItemData> _eventBoxGachaItem;
	/// <summary>
	/// ボックスの景品（order_no順）
	/// </summary>
	public List<MstEventBoxGachaItemData> GetEventBoxGachaItemList(int eventBoxGachaDataId)
	{
		// Sorted by orderNo when cached, so each filtered list comes back in that order.
		if (_eventBoxGachaItem == null) { _eventBoxGachaItem = CreateList("m_event_box_gacha_item", e => new MstEventBoxGachaItemData(e)).OrderBy(e => e.orderNo).ToList(); }
		return _eventBoxGachaItem.Where(e => e.eventBoxGachaDataId == eventBoxGachaDataId).ToList();
	}

	/// <summary>
	/// ボックスの景品 [id]
	/// </summary>
	public IDictionary<int, MstEventBoxGachaItemData> GetEventBoxGachaItemDictionary(int eventBoxGachaDataId)
	{
		// Indexes the ordered prize list by id; a duplicate id throws ArgumentException.
		return GetEventBoxGachaItemList(eventBoxGachaDataId).ToDictionary(e => e.id, e => e);
	}
	#endregion

	#region ループイベント
	private IDictionary<int, IDictionary<int, MstEventLoopListData>> _eventLoopListData;
	/// <summary>
	/// セットリスト [event_id][stage_number]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventLoopListData>> eventLoopListData { get { if (_eventLoopListData == null) { _eventLoopListData = ToNested(CreateList("m_event_loop_list", e => new MstEventLoopListData(e)), e => e.EventId, e => e.StageNumber); } return _eventLoopListData; } }

	private IDictionary<int, List<MstEventLoopEffectData>> _eventLoopEffectData;
	/// <summary>
	/// ステージ演出 [event_id]
	/// </summary>
	public IDictionary<int, List<MstEventLoopEffectData>> eventLoopEffectData { get { if (_eventLoopEffectData == null) { _eventLoopEffectData = ToGroupList(CreateList("m_event_loop_effect", e => new MstEventLoopEffectData(e)), e => e.EventId); } return _eventLoopEffectData; } }

	/// <summary>
	/// 周回・ステージ番号のステージ演出（無い場合はnull）
	/// </summary>
	public MstEventLoopEffectData GetLoopEventEffectData(int eventId, int round, int stageNumber)
	{
		if (!eventLoopEffectData.ContainsKey(eventId)) { return null; }
		// Returns the first effect in table order that matches both round and stage number; null
		// when the event has no effects or nothing matches.
		return eventLoopEffectData[eventId].FirstOrDefault(e => e.Round == round && e.StageNumber == stageNumber);
	}

	private IDictionary<int, IDictionary<int, MstEventLoopRewardData>> _eventLoopRewardData;
	/// <summary>
	/// 周回報酬 [event_id][round]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventLoopRewardData>> eventLoopRewardData { get { if (_eventLoopRewardData == null) { _eventLoopRewardData = ToNested(CreateList("m_event_loop_reward", e => new MstEventLoopRewardData(e)), e => e.EventId, e => e.Round); } return _eventLoopRewardData; } }

	/// <summary>
	/// 周回の報酬（その周回が無い場合は、それ以前で繰り返し指定のある最後の周回、無い場合はnull）
	/// </summary>
	public MstEventLoopRewardData GetLoopRewardData(int eventId, int round)
	{
		if (!eventLoopRewardData.ContainsKey(eventId)) { return null; }
		var rewards = eventLoopRewardData[eventId];
		// A row for the exact round wins even if it is not marked as repeating.
		if (rewards.ContainsKey(round)) { return rewards[round]; }
		// Otherwise takes the repeating row with the highest round not above the requested one.
		// Example: rows for rounds 1, 3 (repeat) and 5 (not repeat); round 4 gives 3, round 7 also
		// gives 3, and round 0 gives null.
		return rewards.Values.Where(e => e.IsRepeat && e.Round <= round).OrderBy(e => e.Round).LastOrDefault();
	}

	private List<MstEventLoopRoundEffectData> _eventLoopRoundEffect;
	/// <summary>
	/// 周回の演出（開始～終了周回、終了後は繰り返し周期で適用、無い場合はnull）
	/// </summary>
	public MstEventLoopRoundEffectData GetLoopRoundEffectData(int eventId, int round)
	{
		if (_eventLoopRoundEffect == null) { _eventLoopRoundEffect = CreateList("m_event_loop_round_effect", e => new MstEventLoopRoundEffectData(e)); }
		return _eventLoopRoundEffect.FirstOrDefault(e =>
		{
			// Rows of other events, and rounds before StartRound, never match.
			if (e.EventId != eventId || round < e.StartRound) { return false; }
			if (round <= e.EndRound) { return true; }
			// Past EndRound, the round is folded back by the period. Example: StartRound 2,
			// EndRound 4, RepeatPeriod 5; round 7 gives 2+5%5=2 and matches, round 10 gives
			// 2+8%5=5 and does not, so the effect runs in rounds 2-4, 7-9 and 12-14. A period of 0
			// or less means no repeat.
			return e.RepeatPeriod > 0 && e.StartRound + (round - e.StartRound) % e.RepeatPeriod <= e.EndRound;
		});
	}
	#endregion

	#region メドレーイベント
	private IDictionary<int, IDictionary<int, MstEventMedleyGroupData>> _medleyGroupData;
	/// <summary>
	/// メドレーのグループ [event_id][medley_group_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventMedleyGroupData>> medleyGroupData { get { if (_medleyGroupData == null) { _medleyGroupData = ToNested(CreateList("m_event_medley_group", e => new MstEventMedleyGroupData(e)), e => e.eventId, e => e.medleyGroupId); } return _medleyGroupData; } }

	private IDictionary<int, IDictionary<int, MstEventMedleyListData>> _medleyListData;
	/// <summary>
	/// メドレーのセットリスト [medley_group_id][difficulty]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstEventMedleyListData>> medleyListData { get { if (_medleyListData == null) { _medleyListData = ToNested(CreateList("m_event_medley_list", e => new MstEventMedleyListData(e)), e => e.medleyGroupId, e => e.difficulty); } return _medleyListData; } }

	private IDictionary<int, MstEventMedleyMissionData> _medleyMissionData;
	public IDictionary<int, MstEventMedleyMissionData> medleyMissionData { get { if (_medleyMissionData == null) { _medleyMissionData = CreateDictionary("m_event_medley_mission", e => new MstEventMedleyMissionData(e), e => e.medleyMissionId); } return _medleyMissionData; } }
	#endregion

	#region もふもふ（ミニゲーム）
	private IDictionary<int, MstEventMofuChara> _eventMofuChara;
	public IDictionary<int, MstEventMofuChara> EventMofuChara { get { if (_eventMofuChara == null) { _eventMofuChara = CreateDictionary("m_event_mofu_chara", e => new MstEventMofuChara(e), e => e.MofuCharaId); } return _eventMofuChara; } }

	private IDictionary<int, MstEventMofuItem> _eventMofuItem;
	public IDictionary<int, MstEventMofuItem> EventMofuItem { get { if (_eventMofuItem == null) { _eventMofuItem = CreateDictionary("m_event_mofu_item", e => new MstEventMofuItem(e), e => e.ItemId); } return _eventMofuItem; } }

	private IDictionary<int, MstEventMofuExchangeItem> _eventMofuExchangeItem;
	public IDictionary<int, MstEventMofuExchangeItem> EventMofuExchangeItem { get { if (_eventMofuExchangeItem == null) { _eventMofuExchangeItem = CreateDictionary("m_event_mofu_exchange_item", e => new MstEventMofuExchangeItem(e), e => e.ExchangeId); } return _eventMofuExchangeItem; } }

	private IDictionary<int, MstEventMofuMotion> _eventMofuMotion;
	public IDictionary<int, MstEventMofuMotion> EventMofuMotion { get { if (_eventMofuMotion == null) { _eventMofuMotion = CreateDictionary("m_event_mofu_motion", e => new MstEventMofuMotion(e), e => e.Id); } return _eventMofuMotion; } }

	/// <summary>
	/// シチュエーションのモーションをrateの重みで1つ選ぶ（無い場合はnull）
	/// </summary>
	public MstEventMofuMotion GetEventMofuMotionBySituation(int situation, int mofuCharaId)
	{
		// Candidates are the motions for this situation and character, in dictionary enumeration
		// order, which the weighted pick walks.
		var motions = EventMofuMotion.Values.Where(e => e.Situation == situation && e.MofuCharaId == mofuCharaId).ToList();
		if (motions.Count == 0) { return null; }
		int total = motions.Sum(e => e.Rate);
		// When every rate is zero, each candidate is equally likely. The integer Random.Range
		// excludes its upper bound, so the index stays inside the list.
		if (total <= 0) { return motions[UnityEngine.Random.Range(0, motions.Count)]; }
		int value = UnityEngine.Random.Range(0, total);
		foreach (var motion in motions)
		{
			// Draws a value from 0 to total-1 and subtracts rates until the value falls inside
			// one. Example: rates 1 and 3 give a total of 4; a draw of 0 picks the first motion,
			// and draws of 1 to 3 pick the second.
			if (value < motion.Rate) { return motion; }
			value -= motion.Rate;
		}
		return motions[motions.Count - 1];
	}
	#endregion

	#region プリン工場
	private IDictionary<int, MstPuddingFactoryCategory> _puddingFactoryCategory;
	public IDictionary<int, MstPuddingFactoryCategory> PuddingFactoryCategory { get { if (_puddingFactoryCategory == null) { _puddingFactoryCategory = CreateDictionary("m_pudding_factory_category", e => new MstPuddingFactoryCategory(e), e => e.CategoryId); } return _puddingFactoryCategory; } }

	private IDictionary<int, MstPuddingFactoryItem> _puddingFactoryItem;
	public IDictionary<int, MstPuddingFactoryItem> PuddingFactoryItem { get { if (_puddingFactoryItem == null) { _puddingFactoryItem = CreateDictionary("m_pudding_factory_item", e => new MstPuddingFactoryItem(e), e => e.ItemId); } return _puddingFactoryItem; } }

	private List<MstPuddingFactoryDefaultItem> _puddingFactoryDefaultItem;
	public List<MstPuddingFactoryDefaultItem> PuddingFactoryDefaultItem { get { if (_puddingFactoryDefaultItem == null) { _puddingFactoryDefaultItem = CreateList("m_pudding_factory_default_item", e => new MstPuddingFactoryDefaultItem(e)); } return _puddingFactoryDefaultItem; } }
	#endregion

	#region ガチャ・スカウト・ショップ
	private IDictionary<int, BaseGachaData> _gacha;
	/// <summary>
	/// The cast makes CreateDictionary's T BaseGachaData, so the dictionary type matches the
	/// property and gachaId is read through BaseGachaData.
	/// </summary>
	public IDictionary<int, BaseGachaData> gacha { get { if (_gacha == null) { _gacha = CreateDictionary("m_gacha", e => (BaseGachaData)new MstGachaData(e), e => e.gachaId); } return _gacha; } }

	private IDictionary<int, MstEventGachaData> _eventGacha;
	public IDictionary<int, MstEventGachaData> eventGacha { get { if (_eventGacha == null) { _eventGacha = CreateDictionary("m_event_gacha", e => new MstEventGachaData(e), e => e.gachaId); } return _eventGacha; } }

	private IDictionary<int, MstGachaGroupData> _gachaGroup;
	public IDictionary<int, MstGachaGroupData> gachaGroup { get { if (_gachaGroup == null) { _gachaGroup = CreateDictionary("m_gacha_group", e => new MstGachaGroupData(e), e => e.gachaGroupId); } return _gachaGroup; } }

	/// <summary>
	/// ガチャの排出キャラと確率（gacha_chara_data_idで検索）[gacha_chara_data_unique_id]
	/// </summary>
	public IDictionary<int, MstGachaCharaData> mstGachaCharaDataWithRatio(int gachaCharaDataId)
	{
		// Not cached: queries m_gacha_chara on every call, with the ID converted to its string
		// form for the column comparison.
		return ToDictionary(GetRows("m_gacha_chara", "gacha_chara_data_id", gachaCharaDataId.ToString()).Select(e => new MstGachaCharaData(e)), e => e.gachaCharaDataId);
	}

	private IDictionary<int, MstScoutData> _scoutData;
	public IDictionary<int, MstScoutData> scoutData { get { if (_scoutData == null) { _scoutData = CreateDictionary("m_scout", e => new MstScoutData(e), e => e.scoutId); } return _scoutData; } }

	private IDictionary<int, IDictionary<int, MstScoutCharaData>> _scoutChara;
	/// <summary>
	/// スカウトのキャラ [scout_id][scout_chara_id]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstScoutCharaData>> scoutChara { get { if (_scoutChara == null) { _scoutChara = ToNested(CreateList("m_scout_chara", e => new MstScoutCharaData(e)), e => e.scoutId, e => e.scoutCharaId); } return _scoutChara; } }

	private IDictionary<int, MstScoutPickUpData> _scoutPickUpData;
	public IDictionary<int, MstScoutPickUpData> scoutPickUpData { get { if (_scoutPickUpData == null) { _scoutPickUpData = CreateDictionary("m_scout_pickup", e => new MstScoutPickUpData(e), e => e.scoutPickUpId); } return _scoutPickUpData; } }

	private IDictionary<int, MstShopData> _shop;
	public IDictionary<int, MstShopData> shop { get { if (_shop == null) { _shop = CreateDictionary("m_shop", e => new MstShopData(e), e => e.shopId); } return _shop; } }
	#endregion

	#region ログインボーナス
	private List<MstLoginBonusData> _loginBonus;
	/// <summary>
	/// 月のログインボーナス [no(日数)]
	/// </summary>
	public IDictionary<int, MstLoginBonusData> GetLoginBonus(string yyyymm)
	{
		if (_loginBonus == null) { _loginBonus = CreateList("m_login_bonus", e => new MstLoginBonusData(e)); }
		// Matches the month string exactly and indexes by day number; a repeated day keeps the
		// later row.
		return ToDictionary(_loginBonus.Where(e => e.yyyymm == yyyymm).OrderBy(e => e.no), e => e.no);
	}

	private IDictionary<int, MstLoginBonusTextData> _loginBonusText;
	/// <summary>
	/// ログインボーナスの台詞（無い場合は例外）
	/// </summary>
	public MstLoginBonusTextData GetLoginBonusText(int loginBonusTextId)
	{
		if (_loginBonusText == null) { _loginBonusText = CreateDictionary("m_login_bonus_text", e => new MstLoginBonusTextData(e), e => e.loginBonusTextId); }
		// Throws KeyNotFoundException when the text ID is missing.
		return _loginBonusText[loginBonusTextId];
	}

	private IDictionary<int, MstCycleLoginBonusData> _cycleLoginBonus;
	public IDictionary<int, MstCycleLoginBonusData> cycleLoginBonus { get { if (_cycleLoginBonus == null) { _cycleLoginBonus = CreateDictionary("m_cycle_login_bonus", e => new MstCycleLoginBonusData(e), e => e.CycleLoginBonusId); } return _cycleLoginBonus; } }

	private IDictionary<int, MstCycleLoginBonusCharaData> _cycleLoginBonusChara;
	public IDictionary<int, MstCycleLoginBonusCharaData> cycleLoginBonusChara { get { if (_cycleLoginBonusChara == null) { _cycleLoginBonusChara = CreateDictionary("m_cycle_login_bonus_chara", e => new MstCycleLoginBonusCharaData(e), e => e.Id); } return _cycleLoginBonusChara; } }

	private IDictionary<int, MstCycleLoginBonusItemData> _cycleLoginBonusItem;
	public IDictionary<int, MstCycleLoginBonusItemData> cycleLoginBonusItem { get { if (_cycleLoginBonusItem == null) { _cycleLoginBonusItem = CreateDictionary("m_cycle_login_bonus_item", e => new MstCycleLoginBonusItemData(e), e => e.Id); } return _cycleLoginBonusItem; } }

	private IDictionary<int, MstSpLoginBonus> _spLoginBonus;
	public IDictionary<int, MstSpLoginBonus> SpLoginBonus { get { if (_spLoginBonus == null) { _spLoginBonus = CreateDictionary("m_sp_login_bonus", e => new MstSpLoginBonus(e), e => e.SpLoginBonusId); } return _spLoginBonus; } }

	private IDictionary<int, MstSubLoginBonusData> _subLoginBonus;
	public IDictionary<int, MstSubLoginBonusData> subLoginBonus { get { if (_subLoginBonus == null) { _subLoginBonus = CreateDictionary("m_sub_login_bonus", e => new MstSubLoginBonusData(e), e => e.SubLoginBonusId); } return _subLoginBonus; } }

	private IDictionary<int, IDictionary<int, MstSubLoginBonusItemData>> _subLoginBonusItem;
	/// <summary>
	/// サブログインボーナスの報酬 [sub_login_bonus_id][no]
	/// </summary>
	public IDictionary<int, IDictionary<int, MstSubLoginBonusItemData>> subLoginBonusItem { get { if (_subLoginBonusItem == null) { _subLoginBonusItem = ToNested(CreateList("m_sub_login_bonus_item", e => new MstSubLoginBonusItemData(e)), e => e.SubLoginBonusId, e => e.No); } return _subLoginBonusItem; } }
	#endregion

	#region デイリーミッション
	private IDictionary<int, MstMissionData> _mstDailyMission;
	public IDictionary<int, MstMissionData> mstDailyMission { get { if (_mstDailyMission == null) { _mstDailyMission = CreateDictionary("m_daily_mission", e => new MstMissionData(e), e => e.missionId); } return _mstDailyMission; } }

	private IDictionary<int, MstMissionCategoryData> _mstDailyMissionCategory;
	public IDictionary<int, MstMissionCategoryData> mstDailyMissionCategory { get { if (_mstDailyMissionCategory == null) { _mstDailyMissionCategory = CreateDictionary("m_daily_mission_category", e => new MstMissionCategoryData(e), e => e.missionCategoryId); } return _mstDailyMissionCategory; } }

	private IDictionary<int, MstMissionRankData> _mstDailyMissionRank;
	public IDictionary<int, MstMissionRankData> mstDailyMissionRank { get { if (_mstDailyMissionRank == null) { _mstDailyMissionRank = CreateDictionary("m_daily_mission_rank", e => new MstMissionRankData(e), e => e.missionRankId); } return _mstDailyMissionRank; } }

	/// <summary>
	/// 開催期間中のデイリーミッション（無い場合はnull）
	/// </summary>
	public MstMissionData GetOpenDailyMission()
	{
		// Returns the first mission, in dictionary enumeration order, whose period includes now;
		// null if none is open.
		return mstDailyMission.Values.FirstOrDefault(e => AppDateTime.IsWithIn(e.openDate, e.closeDate));
	}

	/// <summary>
	/// カテゴリのランク（無い場合はnull）
	/// </summary>
	public MstMissionRankData GetTargetRankData(int categoryId, int rank)
	{
		// Linear scan over all rank rows; returns the first match or null.
		return mstDailyMissionRank.Values.FirstOrDefault(e => e.categoryId == categoryId && e.rank == rank);
	}
	#endregion

	#region 育成ボード（ラビットノート）
	private IDictionary<int, MstGrowthBoardData> _growthBoardData;
	public IDictionary<int, MstGrowthBoardData> growthBoardData { get { if (_growthBoardData == null) { _growthBoardData = CreateDictionary("m_growth_board", e => new MstGrowthBoardData(e), e => e.board_id); } return _growthBoardData; } }

	private IDictionary<int, MstGrowthBoardGridData> _growthBoardGridData;
	public IDictionary<int, MstGrowthBoardGridData> growthBoardGridData { get { if (_growthBoardGridData == null) { _growthBoardGridData = CreateDictionary("m_growth_board_grid", e => new MstGrowthBoardGridData(e), e => e.grid_unique_id); } return _growthBoardGridData; } }

	private IDictionary<int, MstGrowthBoardGridRewardData> _growthBoardGridRewardData;
	public IDictionary<int, MstGrowthBoardGridRewardData> growthBoardGridRewardData { get { if (_growthBoardGridRewardData == null) { _growthBoardGridRewardData = CreateDictionary("m_growth_board_grid_reward", e => new MstGrowthBoardGridRewardData(e), e => e.grid_reward_id); } return _growthBoardGridRewardData; } }
	#endregion

	#region キャンペーン
	private IDictionary<int, MstBonusCampaign> _bonusCampaign;
	/// <summary>
	/// Private, so callers go through GetOpenBonusCampaign, which applies the date filter on each
	/// call.
	/// </summary>
	private IDictionary<int, MstBonusCampaign> bonusCampaign { get { if (_bonusCampaign == null) { _bonusCampaign = CreateDictionary("m_bonus_campaign", e => new MstBonusCampaign(e), e => e.Id); } return _bonusCampaign; } }

	/// <summary>
	/// 開催期間中のキャンペーン
	/// </summary>
	public IDictionary<int, MstBonusCampaign> GetOpenBonusCampaign()
	{
		// Builds a new dictionary on every call, from the campaigns whose period contains the
		// current time.
		return bonusCampaign.Where(e => AppDateTime.IsWithIn(e.Value.StartDate, e.Value.EndDate)).ToDictionary(e => e.Key, e => e.Value);
	}

	/// <summary>
	/// キャラが対象の開催中キャンペーンのボーナス値の合計
	/// </summary>
	public int GetBonusValueByCharaId(APP_DEFINE.CAMPAIGN_BONUS_TYPE bonusType, int charaId)
	{
		// An unknown character contributes no bonus instead of throwing.
		if (!chara.ContainsKey(charaId)) { return 0; }
		MstCharaData charaData = chara[charaId];
		// Sums BonusValue over the open campaigns of the requested type that target the card.
		// Example: an ALL campaign worth 10 and a TEAM_ID campaign for team 3 worth 5 give 15 to a
		// team-3 card and 10 to a team-4 card.
		return GetOpenBonusCampaign().Values.Where(e => e.BonusType == bonusType && IsCampaignTarget(e, charaData)).Sum(e => e.BonusValue);
	}

	private static bool IsCampaignTarget(MstBonusCampaign campaign, MstCharaData charaData)
	{
		switch (campaign.TargetType)
		{
			// Each target type compares one field of the card with TargetIdList. A target type not
			// listed here falls through to false.
			case APP_DEFINE.CAMPAIGN_TARGET_TYPE.ALL: return true;
			case APP_DEFINE.CAMPAIGN_TARGET_TYPE.TEAM_ID: return campaign.TargetIdList.Contains(charaData.teamId);
			case APP_DEFINE.CAMPAIGN_TARGET_TYPE.CHARA_PROFILE_ID: return campaign.TargetIdList.Contains(charaData.charaProfileId);
			case APP_DEFINE.CAMPAIGN_TARGET_TYPE.CHARA_STYLE_ID: return campaign.TargetIdList.Contains(charaData.charaStyleId);
			case APP_DEFINE.CAMPAIGN_TARGET_TYPE.MAIN_ATTRIBUTE_ID: return campaign.TargetIdList.Contains(charaData.mainAttributeId);
		}
		return false;
	}
	#endregion
}
