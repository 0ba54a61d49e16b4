/*
 * Holds app-wide constants, enums, colors, lookup tables and a few small mapping helpers, grouped
 * into nested classes of the partial APP_DEFINE. None of the nested classes holds instance state.
 * The static dictionaries and readonly fields are built once, when each nested class is first
 * initialized. Properties that wrap MST_MESSAGE values read them again on every access. The
 * helpers (GetSortName, the GACHA price and count helpers, GetConditionGroup, GetRankUpBonusType
 * and the FILE path builders) only map an enum or string to a label, count, group or path and
 * never change anything. In SORT_ATTRIBUTE_COLOR each attribute's own color sits in the middle of
 * the [left, middle, right] triple, and the other two are rotated around it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 画面・機能ごとの定義（モーダル、色、ソート、ガシャ、エラー、イベント、ファイルパス ほか）
/// </summary>
public partial class APP_DEFINE
{
	/* ---------------
		モーダル
	 ---------------- */
	public class MODAL
	{
		/// <summary>
		/// Key of ModalDisplayOption.option that holds a BUTTON_TYPE, beside "title", "message",
		/// "fontSize" and "size".
		/// </summary>
		public const string BUTTON_TYPE_FORMAT = "buttonType";

		// Animator "ModalFlg": 0 は待機
		public const int displayOpen = 1;
		/// <summary>
		/// Written to the "ModalFlg" Animator parameter together with displayOpen. Any other value
		/// besides 0, 1 and 2 has no meaning given here.
		/// </summary>
		public const int displayClose = 2;

		/// <summary>
		/// The numbers do not follow the button count: THREE is 5, placed after SELF_DESTROY at 4.
		/// Compare by name, never by numeric order.
		/// </summary>
		public enum BUTTON_TYPE
		{
			NONE			= 0,	// ボタンなし
			ONE				= 1,	// 1ボタン
			TWO				= 2,	// 2ボタン
			CONFIRM			= 3,	// 確認
			SELF_DESTROY	= 4,	// 自動で閉じる
			THREE			= 5,	// 3ボタン
		}

		/// <summary>
		/// Numbering starts at 1, so default(SIZE), which is 0, is not a named member.
		/// </summary>
		public enum SIZE
		{
			SMALL	= 1,
			MEDIUM	= 2,
			LARGE	= 3,
		}

		/// <summary>
		/// Chooses between creating transfer data and logging in with it on the model-change
		/// screen. The values start at 1.
		/// </summary>
		public enum MODEL_CHANGE_TYPE
		{
			CREATE	= 1,	// 引き継ぎ情報の作成
			LOGIN	= 2,	// 引き継ぎ情報でログイン
		}
	}

	/* ---------------
		色
	 ---------------- */
	public class COLOR
	{
		/// <summary>
		/// Values are plain RGBA floats in 0..1. NoneColor is white with zero alpha, and halfBlack
		/// and Shadow differ only in alpha (0.5 and 0.6).
		/// </summary>
		public static readonly Color white		= new Color(1f, 1f, 1f, 1f);
		public static readonly Color red		= new Color(1f, 0.2f, 0.2f, 1f);
		public static readonly Color orange		= new Color(1f, 0.6f, 0.1f, 1f);
		public static readonly Color halfBlack	= new Color(0f, 0f, 0f, 0.5f);
		public static readonly Color NoneColor	= new Color(1f, 1f, 1f, 0f);
		public static readonly Color Shadow		= new Color(0f, 0f, 0f, 0.6f);

		// 難易度ボタン
		public static readonly Color btnBaseColorYellowGreen	= new Color32(140, 210, 40, 255);
		/// <summary>
		/// Color32 channels (0..255) become Color floats through the implicit conversion. For
		/// example, 40 becomes 40/255 ≈ 0.157 and 255 becomes 1.
		/// </summary>
		public static readonly Color btnBaseColorGreen			= new Color32(40, 190, 100, 255);
		public static readonly Color btnBaseColorBlue			= new Color32(40, 140, 230, 255);
		public static readonly Color btnBaseColorPink			= new Color32(240, 90, 160, 255);

		// 属性
		public static readonly Color colorAttributeRed		= new Color32(240, 70, 90, 255);
		public static readonly Color colorAttributeGreen	= new Color32(60, 200, 90, 255);
		public static readonly Color colorAttributeBlue		= new Color32(60, 140, 240, 255);
		/// <summary>
		/// The arousal animation colors are lighter versions of the three attribute colors above,
		/// listed in the same red, green, blue order.
		/// </summary>
		public static readonly Color colorArousalAnimateAttributeRed	= new Color32(255, 110, 130, 255);
		public static readonly Color colorArousalAnimateAttributeGreen	= new Color32(110, 230, 130, 255);
		public static readonly Color colorArousalAnimateAttributeBlue	= new Color32(110, 180, 255, 255);

		// ソートボタンの属性色 [左, 中, 右]
		public static readonly Dictionary<GALLERY.MAIN_ATTRIBUTE, Color[]> SORT_ATTRIBUTE_COLOR = new Dictionary<GALLERY.MAIN_ATTRIBUTE, Color[]>() {
			{ GALLERY.MAIN_ATTRIBUTE.RED,	new Color[] { colorAttributeGreen, colorAttributeRed, colorAttributeBlue } },
			{ GALLERY.MAIN_ATTRIBUTE.GREEN,	new Color[] { colorAttributeBlue, colorAttributeGreen, colorAttributeRed } },
			{ GALLERY.MAIN_ATTRIBUTE.BLUE,	new Color[] { colorAttributeRed, colorAttributeBlue, colorAttributeGreen } },
		};
		/// <summary>
		/// Tints for a selected and an unselected sort button. They are separate from the attribute
		/// triples, which color the three attribute buttons themselves.
		/// </summary>
		public static readonly Color colorSortSelect	= new Color32(255, 120, 170, 255);
		public static readonly Color colorSortNonSelect	= new Color32(200, 200, 200, 255);

		// アイテム枠
		public static readonly Color colorFrameHighBlue		= new Color32(70, 150, 240, 255);
		/// <summary>
		/// Frame colors come in High, Middle and Low shades for each hue. The High values match
		/// other entries; for example, colorFrameHighPink equals btnBaseColorPink.
		/// </summary>
		public static readonly Color colorFrameMiddleBlue	= new Color32(130, 190, 250, 255);
		public static readonly Color colorFrameLowBlue		= new Color32(200, 225, 255, 255);
		public static readonly Color colorFrameHighPink		= new Color32(240, 90, 160, 255);
		public static readonly Color colorFrameMiddlePink	= new Color32(250, 150, 200, 255);
		public static readonly Color colorFrameLowPink		= new Color32(255, 210, 230, 255);
		public static readonly Color colorFrameHighYellow	= new Color32(240, 190, 30, 255);
		public static readonly Color colorFrameMiddleYellow	= new Color32(250, 215, 100, 255);
		public static readonly Color colorFrameLowYellow	= new Color32(255, 240, 190, 255);

		// イベント交換所
		public static readonly Color colorEventExchagePink	= new Color32(250, 150, 200, 255);
		/// <summary>
		/// Both exchange colors have the same values as colorFrameMiddlePink and
		/// colorFrameMiddleBlue.
		/// </summary>
		public static readonly Color colorEventExchageBlue	= new Color32(130, 190, 250, 255);

		// ガシャ
		public static readonly Color colorGachaFriend		= new Color32(60, 200, 90, 255);
		public static readonly Color colorGachaRare			= new Color32(240, 70, 90, 255);
		public static readonly Color colorGachaEvent		= new Color32(240, 90, 160, 255);
		public static readonly Color colorGachaSet			= new Color32(240, 190, 30, 255);
		/// <summary>
		/// The arrow colors repeat colorAttributeGreen, colorAttributeRed and colorAttributeBlue
		/// value for value.
		/// </summary>
		public static readonly Color colorGachaArrowGreen	= new Color32(60, 200, 90, 255);
		public static readonly Color colorGachaArrowRed		= new Color32(240, 70, 90, 255);
		public static readonly Color colorGachaArrowBlue	= new Color32(60, 140, 240, 255);

		// ゲリラ
		public static readonly Color colorGuerrillaInactive	= new Color32(128, 128, 128, 255);

		// ホーム背景の星（グループ別）
		public static readonly Color colorHomeBackStarI7		= new Color32(255, 240, 150, 255);
		/// <summary>
		/// One color per home-background star group. The group names are kept as they stand in the
		/// field names.
		/// </summary>
		public static readonly Color colorHomeBackStarTrigger	= new Color32(255, 150, 190, 255);
		public static readonly Color colorHomeBackStarRevale	= new Color32(190, 150, 255, 255);
		public static readonly Color colorHomeBackStarZool		= new Color32(150, 220, 255, 255);

		// カタログ選択時の背景・影（順に循環）
		public static readonly Color[] SELECT_CATALOG_BG_COLOR_LIST = new Color[] {
			new Color32(255, 210, 230, 255),
			new Color32(200, 225, 255, 255),
			new Color32(210, 245, 210, 255),
			new Color32(255, 240, 190, 255),
		};
		/// <summary>
		/// Pairs by index with SELECT_CATALOG_BG_COLOR_LIST: a light background at index n goes
		/// with the darker shadow at index n. Both lists hold four entries.
		/// </summary>
		public static readonly Color[] SELECT_CATALOG_SHADOW_COLOR_LIST = new Color[] {
			new Color32(240, 90, 160, 255),
			new Color32(70, 150, 240, 255),
			new Color32(60, 200, 90, 255),
			new Color32(240, 190, 30, 255),
		};

		// デイリーミッション（NEXT, WAIT, COMPLETE の順）
		public static readonly Color[] dailyMissionParameterColorList = new Color[] {
			new Color32(240, 90, 160, 255),
			new Color32(60, 140, 240, 255),
			new Color32(240, 190, 30, 255),
		};
		/// <summary>
		/// Like dailyMissionParameterColorList, it is indexed by DAILY_MISSION.MISSION_STATE (0 to
		/// 2), so each list needs three entries for the three states.
		/// </summary>
		public static readonly Color[] dailyMissionStickyColorList = new Color[] {
			new Color32(255, 210, 230, 255),
			new Color32(200, 225, 255, 255),
			new Color32(255, 240, 190, 255),
		};
	}

	/* ---------------
		ソート・絞り込み
	 ---------------- */
	public class SORT
	{
		/// <summary>
		/// Identifies which screen's sort settings are in use. Values start at 1.
		/// </summary>
		public enum SORT_TYPE
		{
			CHARA			= 1,	// キャラ一覧
			STORAGE			= 2,	// 倉庫
			GALLERY			= 3,	// ギャラリー
			SCOUT			= 4,	// スカウト
			MULTI_CATALOG	= 5,	// カタログ
		}

		/// <summary>
		/// NONE is -1 so that 0 and 1 stay free to serve directly as tab indices.
		/// </summary>
		public enum CARD_TAB_TYPE
		{
			NONE		= -1,
			IDOL		= 0,	// アイドル (tabButtons index and materialStorageFlg)
			MATERIAL	= 1,	// 素材
		}

		/// <summary>
		/// Sort keys run from 0 to 16. The priority-only keys DECK and OSIMEN are numbered from 100
		/// so they never collide with them, and only priorityNameDic names them.
		/// </summary>
		public enum CARD_SORT_TYPE
		{
			NOT						= 0,	// なし
			ID						= 1,
			RARE					= 2,
			LEVEL					= 3,
			TRUST					= 4,
			NEW						= 5,
			ATTRIBUTE				= 6,
			ATTRIBUTE_RED			= 7,
			ATTRIBUTE_BLUE			= 8,
			ATTRIBUTE_GREEN			= 9,
			AROUSAL_COUNT			= 10,
			SCOUT_POINT				= 11,
			INSERT_STORAGE			= 12,
			ATTRIBUTE_TOTAL_VALUE	= 13,
			CHARA_ID				= 14,
			STYLE_ID				= 15,
			SECRET					= 16,

			// 優先順位
			DECK					= 100,
			OSIMEN					= 101,
		}

		/// <summary>
		/// No member has the value 5. SKILL reuses 4 instead of taking its own number.
		/// </summary>
		public enum CARD_FILTER_TYPE
		{
			NOT							= 0,	// 絞り込みなし
			NEXT_AROUSAL_UR				= 1,
			CHARA_PROFILE_ID			= 2,
			EVENT_SPECIAL_EFFECT		= 3,
			APPEAL_SKILL				= 4,
			/// <summary>
			/// SKILL is the same value as APPEAL_SKILL, so switch statements cannot list both.
			/// ToString on 4 may yield either name.
			/// </summary>
			SKILL						= APPEAL_SKILL,	// スキル絞り込み（SortDialogのスキルフィルター、一覧はAPPEAL_SKILLで絞る）
			/// <summary>
			/// Only filterModalNameDic has entries for OWNED and later values. filterNameDic stops
			/// at APPEAL_SKILL.
			/// </summary>
			OWNED						= 6,
			NOT_OWNED					= 7,
			LIVE_GET_TRUST_UP			= 8,
			MEMBER_GET_EXP_UP			= 9,
			MEMBER_SUCCESS_RATIO_UP		= 10,
		}

		/// <summary>
		/// The attribute labels are literals like FRIEND.sortNameDic; the others are read from the
		/// message master once, when the class is first touched.
		/// </summary>
		public static Dictionary<CARD_SORT_TYPE, string> sortNameDic = new Dictionary<CARD_SORT_TYPE, string>() {
			{ CARD_SORT_TYPE.NOT,					MST_MESSAGE.SORT.CARD_SORT_PRIORITY_NONE },
			{ CARD_SORT_TYPE.ID,					MST_MESSAGE.SORT.CARD_SORT_ID },
			{ CARD_SORT_TYPE.RARE,					MST_MESSAGE.SORT.CARD_SORT_RARE },
			{ CARD_SORT_TYPE.LEVEL,					MST_MESSAGE.SORT.CARD_SORT_LEVEL },
			{ CARD_SORT_TYPE.TRUST,					MST_MESSAGE.SORT.CARD_SORT_TRUST },
			{ CARD_SORT_TYPE.NEW,					MST_MESSAGE.SORT.CARD_SORT_NEW },
			{ CARD_SORT_TYPE.ATTRIBUTE,				MST_MESSAGE.SORT.CARD_SORT_ATTRIBUTE },
			{ CARD_SORT_TYPE.ATTRIBUTE_RED,			"Shout" },
			{ CARD_SORT_TYPE.ATTRIBUTE_BLUE,		"Melody" },
			{ CARD_SORT_TYPE.ATTRIBUTE_GREEN,		"Beat" },
			{ CARD_SORT_TYPE.AROUSAL_COUNT,			MST_MESSAGE.SORT.CARD_SORT_AROUSAL_COUNT },
			{ CARD_SORT_TYPE.SCOUT_POINT,			MST_MESSAGE.SORT.CARD_SORT_SCOUT_POINT },
			{ CARD_SORT_TYPE.INSERT_STORAGE,		MST_MESSAGE.SORT.CARD_SORT_STORAGE_INSERT },
			{ CARD_SORT_TYPE.ATTRIBUTE_TOTAL_VALUE,	MST_MESSAGE.SORT.CARD_SORT_ATTRIBUTE_TOTAL_VALUE },
			{ CARD_SORT_TYPE.CHARA_ID,				MST_MESSAGE.SORT.CARD_SORT_ID },
		};

		// 優先順位ボタン
		public static Dictionary<CARD_SORT_TYPE, string> priorityNameDic = new Dictionary<CARD_SORT_TYPE, string>() {
			{ CARD_SORT_TYPE.NOT,		MST_MESSAGE.SORT.CARD_SORT_PRIORITY_NONE },
			{ CARD_SORT_TYPE.DECK,		MST_MESSAGE.SORT.CARD_SORT_PRIORITY_DECK },
			{ CARD_SORT_TYPE.OSIMEN,	MST_MESSAGE.SORT.CARD_SORT_PRIORITY_OSIMEN },
		};

		// 一覧に表示する絞り込み名
		public static Dictionary<CARD_FILTER_TYPE, string> filterNameDic = new Dictionary<CARD_FILTER_TYPE, string>() {
			{ CARD_FILTER_TYPE.NOT,						MST_MESSAGE.FILTER.CARD_FILTER_NONE },
			{ CARD_FILTER_TYPE.NEXT_AROUSAL_UR,			MST_MESSAGE.FILTER.CARD_FILTER_NEXT_AROUSAL_UR },
			{ CARD_FILTER_TYPE.CHARA_PROFILE_ID,		MST_MESSAGE.FILTER.CARD_FILTER_CHARA_PROFILE_ID },
			{ CARD_FILTER_TYPE.EVENT_SPECIAL_EFFECT,	MST_MESSAGE.FILTER.CARD_FILTER_EVENT_SPECIAL_EFFECT },
			{ CARD_FILTER_TYPE.APPEAL_SKILL,			MST_MESSAGE.FILTER.CARD_FILTER_MODAL_APPEAL_SKILL },
		};

		// モーダルに表示する絞り込み名
		public static Dictionary<CARD_FILTER_TYPE, string> filterModalNameDic = new Dictionary<CARD_FILTER_TYPE, string>() {
			{ CARD_FILTER_TYPE.NOT,						MST_MESSAGE.FILTER.CARD_FILTER_MODAL_NONE },
			{ CARD_FILTER_TYPE.NEXT_AROUSAL_UR,			MST_MESSAGE.FILTER.CARD_FILTER_MODAL_NEXT_AROUSAL_UR },
			{ CARD_FILTER_TYPE.CHARA_PROFILE_ID,		MST_MESSAGE.FILTER.CARD_FILTER_MODAL_CHARA_PROFILE_ID },
			{ CARD_FILTER_TYPE.EVENT_SPECIAL_EFFECT,	MST_MESSAGE.FILTER.CARD_FILTER_MODAL_EVENT_SPECIAL_EFFECT },
			{ CARD_FILTER_TYPE.APPEAL_SKILL,			MST_MESSAGE.FILTER.CARD_FILTER_MODAL_APPEAL_SKILL },
			{ CARD_FILTER_TYPE.OWNED,					MST_MESSAGE.FILTER.CARD_FILTER_MODAL_OWNED },
			{ CARD_FILTER_TYPE.NOT_OWNED,				MST_MESSAGE.FILTER.CARD_FILTER_MODAL_NOT_OWNED },
			{ CARD_FILTER_TYPE.LIVE_GET_TRUST_UP,		MST_MESSAGE.FILTER.CARD_FILTER_MODAL_LIVE_GET_TRUST_UP },
			{ CARD_FILTER_TYPE.MEMBER_GET_EXP_UP,		MST_MESSAGE.FILTER.CARD_FILTER_MODAL_MEMBER_GET_EXP_UP },
			{ CARD_FILTER_TYPE.MEMBER_SUCCESS_RATIO_UP,	MST_MESSAGE.FILTER.CARD_FILTER_MODAL_MEMBER_SUCCESS_RATIO_UP },
		};

		// ソート値の横に出すアイコン
		public static Dictionary<CARD_SORT_TYPE, string> sortIconDic = new Dictionary<CARD_SORT_TYPE, string>() {
			{ CARD_SORT_TYPE.TRUST,					"icon_sort_trust" },
			{ CARD_SORT_TYPE.ATTRIBUTE_RED,			"icon_sort_attribute_red" },
			{ CARD_SORT_TYPE.ATTRIBUTE_BLUE,		"icon_sort_attribute_blue" },
			{ CARD_SORT_TYPE.ATTRIBUTE_GREEN,		"icon_sort_attribute_green" },
			{ CARD_SORT_TYPE.AROUSAL_COUNT,			"icon_sort_arousal" },
			{ CARD_SORT_TYPE.ATTRIBUTE_TOTAL_VALUE,	"icon_sort_attribute_total" },
		};

		/// <summary>
		/// ソートボタンの表示名. Types without a name (STYLE_ID ...) show nothing.
		/// </summary>
		public static string GetSortName(CARD_SORT_TYPE sortType)
		{
			// Falls back to an empty label instead of throwing. STYLE_ID, SECRET, DECK and OSIMEN
			// have no entry in sortNameDic, so they return string.Empty. CHARA_ID returns the same
			// text as ID.
			string name;
			return sortNameDic.TryGetValue(sortType, out name) ? name : string.Empty;
		}
	}

	/* ---------------
		ガシャ
	 ---------------- */
	public class GACHA
	{
		/// <summary>
		/// Chooses the currency used by the price, unit and owned-count helpers below. NONE (0) and
		/// ITEM fall through to their default branches.
		/// </summary>
		public enum GACHA_TYPE
		{
			NONE			= 0,
			FREE			= 1,	// フレンドポイント
			COIN			= 2,	// 魔法石
			TICKET			= 3,	// チケット
			ITEM			= 4,	// アイテム
			ONLY_PAID_COIN	= 5,	// 有償魔法石のみ
		}

		/// <summary>
		/// Values 1 to 5 name the gacha kind. NONE is 0.
		/// </summary>
		public enum GACHA_STATUS
		{
			NONE	= 0,
			FRIEND	= 1,	// フレンドガシャ
			RARE	= 2,	// レアガシャ
			EVENT	= 3,	// イベントガシャ
			SET		= 4,	// セットガシャ
			SCOUT	= 5,	// スカウト
		}

		/// <summary>
		/// Sets whether a sale limit of n draws counts per day or over the whole period.
		/// </summary>
		public enum GACHA_SALE_TYPE
		{
			NONE	= 0,
			DAY		= 1,	// 1日n回
			FRAME	= 2,	// 期間中n回
		}

		/// <summary>
		/// Flags: a draw result may carry several of them (|=, HasFlag).
		/// </summary>
		[Flags]
		public enum GACHA_EFFECT
		{
			/// <summary>
			/// Each member is one bit, so effects combine with |. For example, ROLL_EFFECT | VOICE
			/// = 1 | 16 = 17, and HasFlag(VOICE) on 17 is true.
			/// </summary>
			NONE			= 0,
			ROLL_EFFECT		= 1 << 0,
			SHOW_LOOK		= 1 << 1,
			CHARA_VOICE		= 1 << 2,
			BACK_TO_RARE5	= 1 << 3,
			VOICE			= 1 << 4,
			FIRST_UR		= 1 << 5,
			LEFT			= 1 << 6,
		}

		// ボタン画像
		public static readonly string gachaButtonLabel_R	= "gacha_btn_label_r";
		public static readonly string gachaButtonLabel_SR	= "gacha_btn_label_sr";
		/// <summary>
		/// Asset names used as they stand. GACHA_RARE_BUTTON_NAME pads the rare id to two digits,
		/// so id 5 gives "gacha_rare_btn_05".
		/// </summary>
		public static readonly string gachaButtonBand04		= "gacha_btn_band_04";
		public static readonly string gachaButtonBand05		= "gacha_btn_band_05";
		/// <summary>{0}: rare id</summary>
		public static readonly string GACHA_RARE_BUTTON_NAME = "gacha_rare_btn_{0:D2}";

		// 価格表示
		public static string unitFreePrice		{ get { return MST_MESSAGE.GACHA.GACHA_UNIT_FREE_PRICE; } }
		/// <summary>
		/// These wrap MST_MESSAGE values in getters, so each access reads the current message
		/// instead of a copy taken once at class initialization.
		/// </summary>
		public static string unitCoinPrice		{ get { return MST_MESSAGE.GACHA.GACHA_UNIT_COIN_PRICE; } }
		public static string unitTicketPrice	{ get { return MST_MESSAGE.GACHA.GACHA_UNIT_TICKET_PRICE; } }
		public static string unitCount			{ get { return MST_MESSAGE.GACHA.GACHA_UNIT_COUNT; } }

		/// <summary>
		/// ガシャ種別の名称: friend-point draws are the common gacha, every other kind the rare one.
		/// </summary>
		public static string GetGachaName(GACHA_TYPE gachaType)
		{
			// Only FREE maps to the common name. NONE, COIN, TICKET, ITEM and ONLY_PAID_COIN all
			// get the rare name.
			return gachaType == GACHA_TYPE.FREE ? MST_MESSAGE.GACHA.GACHA_NAME_COMMON : MST_MESSAGE.GACHA.GACHA_NAME_RARE;
		}

		/// <summary>
		/// 消費単位の名称
		/// </summary>
		public static string GetPriceUnit(GACHA_TYPE gachaType)
		{
			// COIN and ONLY_PAID_COIN share the coin unit. ITEM and NONE use the generic count
			// unit.
			switch (gachaType)
			{
				case GACHA_TYPE.FREE:			return MST_MESSAGE.GACHA.GACHA_UNIT_FREE;
				case GACHA_TYPE.COIN:
				case GACHA_TYPE.ONLY_PAID_COIN:	return MST_MESSAGE.GACHA.GACHA_UNIT_COIN;
				case GACHA_TYPE.TICKET:			return MST_MESSAGE.GACHA.GACHA_UNIT_TICKET;
				default:						return MST_MESSAGE.GACHA.GACHA_UNIT_COUNT;
			}
		}

		/// <summary>
		/// 消費量の表示文字列
		/// </summary>
		public static string GetPrice(GACHA_TYPE gachaType, int quantity)
		{
			switch (gachaType)
			{
				// The quantity is the single format argument passed to the message format for its
				// type. For example, (COIN, 300) formats 300 with unitCoinPrice. ITEM and NONE use
				// unitCount, in the same way as GetPriceUnit.
				case GACHA_TYPE.FREE:			return string.Format(unitFreePrice, quantity);
				case GACHA_TYPE.COIN:
				case GACHA_TYPE.ONLY_PAID_COIN:	return string.Format(unitCoinPrice, quantity);
				case GACHA_TYPE.TICKET:			return string.Format(unitTicketPrice, quantity);
				default:						return string.Format(unitCount, quantity);
			}
		}

		/// <summary>
		/// 所持数: the user parameter the gacha type consumes. Item draws carry have_count in the
		/// response, so they read 0 here.
		/// </summary>
		public static int GetHaveCount(GACHA_TYPE gachaType, UserParamData param)
		{
			// Only the four branches that read param dereference it. ITEM and NONE return 0
			// without touching param, so a null param throws only for FREE, COIN, ONLY_PAID_COIN
			// and TICKET.
			switch (gachaType)
			{
				case GACHA_TYPE.FREE:			return param.gachaPt;
				// COIN reads paidCoinSum, while ONLY_PAID_COIN reads paidCoin. The two types
				// compare against different totals.
				case GACHA_TYPE.COIN:			return param.paidCoinSum;
				case GACHA_TYPE.ONLY_PAID_COIN:	return param.paidCoin;
				case GACHA_TYPE.TICKET:			return param.premiumTicket;
				default:						return 0;
			}
		}
	}

	/* ---------------
		エラーコード
		FE1xxxx データ / DB, FE2xxxx 通信, FE3xxxx 画面
	 ---------------- */
	public class ERROR
	{
		/// <summary>
		/// The four factories differ only in title, message and AppError.Type. Data, Access and
		/// Display build RebootModal errors; Db builds Type.DB errors with the init-error message.
		/// </summary>
		private static AppError Data(string code)
		{
			return new AppError(code, MESSAGE_DEFINE.ERROR.FE.SYSTEM_ERROR_TITLE, MESSAGE_DEFINE.ERROR.FE.SYSTEM_ERROR_MESSAGE, AppError.Type.RebootModal);
		}
		/// <summary>
		/// Paired with the system-error title but the init-error message, unlike Data.
		/// </summary>
		private static AppError Db(string code)
		{
			return new AppError(code, MESSAGE_DEFINE.ERROR.FE.SYSTEM_ERROR_TITLE, MESSAGE_DEFINE.ERROR.FE.INIT_ERROR_MESSAGE, AppError.Type.DB);
		}
		/// <summary>
		/// The only factory that uses the access-error title and message. It is used for the FE2
		/// communication codes.
		/// </summary>
		private static AppError Access(string code)
		{
			return new AppError(code, MESSAGE_DEFINE.ERROR.FE.ACCESS_ERROR_TITLE, MESSAGE_DEFINE.ERROR.FE.ACCESS_ERROR_MESSAGE, AppError.Type.RebootModal);
		}
		/// <summary>
		/// Shares the system-error title with Data but carries the display-error message.
		/// </summary>
		private static AppError Display(string code)
		{
			return new AppError(code, MESSAGE_DEFINE.ERROR.FE.SYSTEM_ERROR_TITLE, MESSAGE_DEFINE.ERROR.FE.DISPLAY_ERROR_MESSAGE, AppError.Type.RebootModal);
		}

		// データ変換
		public static readonly AppError FE11101 = Data("FE11101");	// MsgPack / AppData
		/// <summary>
		/// Each code is built once, when ERROR is initialized, and every use shares that instance.
		/// The code string repeats the field name.
		/// </summary>
		public static readonly AppError FE11102 = Data("FE11102");	// MiniJson
		public static readonly AppError FE11107 = Data("FE11107");	// TreeData
		public static readonly AppError FE11109 = Data("FE11109");
		public static readonly AppError FE11110 = Data("FE11110");
		public static readonly AppError FE11301 = Data("FE11301");	// デバッグ

		// ストレージ・DB
		public static readonly AppError FE11200 = new AppError("FE11200", MESSAGE_DEFINE.ERROR.FE.SYSTEM_ERROR_TITLE, MESSAGE_DEFINE.ERROR.FE.INIT_ERROR_MESSAGE, AppError.Type.Storage);	// 容量不足
		/// <summary>
		/// Db codes FE11202 to FE11220 skip 11204, 11205 and 11201. FE11200 above is built by hand
		/// because it needs Type.Storage.
		/// </summary>
		public static readonly AppError FE11202 = Db("FE11202");
		public static readonly AppError FE11203 = Db("FE11203");
		public static readonly AppError FE11206 = Db("FE11206");
		public static readonly AppError FE11207 = Db("FE11207");
		public static readonly AppError FE11208 = Db("FE11208");
		public static readonly AppError FE11209 = Db("FE11209");
		public static readonly AppError FE11210 = Db("FE11210");
		public static readonly AppError FE11211 = Db("FE11211");
		public static readonly AppError FE11212 = Db("FE11212");
		public static readonly AppError FE11213 = Db("FE11213");
		public static readonly AppError FE11214 = Db("FE11214");
		public static readonly AppError FE11215 = Db("FE11215");
		public static readonly AppError FE11216 = Db("FE11216");
		public static readonly AppError FE11217 = Db("FE11217");
		public static readonly AppError FE11218 = Db("FE11218");
		public static readonly AppError FE11219 = Db("FE11219");
		public static readonly AppError FE11220 = Db("FE11220");

		// プレハブ
		public static readonly AppError FE12201 = Display("FE12201");

		// 通信
		public static readonly AppError FE21101 = Access("FE21101");
		public static readonly AppError FE21102 = Access("FE21102");
		public static readonly AppError FE21103 = Access("FE21103");
		/// <summary>
		/// Built by hand because it uses the user-error title and message rather than the access
		/// pair the Access factory supplies.
		/// </summary>
		public static readonly AppError FE21104 = new AppError("FE21104", MESSAGE_DEFINE.ERROR.FE.USER_ERROR_TITLE, MESSAGE_DEFINE.ERROR.FE.USER_ERROR_MESSAGE, AppError.Type.RebootModal);
		/// <summary>
		/// A download failure maps to Type.Storage, the same type as the storage-full code FE11200.
		/// </summary>
		public static readonly AppError FE21105 = new AppError("FE21105", MESSAGE_DEFINE.ERROR.FE.DOWNLOAD_ERROR_TITLE, MESSAGE_DEFINE.ERROR.FE.DOWNLOAD_ERROR_MESSAGE, AppError.Type.Storage);

		// 画面表示 (準備, 表示, 非表示, 生成)
		public static readonly AppError FE31001 = Display("FE31001");
		public static readonly AppError FE31002 = Display("FE31002");
		public static readonly AppError FE31003 = Display("FE31003");
		public static readonly AppError FE31004 = Display("FE31004");
		public static readonly AppError FE31101 = Display("FE31101");
		public static readonly AppError FE31102 = Display("FE31102");
		public static readonly AppError FE31103 = Display("FE31103");
		/// <summary>
		/// Unlike the other FE3 codes, it carries the unit-error message, so it cannot use Display.
		/// </summary>
		public static readonly AppError FE31104 = new AppError("FE31104", MESSAGE_DEFINE.ERROR.FE.SYSTEM_ERROR_TITLE, MESSAGE_DEFINE.ERROR.FE.UNIT_ERROR_MESSAGE, AppError.Type.RebootModal);
	}

	/* ---------------
		解放条件
	 ---------------- */
	public class MST_UNLOCK
	{
		/// <summary>
		/// Read by name from the master (Enum.Parse of "type"), so the names are the data.
		/// </summary>
		public enum CONDITIONS_TYPE
		{
			/// <summary>
			/// Only NONE is numbered explicitly, and the rest count up from it (API 1, RANK 2,
			/// STORY_CLEAR 3 and so on). Inserting or reordering names changes every later value
			/// even though the names still parse.
			/// </summary>
			NONE = 0,
			API,
			RANK,
			STORY_CLEAR,
			SCENARIO_LIVE,
			EVENT_ITEM,
			ITEM_SUM,
			LIVE_CLEAR,
			LIVE_CLEAR_COUNT,
			LIVE_FULL_COMBO,
			LIVE_PERFECT_COMBO,
			LIVE_GRADE,
			LIVE_MISS_COUNT,
			LIVE_COMBO,
			LIVE_PERFECT_COUNT,
			LIVE_PLAY_COUNT,
			LIVE_SCORE,
			LIVE_CHARA_INCLUDE,
			LIVE_CHARA_EXCLUDE,
			LIVE_TEAM_INCLUDE,
			LIVE_TEAM_EXCLUDE,
			LIVE_DECK_LEVEL,
			LIVE_DECK_TRUST,
			LIVE_CHARACTER,
			LIVE_TEAM,
			TEAM_CHARA_COUNT,
			NO_USE_ASSIST_ITEM,
			STYLE_LV,
			STYLE_AROUSAL,
			STYLE_OVER_LIMIT,
			STYLE_TRUST,
		}

		public enum CONDITION_GROUP
		{
			NONE	= 0,
			RANK	= 1,
			STORY	= 2,
			LIVE	= 3,
			ITEM	= 4,
			STYLE	= 5,
			EVENT	= 6,
		}

		public enum SKILL_APPLY_TYPE
		{
			NONE		= 0,
			MAIN_ONLY	= 1,	// メインレーンのみ
			ALL_LANE	= 2,	// 全レーン
		}

		public enum ASSIST_USE_TYPE
		{
			NONE			= 0,
			USE_ALLOWED		= 1,	// 使用可
			USE_PROHIBITED	= 2,	// 使用禁止
			NECESSARY		= 3,	// 使用必須
			DISABLED		= 4,	// 使用不可
		}

		/// <summary>
		/// 条件の分類: live results and team conditions are LIVE, items ITEM, event items EVENT,
		/// card styles STYLE.
		/// </summary>
		public static CONDITION_GROUP GetConditionGroup(CONDITIONS_TYPE conditionType)
		{
			// Only RANK, STORY_CLEAR, ITEM_SUM, EVENT_ITEM, the four STYLE_ types, NONE and API
			// have explicit cases.
			switch (conditionType)
			{
				case CONDITIONS_TYPE.RANK:
					return CONDITION_GROUP.RANK;
				case CONDITIONS_TYPE.STORY_CLEAR:
					return CONDITION_GROUP.STORY;
				case CONDITIONS_TYPE.ITEM_SUM:
					return CONDITION_GROUP.ITEM;
				case CONDITIONS_TYPE.EVENT_ITEM:
					return CONDITION_GROUP.EVENT;
				case CONDITIONS_TYPE.STYLE_LV:
				case CONDITIONS_TYPE.STYLE_AROUSAL:
				case CONDITIONS_TYPE.STYLE_OVER_LIMIT:
				case CONDITIONS_TYPE.STYLE_TRUST:
					return CONDITION_GROUP.STYLE;
				case CONDITIONS_TYPE.NONE:
				case CONDITIONS_TYPE.API:
					return CONDITION_GROUP.NONE;
				// Everything else lands here, including SCENARIO_LIVE, every LIVE_ type,
				// TEAM_CHARA_COUNT and NO_USE_ASSIST_ITEM. A newly added type without a case also
				// counts as LIVE.
				default:
					return CONDITION_GROUP.LIVE;
			}
		}
	}

	/* ---------------
		チュートリアル
	 ---------------- */
	public class TUTORIAL
	{
		// 案内役（社長）のキャラアクターID
		public const int DEFAULT_ACTOR_ID = 1;
		// チュートリアルマスタ step_id の最初と最後
		public const int FIRST_STEP_ID = 1;
		/// <summary>
		/// The two step ids bound the tutorial range, 1 to 100 inclusive.
		/// </summary>
		public const int LAST_STEP_ID = 100;
	}

	/* ---------------
		デイリーイベント
	 ---------------- */
	public class DAILY_EVENT
	{
		/// <summary>
		/// The file name keeps its ".cpk" extension, as GetTempPathCriCpk expects a file name.
		/// </summary>
		public static readonly string READ_CPK = "DAILY_EVENT.cpk";

		/// <summary>
		/// WAIT (0) is the default value of the enum. The values follow the order of a roll:
		/// waiting, rolling, stopping, finished.
		/// </summary>
		public enum STATUS
		{
			WAIT	= 0,	// 待機
			ROLL	= 1,	// 回転中
			STOP	= 2,	// 停止処理中
			FINISH	= 3,	// 終了
		}

		// 難易度別の色 (EASY ... MASTER)
		public static readonly Color[] DIFFICULT_COLOR = new Color[] {
			COLOR.btnBaseColorYellowGreen,
			COLOR.btnBaseColorGreen,
			COLOR.btnBaseColorBlue,
			COLOR.btnBaseColorPink,
			COLOR.red,
		};

		// レッスン名 (weekId 1 始まり)
		public static string[] lessonsName {
			// Builds a new array on every access, so callers may change it without affecting
			// others. Index 0 is the friend lesson, and a weekId that starts at 1 needs 1
			// subtracted.
			get {
				return new string[] {
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_LESSON_FRIEND,
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_LESSON_SHOUT,
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_LESSON_MELODY,
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_LESSON_BEAT,
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_LESSON_STAMINA,
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_LESSON_GOLD,
				};
			}
		}

		// 曜日タイトル (DayOfWeek 順: 日曜が 0)
		public static string[] weekTitleText {
			// The index is the integer value of System.DayOfWeek. For example, DayOfWeek.Wednesday
			// is 3, which gives the Wednesday title. A new array is built on every access.
			get {
				return new string[] {
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_TITLE_SUNDAY,
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_TITLE_MONDAY,
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_TITLE_TUESDAY,
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_TITLE_WEDNESDAY,
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_TITLE_THURSDAY,
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_TITLE_FRIDAY,
					MST_MESSAGE.DAILY_EVENT.DAILY_EVENT_TITLE_SATURDAY,
				};
			}
		}
	}

	/* ---------------
		サブログインボーナス
	 ---------------- */
	public class SUB_LOGIN_BONUS
	{
		/// <summary>
		/// DATE (1) is the only real bonus kind. NONE is 0.
		/// </summary>
		public enum BONUS_TYPE
		{
			NONE	= 0,
			DATE	= 1,	// 日付指定
		}
	}

	/* ---------------
		ピンズ
	 ---------------- */
	public class PINS
	{
		// mst effect_kind: the numbering of MstSkillData.EFFECT_KIND (10 all, 11 red, 12 blue, 13 green, 30 score)
		public enum EFFECT_KIND
		{
			/// <summary>
			/// The numbering has gaps; 10 to 13 and 30 are the only effect values.
			/// </summary>
			NONE					= 0,
			ATTRIBUTE_ALL_UP		= 10,	// 3属性アップ（対象キャラ在籍時）
			ATTRIBUTE_SHOUT_UP		= 11,	// 赤
			ATTRIBUTE_MELODY_UP		= 12,	// 青
			ATTRIBUTE_BEAT_UP		= 13,	// 緑
			SCORE_UP				= 30,	// スコアアップ
		}

		/// <summary>
		/// VALUE adds a fixed amount and RATE a percentage.
		/// </summary>
		public enum EFFECT_PARAM_TYPE
		{
			NONE	= 0,
			VALUE	= 1,	// 固定値
			RATE	= 2,	// 割合 (%)
		}

		/// <summary>{0}: 0 normal, 1 and 3 the effect frames</summary>
		public static readonly string PINS_BACK_EFFECT_NAME = "pins_back_effect_{0:D2}";
	}

	/* ---------------
		デイリーミッション
	 ---------------- */
	public class DAILY_MISSION
	{
		/// <summary>
		/// Panel kinds start at 1. They are separate from MISSION_STATE, which starts at 0 because
		/// it indexes the color lists.
		/// </summary>
		public enum MISSION_PANEL_TYPE
		{
			LIVE	= 1,
			EVENT	= 2,
		}

		// 色リスト (COLOR.dailyMission*ColorList) の添字
		public enum MISSION_STATE
		{
			NEXT		= 0,
			WAIT		= 1,
			COMPLETE	= 2,
		}
	}

	/* ---------------
		起動後の遷移先
	 ---------------- */
	public class START
	{
		/// <summary>
		/// Always HOME. As a getter it can never be assigned.
		/// </summary>
		public static PAGE_ID PAGE { get { return PAGE_ID.HOME; } }
		// 呼び出し側が設定を変えるので毎回新しく作る
		public static PanelDisplayOption PANEL { get { return new HomePanelDisplayOption(); } }
	}

	/* ---------------
		ロゴボイス (LOGO_VOICE.acb のキュー名, {0}: ボイスID)
	 ---------------- */
	public class LOGO_VOICE
	{
		/// <summary>
		/// The voice id is padded to three digits, so id 7 gives "..._007" in each format.
		/// </summary>
		public static readonly string PRILATOR_VOICE_FORMAT = "logo_voice_prilator_{0:D3}";
		public static readonly string BRIRATIA_VOICE_FORMAT = "logo_voice_briratia_{0:D3}";
		public static readonly string IDOLISH_VOICE_FORMAT = "logo_voice_idolish_{0:D3}";
	}

	/* ---------------
		リクエストパラメータのキー
	 ---------------- */
	public class REQUEST_KEY
	{
		/// <summary>
		/// The request parameter key for the event id.
		/// </summary>
		public const string EVENT_ID = "event_id";
	}

	// レスポンスのキー
	public const string RESULT_RES_ACTION = "action";
	/// <summary>
	/// Response keys read at the APP_DEFINE level, outside any nested class.
	/// </summary>
	public const string RESULT_RES_USER_EVENT_ITEM = "user_event_item";

	/* ---------------
		ユーザーステップ
	 ---------------- */
	public class USER_STEP
	{
		/// <summary>
		/// NONE is 0. AROUSAL and DAILY_EVENT mark the unlock steps used as range bounds in the
		/// dictionaries below.
		/// </summary>
		public enum STEP_ID
		{
			NONE		= 0,
			AROUSAL		= 1,	// アロウザル解放
			DAILY_EVENT	= 2,	// デイリーイベント解放
		}

		/// <summary>
		/// Special title images and voices keyed by a step range (opened, not yet opened). No
		/// range is registered, so the normal title shows.
		/// </summary>
		public static readonly Dictionary<KeyValuePair<STEP_ID, STEP_ID>, int> ENDING_TITLE_BEFORE_BG = new Dictionary<KeyValuePair<STEP_ID, STEP_ID>, int>();
		/// <summary>
		/// Keys are KeyValuePair structs, so a lookup with a newly built pair of equal steps finds
		/// the same entry.
		/// </summary>
		public static readonly Dictionary<KeyValuePair<STEP_ID, STEP_ID>, int> ENDING_TITLE_AFTER_BG = new Dictionary<KeyValuePair<STEP_ID, STEP_ID>, int>();
		public static readonly Dictionary<KeyValuePair<STEP_ID, STEP_ID>, string> ENDING_TITLE_VOICE = new Dictionary<KeyValuePair<STEP_ID, STEP_ID>, string>();
	}

	/* ---------------
		メニュー
	 ---------------- */
	public class MENU
	{
		public enum MENU_TYPE
		{
			INFO			= 1,
			HELP			= 2,
			USER_TERM		= 3,
			MODEL_CHANGE	= 4,
			OPTION			= 5,
			USER_ITEM		= 6,
			CHARA_ITEM		= 7,
			PINS			= 8,
			MAIL			= 9,
			FRIEND			= 10,
			PROFILE			= 11,
			PHOTO			= 12,
			GALLERY			= 13,
			CHARA_PROFILE	= 14,
			SERIAL			= 15,
		}

		/// <summary>
		/// Covers all fifteen MENU_TYPE values, so the indexer finds every defined member. The
		/// labels are captured once, when MENU is initialized.
		/// </summary>
		public static Dictionary<MENU_TYPE, string> menuNameDic = new Dictionary<MENU_TYPE, string>() {
			{ MENU_TYPE.INFO,			MST_MESSAGE.MENU.MENU_NAME_INFO },
			{ MENU_TYPE.HELP,			MST_MESSAGE.MENU.MENU_NAME_HELP },
			{ MENU_TYPE.USER_TERM,		MST_MESSAGE.MENU.MENU_NAME_USER_TERM },
			{ MENU_TYPE.MODEL_CHANGE,	MST_MESSAGE.MENU.MENU_NAME_MODEL_CHANGE },
			{ MENU_TYPE.OPTION,			MST_MESSAGE.MENU.MENU_NAME_OPTION },
			{ MENU_TYPE.USER_ITEM,		MST_MESSAGE.MENU.MENU_NAME_USER_ITEM },
			{ MENU_TYPE.CHARA_ITEM,		MST_MESSAGE.MENU.MENU_NAME_CHARA_ITEM },
			{ MENU_TYPE.PINS,			MST_MESSAGE.MENU.MENU_NAME_PINS },
			{ MENU_TYPE.MAIL,			MST_MESSAGE.MENU.MENU_NAME_MAIL },
			{ MENU_TYPE.FRIEND,			MST_MESSAGE.MENU.MENU_NAME_FRIEND },
			{ MENU_TYPE.PROFILE,		MST_MESSAGE.MENU.MENU_NAME_PROFILE },
			{ MENU_TYPE.PHOTO,			MST_MESSAGE.MENU.MENU_NAME_PHOTO },
			{ MENU_TYPE.GALLERY,		MST_MESSAGE.MENU.MENU_NAME_GALLERY },
			{ MENU_TYPE.CHARA_PROFILE,	MST_MESSAGE.MENU.MENU_NAME_CHARA_PROFILE },
			{ MENU_TYPE.SERIAL,			MST_MESSAGE.MENU.MENU_NAME_SERIAL },
		};
	}

	/* ---------------
		ライブ結果
	 ---------------- */
	public class RESULT
	{
		public enum RANKUP_BONUS_TYPE
		{
			NONE			= 0,
			STELLA_STONE	= 1,
			FRIEND_PT		= 2,
			GOLD			= 3,
			TICKET			= 4,
		}

		/// <summary>
		/// The server sends the bonus type as a string: a number or the member's name. Anything
		/// else is NONE.
		/// </summary>
		public static RANKUP_BONUS_TYPE GetRankUpBonusType(string type)
		{
			// Both null and "" give NONE before any parsing.
			if (string.IsNullOrEmpty(type)) return RANKUP_BONUS_TYPE.NONE;
			int number;
			// int.TryParse accepts leading and trailing spaces and a sign. "2" gives FRIEND_PT,
			// while "9" and "-1" parse but are not defined, so they give NONE.
			if (int.TryParse(type, out number))
			{
				return Enum.IsDefined(typeof(RANKUP_BONUS_TYPE), number) ? (RANKUP_BONUS_TYPE)number : RANKUP_BONUS_TYPE.NONE;
			}
			// Upper-casing lets lower-case names match. For example, "gold" becomes "GOLD", which
			// gives GOLD; "stella_stone" gives STELLA_STONE; "coin" gives NONE.
			string name = type.ToUpper();
			return Enum.IsDefined(typeof(RANKUP_BONUS_TYPE), name) ? (RANKUP_BONUS_TYPE)Enum.Parse(typeof(RANKUP_BONUS_TYPE), name) : RANKUP_BONUS_TYPE.NONE;
		}
	}

	/* ---------------
		フォトギャラリー
	 ---------------- */
	public class PHOTO_GALLERY
	{
		/// <summary>
		/// Names keep their spelling ALLWAYS because they form part of the enum's identity.
		/// </summary>
		public enum DISPLAY_TYPE
		{
			ALLWAYS				= 1,	// 常に表示
			ALLWAYS_NOT_NEW		= 2,	// 常に表示（NEWなし）
			OWNED				= 3,	// 所持時のみ
		}
	}

	/* ---------------
		もふもふゲーム
	 ---------------- */
	public class MOFU_GAME
	{
		/// <summary>
		/// GUEST_VISIT_AND_GIFT is 3, which equals GIFT_ONLY | GUEST_VISIT_ONLY in bits, but the
		/// enum carries no [Flags].
		/// </summary>
		public enum CARE_REWARD_TYPE
		{
			NONE					= 0,
			GIFT_ONLY				= 1,
			GUEST_VISIT_ONLY		= 2,
			GUEST_VISIT_AND_GIFT	= 3,
		}
	}

	/* ---------------
		キャラ（CARD.SCENARIO_TYPE の別名）
	 ---------------- */
	public class CHARA
	{
		/// <summary>
		/// ROYAL is simply CARD.SCENARIO_TYPE.NONE, so a comparison against either constant matches
		/// the same value.
		/// </summary>
		public static class SCENARIOTYPES
		{
			// シナリオを持たない（ロイヤル）
			public const CARD.SCENARIO_TYPE ROYAL = CARD.SCENARIO_TYPE.NONE;
		}

		public static class STYLE_SCENARIO_TYPE
		{
			/// <summary>
			/// Another alias of CARD.SCENARIO_TYPE.NONE, so it equals SCENARIOTYPES.ROYAL.
			/// </summary>
			public const CARD.SCENARIO_TYPE NONE = CARD.SCENARIO_TYPE.NONE;
		}
	}

	/* ---------------
		シーン名
	 ---------------- */
	public class SCENE
	{
		public static class TYPE
		{
			/// <summary>
			/// Scene names used as exact strings. A change here has to match the scene's own name.
			/// </summary>
			public const string MAIN = "Main";
			public const string LOADING = "Loading";
			public const string OTO_GAME = "OtoGame";
			// 楽曲テストツール
			public const string OTO_DEBUG_PLAY = "DebugTestPlay";
		}
	}

	/* ---------------
		レスポンスヘッダ STATUS
	 ---------------- */
	public class STATUS
	{
		/// <summary>
		/// Compared as a string, so only the exact text "210" matches.
		/// </summary>
		public const string FORCE_MAINTENANCE = "210";
	}

	/* ---------------
		コース
	 ---------------- */
	public enum COURSE
	{
		/// <summary>
		/// BASIC (1) is the only course, so default(COURSE), which is 0, is not a named member.
		/// </summary>
		BASIC	= 1,
	}

	/* ---------------
		フラグ
	 ---------------- */
	public class FLG
	{
		/// <summary>
		/// Lets a 0/1 flag be written by name. TRUE matches CARD_TAB_TYPE.MATERIAL, both being 1.
		/// </summary>
		public enum MATERIAL_STORAGE
		{
			FALSE	= 0,
			TRUE	= 1,
		}
	}

	/* ---------------
		背景種別
	 ---------------- */
	public class BACKGROUND
	{
		/// <summary>
		/// The two background kinds, numbered from 1.
		/// </summary>
		public enum BACKGROUND_TYPE
		{
			HOME		= 1,
			RAPBIT_CHAT	= 2,
		}
	}

	/* ---------------
		カードのアニメーション種別 (MstCharaStyleData.AnimationType)
	 ---------------- */
	public class ANIMATION_TYPE
	{
		/// <summary>
		/// const copies of CARD.ANIMATION_TYPE values, taken when compiled. They follow the enum
		/// only when the code is recompiled.
		/// </summary>
		public const int TYPE_1 = (int)CARD.ANIMATION_TYPE.NORMAL;
		public const int TYPE_2 = (int)CARD.ANIMATION_TYPE.MOVIE;
	}

	/* ---------------
		デバッグ
	 ---------------- */
	public class DEBUG_CHARA
	{
		/// <summary>
		/// Decides whether a debug id names a character or a team.
		/// </summary>
		public enum ID_TYPE
		{
			CHARA	= 1,
			TEAM	= 2,
		}
	}

	/* ---------------
		エンディング
	 ---------------- */
	public class ENDING
	{
		public static class TYPE
		{
			/// <summary>
			/// RANKING (1) is the only ending type.
			/// </summary>
			public const int RANKING = 1;
		}
	}

	/* ---------------
		ストーリーの解放状態 (StoryDataView.status, STORY.STATUS と同じ値)
	 ---------------- */
	public class UNLOCK_STATUS
	{
		/// <summary>
		/// Integer copies of STORY.STATUS. FINISHED corresponds to FIN, so the names differ but the
		/// values are the same.
		/// </summary>
		public const int DISPLAY = (int)STORY.STATUS.DISPLAY;
		public const int CLOSE = (int)STORY.STATUS.CLOSE;
		public const int OPEN = (int)STORY.STATUS.OPEN;
		public const int FINISHED = (int)STORY.STATUS.FIN;
	}

	/* ---------------
		解放対象
	 ---------------- */
	public enum UNLOCK_TYPE
	{
		/// <summary>
		/// Unlock targets start at 1.
		/// </summary>
		STORY		= 1,
		SCENARIO	= 2,
	}

	/* ---------------
		ライブ
	 ---------------- */
	public partial class LIVE
	{
		/// <summary>
		/// Assist items; FORWARD through SCORE are described as start, chorus, lane and score.
		/// </summary>
		public enum ASSIST_ITEM_TYPE
		{
			NONE	= 0,
			FORWARD	= 1,	// スタート
			BACK	= 2,	// コーラス
			LOCK	= 3,	// レーン
			SCORE	= 4,	// スコア
			RED		= 5,
			BLUE	= 6,
			YELLOW	= 7,
		}
	}

	/* --------------
		イベント
	 --------------- */
	public partial class EVENT
	{
		/// <summary>
		/// mst event_type. MusicInterface and the event pages branch on it.
		/// </summary>
		public enum EVENT_TYPE
		{
			/// <summary>
			/// NONE is 0. The event kinds run from 1 to 14 with no gaps.
			/// </summary>
			NONE				= 0,
			BINGO				= 1,	// ビンゴ（記念勤務）
			COLLECTION			= 2,	// コレクション
			COLLECT_HIGHSCORE	= 3,	// コレクションハイスコア
			BINGO_STORY			= 4,	// ビンゴストーリー
			MISSION				= 5,	// マップミッション
			TOUR				= 6,	// ツアー
			LOOP				= 7,	// ループ
			HALL				= 8,	// ホール
			GIFT_SCHEDULED		= 9,	// 配布予定
			TUNING				= 10,	// チューニング
			PRIZM_BINGO			= 11,	// プリズムビンゴ
			APPEAL				= 12,	// アピール
			AREA_MISSION		= 13,	// エリアミッション
			MEDLEY				= 14,	// メドレー
		}

		// イベント内の遷移先 (mst panel_id)
		public enum PANEL_ID
		{
			NONE					= 0,
			TOP_PAGE				= 1,
			MUSIC_SELECT			= 2,
			DECK_SELECT				= 3,
			EXCHANGE				= 4,
			BOX_GACHA				= 5,
			BINGO_CARD_CHECK		= 6,
			MISSION_TARGET_CHECK	= 7,
		}

		// ミッション・コンテンツの状態 (server status)
		public enum MISSION_STATUS
		{
			NONE		= 0,
			ACTIVE		= 1,	// 挑戦中
			CLEAR		= 2,	// クリア
			INTERRUPT	= 3,	// 中断
		}

		// イベントスキル (mst effect_kind)
		public enum EVENT_SKILL_TYPE
		{
			NONE					= 0,
			SCORE_UP				= 1,
			GET_EVENT_POINT_UP		= 2,
			GET_ITEM_COUNT_UP		= 3,
			TARGET_ITEM_COUNT_UP	= 4,
			GET_EXCHANGE_ITEM_UP	= 5,
			CHANGE_SE				= 6,
		}

		public enum MAP_STATUS
		{
			NONE		= 0,
			/// <summary>
			/// NOT_OPEN (1) and NOTOPEN (2) are different values. The second stands for a map whose
			/// period has not started, so the two must not be merged.
			/// </summary>
			NOT_OPEN	= 1,	// 未開放
			NOTOPEN		= 2,	// 未開放（期間前）
			NOT_RELEASE	= 3,	// 未解放
			NOT_SELECT	= 4,	// 未選択
			ACTIVE		= 5,	// 挑戦中
			UNACTIVE	= 6,	// 挑戦中でない
			STAY		= 7,	// 滞在中
			CLEAR		= 8,	// クリア
			COMPLETE	= 9,	// コンプリート
		}

		/// <summary>
		/// Starts at 0 with NOT_OPEN and has no NONE member, unlike MAP_STATUS. Equal names carry
		/// different numbers in the two enums.
		/// </summary>
		public enum AREA_STATUS
		{
			NOT_OPEN	= 0,
			NOT_SELECT	= 1,
			ACTIVE		= 2,
			UNACTIVE	= 3,
			CLEAR		= 4,
			COMPLETE	= 5,
		}

		// ミッション種別 (server mission_type)
		public enum MISSION_TYPE
		{
			NONE		= 0,
			CLEAR		= 1,	// クリア回数
			MISS		= 2,	// ミス数以内
			GRADE		= 3,	// グレード
			COMBO		= 4,	// コンボ数
			PERFECT		= 5,	// パーフェクト数
			SCORE		= 6,	// スコア
			STORY		= 7,	// ストーリー
			MOVIE		= 8,	// ムービー
			EVENT_ITEM	= 9,	// イベントアイテム収集
			PLAY		= 10,	// プレイ回数
			ONE_COMBO	= 11,	// 1回のコンボ数
			ONE_SCORE	= 12,	// 1回のスコア
		}

		// ツアーのミッション種別（MISSION_TYPE と同じ値）
		public static class TOUR_MISSION_TYPE
		{
			/// <summary>
			/// The tour mission types are MISSION_TYPE constants, not a separate enum, so they
			/// compare directly with MISSION_TYPE values.
			/// </summary>
			public const MISSION_TYPE CLEAR = MISSION_TYPE.CLEAR;
			public const MISSION_TYPE MISS = MISSION_TYPE.MISS;
			public const MISSION_TYPE GRADE = MISSION_TYPE.GRADE;
			public const MISSION_TYPE COMBO = MISSION_TYPE.COMBO;
			public const MISSION_TYPE PERFECT = MISSION_TYPE.PERFECT;
			public const MISSION_TYPE SCORE = MISSION_TYPE.SCORE;
		}

		/// <summary>
		/// NONE has no entry. ONE_COMBO and ONE_SCORE share their labels with COMBO and SCORE.
		/// </summary>
		public static readonly Dictionary<MISSION_TYPE, string> MISSION_TYPE_NAME = new Dictionary<MISSION_TYPE, string>() {
			{ MISSION_TYPE.CLEAR,		"クリア" },
			{ MISSION_TYPE.MISS,		"ミス" },
			{ MISSION_TYPE.GRADE,		"グレード" },
			{ MISSION_TYPE.COMBO,		"コンボ" },
			{ MISSION_TYPE.PERFECT,		"パーフェクト" },
			{ MISSION_TYPE.SCORE,		"スコア" },
			{ MISSION_TYPE.STORY,		"ストーリー" },
			{ MISSION_TYPE.MOVIE,		"ムービー" },
			{ MISSION_TYPE.EVENT_ITEM,	"アイテム" },
			{ MISSION_TYPE.PLAY,		"プレイ" },
			{ MISSION_TYPE.ONE_COMBO,	"コンボ" },
			{ MISSION_TYPE.ONE_SCORE,	"スコア" },
		};

		// 進捗の数え方 (mst increment_type)
		public enum MISSION_COUNT_TYPE
		{
			/// <summary>
			/// COUNT_DOWN is 0, so it is also the default value.
			/// </summary>
			COUNT_DOWN	= 0,	// 1回で達成
			COUNT_UP	= 1,	// 累計
		}

		// 解放条件の進捗表示
		public static readonly string CLEAR_COUNT = "{0}/{1}";
		/// <summary>
		/// "#,0" adds group separators in the current culture. For example, (1234567, 2000000)
		/// gives "1,234,567/2,000,000" with a comma separator.
		/// </summary>
		public static readonly string CLEAR_SCORE_COUNT = "{0:#,0}/{1:#,0}";
		public static readonly string CLEAR_GRADE = "最高 {0}";
		public static readonly string CLEAR_MISS = "最高 {0}回";

		// ターゲット画像 ({0}: 番号, {1}/{0}: 1 未クリア 2 クリア)
		public static readonly string TARGET_BOSS_FILE_NAME = "mission_target_boss_{0:D2}";
		/// <summary>
		/// Both numbers are padded to two digits. For example, (3, 2) gives "mission_target_03_02".
		/// </summary>
		public static readonly string TARGET_WIMP_FILE_NAME = "mission_target_{0:D2}_{1:D2}";

		// イベントBGM (mst bgm_id, bg_event_XXXX.acb のキュー)
		public static readonly string BGM_NAME = "bg_event_{0:D4}";

		// ビンゴ
		public enum BINGO_EVENT_TYPE
		{
			/// <summary>
			/// Bingo kinds numbered from 1 after NONE.
			/// </summary>
			NONE		= 0,
			BINGO		= 1,
			BINGO_STORY	= 2,
		}

		public enum BINGO_STATUS
		{
			NONE		= 0,
			NOT_SELECT	= 1,
			ACTIVE		= 2,
			UNACTIVE	= 3,
		}

		/// <summary>
		/// The grid states move from UNACTIVE (0) to CLEARD (3). UNACTIVE is also the default
		/// value.
		/// </summary>
		public enum BINGO_GRID_STATUS
		{
			UNACTIVE		= 0,	// 未達成
			CLEAR_POSSIBLE	= 1,	// 達成可能
			CLEAR_NOW		= 2,	// 今回達成
			CLEARD			= 3,	// 達成済み
		}

		// ビンゴライン（BINGO_GRID_STATUS の値で持つ）
		public static class BINGO_LIST_STATUS
		{
			public const BINGO_GRID_STATUS UNACTIVE = BINGO_GRID_STATUS.UNACTIVE;
		}

		// ビンゴマスの達成条件 (mst achievement_type)
		public enum BINGO_ARCHIVEMENT_TYPE
		{
			NONE			= 0,
			COLLECT_ITEM	= 1,
			SCORE			= 2,
			COMBO_COUNT		= 3,
			FULL_COMBO		= 4,
			PERFECT			= 5,
			MISS			= 6,
			GAME_GRADE		= 7,
			NO_SELECTED		= 99,	// 中央のマス（最初から達成済み）
			/// <summary>
			/// UNKNOWN is the same value as NO_SELECTED (99), so a switch cannot list both and
			/// ToString on 99 may give either name.
			/// </summary>
			UNKNOWN			= NO_SELECTED,
		}

		// クエスト進行難易度 (mst stage_difficulty_id, LIVE.DIFFICULTY と同じ値)
		public enum BINGO_STAGE_DIFFICULTY
		{
			/// <summary>
			/// UNKOWN is 0, and EASY to INFERNO are 1 to 6.
			/// </summary>
			UNKOWN	= 0,
			EASY	= 1,
			NORMAL	= 2,
			HARD	= 3,
			EXPERT	= 4,
			MASTER	= 5,
			INFERNO	= 6,
		}

		public enum BINGO_MAP_CHIP_TYPE
		{
			NONE		= 0,
			BINGO_CARD	= 1,
			INVITATION	= 2,
		}

		// {0}: card type
		public static readonly string BINGO_EVENT_ICON_NAME = "bingo_difficulty_icon_{0:D2}";

		// ゲリラ
		public enum GUERRILLA_STATUS
		{
			/// <summary>
			/// AN_ACTIVE (0) is the default value.
			/// </summary>
			AN_ACTIVE	= 0,
			ACTIVE		= 1,
			FINISH		= 2,
		}

		// アピールイベントのライブ種別
		public enum LIVE_TYPE
		{
			/// <summary>
			/// NORMAL is 0. The two mission kinds are 1 and 2.
			/// </summary>
			NORMAL					= 0,
			ANY_STAGE_MISSION		= 1,
			SPECIFIC_STAGE_MISSION	= 2,
		}

		// ランキング
		public enum RANKING_TYPE
		{
			COLLECTION			= 1,	// ポイント
			COLLECT_HIGHSCORE	= 2,	// ハイスコア
		}
		/// <summary>
		/// Like REWARD_FORMAT, these getters read MST_MESSAGE on every access.
		/// </summary>
		public static string RANKING_FORMAT_ONE { get { return MST_MESSAGE.EVENT.EVENT_RANKING_FORMAT_ONE; } }
		public static string RANKING_FORMAT_FROMTO { get { return MST_MESSAGE.EVENT.EVENT_RANKING_FORMAT_FROMTO; } }

		// 報酬一覧のページ
		public static string REWARD_FORMAT { get { return MST_MESSAGE.EVENT.EVENT_REWARD_FORMAT; } }
		/// <summary>
		/// The number of reward entries on each page.
		/// </summary>
		public const int REWARD_LIST_COUNT = 10;
		public static readonly string SWITCH_REWARD_BUTTON = "btn_switch_reward";
		public static readonly string SWITCH_GIFT_BUTTON = "btn_switch_gift";

		// 報酬受取状態
		public enum EVENT_REWARD
		{
			/// <summary>
			/// ALREADY (4) and ALREADY_GET (5) are separate values, so a check for received rewards
			/// that tests only one of them misses the other.
			/// </summary>
			NONE		= 0,
			NORMAL		= 1,	// 受取前
			STILL		= 2,	// 未受取
			GET_REWARD	= 3,	// 受取可能
			ALREADY		= 4,	// 受取済み
			ALREADY_GET	= 5,	// 受取済み
		}

		// 過去イベントの報酬種別
		public enum REWARD_TYPE
		{
			/// <summary>
			/// Reward kinds numbered from 1.
			/// </summary>
			RANKING		= 1,
			EXCHANGE	= 2,
			BOX_GACHA	= 3,
		}

		// 交換所の所持アイテム表示順
		public static readonly List<DROP_TYPE> EVENT_EXCHANGE_TYPE_ORDER = new List<DROP_TYPE>() {
			DROP_TYPE.EVENT_ITEM,
			DROP_TYPE.ITEM,
			DROP_TYPE.HALL_COIN,
		};

		// メドレー ({0}: 難易度番号 / 0 未達成 1 達成)
		public static readonly string MEDLEY_DIFFICULTY_BACK = "medley_difficulty_back_{0:D2}";
		/// <summary>
		/// The medley marks take 0 for not achieved and 1 for achieved, with no padding.
		/// MEDLEY_DIFFICULTY_BACK pads to two digits.
		/// </summary>
		public static readonly string MEDLEY_MARK_COMBO = "medley_mark_combo_{0}";
		public static readonly string MEDLEY_MARK_MISS = "medley_mark_miss_{0}";
		public static readonly string MEDLEY_MARK_SCORE = "medley_mark_score_{0}";
	}

	/* --------------
		ストーリー
	 --------------- */
	public partial class STORY
	{
		// mst story_functions
		public enum STEP_STORY_FUNCTION
		{
			/// <summary>
			/// OPENING and CLEAR are 1 and 2. NONE is 0.
			/// </summary>
			NONE	= 0,
			OPENING	= 1,	// 冒頭
			CLEAR	= 2,	// クリア後
		}

		// SCENARIO_UNLOCK_ITEM_NAME の {1}
		public enum STORY_ITEM
		{
			/// <summary>
			/// JUMP (1) and CHECK (2) are the values placed in the {1} argument.
			/// </summary>
			JUMP	= 1,
			CHECK	= 2,
		}
	}

	/* ---------------
		ファイル
	 ---------------- */
	public partial class FILE
	{
		/// <summary>
		/// ダウンロード・展開したファイルの置き場. Ends in "/Temp/"; callers strip "/Temp" to reach the
		/// application folder.
		/// </summary>
		public static string TEMP_PATH { get { return UnityEngine.Application.temporaryCachePath + "/Temp/"; } }

		// ローカルDB（プリセット）の置き場
		public static string SAVE_PATH { get { return UnityEngine.Application.persistentDataPath + "/"; } }

		/// <summary>
		/// Returns Unity's streaming assets path as is, without the trailing "/" that TEMP_PATH and
		/// SAVE_PATH add.
		/// </summary>
		public static string STREAMING_ASSET_PATH { get { return UnityEngine.Application.streamingAssetsPath; } }

		/// <summary>
		/// Resource-relative path "dir/file" of a resource kind; hashed (md5(dir)/md5(file)) when
		/// isHash is true, which is the name it has under TEMP_PATH.
		/// </summary>
		public static string GetFilePath(RESOURCE_TYPE type, string fileName, bool isHash)
		{
			// The directory string is joined straight to fileName, so the directory entry has to
			// end in "/" to give "dir/file".
			string path = RESOURCE_DIRS[type] + fileName;
			// When isHash is false, the plain relative path is returned and FileManager is never
			// touched.
			return isHash ? FileManager.Instance.ToHash(path, false) : path;
		}

		// DBファイルの相対パス ("db/xxx.db")
		public static string GetFilePathDb(string fileName, bool isHash)
		{
			// Just the DB resource kind, with isHash passed through.
			return GetFilePath(RESOURCE_TYPE.DB, fileName, isHash);
		}

		// TEMP_PATH 以下の実ファイルのフルパス
		public static string GetTempPath(RESOURCE_TYPE type, string fileName)
		{
			// Always hashed. For example, GetTempPathCriAcb("x.acb") gives TEMP_PATH followed by
			// the hashed form of the acb directory plus "x.acb".
			return TEMP_PATH + GetFilePath(type, fileName, true);
		}

		public static string GetTempPathCriAcb(string acbFile)
		{
			return GetTempPath(RESOURCE_TYPE.CRI_ACB, acbFile);
		}

		public static string GetTempPathCriAcf()
		{
			// Takes its only file name from FILE_NAME.CRI_ACF, so it needs no argument.
			return GetTempPath(RESOURCE_TYPE.CRI_ACF, FILE_NAME.CRI_ACF);
		}

		public static string GetTempPathCriCpk(string cpkFile)
		{
			return GetTempPath(RESOURCE_TYPE.CRI_CPK, cpkFile);
		}

		public partial class ASSET_BUNDLE
		{
			// イベント用モーダル
			public static readonly string BUNDLE_EVENT_MODAL = "event/event_{0:D4}_modal";

			// マップミッション
			public static readonly string PREFAB_MISSION_TITLE_ANIM = "MissionEventTitleAnim";
			public static readonly string PREFAB_EVENT_MISSION_DETAIL_CHECK_MODAL = "MissionEventMissionDetailCheckModal";

			// アピールイベント
			public static readonly string PREFAB_EVENT_APPEAL_CONTENT_VIEW_MODAL = "AppealEventContentViewModal";
			public static readonly string PREFAB_EVENT_APPEAL_MAP_OPEN_MODAL = "AppealEventMapOpenModal";
			public static readonly string PREFAB_EVENT_APPEAL_MAP_RELEASE_MODAL = "AppealEventMapReleaseModal";
			public static readonly string PREFAB_EVENT_APPEAL_MISSION_CHECK_MODAL = "AppealEventMissionCheckModal";
			public static readonly string PREFAB_EVENT_APPEAL_USE_ITEM_MAP_OPEN_MODAL = "AppealEventUseItemMapOpenModal";

			// エリアミッションイベント
			public static readonly string PREFAB_AREA_MISSION_TITLE_ANIM = "AreaMissionEventTitleAnim";
			/// <summary>
			/// The story id is padded to four digits, in the same way as the "event_{0:D4}" bundle
			/// names. For example, 25 gives "..._0025".
			/// </summary>
			public static readonly string PREFAB_AREA_MISSION_STORY_ANIM = "AreaMissionEventStoryAnim_{0:D4}";
			public static readonly string PREFAB_EVENT_AREA_MISSION_ALL_CLEAR_MODAL = "AreaMissionEventAllClearModal";
			public static readonly string PREFAB_EVENT_AREA_MISSION_CHECK_REWARD_MODAL = "AreaMissionEventCheckRewardModal";
			public static readonly string PREFAB_EVENT_AREA_MISSION_STORY_PLAY_MODAL = "AreaMissionEventStoryPlayModal";
			public static readonly string PREFAB_EVENT_AREA_MISSION_TARGET_CHECK_MODAL = "AreaMissionEventTargetCheckModal";

			// メドレーイベント
			public static readonly string BUNDLE_MEDLEY_MUSIC_SELECT = "event/event_{0:D4}_medley_music_select";
			/// <summary>
			/// The prefab name is a plain string. Only the bundle path above it needs the event id
			/// formatted in.
			/// </summary>
			public static readonly string PREFAB_EVENT_MEDLEY_MUSIC_SELECT = "MedleyMusicSelectViewer";
			public static readonly string PREFAB_EVENT_MEDLEY_NEXT_STAGE_MODAL = "MedleyEventNextStageModal";
		}
	}
}
