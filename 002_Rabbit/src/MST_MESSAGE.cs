/*
 * Exposes the game's display strings as static read-only properties. Each property looks up a
 * fixed key in the message table held by Cache.mst.mMessage and returns that entry's "message"
 * value. Every getter goes through the private GetStr helper, which checks the table through
 * ContainsKey and returns an empty string when the table is null or the key is absent, so callers
 * never need to guard against an unloaded table. Because each getter searches the table on every
 * read, it reflects whatever table the cache holds at that moment. PANEL_NAME_DICT is the
 * exception: its titles are read once, when the class's static fields are initialized. The nested
 * LOCALIZE, FORMAT and BUTTON classes group related texts and use the same private helpers of the
 * outer class.
 */
using System;
using System.Collections;
using System.Collections.Generic;


public static partial class MST_MESSAGE
{
	/// <summary>
	/// Resolved on every access rather than stored, so if the cache swaps in another table the next
	/// lookup uses it. It can be null before any table is loaded, which ContainsKey treats as "key
	/// missing".
	/// </summary>
	private static AppData mst { get { return Cache.mst.mMessage; } }

	// シナリオ第2章開放
	public static string SCENARIO_PART_TWO_RELEASE { get { return GetStr("SCENARIO_PART_TWO_RELEASE");} }
	
	// シナリオ第3章開放
	public static string SCENARIO_PART_THREE_RELEASE { get { return GetStr("SCENARIO_PART_THREE_RELEASE"); } }

	// ログインボーナス注意文
	public static string LOGIN_BONUS_ATENTION { get { return GetStr("LOGIN_BONUS_ATENTION"); } }
	
	// ガシャ注意文
	public static string EVENT_GACHA_NOTICE_TEXT { get { return GetStr("EVENT_GACHA_NOTICE_TEXT"); } }

	// GooglePlayゲームサービスログイン失敗
	public static string GOOGLE_PLAY_TEXT { get { return GetStr("GOOGLE_PLAY_TEXT"); } }
	
	/// <summary>
	/// Like every getter here, this returns an empty string instead of failing when
	/// DAILY_MISSION_NONE_TEXT is not in the table, so a missing entry appears as blank text rather
	/// than an error.
	/// </summary>
	public static string DAILY_MISSION_NONE_TEXT { get { return GetStr("DAILY_MISSION_NONE_TEXT"); } }
	public static string BINGO_STORY_CLEARED_TEXT { get { return GetStr("BINGO_STORY_CLEARED_TEXT"); } }
	// メドレー 次のステージへ進まず留まる
	public static string EVENT_MEDLEY_STAY { get { return GetStr("EVENT_MEDLEY_STAY"); } }
	
	// ゲリラライブ発見可能なフレンドが存在しない
	public static string EVENT_GUERRILLA_NOT_FRIEND { get { return GetStr("EVENT_GUERRILLA_NOT_FRIEND"); } }

	// スカウト注意
	public static string SCOUT_CATALOG_ATTENTION { get { return GetStr("SCOUT_CATALOG_ATTENTION"); } }

	// ピックアップ＆フェス注意
	public static string SCOUT_PICKUP_ATTENTION { get { return GetStr("SCOUT_PICKUP_ATTENTION"); } }
	
	//特訓注意
	public static string MUSIC_BREAK_DATA_LIMIT { get { return GetStr("MUSIC_BREAK_DATA_LIMIT"); } }
	
	// UR限界突破説明
	public static string UR_OVERLIMIT_HELP { get { return GetStr("UR_OVERLIMIT_HELP"); } }

	// シナリオ読み込みエラーメッセージ
	public static string SCENARIO_LOAD_ERROR_MESSAGE { get { return GetStr("SCENARIO_LOAD_ERROR_MESSAGE"); } }

	// 衣装一覧契約更新メッセージ
	public static string MODELCHANGE_CONTRACT { get { return GetStr("MODELCHANGE_CONTRACT"); } }

	// カード最大所持枚数
	public static string CARD_MAX_IDOL { get { return GetStr("CARD_MAX_IDOL"); } }

	// 素材最大所持枚数
	public static string CARD_MAX_MATERIAL_STORAGE { get { return GetStr("CARD_MAX_MATERIAL_STORAGE"); } }

	// 準備中メッセージ
	public static string EVENT_STAGE_NOT_OPEN { get { return GetStr("EVENT_STAGE_NOT_OPEN"); } }

	// PV
	public static string PV_DOWNLOAD_WARNING { get { return GetStr("PV_DOWNLOAD_WARNING"); } }
	/// <summary>
	/// The PV, capacity and shop getters use keys identical to their property names. The quoted key
	/// string, not the property name, is what the table is searched with.
	/// </summary>
	public static string PV_SKIP_MODAL_MESSAGE { get { return GetStr("PV_SKIP_MODAL_MESSAGE"); } }
	public static string PV_NOT_OPENED_MESSAGE { get { return GetStr("PV_NOT_OPENED_MESSAGE"); } }
	public static string CAPACITY_OVER_MESSAGE { get { return GetStr("CAPACITY_OVER_MESSAGE"); } }

	// アイテムショップ関連
	public static string SHOP_MAX_CARD { get { return GetStr("SHOP_MAX_CARD"); } }
	public static string SHOP_MAX_MATERIAL_STORAGE { get { return GetStr("SHOP_MAX_MATERIAL_STORAGE"); } }
	public static string SHOP_MAX_ORNAMENT { get { return GetStr("SHOP_MAX_ORNAMENT"); } }
	public static string SHOP_PURCHASE_CARD { get { return GetStr("SHOP_PURCHASE_CARD"); } }
	public static string SHOP_PURCHASE_MATERIAL_STORAGE { get { return GetStr("SHOP_PURCHASE_MATERIAL_STORAGE"); } }
	public static string SHOP_PURCHASE_MEMBER_STORAGE { get { return GetStr("SHOP_PURCHASE_MEMBER_STORAGE"); } }
	/// <summary>
	/// The property and its key are both spelled SHOP_PUECHASE_ORNAMENT, as the EXTENTION pair
	/// below is. If the spelling changes on only one side, the table lookup misses and this returns
	/// an empty string.
	/// </summary>
	public static string SHOP_PUECHASE_ORNAMENT { get { return GetStr("SHOP_PUECHASE_ORNAMENT"); } }
	public static string SHOP_EXTENTION_CARD { get { return GetStr("SHOP_EXTENTION_CARD"); } }
	public static string SHOP_EXTENTION_MATERIAL_STORAGE { get { return GetStr("SHOP_EXTENTION_MATERIAL_STORAGE"); } }
	public static string SHOP_EXTENTION_ORNAMENT { get { return GetStr("SHOP_EXTENTION_ORNAMENT"); } }
	public static string SHOP_EXPAND_MEMBER_STORAGE_SUCCESS { get { return GetStr("SHOP_EXPAND_MEMBER_STORAGE_SUCCESS"); } }

	// ウサポテ入手演出
	public static string RABBIT_NOTE_OPEN_GRID_COVER_STONE { get { return GetStr("RABBIT_NOTE_OPEN_GRID_COVER_STONE"); } }
	/// <summary>
	/// Each RABBIT_NOTE getter is an independent lookup. Nothing here chooses between the SP, item
	/// and combined variants, so the caller picks which text to show.
	/// </summary>
	public static string RABBIT_NOTE_OPEN_GRID_SP_AND_ITEM { get { return GetStr("RABBIT_NOTE_OPEN_GRID_SP_AND_ITEM"); } }
	public static string RABBIT_NOTE_OPEN_GRID_SP { get { return GetStr("RABBIT_NOTE_OPEN_GRID_SP"); } }
	public static string RABBIT_NOTE_OPEN_GRID_ITEM { get { return GetStr("RABBIT_NOTE_OPEN_GRID_ITEM"); } }
	public static string RABBIT_NOTE_SP_COMMENT { get { return GetStr("RABBIT_NOTE_SP_COMMENT"); } }
	
	// マイルーム
	public static string HALL_ORNAMENT_MAX { get { return GetStr("ORNAMENT_MAX"); } }
	/// <summary>
	/// HALL_ORNAMENT_MAX above is the only top-level getter whose key differs from its name: it
	/// reads "ORNAMENT_MAX". Searching the table for its property name will not find its entry.
	/// </summary>
	public static string HALL_AVATAR_ZERO { get { return GetStr("HALL_AVATAR_ZERO"); } }
	public static string SET_MAX_LOCATED { get { return GetStr("SET_MAX_LOCATED"); } }
	public static string LOCATED_COUNT { get { return GetStr("LOCATED_COUNT"); } }
	public static string HALL_EVENT_AVATAR_ZERO { get { return GetStr("HALL_EVENT_AVATAR_ZERO"); } }

	// お知らせ
	public static string NOTICE_TITLE { get { return GetStr("NOTICE_TITLE"); } }
	/// <summary>
	/// The text getters pair with the title getters below by suffix (LIFE, YELL, MOFU_VISIT,
	/// MOFU_DUST). Each is looked up separately, so a title can be present while its text comes
	/// back empty, or the reverse.
	/// </summary>
	public static string NOTICE_TEXT_LIFE { get { return GetStr("NOTICE_TEXT_LIFE"); } }
	public static string NOTICE_TEXT_YELL { get { return GetStr("NOTICE_TEXT_YELL"); } }
	public static string NOTICE_TEXT_MOFU_VISIT { get { return GetStr("NOTICE_TEXT_MOFU_VISIT"); } }
	public static string NOTICE_TEXT_MOFU_DUST { get { return GetStr("NOTICE_TEXT_MOFU_DUST"); } }

	// お知らせタイトル
	public static string NOTICE_TITLE_GUERRILLA { get { return GetStr("NOTICE_TITLE_GUERRILLA"); } }
	public static string NOTICE_TITLE_LIFE { get { return GetStr("NOTICE_TITLE_LIFE"); } }
	public static string NOTICE_TITLE_YELL { get { return GetStr("NOTICE_TITLE_YELL"); } }
	public static string NOTICE_TITLE_MOFU_VISIT { get { return GetStr("NOTICE_TITLE_MOFU_VISIT"); } }
	public static string NOTICE_TITLE_MOFU_DUST { get { return GetStr("NOTICE_TITLE_MOFU_DUST"); } }

	// イベント
	public static string NOTICE_TITLE_EVENT_HIGH_SCORE { get { return GetStr("NOTICE_TITLE_EVENT_HIGH_SCORE"); } }


	/// <summary>
	/// Returns def (an empty string unless the caller passes another) when the table is null or
	/// lacks key. Otherwise it returns the entry's "message" field cast to string. Example:
	/// GetStr("YES") with no table loaded yields "", and with a table holding YES it yields that
	/// entry's message.
	/// </summary>
	private static string GetStr(string key, string def = ""){ if(!ContainsKey(key)){ return def; } return (string)mst[key]["message"]; }
	/// <summary>
	/// Does the same lookup as GetStr, but casts the message value to int and falls back to -1. A
	/// caller cannot tell a missing key from a stored -1 unless it passes a different default.
	/// </summary>
	private static int GetInt(string key, int def = -1){ if(!ContainsKey(key)){ return def; } return (int)mst[key]["message"]; }
	/// <summary>
	/// The float variant, with the same -1 default as GetInt and the same overlap between an absent
	/// key and a stored -1.
	/// </summary>
	private static float GetFloat(string key, float def = -1){ if(!ContainsKey(key)){ return def; } return (float)mst[key]["message"]; }
	/// <summary>
	/// Guards all three helpers. A null table counts as a missing key, so the indexer is only used
	/// once a table exists and reports that it holds the key.
	/// </summary>
	private static bool ContainsKey(string key){ if(mst == null){ return false; } return mst.ContainsKey(key); }

	/// <summary>
	/// Maps each panel to its title. Unlike the properties, the values are fetched once, when the
	/// class's static fields are initialized. If the message table is not loaded by then, every
	/// title is an empty string, and later changes to the table are not picked up. NONE maps
	/// straight to string.Empty. Listing a PANEL_ID twice would make the collection initializer's
	/// Add throw during type initialization. Some keys differ from the enum names:
	/// CHARA_MOVE_TO_LIST reads PANEL_NAME_CHARA_STORAGE_MOVE_TO_LIST, and EVENT_MISSION_MAP reads
	/// PANEL_NAME_MISSION_MAP.
	/// </summary>
	public static IDictionary<APP_DEFINE.PANEL_ID, string> PANEL_NAME_DICT = new Dictionary<APP_DEFINE.PANEL_ID, string>()
	{
		{APP_DEFINE.PANEL_ID.NONE					, string.Empty},
		{APP_DEFINE.PANEL_ID.PROFILE_DETAIL			, GetStr("PANEL_NAME_PROFILE_DETAIL")},
		{APP_DEFINE.PANEL_ID.TUTORIAL_CHARA_DETAIL  , GetStr("PANEL_NAME_TUTORIAL_CHARA_DETAIL")},
		{APP_DEFINE.PANEL_ID.USER_TERM_TOP			, GetStr("PANEL_NAME_USER_TERM_TOP")},
		{APP_DEFINE.PANEL_ID.CHARA_TOP				, GetStr("PANEL_NAME_CHARA_TOP")},
		{APP_DEFINE.PANEL_ID.CHARA_LIST				, GetStr("PANEL_NAME_CHARA_LIST")},
		{APP_DEFINE.PANEL_ID.CHARA_SALE				, GetStr("PANEL_NAME_CHARA_SALE")},
		{APP_DEFINE.PANEL_ID.CHARA_POWERUP_TOP		, GetStr("PANEL_NAME_CHARA_POWERUP_TOP")},
		{APP_DEFINE.PANEL_ID.CHARA_POWERUP_BASE_LIST, GetStr("PANEL_NAME_CHARA_POWERUP_BASE_LIST")},
		{APP_DEFINE.PANEL_ID.CHARA_POWERUP_MAT_LIST , GetStr("PANEL_NAME_CHARA_POWERUP_MAT_LIST")},
		{APP_DEFINE.PANEL_ID.CHARA_POWERUP_RESULT	, GetStr("PANEL_NAME_CHARA_POWERUP_RESULT")},
		{APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_TOP	, GetStr("PANEL_NAME_OVERLIMIT_TOP")},
		{APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_BASE_LIST,GetStr("PANEL_NAME_OVERLIMIT_BASE_LIST")},
		{APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_RESULT ,GetStr("PANEL_NAME_OVERLIMIT_RESULT")},
		{APP_DEFINE.PANEL_ID.CHARA_OVERLIMIT_UR_RESULT,GetStr("PANEL_NAME_OVERLIMIT_UR_RESULT")},
		{APP_DEFINE.PANEL_ID.CHARA_AROUSAL_TOP		, GetStr("PANEL_NAME_CHARA_AROUSAL_TOP")},
		{APP_DEFINE.PANEL_ID.CHARA_AROUSAL_BASE_LIST	, GetStr("PANEL_NAME_CHARA_AROUSAL_BASE_LIST")},
		{APP_DEFINE.PANEL_ID.CHARA_AROUSAL_UR_RESULT	, GetStr("PANEL_NAME_CHARA_AROUSAL_UR_RESULT")},
		{APP_DEFINE.PANEL_ID.CHARA_AROUSAL_RESULT	, GetStr("PANEL_NAME_CHARA_AROUSAL_RESULT")},
		{APP_DEFINE.PANEL_ID.CHARA_FORMATION_TOP	, GetStr("PANEL_NAME_CHARA_FORMATION_TOP")},
		{APP_DEFINE.PANEL_ID.CHARA_FORMATION_LIST	, GetStr("PANEL_NAME_CHARA_FORMATION_LIST")},
		{APP_DEFINE.PANEL_ID.CHARA_FORMATION_LIST_SCENARIO	, GetStr("PANEL_NAME_CHARA_FORMATION_LIST_SCENARIO")},
		{APP_DEFINE.PANEL_ID.CHARA_DETAIL			, GetStr("PANEL_NAME_CHARA_DETAIL")},
		{APP_DEFINE.PANEL_ID.CHARA_LONG_TAP_DETAIL	, GetStr("PANEL_NAME_CHARA_LONG_TAP_DETAIL")},
		{APP_DEFINE.PANEL_ID.CHARA_EPISODE			, GetStr("PANEL_NAME_CHARA_EPISODE")},
		{APP_DEFINE.PANEL_ID.CHARA_STORAGE_LIST		, GetStr("PANEL_NAME_CHARA_STORAGE_LIST")},
		{APP_DEFINE.PANEL_ID.CHARA_STORAGE_SELL		, GetStr("PANEL_NAME_CHARA_STORAGE_SELL")},
		{APP_DEFINE.PANEL_ID.CHARA_MOVE_TO_LIST		, GetStr("PANEL_NAME_CHARA_STORAGE_MOVE_TO_LIST")},
		{APP_DEFINE.PANEL_ID.CHARA_MOVE_TO_STORAGE	, GetStr("PANEL_NAME_CHARA_STORAGE_MOVE_TO_STORAGE")},
		{APP_DEFINE.PANEL_ID.DAILY_EVENT_TOP		, GetStr("PANEL_NAME_DAILY_EVENT_TOP")},
		{APP_DEFINE.PANEL_ID.DAILY_EVENT_SELECT		, GetStr("PANEL_NAME_DAILY_EVENT_SELECT")},
		{APP_DEFINE.PANEL_ID.DAILY_MISSION_TOP		, GetStr("PANEL_NAME_DAILY_MISSION_TOP")},
		{APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD	, GetStr("PANEL_NAME_EVENT_BINGO_STORY_CARD")},
		{APP_DEFINE.PANEL_ID.EVENT_MISSION_STAGE	, GetStr("PANEL_NAME_EVENT_MISSION_STAGE")},
		{APP_DEFINE.PANEL_ID.EVENT_COLLECT_TOP		, GetStr("PANEL_NAME_EVENT_COLLECT_TOP")},
		{APP_DEFINE.PANEL_ID.EVENT_CLCT_HS_TOP		, GetStr("PANEL_NAME_EVENT_CLCT_HS_TOP")},
		{APP_DEFINE.PANEL_ID.EVENT_BINGO_TOP			, GetStr("PANEL_NAME_EVENT_BINGO_TOP")},
		{APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_CARD_SELECT, GetStr("PANEL_NAME_EVENT_BINGO_STORY_CARD_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_MISSION_MAP		, GetStr("PANEL_NAME_MISSION_MAP")},
		{APP_DEFINE.PANEL_ID.EVENT_TOUR_TOP			, GetStr("PANEL_NAME_EVENT_TOUR_TOP")},
		{APP_DEFINE.PANEL_ID.EVENT_TOUR_FRIEND_SELECT, GetStr("PANEL_NAME_EVENT_TOUR_FRIEND_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_COLLECT_MUSIC_SELECT,GetStr("PANEL_NAME_EVENT_COLLECT_MUSIC_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_CLCT_HS_MUSIC_SELECT,GetStr("PANEL_NAME_EVENT_CLCT_HS_MUSIC_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_BINGO_MUSIC_SELECT,GetStr("PANEL_NAME_EVENT_BINGO_MUSIC_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_BINGO_STORY_MUSIC_SELECT,GetStr("PANEL_NAME_EVENT_BINGO_STORY_MUSIC_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_MISSION_MUSIC_SELECT,GetStr("PANEL_NAME_EVENT_MISSION_MUSIC_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_LOOP_TOP			, GetStr("PANEL_NAME_EVENT_LOOP_TOP")},
		{APP_DEFINE.PANEL_ID.EVENT_APPEAL_TOP		, GetStr("PANEL_NAME_EVENT_APPEAL_TOP")},
		{APP_DEFINE.PANEL_ID.EVENT_APPEAL_MUSIC_SELECT, GetStr("PANEL_NAME_EVENT_APPEAL_MUSIC_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_APPEAL_FRIEND_SELECT, GetStr("PANEL_NAME_EVENT_APPEAL_FRIEND_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_AREA_MISSION_MAP	, GetStr("PANEL_NAME_EVENT_AREA_MISSION_MAP")},
		{APP_DEFINE.PANEL_ID.EVENT_AREA_MISSION_MUSIC_SELECT, GetStr("PANEL_NAME_EVENT_AREA_MISSION_MUSIC_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_MEDLEY_TOP		, GetStr("PANEL_NAME_EVENT_MEDLEY_TOP")},
		{APP_DEFINE.PANEL_ID.EVENT_MEDLEY_MUSIC_SELECT, GetStr("PANEL_NAME_EVENT_MEDLEY_MUSIC_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_MEDLEY_FRIEND_SELECT, GetStr("PANEL_NAME_EVENT_MEDLEY_FRIEND_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_MEDLEY_DECK_SELECT, GetStr("PANEL_NAME_EVENT_MEDLEY_DECK_SELECT")},
		{APP_DEFINE.PANEL_ID.EVENT_LOOP_SET_LIST	, GetStr("PANEL_NAME_EVENT_LOOP_SET_LIST")},
		{APP_DEFINE.PANEL_ID.EVENT_EXCHANGE			, GetStr("PANEL_NAME_EVENT_EXCHANGE")},
		{APP_DEFINE.PANEL_ID.EVENT_SCENARIO			, GetStr("PANEL_NAME_EVENT_SCENARIO")},
		{APP_DEFINE.PANEL_ID.EVENT_BOX_GACHA		, GetStr("PANEL_NAME_EVENT_BOX_GACHA")},
		{APP_DEFINE.PANEL_ID.FRIEND_TOP				, GetStr("PANEL_NAME_FRIEND_TOP")},
		{APP_DEFINE.PANEL_ID.GACHA_TOP				, GetStr("PANEL_NAME_GACHA_TOP")},
		{APP_DEFINE.PANEL_ID.GACHA_DIRECTION		, GetStr("PANEL_NAME_GACHA_DIRECTION")},
		{APP_DEFINE.PANEL_ID.GACHA_RESULT			, GetStr("PANEL_NAME_GACHA_RESULT")},
		{APP_DEFINE.PANEL_ID.GALLERY_CHARA			, GetStr("PANEL_NAME_GALLERY_CHARA")},
		{APP_DEFINE.PANEL_ID.GALLERY_PANORAMA		, GetStr("PANEL_NAME_GALLERY_PANORAMA")},
		{APP_DEFINE.PANEL_ID.GALLERY_PHOTO			, GetStr("PANEL_NAME_GALLERY_PHOTO")},
		{APP_DEFINE.PANEL_ID.GALLERY_PROFILE		, GetStr("PANEL_NAME_GALLERY_PROFILE")},
		{APP_DEFINE.PANEL_ID.GALLERY_PROFILE_CONTENT, GetStr("PANEL_NAME_GALLERY_PROFILE_CONTENT")},
		{APP_DEFINE.PANEL_ID.GALLERY_CHARA_DETAIL, GetStr("PANEL_NAME_GALLERY_CHARA_DETAIL")},
		{APP_DEFINE.PANEL_ID.HELP_TOP				, GetStr("PANEL_NAME_HELP_TOP")},
		{APP_DEFINE.PANEL_ID.HOME_TOP				, GetStr("PANEL_NAME_HOME_TOP")},
		{APP_DEFINE.PANEL_ID.INFO_TOP				, GetStr("PANEL_NAME_INFO_TOP")},
		{APP_DEFINE.PANEL_ID.ITEM_TOP				, GetStr("PANEL_NAME_ITEM_TOP")},
		{APP_DEFINE.PANEL_ID.USE_ITEM_TOP			, GetStr("PANEL_NAME_USE_ITEM_TOP")},
		{APP_DEFINE.PANEL_ID.USE_ITEM_CATALOG		, GetStr("PANEL_NAME_USE_ITEM_CATALOG")},
		{APP_DEFINE.PANEL_ID.LIVE_SELECT			, GetStr("PANEL_NAME_LIVE_SELECT")},
		{APP_DEFINE.PANEL_ID.LIVE_FRIEND			, GetStr("PANEL_NAME_LIVE_FRIEND")},
		{APP_DEFINE.PANEL_ID.LIVE_DECK				, GetStr("PANEL_NAME_LIVE_DECK")},
		{APP_DEFINE.PANEL_ID.LIVE_DECK_SCENARIO		, GetStr("PANEL_NAME_LIVE_DECK_SCENARIO")},
		{APP_DEFINE.PANEL_ID.LIVE_STAGE_RANKING		, GetStr("PANEL_NAME_LIVE_STAGE_RANKING")},
		{APP_DEFINE.PANEL_ID.MODEL_CHANGE_TOP		, GetStr("PANEL_NAME_MODEL_CHANGE_TOP")},
		{APP_DEFINE.PANEL_ID.MAIL_TOP				, GetStr("PANEL_NAME_MAIL_TOP")},
		{APP_DEFINE.PANEL_ID.MAIL_CONTENT			, GetStr("PANEL_NAME_MAIL_CONTENT")},
		{APP_DEFINE.PANEL_ID.OPTION_HOME_BG			, GetStr("PANEL_NAME_OPTION_HOME_BG")},
		{APP_DEFINE.PANEL_ID.OPTION_TOP				, GetStr("PANEL_NAME_OPTION_TOP")},
		{APP_DEFINE.PANEL_ID.PINS_TOP				, GetStr("PANEL_NAME_PINS_TOP")},
		{APP_DEFINE.PANEL_ID.SCOUT_CATALOG_TOP		, GetStr("PANEL_NAME_SCOUT_CATALOG_TOP")},
		{APP_DEFINE.PANEL_ID.SCOUT_CATALOG_CHECK	, GetStr("PANEL_NAME_SCOUT_CATALOG_CHECK")},
		{APP_DEFINE.PANEL_ID.SCOUT_CATALOG_GET		, GetStr("PANEL_NAME_SCOUT_CATALOG_GET")},
		{APP_DEFINE.PANEL_ID.SCOUT_CATALOG_DETAIL	, GetStr("PANEL_NAME_SCOUT_CATALOG_DETAIL")},
		{APP_DEFINE.PANEL_ID.SCOUT_HISTORY			, GetStr("PANEL_NAME_SCOUT_HISTORY")},
		{APP_DEFINE.PANEL_ID.SERIAL_TOP				, GetStr("PANEL_NAME_SERIAL_TOP")},
		{APP_DEFINE.PANEL_ID.SHOP_TOP				, GetStr("PANEL_NAME_SHOP_TOP")},
		{APP_DEFINE.PANEL_ID.SHOP_GET_LOG			, GetStr("PANEL_NAME_SHOP_GET_LOG")},
		{APP_DEFINE.PANEL_ID.SHOP_USE_LOG			, GetStr("PANEL_NAME_SHOP_USE_LOG")},
		{APP_DEFINE.PANEL_ID.CHAPTER_SELECT			, GetStr("PANEL_NAME_CHAPTER_SELECT")},
		{APP_DEFINE.PANEL_ID.STORY_SELECT			, GetStr("PANEL_NAME_STORY_SELECT")},
		{APP_DEFINE.PANEL_ID.TUTORIAL_CHAPTER_SELECT, GetStr("PANEL_NAME_TUTORIAL_CHAPTER_SELECT")},
		{APP_DEFINE.PANEL_ID.TUTORIAL_STORY_SELECT	, GetStr("PANEL_NAME_TUTORIAL_STORY_SELECT")},
		{APP_DEFINE.PANEL_ID.HALL_BACKSTAGE_ORNAMENT, GetStr("PANEL_NAME_HALL_BACKSTAGE_ORNAMENT")},
		{APP_DEFINE.PANEL_ID.HALL_FRIEND			, GetStr("PANEL_NAME_HALL_FRIEND")},
	};

	/// <summary>
	/// 表示用言語の多言語化を行う
	/// </summary>
	public class LOCALIZE
	{
		/// <summary>
		/// Composite format that turns a language name into a table key. {0} receives the
		/// upper-cased name from LOCATE_NAME_DICT.
		/// </summary>
		private const string FORMAT_APPLICATION_LANGUAGE = "APPLICATION_LANGUAGE_{0}";

		/// <summary>
		/// Builds the key for the given language's display name and looks it up. For a language
		/// whose LOCATE_NAME_DICT entry is "en", the key becomes APPLICATION_LANGUAGE_EN. The
		/// result is that entry's message, or "" if the entry is absent.
		/// </summary>
		public static string GetApplicationLanguage(APP_DEFINE_LOCALIZE.LANGUAGE_LOCATE.LANGUAGE_TYPE lang)
		{
			// NONE has no name to format, so it returns an empty string before LOCATE_NAME_DICT is
			// indexed.
			if (lang.Equals(APP_DEFINE_LOCALIZE.LANGUAGE_LOCATE.LANGUAGE_TYPE.NONE))
			{ 
				return string.Empty;
			}

			// ToUpper uses the current culture's casing rules, so the key depends on the device
			// culture as well as on the stored name. Table keys must match the upper-case form
			// this produces.
			var key = string.Format(FORMAT_APPLICATION_LANGUAGE, APP_DEFINE_LOCALIZE.LANGUAGE_LOCATE.LOCATE_NAME_DICT[lang].ToUpper());
			// A missing key also yields "", the same result as NONE, so a caller cannot tell an
			// unlisted language from no selection by the return value alone.
			return MST_MESSAGE.GetStr(key);
		}

		// 言語名(選択する方に表示する名前)
		public static string OPTION_LANGUAGE_SETTING_BUTTON_TEXT { get { return GetStr("OPTION_LANGUAGE_SETTING_BUTTON_TEXT"); } }
		// 言語選択ボタン
		public static string NOTICE_ALREADY_SELECTED { get { return GetStr("NOTICE_ALREADY_SELECTED"); } }
		// 言語切替時メッセージ
		public static string CHECK_SWITCH_LANGUAGE { get { return GetStr("CHECK_SWITCH_LANGUAGE"); } }
		// 言語切替時メッセージ(はい選択)
		public static string SWITCH_LANGUAGE_CONFIRM { get { return GetStr("SWITCH_LANGUAGE_CONFIRM"); } }
		// 言語切替時メッセージ(キャンセル選択)
		public static string SWITCH_LANGUAGE_CANCEL { get { return GetStr("SWITCH_LANGUAGE_CANCEL"); } }
	}

	// フォーマットなど
	public class FORMAT
	{
		/// <summary>
		/// These getters add a FORMAT_ prefix to the table key; for example, DATE_FORMAT reads
		/// FORMAT_DATE_FORMAT. The exceptions are the FORMAT_-named properties further down, whose
		/// keys equal their names.
		/// </summary>
		public static string DATE_FORMAT { get { return GetStr("FORMAT_DATE_FORMAT"); } }
		public static string DATE_FORMAT_SHORT { get { return GetStr("FORMAT_DATE_FORMAT_SHORT"); } }
		public static string DATE_FORMAT_SHORT_2 { get { return GetStr("FORMAT_DATE_FORMAT_SHORT_2"); } }
		public static string DATE_FORMAT_SLASH { get { return GetStr("FORMAT_DATE_FORMAT_SLASH"); } }
		/// <summary>
		/// The BEFORE_DATE_ getters return patterns with a {0} placeholder, as their comments show,
		/// and the caller fills that placeholder in. An absent key gives "", which formats to an
		/// empty string whatever argument is passed.
		/// </summary>
		public static string BEFORE_DATE_DAY{ get{ return GetStr("FORMAT_BEFORE_DATE_DAY");} }
		//{0}時間
		public static string BEFORE_DATE_HOUR{ get{ return GetStr("FORMAT_BEFORE_DATE_HOUR");} }
		//{0}分
		public static string BEFORE_DATE_MINNTE{ get{ return GetStr("FORMAT_BEFORE_DATE_MINNTE");} }
		// {0}秒後
		public static string BEFORE_DATE_SECOND { get{ return GetStr("FORMAT_BEFORE_DATE_SECOND");} }
		
		public static string SCORE { get { return GetStr("FORMAT_SCORE"); } }
		public static string RANKING { get { return GetStr("FORMAT_RANKING"); } }

		/// <summary>
		/// These three keep the FORMAT_ prefix in both the name and the key, so callers reach them
		/// as FORMAT.FORMAT_USE_STONE and so on.
		/// </summary>
		public static string FORMAT_USE_STONE { get { return GetStr("FORMAT_USE_STONE"); } }
		public static string FORMAT_FREE_PAID_COIN { get { return GetStr("FORMAT_FREE_PAID_COIN"); } }
		public static string FORMAT_PAID_COIN { get { return GetStr("FORMAT_PAID_COIN"); } }
		
		// 年月日時分
		public static string FORMAT_YEAR { get { return GetStr("FORMAT_YEAR"); } }
		/// <summary>
		/// The date-part getters are separate lookups. A caller assembling a date from them gets an
		/// empty piece for any missing key rather than an error.
		/// </summary>
		public static string FORMAT_MONTH { get { return GetStr("FORMAT_MONTH"); } }
		public static string FORMAT_DAY { get { return GetStr("FORMAT_DAY"); } }
		public static string FORMAT_HOUR { get { return GetStr("FORMAT_HOUR"); } }
		public static string FORMAT_MINUTE { get { return GetStr("FORMAT_MINUTE"); } }
	}

	// ボタンテキスト
	public partial class BUTTON
	{
		/// <summary>
		/// Unlike FORMAT, these keys carry no prefix and equal the property names, so OK, DELETE
		/// and the rest are looked up exactly as written.
		/// </summary>
		public static string YES { get { return GetStr("YES"); } }
		public static string NO { get { return GetStr("NO"); } }
		public static string NEXT { get { return GetStr("NEXT"); } }
		public static string BACK { get { return GetStr("BACK"); } }
		public static string EXECUTION { get { return GetStr("EXECUTION"); } }
		public static string GOITEMLIST { get { return GetStr("GOITEMLIST"); } }
		public static string INCREMENT { get { return GetStr("INCREMENT"); } }
		public static string OK { get { return GetStr("OK"); } }
		public static string CANCEL_EN { get { return GetStr("CANCEL_EN"); } }
		public static string ENTRY { get { return GetStr("ENTRY"); } }
		public static string QUIT { get { return GetStr("QUIT"); } }
		public static string GO_TO_LIVE { get { return GetStr("GO_TO_LIVE"); } }
		public static string USE_ITEM { get { return GetStr("USE_ITEM"); } }
		public static string SEARCH { get { return GetStr("SEARCH"); } }
		public static string GO_TO_TOP { get { return GetStr("GO_TO_TOP"); } }
		public static string DELETE { get { return GetStr("DELETE"); } }
		/// <summary>
		/// The property and its key are both spelled GO_TO_NOMAL_LIVE, so the two must be changed
		/// together.
		/// </summary>
		public static string GO_TO_NOMAL_LIVE { get { return GetStr("GO_TO_NOMAL_LIVE"); } }
		public static string RESET { get { return GetStr("RESET"); } }
		public static string CHANGE { get { return GetStr("CHANGE"); } }
	}
}
