/*
 * Holds the shared constants, enums and lookup tables for live stages, cards, mail, items, help,
 * notices, model codes, reviews, serial codes, friends, the shop and the gallery, all nested in
 * APP_DEFINE. Only CARD and ITEM contain logic. CARD reads the master tables in Cache.mst to pick
 * which extra-item icon a character shows, and puts that icon on a UISprite. ITEM turns raw
 * drop-type integers into DROP_TYPE and looks up display names. The static dictionaries and
 * non-readonly fields are shared by every caller and can be reassigned. The Cache.mst tables must
 * be loaded before any of these helpers run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class APP_DEFINE {

	/* -----------------------
		ライブ
	 ------------------------ */
	public partial class LIVE {
		public enum STAGE_KIND {
			NONE			= -1,			// ライブ以外
			TUTORIAL		= 0,
			NORMAL			= 1,
			DAILY_EVENT		= 2,
			EVENT			= 3,
			SCENARIO        = 4,
		}

		/// <summary>
		/// Lists the five tutorial image paths in display order. readonly only fixes the reference,
		/// so callers can still add, remove or reorder entries.
		/// </summary>
		public static readonly List<string> liveTutorialImages = new List<string>() {
			"sub_tutorial/music/tutorial_music_01.png",
			"sub_tutorial/music/tutorial_music_02.png",
			"sub_tutorial/music/tutorial_music_03.png",
			"sub_tutorial/music/tutorial_music_04.png",
			"sub_tutorial/music/tutorial_music_05.png",
		};

		/// <summary>
		/// Higher values mean better ranks here: SS is 5 and D is 0. NOT_EVALUATED_YET is -1, below
		/// every real rank.
		/// </summary>
		public enum RANK {
			NOT_EVALUATED_YET	= -1,	// ランク評価前
			SS	= 5,                        // SS
			S	= 4,                        // S
			A	= 3,                        // A
			B	= 2,                        // B
			C	= 1,                        // C
			D	= 0                         // D
		}
		/// <summary>
		/// Runs the other way from RANK. Only SS is given a value (1), so the implicit values are
		/// S=2, A=3, B=4, C=5 and D=6. A rank received as SERVER_RANK therefore can't be cast
		/// straight to RANK with the same meaning.
		/// </summary>
		public enum SERVER_RANK {
			NONE = 0,
			SS = 1,
			S,
			A,
			B,
			C,
			D,
		}
		public enum STAGE_STATUS {
			UNPLAYABLE	= 0,			// プレイ不可
			PLAYABLE	= 1,			// プレイ可
			UNCLEARED	= 2,            // 未クリア
			CLEARED		= 3,			// クリア
		}
		public enum DIFFICULTY {			//サーバー側定義（EASY...）
			UNKOWN			= 0,			// 不明
			EASY			= 1,			// EASY
			NORMAL			= 2,			// NORMAL
			HARD			= 3,			// HARD
			EXPERT			= 4,			// EXPERT
			MASTER			= 5,			// MASTER
			INFERNO			= 6,            // INFERNO
		}

		/// <summary>
		/// Has no entry for UNKOWN. Indexing this Dictionary with UNKOWN, or with any integer cast
		/// to DIFFICULTY that is not a member, throws KeyNotFoundException, so use TryGetValue when
		/// the difficulty is not certain.
		/// </summary>
		public static IDictionary<DIFFICULTY, string> DEFFICULTY_NAME = new Dictionary<DIFFICULTY, string>() {
			{DIFFICULTY.EASY,	"EASY"},
			{DIFFICULTY.NORMAL,	"NORMAL"},
			{DIFFICULTY.HARD,	"HARD"},
			{DIFFICULTY.EXPERT,	"EXPERT"},
			{DIFFICULTY.MASTER,	"MASTER"},
			{DIFFICULTY.INFERNO,	"INFERNO"}
		};

		/// <summary>
		/// readonly, unlike the two loop counts below. Those are plain static fields, so any code
		/// can change them at run time.
		/// </summary>
		public static readonly int myUserDeckMax		= 5;               //自分の編成枠数（ライブで使う。ライブ管理とは別）
		public static int LOOP_LIMIT_COUNT = 9;
		public static int LOOP_TOP_STAGE_COUNT = 2;
	}


	/*----------------------------
		カード
	 ----------------------------*/
	public class CARD {
		public static readonly int MAX_SELECT_NUM_MAT	= 20;
		public enum ANIMATION_TYPE {
			NORMAL		= 1,
			MOVIE		= 2,
			VOICE		= 3,
		}

		public enum GROETH_TYPE {
			STANDARD	= 1,                            //スタンダード
			PRECOCIOUS	= 2,                            //早熟
			BANSEI		= 3,                            //晩成
		}

		public enum RARE {
			N	= 1,
			R	= 2,
			SR	= 3,
			SSR	= 4,
			UR	= 5
		}

		/// <summary>
		/// Keyed by every RARE member, N through UR. The dictionary itself is mutable even though
		/// the map covers the whole enum.
		/// </summary>
		public static IDictionary<RARE, string> RARE_NAME = new Dictionary<RARE, string>() {				// 各画像名は使用不可
			{RARE.N, "N"},
			{RARE.R, "R"},
			{RARE.SR, "SR"},
			{RARE.SSR, "SSR"},
			{RARE.UR, "UR"}
		};

		public enum ATTRIBUTE {
			RED		= 1,            // Shout			
			GREEN	= 2,            // Beat
			BULE	= 3,			// Melody
		}

		/// <summary>
		/// Keyed by int, not by ATTRIBUTE, so callers cast the enum first, for example
		/// ATTRIBUTE_NAME[(int)ATTRIBUTE.GREEN] gives "Beat".
		/// </summary>
		public static IDictionary<int, string> ATTRIBUTE_NAME = new Dictionary<int, string>() {			// 各画像名は使用不可
			{(int)ATTRIBUTE.RED, "Shout"},
			{(int)ATTRIBUTE.GREEN, "Beat"},
			{(int)ATTRIBUTE.BULE, "Melody"}
		};

		public enum CHARA_TYPE {
			MAIN	= 1,			// メインキャラ
			MOB		= 2,			// モブキャラ
			EXP		= 3,            // 経験値用
		}

		public enum CHARA_LIST_TYPE {
			CARD           = 1,  //キャラ一覧
			PUDDING_ITEM   = 2,  //アイドルプリンアイテムキャラ状態一覧
			DUMMY          = 3,  //ダミーを含むキャラ一覧（現在の仕様なら、キャラ不足時に足りない分だけダミーをフルで表示する仕様でOK）
		}

		public enum LEVEL_UP_TYPE {
			SUCCESS		= 1,	// 成功
			GREAT_SUCCESS = 2,	// 大成功
			SUPER_SUCCESS = 3,	// 超成功
		}

		public enum VIEW_DETAIL_STEP {
			CARD_DETAIL = 1,
			RABBIT_CHAT = 2,
			RABBIT_TV   = 3,
			AVATAR_DETAIL = 4,
		}

		public enum ADDITIONAL_ITEM_TYPE {
			NONE = 0,
			RABBIT_CHAT = 1,
			RABBIT_TV = 2,
			AVATAR = 3,
			BROOCH = 4,
		}

		/// <summary>
		/// GetAdditionalItemType maps CHAT and CHARA_STORY to icons. It checks NONE for avatar and
		/// brooch items. BOTH falls through to the default case and yields
		/// ADDITIONAL_ITEM_TYPE.NONE.
		/// </summary>
		public enum SCENARIO_TYPE {
			NONE          = 0,
			CHAT          = 1,
			CHARA_STORY   = 2,
			BOTH          = 3,
		}

		public enum LOCK_FILTER_STATUS {
			LEVEL_MAX   = 0,
			AROUSAL_MAX = 1,
			AROUSAL_LOCK = 2,
			OVERLIMIT_LOCK = 3,
		}
		public static readonly string LIME_ICON_FRONT_NAME          = "lime_phone_front";
		public static readonly string UR_LIME_ICON_FRONT_NAME		= "UR_lime_phone_front";
		public static readonly string LIME_ICON_BACK_NAME           = "lime_phone_back";
		public static readonly string TV_ICON_FRONT_NAME            = "tv_front";
		public static readonly string UR_TV_ICON_FRONT_NAME         = "UR_tv_front";
		public static readonly string TV_ICON_BACK_NAME             = "tv_back";
		public static readonly string AVATAR_ICON_FRONT_NAME        = "avatar_front";
		public static readonly string UR_AVATAR_ICON_FRONT_NAME     = "UR_avatar_front";
		public static readonly string AVATAR_ICON_BACK_NAME         = "avatar_back";
		/// <summary>
		/// Formatted with string.Format. D2 pads the server's integer to two digits, so 1 gives
		/// "arousal_icon_01" and 15 gives "arousal_icon_15". The field is not readonly.
		/// </summary>
		public static string ICON_AROUSAL_NAME = "arousal_icon_{0:D2}";     //サーバーからはint(1~15)で来る
		public static readonly int DECK_CENTER_SLOT_NO = 3;                                             // デッキのセンターのスロット番号
		public static readonly int CHARA_MAX_TRUST_VALUSE = 100;                        // キャラとの絆の最大値

		/// <summary>
		/// Moves an image type to its plain or secret variant according to _isSecret. Either member
		/// of a pair is accepted as input. For example, CHARA_CARD_M with true becomes
		/// SECRET_CHARA_CARD_M, and SECRET_CHARA with false becomes CHARA. Any type outside the
		/// seven pairs is returned unchanged.
		/// </summary>
		public static APP_DEFINE.FILE.IMAGE_TYPE ConvertCharaImageType(APP_DEFINE.FILE.IMAGE_TYPE _imageType, bool _isSecret) {
			// Starting from the input means the default branch needs no assignment: unmatched
			// types pass straight through.
			APP_DEFINE.FILE.IMAGE_TYPE ret = _imageType;
			switch (_imageType) {
				case APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S:
				case APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_ICON_S:
					ret = _isSecret ? APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_ICON_S : APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S;
					break;
				case APP_DEFINE.FILE.IMAGE_TYPE.CHARA:
				case APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA:
					ret = _isSecret ? APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA : APP_DEFINE.FILE.IMAGE_TYPE.CHARA;
					break;
				case APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M:
				case APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_M:
					ret = _isSecret ? APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_M : APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_M;
					break;
				case APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_L:
				case APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_L:
					ret = _isSecret ? APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_L : APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_L;
					break;
				case APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC:
				case APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_MUSIC:
					ret = _isSecret ? APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_MUSIC : APP_DEFINE.FILE.IMAGE_TYPE.CHARA_MUSIC;
					break;
				case APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_FRAME:
				case APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_FRAME:
					ret = _isSecret ? APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_FRAME : APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_FRAME;
					break;
				case APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_FRAME_L:
				case APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_FRAME_L:
					ret = _isSecret ? APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_CARD_FRAME_L : APP_DEFINE.FILE.IMAGE_TYPE.CHARA_CARD_FRAME_L;
					break;
				default: break;
			}

			return ret;
		}

		/// <summary>
		/// Decides the extra-item icon for a character by reading the character's style from the
		/// master data. A chat scenario gives RABBIT_CHAT and a chara story gives RABBIT_TV. With
		/// no scenario, the result is AVATAR if an avatar item id is set, otherwise BROOCH if the
		/// character has brooches. Every other case returns NONE.
		/// </summary>
		public static APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE GetAdditionalItemType(int charaId) {
			APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE itemType = APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE.NONE;
		
			// ライムを生成できるか
			MstCharaData charaData;
			// An id missing from the character master returns NONE rather than throwing, so
			// callers can pass any id.
			if (!Cache.mst.chara.TryGetValue(charaId, out charaData)) {
				return itemType;
			}

			MstCharaStyleData charaStyleData;
			// The style is found through the character's charaStyleId. A style missing from the
			// style master also yields NONE.
			if (!Cache.mst.charaStyle.TryGetValue(charaData.charaStyleId, out charaStyleData)) {
				return itemType;
			}

			// ライムアイテム表示
			switch (charaStyleData.scenarioType) {
				case SCENARIO_TYPE.CHAT:        // ライム
					itemType = APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE.RABBIT_CHAT;
					break;
				case SCENARIO_TYPE.CHARA_STORY: // テレビ
					itemType = APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE.RABBIT_TV;
					break;
				case SCENARIO_TYPE.NONE:        // ライム、テレビどちらでもない
					// Avatar is tested before brooch, so a style with a positive avatarItemId and
					// a non-empty additionalGachaBrooch reports AVATAR. A zero or negative
					// avatarItemId counts as no avatar.
					if (charaStyleData.avatarItemId > 0) {
						itemType = APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE.AVATAR;     // アバター
					}
					else if (charaData.additionalGachaBrooch.Count > 0) {
						itemType = APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE.BROOCH;      // ブローチ
					}
					break;
				default:
					break;
			}

			return itemType;
		}

		/// <summary>
		/// Sets the sprite name and rotation for the icon that GetAdditionalItemType picks. NONE
		/// clears the sprite with string.Empty. The chat icon is also tilted to -20 degrees on z.
		/// </summary>
		public static void SetAdditionalItemImage(ref UISprite additionalItemImage, int charaId) {
			//常に角度が左回りにズレるのでInitializeする
			Vector3 rotationVec = additionalItemImage.transform.eulerAngles;
			rotationVec.z = 0f;
			additionalItemImage.transform.eulerAngles = rotationVec;

			switch (APP_DEFINE.CARD.GetAdditionalItemType(charaId)) {
				case APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE.NONE: 
					additionalItemImage.spriteName = string.Empty; 
					break;
				case APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE.RABBIT_TV: 
					additionalItemImage.spriteName = APP_DEFINE.CARD.TV_ICON_FRONT_NAME; 
					break;
				case APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE.RABBIT_CHAT: 
					additionalItemImage.spriteName = APP_DEFINE.CARD.LIME_ICON_FRONT_NAME;
					// rotationVec still holds the x and y read before the reset, so only z changes
					// here.
					rotationVec.z = -20f;
					additionalItemImage.transform.eulerAngles = rotationVec;
					break;
				case APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE.AVATAR: 
					additionalItemImage.spriteName = APP_DEFINE.CARD.AVATAR_ICON_FRONT_NAME; 
					break;
				case APP_DEFINE.CARD.ADDITIONAL_ITEM_TYPE.BROOCH: 
					// Uses a literal sprite name. The other branches use the icon constants
					// declared above.
					additionalItemImage.spriteName = "brooch"; 
					break;
			}
		}
	}


	/* -----------------------
		メール
	 ------------------------ */
	public class MAIL {
		/// <summary>
		/// The values jump from 2 to 4; no member has the value 3.
		/// </summary>
		public enum ITEM_TYPE {
			NORMAL				= 0,                            // 通常		
			CATALOG				= 1,                            // カタログ対象
			STORY_ITEM          = 2,                            // ストーリーアイテム対象
			MULTI_CATALOG		= 4,							// カタログNヶ所受け取り
		}

		public enum GIFT_FLG {
			NOT_ACCEPT	= 0,	// 未受取
			ACCEPT		= 1,	// 受取済	
		}

		public enum STATUS {
			UNREAD		= 1,	// 未読
			READ		= 2,	// 既読
			EXPIRED		= 3,	// 受取期限切れ
		}
	}

	/* -----------------------
		アイテム
	 ------------------------ */
	public class ITEM {
		public enum AROUSAL_ITEM_TYPE {
			ATTRIBUTE		= 1,		// ATTRIBUTE（+◯◯）
			ORIGINAL		= 2,		// ORIGINAL（◯◯）
			UR				= 3,		// UR覚醒アイテム.
		}

		/// <summary>
		/// Both cure enums carry the file's own note that they are unused. They still define the
		/// numeric values that other code would compare against.
		/// </summary>
		public enum CURE_ITEM_TYPE {		// 未使用
			EVENT			= 1,                             // イベント専用
			NOMAL			= 2,                             // 通常用
		}

		public enum CURE_TYPE {			// 未使用
			MAX				= 1,                             // 最大まで回復される
			FIXED			= 2,                             // 固定値分回復される
			PERCENT			= 3,                             // 最大値のN％分回復される（※1すると全部回復してしまうため、1％単位とする）
		}

		public enum MENU_ITEM_LIST_TAB {
			MAIN			= 1,                             // メイン
			MOB				= 2,                             // モブ
			OVER_LIMIT      = 3,                             // リミテッド
		}

		/// <summary>
		/// Gives the unit-format message for each drop type. SECRET_CHARA reuses the CHARA format
		/// and PINS reuses the ITEM format. A drop type not listed, such as NONE, throws
		/// KeyNotFoundException if used with the indexer.
		/// </summary>
		public static IDictionary<APP_DEFINE.DROP_TYPE, string> DROP_UNIT_FORMAT = new Dictionary<APP_DEFINE.DROP_TYPE, string> {
			{ APP_DEFINE.DROP_TYPE.PAID_COIN,				MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_PAID_COIN },
			{ APP_DEFINE.DROP_TYPE.FREE_PAID_COIN,			MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_FREE_PAID_COIN },
			{ APP_DEFINE.DROP_TYPE.GAME_COIN,				MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_GAME_COIN },
			{ APP_DEFINE.DROP_TYPE.GACHA_PT,				MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_GACHA_PT },
			{ APP_DEFINE.DROP_TYPE.CHARA,					MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_CHARA },
			{ APP_DEFINE.DROP_TYPE.SECRET_CHARA,			MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_CHARA },
			{ APP_DEFINE.DROP_TYPE.ITEM,					MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_ITEM },
			{ APP_DEFINE.DROP_TYPE.PINS,					MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_ITEM },
			{ APP_DEFINE.DROP_TYPE.AROUSAL_ITEM,			MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_AROUSAL_ITEM },
			{ APP_DEFINE.DROP_TYPE.GACHA_TICKET,			MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_GACHA_TICKET },
			{ APP_DEFINE.DROP_TYPE.EVENT_POINT,				MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_EVENT_POINT },
			{ APP_DEFINE.DROP_TYPE.EVENT_CONSUME_POINT,		MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_EVENT_CONSUME_POINT },	
			{ APP_DEFINE.DROP_TYPE.EVENT_ITEM,				MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_EVENT_ITEM },	
			{ APP_DEFINE.DROP_TYPE.ASSIST_ITEM,				MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_ASSIST_ITEM },
			{ APP_DEFINE.DROP_TYPE.SCOUT_POINT,				MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_SCOUT_POINT },
			{ APP_DEFINE.DROP_TYPE.UR_OVERLIMIT_ITEM,		MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_UR_OVERLIMIT_ITEM },			
			{ APP_DEFINE.DROP_TYPE.CURE_ITEM,				MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_CURE_ITEM },
			{ APP_DEFINE.DROP_TYPE.STILL,				    MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_STILL },
			{ APP_DEFINE.DROP_TYPE.HOME_CUSTOM_BG,         MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_HOME_CUSTOM_BG },
			{ APP_DEFINE.DROP_TYPE.HALL_AVATAR,            MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_HALL_AVATAR },
			{ APP_DEFINE.DROP_TYPE.HALL_ORNAMENT,          MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_HALL_ORNAMENT },
			{ APP_DEFINE.DROP_TYPE.AVATAR_MOTION,          MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_AVATAR_MOTION },
			{ APP_DEFINE.DROP_TYPE.HALL_COIN,              MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_HALL_COIN },
			{ APP_DEFINE.DROP_TYPE.PUDDING_ITEM,			MST_MESSAGE.ITEM.DROP_UNIT_FORMAT_PUDDING_ITEM},
		};

		/// <summary>
		/// Covers fewer drop types than DROP_UNIT_FORMAT. PINS, SCOUT_POINT, UR_OVERLIMIT_ITEM,
		/// CURE_ITEM, STILL, the hall and avatar types other than HALL_COIN, and PUDDING_ITEM have
		/// no mission format. Look keys up with TryGetValue when the type can vary.
		/// </summary>
		public static IDictionary<APP_DEFINE.DROP_TYPE, string> missionUnitFormat = new Dictionary<APP_DEFINE.DROP_TYPE, string> {
			{ APP_DEFINE.DROP_TYPE.PAID_COIN,				MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_PAID_COIN },
			{ APP_DEFINE.DROP_TYPE.FREE_PAID_COIN,			MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_FREE_PAID_COIN },
			{ APP_DEFINE.DROP_TYPE.GAME_COIN,				MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_GAME_COIN },
			{ APP_DEFINE.DROP_TYPE.GACHA_PT,				MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_GACHA_PT },
			{ APP_DEFINE.DROP_TYPE.CHARA,					MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_CHARA },
			{ APP_DEFINE.DROP_TYPE.SECRET_CHARA,			MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_CHARA },
			{ APP_DEFINE.DROP_TYPE.ITEM,					MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_ITEM },
			{ APP_DEFINE.DROP_TYPE.AROUSAL_ITEM,			MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_AROUSAL_ITEM },
			{ APP_DEFINE.DROP_TYPE.GACHA_TICKET,			MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_GACHA_TICKET },
			{ APP_DEFINE.DROP_TYPE.EVENT_POINT,				MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_EVENT_POINT },
			{ APP_DEFINE.DROP_TYPE.EVENT_CONSUME_POINT,		MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_EVENT_CONSUME_POINT },	
			{ APP_DEFINE.DROP_TYPE.EVENT_ITEM,				MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_EVENT_ITEM },	
			{ APP_DEFINE.DROP_TYPE.ASSIST_ITEM,				MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_ASSIST_ITEM },
			{ APP_DEFINE.DROP_TYPE.HALL_COIN,              MST_MESSAGE.ITEM.MISSION_UNIT_FORMAT_HALL_COIN },
		};

		/// <summary>
		/// Enum.ToObject does not check the value. An integer with no matching member gives a
		/// DROP_TYPE with that raw value, and GetItemName then takes its default branch and returns
		/// an empty string.
		/// </summary>
		public static APP_DEFINE.DROP_TYPE GetDropType(int dropType) {
			return (APP_DEFINE.DROP_TYPE)Enum.ToObject(typeof(APP_DEFINE.DROP_TYPE), dropType);
		}

		/// <summary>
		/// Convenience overload for raw server integers. It converts with GetDropType and delegates
		/// to the enum overload.
		/// </summary>
		public static string GetItemName(int dropType, int id) {
			return GetItemName(GetDropType(dropType), id);
		}

		/// <summary>
		/// Returns a display name for a drop. Master-table types index Cache.mst with id:
		/// characters, items, arousal items, assist items, cure items and pudding items.
		/// Currencies, gacha points and tickets, and scout points take a fixed message, and id is
		/// ignored.
		/// </summary>
		public static string GetItemName(APP_DEFINE.DROP_TYPE dropType, int id) {
			switch (dropType) {
				case APP_DEFINE.DROP_TYPE.CHARA:
				case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
					// The id is used as a direct index with no existence check here. It must be
					// present in the matching master table, unlike the TryGetValue path in
					// CARD.GetAdditionalItemType.
					return Cache.mst.chara[id].name;
				case APP_DEFINE.DROP_TYPE.ITEM:
					return Cache.mst.item[id].name;
				case APP_DEFINE.DROP_TYPE.AROUSAL_ITEM:
					return Cache.mst.arousalItem[id].name;
				case APP_DEFINE.DROP_TYPE.PAID_COIN:
				case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
					// Paid and free paid coins share one display name.
					return MST_MESSAGE.ITEM.MELODY_STAR_NAME;
				case APP_DEFINE.DROP_TYPE.GAME_COIN:
					return MST_MESSAGE.ITEM.GAME_COIN;
				case APP_DEFINE.DROP_TYPE.GACHA_PT:
					return MST_MESSAGE.ITEM.GACHA_PT_NAME;
				case APP_DEFINE.DROP_TYPE.GACHA_TICKET:
					return MST_MESSAGE.ITEM.GACHA_TICKET;
				case APP_DEFINE.DROP_TYPE.ASSIST_ITEM:
					return Cache.mst.assistItem[id].name;
				case APP_DEFINE.DROP_TYPE.SCOUT_POINT:
					return MST_MESSAGE.ITEM.SCOUT_POINT;
				case APP_DEFINE.DROP_TYPE.CURE_ITEM:
					return Cache.mst.cureItem[id].itemName;
                case APP_DEFINE.DROP_TYPE.PUDDING_ITEM:
                    return Cache.mst.puddingItem[id].Name;
				// Every other type returns an empty string, even types that have a unit format in
				// DROP_UNIT_FORMAT, such as EVENT_POINT or PINS. Callers must handle the empty
				// result.
				default:
					return string.Empty;
			}
		}
	}


	/* ---------------------
		ヘルプ
	 ----------------------- */
	public class HELP {
		public enum MENU_HELP_LIST_FLG {
			HELP		= 1,                             // ヘルプ
			FAQ			= 2,                             // FAQ
		}
	}


	/* ----------------
		お知らせ
	 ----------------- */
	public class INFO {
		public enum INFO_LIST_TYPE {
			/// <summary>
			/// The inline notes mark TOPIC's value as one that must stay fixed in the database.
			/// MAINTENANCE is normally not read from it.
			/// </summary>
			TOPIC			= 0,                             //お知らせ(DB変更不可)
			IMPORTANT		= 1,                             //重要
			MAINTENANCE		= 2,                             //メンテナンス（基本DBから取得しない）
			EVENT			= 3,                             //イベント
			BUG_FIX			= 4,                             //不具合修正
		}
	}



	/* ------------------
		モデル
	 ------------------ */
	public class MODEL_CODE {
		/// <summary>
		/// Identifies which account mechanism a model change goes through: a model code or one of
		/// the two platform services named.
		/// </summary>
		public enum CHANGE_TYPE {
			MODEL_CODE		= 1,
			GOOGLE			= 2,
			GAME_CENTER		= 3,
		}
		public enum MODEL_CODE_STATUS {
			NONE					= 0,
			RECEIVED				= 1,
			CREATED_NOT_RECEIVED	= 2,
			NOT_CREATED_NOT_RECEIVED= 3,
		}
	}



	/* ------------------
		レビュー
	 ------------------ */
	public class REVIEW {
		public enum REVIEW_STATUS {
			NONE						= 0,
			NOT_REVIEW_OR_NOT_DAY		= 1,
			NOT_VERSION					= 2,
			REVIEW						= 3,
		}
	}


	/* ------------------
		消込みコード
	 ------------------ */
	public class SERIAL {
		/// <summary>
		/// Upper bound used for serial-code input length.
		/// </summary>
		public static readonly int maxSerialCode = 16;
	}


	/* ---------------
		フレンド
	 ---------------- */
	public class FRIEND {
		public enum STATUS {
			FRIEND_CANCEL				= 1,                       // フレンドのキャンセル
			FRIEND_RELEACE				= 2,                       // フレンドの解除
			FRIEND_REQUEST_CANCEL		= 3,                       // フレンド申請のキャンセル
			FRIEND_ACCEPT				= 4,                       // フレンド申請の受理
		}
		public enum APPLICATION {
			REQUEST						= 1,                       // フレンド申請
			FRIEND						= 2,                       // フレンド
			PENDING						= 3                        // 保留
		}
		/// <summary>
		/// Bound for the invite and search ID length.
		/// </summary>
		public static readonly int maxInviteCode = 9;            // フレンド申請と検索のIDが9桁

		/// <summary>
		/// Fixed day counts, so periods computed with them do not follow calendar month or
		/// leap-year lengths. For example, 60 days counts as 2 months.
		/// </summary>
		public static readonly int yearNumbers = 365;            // 年の日数
		public static readonly int monthNumbers = 30;            // 月の日数

		public enum FRIEND_SORT_TYPE {
			NONE			= 0,              // ソートなし
			PLAY_TIME		= 1,              // 最終プレイ時間(発表カードがレベルアップ、発表カードの覚醒が行われた時間)
			REGIST_DATE		= 2,              // フレンドになった日付
			RANK			= 3,              // 対戦ステージランク
			RARE			= 4,              // 発表カードのレアリティ
			PARAMETER		= 5,              // 発表カードのパラメータ
			ATTRIBUTE       = 6,              // 発表カードの属性（デフォルトの状態。優先順位は用意しない）
			ATTRIBUTE_RED   = 7,              // 赤属性を基準に表示
			ATTRIBUTE_BLUE  = 8,              // 青属性を基準に表示
			ATTRIBUTE_GREEN = 9,              // 緑属性を基準に表示
		}

		/// <summary>
		/// Weights used by the three per-attribute sort tables below. In each table the selected
		/// attribute gets the member named BLUE (1), whatever its own colour. For example, in the
		/// red table RED maps to 1, GREEN to 2 and BULE to 3.
		/// </summary>
		public enum FRIEND_ATTRIBUTE_SORT_VALUE {
			RED   = 3,
			GREEN = 2,
			BLUE  = 1,
		}

		/// <summary>
		/// Weights for the red-based order: RED=1, GREEN=2, BULE=3. The red attribute holds the
		/// extreme value 1, so it sorts to one end.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, int> sortRedAttributeValueDic = new System.Collections.Generic.Dictionary<int, int>() {
			{(int)CARD.ATTRIBUTE.RED, (int)APP_DEFINE.FRIEND.FRIEND_ATTRIBUTE_SORT_VALUE.BLUE},
			{(int)CARD.ATTRIBUTE.GREEN, (int)APP_DEFINE.FRIEND.FRIEND_ATTRIBUTE_SORT_VALUE.GREEN},
			{(int)CARD.ATTRIBUTE.BULE, (int)APP_DEFINE.FRIEND.FRIEND_ATTRIBUTE_SORT_VALUE.RED},
		};

		/// <summary>
		/// Weights for the green-based order: GREEN=1, BULE=2, RED=3.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, int> sortGreenAttributeValueDic = new System.Collections.Generic.Dictionary<int, int>() {
			{(int)CARD.ATTRIBUTE.RED, (int)APP_DEFINE.FRIEND.FRIEND_ATTRIBUTE_SORT_VALUE.RED},
			{(int)CARD.ATTRIBUTE.GREEN, (int)APP_DEFINE.FRIEND.FRIEND_ATTRIBUTE_SORT_VALUE.BLUE},
			{(int)CARD.ATTRIBUTE.BULE, (int)APP_DEFINE.FRIEND.FRIEND_ATTRIBUTE_SORT_VALUE.GREEN},
		};

		/// <summary>
		/// Weights for the blue-based order: BULE=1, RED=2, GREEN=3. The keys use
		/// CARD.ATTRIBUTE.BULE, the blue member of that enum.
		/// </summary>
		public static System.Collections.Generic.Dictionary<int, int> sortBlueAttributeValueDic = new System.Collections.Generic.Dictionary<int, int>() {
			{(int)CARD.ATTRIBUTE.RED, (int)APP_DEFINE.FRIEND.FRIEND_ATTRIBUTE_SORT_VALUE.GREEN},
			{(int)CARD.ATTRIBUTE.GREEN, (int)APP_DEFINE.FRIEND.FRIEND_ATTRIBUTE_SORT_VALUE.RED},
			{(int)CARD.ATTRIBUTE.BULE, (int)APP_DEFINE.FRIEND.FRIEND_ATTRIBUTE_SORT_VALUE.BLUE},
		};

		public enum REQUEST_STATUS {
			DEMANDING = 1, // フレンド申請中
			FRIEND = 2, // フレンド
			NOT_FRIEND = 3, // フレンドではない
			NOT_FRIEND_REQUEST = 4, // フレンド申請がきていない
		}


		/// <summary>
		/// Label for each sort button. NONE has no entry, so it must not be looked up with the
		/// indexer. The three attribute sorts use literal labels, which are the same strings as
		/// CARD.ATTRIBUTE_NAME for those attributes.
		/// </summary>
		public static System.Collections.Generic.Dictionary<APP_DEFINE.FRIEND.FRIEND_SORT_TYPE, string> sortNameDic = new System.Collections.Generic.Dictionary<APP_DEFINE.FRIEND.FRIEND_SORT_TYPE, string>() {
			{APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.PLAY_TIME,        MST_MESSAGE.FRIEND.FRIEND_SORT_PLAY_TIME},
			{APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.REGIST_DATE,      MST_MESSAGE.FRIEND.FRIEND_SORT_REGIST_DATE},
			{APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.RANK,             MST_MESSAGE.FRIEND.FRIEND_SORT_RANK},
			{APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.RARE,             MST_MESSAGE.FRIEND.FRIEND_SORT_RARE},
			{APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.PARAMETER,        MST_MESSAGE.FRIEND.FRIEND_SORT_PARAMETER},
			{APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE,        MST_MESSAGE.FRIEND.FRIEND_SORT_ATTRIBUTE},
			{APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE_RED,    "Shout"},
			{APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE_BLUE,   "Melody"},
			{APP_DEFINE.FRIEND.FRIEND_SORT_TYPE.ATTRIBUTE_GREEN,  "Beat"},
		};
	}


	/* ---------------
		ショップ
	 ---------------- */
	public class SHOP {

		public enum TRANSITION_TYPE {
			NONE						= 0,                         //遷移なし
			EXTENSION_IDOL				= 1,                         //アイドル格納拡張から
			EXTENSION_MATERIAL_STORAGE	= 2,                         //素材ストレージ拡張から
			BOTH	                    = 3,                         //どっちも
			EXPAND_MEMBER_STORAGE		= 4,                         // 所持メンバーストレージの拡張から
			ORNAMENT                    = 5,                         // オーナメント購入から
		}

		/// <summary>
		/// No member has the value 10; the numbering goes from EVENT_LIFE (9) to MATERIAL_STORAGE
		/// (11).
		/// </summary>
		public enum PAID_PLACE {
			NONE				= 0,
			SHOP				= 1,
			MAIL				= 2,
			CARD				= 3,
			LIFE				= 4,
			CONTEST				= 5,
			MULTIPLE_CONTEST	= 6,
			LIVE				= 7,
			MODEL_CHANGE		= 8,
			EVENT_LIFE			= 9,
			MATERIAL_STORAGE	= 11,	//素材ストレージ拡張分の消費ダイヤ
			ORNAMENT            = 12,   //ハブのオーナメント購入
			RABBIT_NOTE         = 13,   //ライムショップ（ライム×キャラ詳細）
			EXPAND_CHARA_STORAGE= 14,   //所持メンバーストレージ拡張分の消費ダイヤ
			HALL_EVENT_LIFE_RECOVER		= 15,	// ライバーサバイバル：ライフ回復（ハブ内）
			SET_GACHA						= 16,	// セットガチャ
		}

		public static readonly string purchaseObjName = "SendAppleStore";

		public static readonly int maxBirthdayLength		= 8;    //誕生日

		/// <summary>
		/// These three properties read MST_CONFING on every access instead of caching the value, so
		/// they reflect whatever the config holds at that moment.
		/// </summary>
		public static int needExtensionPurchase			{ get {    /* 拡張必要プレミアムステージパス数 */ return MST_CONFING.INCREMENT_MAX_CARD_PAID_COIN; } }
		public static int needCurePurchase				{ get {    /* 通常ライフ回復に必要なプレミアムステージパス数 */	 return MST_CONFING.CURE_HP_PAID_COIN; } }
		public static int needEventCurePurchase			{ get {    /* イベントライフ回復に必要なプレミアムステージパス数 */ return MST_CONFING.CURE_EVENT_LIFE_PAID_COIN; } }
	}

	/* --------------
		アイドル図鑑
	 --------------- */
	public class GALLERY {
		public static readonly string read_cpk = "GALLERY_CHARA_PROFILE.cpk";

		/// <summary>
		/// Uses the same numbers as CARD.ATTRIBUTE, RED=1, GREEN=2, BLUE=3, so an integer attribute
		/// keeps the same value in either enum.
		/// </summary>
		public enum MAIN_ATTRIBUTE {
			RED		= 1,
			GREEN	= 2,
			BLUE	= 3,
		}	
	}

	/* --------------
		イベント
	 --------------- */
	public partial class EVENT {
    }

}
