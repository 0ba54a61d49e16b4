/*
 * Holds the game's fixed file names, asset-bundle paths, prefab names and image path patterns as
 * string constants, plus enum-keyed dictionaries that map sound-effect kinds and event or gacha
 * image kinds to names or paths. Many strings are composite format patterns that callers fill with
 * string.Format. In these, a specifier such as {0:D4} left-pads an integer id with zeros (7
 * becomes 0007) and never truncates a longer one. Only GetEventDialog fills a pattern here. The
 * nested classes hold this lookup data and no other behaviour. Static readonly fields and
 * dictionaries are built once, in textual order, when their class is first used.
 */
using System.Collections.Generic;

/// <summary>
/// データベースの定義
/// </summary>
public partial class APP_DEFINE {

	/// <summary>
	/// ファイルに関する定義
	/// </summary>
	public partial class FILE {

		/// <summary>
		/// Mixes const and static readonly members. A const such as CRI_ACB_BGM_TITLE is copied
		/// into calling code at compile time, so an edit to it only reaches callers once they are
		/// recompiled; a static readonly value is read at run time.
		/// </summary>
		public static class FILE_NAME {
			// BGMファイル名
			public const string CRI_ACB_LOGO_VOICE = "LOGO_VOICE.acb";
			/// <summary>
			/// Plain file name with no placeholder, so it is used as is without string.Format.
			/// </summary>
			public const string CRI_ACB_BGM_TITLE = "BGM_TITLE.acb";

			/// <summary>
			/// The database names below are bare file names that carry no directory part.
			/// </summary>
			public static readonly string DB_USER = "user.db";
			public static readonly string DB_LOCAL = "local.db";
			public static readonly string DB_MASTER = "master.db";
			public static readonly string DB_SYSINFO = "system.db";
			public static readonly string DB_RESOURCE = "resource.db";
			/// <summary>
			/// Single ACF name, kept apart from the ACB list that follows.
			/// </summary>
			public static readonly string CRI_ACF = "RabbitAcf.acf";
			/// <summary>
			/// Three ACB names, one of which equals CRI_ACB_LOGO_VOICE. readonly fixes only the
			/// array reference; its elements can still be reassigned by any code that reaches the
			/// field.
			/// </summary>
			public static readonly string[] CRI_ACB_MAINS = { "SE_01.acb", "BGM_01.acb", "LOGO_VOICE.acb" };
		}

		/// <summary>
		/// Patterns for numbered ACB files; each expects one integer argument.
		/// </summary>
		public static class FORMAT_ACB_FILE_NAME {
			/// <summary>
			/// These fields are neither const nor readonly, so an assignment anywhere changes the
			/// pattern seen by every later caller. Id 12 gives voice_0012.acb and 12345 gives
			/// voice_12345.acb, since D4 only pads.
			/// </summary>
			public static string FORMAT_ACB_VOICE = "voice_{0:D4}.acb";
			/// <summary>
			/// D2 pads to two digits: 5 becomes adv_se_05.acb, and 123 becomes adv_se_123.acb.
			/// </summary>
			public static string FORMAT_ACB_ADVSE = "adv_se_{0:D2}.acb";
			/// <summary>
			/// Same four-digit padding as the voice pattern: 7 becomes bg_event_0007.acb.
			/// </summary>
			public static string FORMAT_ACB_BGM_EVENT = "bg_event_{0:D4}.acb";
		}

		/// <summary>
		/// アセットバンドルに関する定義
		/// </summary>
		public partial class ASSET_BUNDLE {
			// スキルアイコン
			public const string BUNDLE_SKILL_ICON = "music/skill_icons";
			/// <summary>
			/// Prefab names listed after BUNDLE_SKILL_ICON; they carry no placeholder and need no
			/// formatting.
			/// </summary>
			public const string PREFAB_SKILL_ICON_JUDGE_UP = "judgeUpSkillIcon";
			public const string PREFAB_SKILL_ICON_COMBO_CONTINUE = "comboContinueSkillIcon";
			public const string PREFAB_SKILL_ICON_JUDGE_WIDE = "judgeWideSkillIcon";
			public const string PREFAB_SKILL_ICON_JUDGE_WIDE_AND_SCORE_DOWN = "judgeWideAndScoreDownSkillIcon";
			public const string PREFAB_SKILL_ICON_JUDGE_NARROW = "judgeNarrowSkillIcon";
			public const string PREFAB_SKILL_ICON_SCORE_UP = "scoreUpSkillIcon";
			public const string PREFAB_SKILL_ICON_VOLTAGE_UP = "voltageUpSkillIcon";
			public const string PREFAB_SKILL_FULL_COMBO_EFFECT = "FullComboBonus";
			public const string PREFAB_SKILL_PERFECT_COMBO_EFFECT = "PerfectComboBonus";

			// アシストアイテム
			public const string BUNDLE_ASSIST_ITEM = "music/assist_item";
			/// <summary>
			/// A const format pattern: id 3 gives assitItemIcon_0003. The D specifier needs an
			/// integral argument, and a non-integer makes string.Format throw FormatException.
			/// </summary>
			public const string PREFAB_ASSIST_PREFAB_BASE = "assitItemIcon_{0:D4}";

			// メモリアルイベント記念勤務用アイコン
			public const string PREFAB_EVENT_RED_SPRITE = "markersEventItem_Red";
			/// <summary>
			/// The three colour sprites are fixed names, whereas the item and gauge sprites below
			/// need an id.
			/// </summary>
			public const string PREFAB_EVENT_BLUE_SPRITE = "markersEventItem_Blue";
			public const string PREFAB_EVENT_GREEN_SPRITE = "markersEventItem_Green";
			/// <summary>
			/// With id 15 the name becomes markersBingoEventItem_0015.
			/// </summary>
			public const string PREFAB_EVENT_ITEM_SPRITE = "markersBingoEventItem_{0:D4}";	// イベントアイテムアイコン（記念勤務は内部的にはビンゴだから）
			/// <summary>
			/// With id 2 the name becomes gaugeGuerrillaHighScore_0002.
			/// </summary>
			public const string PREFAB_EVENT_GAUGE_SPRITE = "gaugeGuerrillaHighScore_{0:D4}";   // ハイスコアイベント用ゲージ

			// イベント用ダイアログのバンドル名を取得
			public static string GetEventDialog(int eventId) {
				// Fills BUNDLE_EVENT_DIALOG, which is defined further down, with the id padded to
				// four digits: eventId 42 yields event/event_0042_dialog and 12345 yields
				// event/event_12345_dialog. The static readonly field is set during type
				// initialisation, which completes before this body reads it, so its later position
				// in the class does not matter.
				return string.Format(BUNDLE_EVENT_DIALOG, eventId);
			}

			// 音楽画面用背景
			public static readonly string BUNDLE_MUSIC_BACKGROUND = "music/back_ground_{0:D4}";
			/// <summary>
			/// Pairs with BUNDLE_MUSIC_BACKGROUND above, and both take a four-digit id: 9 gives
			/// music/back_ground_0009 and StageSet_0009.
			/// </summary>
			public static readonly string PREFAB_MUSIC_BACKGROUND = "StageSet_{0:D4}";

			// プリミティブ
			public static readonly string BUNDLE_EVENT_MUSIC = "event/event_{0:D4}_music_item";
			/// <summary>
			/// Event bundles follow the scheme event/event_NNNN_suffix, so id 8 here gives
			/// event/event_0008_grade_gauge.
			/// </summary>
			public static readonly string BUNDLE_EVENT_GAUGE = "event/event_{0:D4}_grade_gauge";

			// ログインボーナスポップアップ用背景
			public static readonly string SUB_LOGIN_BONUS = "sublogin/sub_login_bonus_dialog_{0:D4}";

			// イベントストーリーアニメ
			public static readonly string PREFAB_EVENT_STORY_ANIM_CHIP = "EventStoryAnim_{0:D4}";
			/// <summary>
			/// The modal prefab names in this group are fixed; only the animation chip above takes
			/// an id.
			/// </summary>
			public static readonly string PREFAB_EVENT_STORY_PLAY_MODAL = "EventStoryPlayModal";
            public static readonly string PREFAB_EVENT_GET_ITEM_MODAL = "EventGetItemModal";
            public static readonly string PREFAB_EVENT_CONTETN_REWARD_GET_MODAL = "EventContentRewardGetModal";
			public static readonly string PREFAB_EVENT_ALL_CONTENT_CLEAR_REWARD_GET_MODAL = "EventAllContentClearRewardGetModal";

            // イベント用TOPビューワ
            public static readonly string BUNDLE_EVENT_TOP = "event/event_{0:D4}_top";
			/// <summary>
			/// Fixed prefab name, while the bundle name above needs the event id.
			/// </summary>
			public static readonly string PREFAB_EVENT_TOP = "TopSubViewer";

			// イベント用ダイアログビューワ
			public static readonly string BUNDLE_EVENT_DIALOG = "event/event_{0:D4}_dialog";

			// イベントタイトルアニメ
			public static readonly string BUNDLE_EVENT_TITLE = "event/event_{0:D4}_title";
			/// <summary>
			/// Fixed prefab name paired with the title bundle above.
			/// </summary>
			public static readonly string PREFAB_EVENT_TITLE_ANIM = "EventTitleAnim";

			// イベントMAP背景テクスチャアイテム
			public static readonly string BUNDLE_EVENT_BG_ITEM = "event/event_{0:D4}_bg";
			/// <summary>
			/// Fixed prefab name paired with the background bundle above.
			/// </summary>
			public static readonly string PREFAB_EVENT_BG_ITEM = "BackGroundItems";

			// キャラ選択ビューIF
			public static readonly string PREFAB_EVENT_CHARA_SELECT = "CharaSelectViewer";

			// ビンゴカードビューワ
			public static readonly string PREFAB_EVENT_BINGO_CARD = "CardSubViewer";
			/// <summary>
			/// Id 4 gives CardBackGround_0004.
			/// </summary>
			public static readonly string PREFAB_EVENT_BINGO_CARD_BG = "CardBackGround_{0:D4}";   // 記念勤務は内部的にはビンゴだから

			// ストーリー演出
			public static readonly string BUNDLE_EVENT_STORY = "event/event_{0:D4}_story";
			/// <summary>
			/// The story title prefab has a fixed name; the chip below needs an id.
			/// </summary>
			public static readonly string PREFAB_STORY_TITLE_ANIM = "EventBingoStoryTitleAnim";
			/// <summary>
			/// Id 11 gives BingoStoryAnim_0011.
			/// </summary>
			public static readonly string PREFAB_STORY_ANIM_CHIP = "BingoStoryAnim_{0:D4}";

			// ガチャ結果画面
			public static readonly string PREFAB_EVENT_GACHA_RESULT = "GachaEffect";

			//ミッションビューワ
			public static readonly string PREFAB_MISSION_MAP = "MapSubViewer";
			/// <summary>
			/// The stage bundle follows the event/event_NNNN_ scheme, while the map and stage
			/// prefab names around it are fixed.
			/// </summary>
			public static readonly string BUNDLE_MISSION_STAGE = "event/event_{0:D4}_stage";
			public static readonly string PREFAB_MISSION_STAGE = "StageSubViewer";
			/// <summary>
			/// Uses two-digit padding, unlike most ids here: area 3 gives AreaChipView_03.
			/// </summary>
			public static readonly string PREFAB_MISSION_AREA_CHIP_LIST = "AreaChipView_{0:D2}";    // ミッションは内部的にはマップミッションだから

			// ビンゴ結果画面
			public static readonly string PREFAB_EVENT_BINGO_RESULT_GET_ITEM_MODAL = "EventBingoResultItemModal";
			/// <summary>
			/// Fixed prefab names; none of the bingo modal names from here to the map-mission group
			/// takes an argument.
			/// </summary>
			public static readonly string PREFAB_EVENT_BINGO_LINE_SUCCESS_MODAL = "EventBingoGetItemModal";

			// ビンゴカード選択モーダル
			public static readonly string PREFAB_EVENT_BINGO_CARD_SELECT_MODAL = "EventBingoCardSelectModal";

			// ビンゴカード追加モーダル
			public static readonly string PREFAB_EVENT_BINGO_CARD_ADD_MODAL = "EventBingoCardAddModal";

			// ビンゴカード変更モーダル
			public static readonly string PREFAB_EVENT_BINGO_CARD_CHANGE_MODAL = "EventBingoCardChangeModal";

			// ビンゴカード確認モーダル
			public static readonly string PREFAB_EVENT_BINGO_CARD_CHECK_MODAL = "EventBingoCardCheckModal";

			// ビンゴガチャ画面
			public static readonly string PREFAB_EVENT_BINGO_GACHA_MODAL = "EventBingoGachaModal";
			public static readonly string PREFAB_EVENT_BINGO_GACHA_COUNT_CHECK_MODAL = "EventBingoGachaCountCheckModal";
			public static readonly string PREFAB_EVENT_BINGO_GACHA_CONFILM_MODAL = "EventBingoGachaConfilmModal";
			public static readonly string PREFAB_EVENT_BINGO_GACHA_RESULT_MODAL = "EventBingoGachaResultModal";

			// ビンゴパネル詳細画面
			public static readonly string PREFAB_EVENT_BINGO_PANEL_DETAIL_MODAL = "EventBingoGridModal";
			public static readonly string PREFAB_EVENT_BINGO_GRID_CONFILM_MODAL = "EventBingoGridConfilmModal";
			public static readonly string PREFAB_EVENT_BINGO_STORY_OPEN_MODAL = "EventBingoStoryOpenModal";

			// ビンゴキャラセレクト画面
			public static readonly string PREFAB_EVENT_BINGO_CHARA_CHECK = "EventBingoCharaCheckModal";
			public static readonly string PREFAB_EVENT_BINGO_CHARA_REWOER_CHECK = "EventBingoCharaRewordCheckModal";
			public static readonly string PREFAB_EVENT_BINGO_CHARA_CONFILM_CHECK = "EventBingoCharaConfilmModal";


			// クリアハイスコア報酬取得ダイアログ
			public static readonly string PREFAB_EVENT_CLCT_HS_GET_HIGHSCORE_MODAL = "EventGetHighScoreModal";

			// マップミッションの報酬確認モーダル
			public static readonly string PREFAB_EVENT_MISSION_CHECK_MODAL = "MissionEventMissionCheckModal";
			public static readonly string PREFAB_EVENT_MISSION_CONSUME_CHECK_MODAL = "MissionEventConsumeCheckModal";

			// マップミッション演出系アセットパス
			public static readonly string PREFAB_EVENT_MISSION_AREA_OPEN_MODAL = "MissionEventAreaOpenAnim";
			public static readonly string PREFAB_EVENT_MISSION_AREA_CLEAR_MODAL = "MissionEventAreaClearAnim";
			public static readonly string PREFAB_EVENT_MISSION_ALL_AREA_CLEAR_MODAL = "MissionEventAllAreaClearAnim";
			public static readonly string PREFAB_EVENT_MISSION_GET_REWARD_MODAL = "MissionEventGetItemModal";
			public static readonly string PREFAB_EVENT_MISSION_BOSS_TITLE = "MissionEventBossTitleAnim";
			public static readonly string PREFAB_EVENT_MISSION_CHARA_SELECT = "MissionEventCharaSelectModal";
			public static readonly string PREFAB_EVENT_MISSION_APP_REWARD_MODAL = "MissionEventAllRewardCheckModal";

			// 繁忙イベントモーダルアセット
			public static readonly string PREFAB_EVENT_TOUR_MISSION_CHACK_MODAL = "TourEventMissionCheckModal";
			public static readonly string PREFAB_EVENT_TOUR_STORY_READ_MODAL = "TourEventStoryPlayModal";
			/// <summary>
			/// The only formatted name in this group: id 6 gives TourEventAreaOpenAnim_0006.
			/// </summary>
			public static readonly string PREFAB_EVENT_TOUR_AREA_OPEN_ANIM_MODAL = "TourEventAreaOpenAnim_{0:D4}";
			public static readonly string PREFAB_EVENT_TOUR_ALL_REWARD_MODAL = "TourEventAllRewardCheckModal";

			// ループイベントランキング演出モーダル
			public static readonly string PREFAB_EVENT_LOOP_SHOW_STAGE_EFFECT_MODAL = "LoopEventShowStageEffectDialog";
			/// <summary>
			/// Two-digit patterns: 1 gives LoopEventStageEffectDialog_01, while a value of 100 or
			/// more keeps all its digits.
			/// </summary>
			public static readonly string PREFAB_EVENT_LOOP_STAGE_EFFECT_MODAL = "LoopEventStageEffectDialog_{0:D2}";
			public static readonly string PREFAB_EVENT_LOOP_ROUND_EFFECT_MODAL = "LoopEventRoundEffectDialog_{0:D2}";
			public static readonly string PREFAB_EVENT_LOOP_BACK_VIEW = "LoopEventBackView_{0:D2}";

			// イベントのどこからでも呼ばれるメニュー
			public static readonly string BUNDLE_EVENT_HALL_TOP_MENU = "event/event_{0}_top_menu";
			/// <summary>
			/// The bundle above uses a bare {0} with no padding, so id 42 gives
			/// event/event_42_top_menu rather than the event_0042 form of the other event bundles.
			/// </summary>
			public static readonly string PREFAB_EVENT_HALL_TOP_MENU = "HallEventTopMenu";

			// ガチャトップの背景エフェクト
			public static readonly string BUNDLE_GACHA_TOP_EFFECT = "gacha/top/gacha_top_effect_{0:D5}";
			/// <summary>
			/// The bundle above pads to five digits: id 42 gives gacha/top/gacha_top_effect_00042.
			/// </summary>
			public static readonly string PREFAB_GACHA_TOP_EFFECT = "GachaTopEffect";

			// ガチャパネルビューワ
			public static readonly string BUNDLE_GACHA_PANEL = "gacha/gacha_effect_panel_{0:D4}";
			/// <summary>
			/// The panel bundle above uses four digits: 42 gives gacha/gacha_effect_panel_0042.
			/// </summary>
			public static readonly string PREFAB_GACHA_PANEL = "GachaPanelViewer";

			// ガチャ結果パネルビューワ
			public static readonly string PREFAB_GACHA_RESULT_PANEL = "GachaResultPanelViewer";

			// シナリオビューワ
			public static readonly string BUNDLE_SCENARIO_LIVE = "scenario/scenario_live_{0:D4}";
			/// <summary>
			/// Fixed viewer names for the scenario bundle above, where id 3 gives
			/// scenario/scenario_live_0003.
			/// </summary>
			public static readonly string PREFAB_SCENARIO_MAIN = "ScenarioLiveMainViewer";
			public static readonly string PREFAB_SCENARIO_SIDE = "ScenarioLiveSideViewer";

			// ストーリー報酬演出
			public static readonly string BUNDLE_SCENARIO_PART_REWARD = "scenario/scenario_part_reward_{0:D4}";
			/// <summary>
			/// Fixed prefab name for the reward bundle above.
			/// </summary>
			public static readonly string PREFAB_SCENARIO_PART_REWARD_ANIMATION = "StoryPartRewardAnimation";

			// ストーリークリアビューワ
			public static readonly string BUNDLE_STORY_ENDING = "scenario/ending_{0:D4}";
			/// <summary>
			/// Id 2 gives scenario/ending_0002 for the bundle above.
			/// </summary>
			public static readonly string PREFAB_ENDING_VIEWER = "EndingViewer";


			// アドベンチャーモードビューワ
			public static readonly string BUNDLE_ADVENTURE = "adventure/adventure_{0}";
			/// <summary>
			/// The bundle above uses a bare {0}, so it accepts any argument, strings included, and
			/// applies no padding.
			/// </summary>
			public static readonly string PREFAB_SD_ADVENTURE = "SDAdventureView";

            // 衣装ダイアログ
            public static readonly string SPINE_IMAGE_NAME = "idol_image_{0:D5}";
            /// <summary>
            /// Image, atlas and JSON names share one five-digit id, so id 123 gives
            /// idol_image_00123, idol_atlas_00123 and idol_json_00123.
            /// </summary>
            public static readonly string SPINE_ATLAS_NAME = "idol_atlas_{0:D5}"; 
            public static readonly string SPINE_JSON_NAME = "idol_json_{0:D5}"; 

			// アバターエフェクト
			public static readonly string HALL_AVATAR_EFFECT = "hall/avatar_effect/avatar_effect_{0:D4}";
			/// <summary>
			/// Effect patterns pad to four digits and item patterns to five. Effect 7 gives
			/// hall/avatar_effect/avatar_effect_0007 and AvatarEffect_0007; item 7 gives
			/// hall/avatar_item/avatar_item_00007 and AvatarItem_00007.
			/// </summary>
			public static readonly string HALL_AVATAR_EFFECT_NAME = "AvatarEffect_{0:D4}";
			public static readonly string HALL_AVATAR_ITEM = "hall/avatar_item/avatar_item_{0:D5}";
			public static readonly string HALL_AVATAR_ITEM_NAME = "AvatarItem_{0:D5}";

			// アバターアイテム
			public static readonly string MOFU_AVATAR_ITEM = "mofu_game/avatar_item/mofu_avatar_{0:D5}";
			/// <summary>
			/// Produces the same prefab names as the hall avatar patterns above, so only the bundle
			/// path tells the two apart.
			/// </summary>
			public static readonly string MOFU_AVATAR_ITEM_NAME = "AvatarItem_{0:D5}";
			public static readonly string MOFU_AVATAR_EFFECT = "mofu_game/avatar_effect/mofu_effect_{0:D4}";
			public static readonly string MOFU_AVATAR_EFFECT_NAME = "AvatarEffect_{0:D4}";

			// モフモフゲーム
			public static readonly string BUNDLE_MOFU_GAME_TOP = "mofu_game/mofu_top";
			/// <summary>
			/// Fixed names for the bundle above; none of them takes an argument.
			/// </summary>
			public static readonly string PREFAB_MOFU_GAME_TOP = "TopAvatarViewer";
			public static readonly string PREFAB_MOFU_TITLE_ANIM = "MofuGameTitleAnimation";
			public static readonly string PREFAB_MOFU_COMPLETE_ANIM = "MofuGameCompleteAnimation";

            // 周年記念&ゲリラストーリーダイアログ
            public static readonly string MEMORIAL_DAY_DIALOG = "memorial_day/memorial_day_dialog_{0:D5}";
            /// <summary>
            /// Bundle and prefab share one five-digit id: 10 gives
            /// memorial_day/memorial_day_dialog_00010 and MemorialDayDialog_00010.
            /// </summary>
            public static readonly string MEMORIAL_DAY_DIALOG_NAME = "MemorialDayDialog_{0:D5}";

			// 特別なログインアニメダイアログ
			public static readonly string BUNDLE_SPECIAL_LOGIN_ANIM_DIALOG = "special_login_anim/sp_login_anim_{0:D4}";
			/// <summary>
			/// Both patterns take the same four-digit id: 1 gives
			/// special_login_anim/sp_login_anim_0001 and SpecialLoginAnimDialog_0001.
			/// </summary>
			public static readonly string PREFAB_SPECIAL_LOGIN_ANIM_DIALOG = "SpecialLoginAnimDialog_{0:D4}";
		}

		/// <summary>
		/// 共通イメージの定義
		/// </summary>
		public class BACKGROUND {
			// 背景
			public static readonly System.Collections.Generic.IDictionary<APP_DEFINE.BG_TYPE, string> IMAGE_PATHS = new System.Collections.Generic.Dictionary<APP_DEFINE.BG_TYPE, string>() {
				{ APP_DEFINE.BG_TYPE.STRIPE_GRAY, "Images/bg_stripe_gray" },
				{ APP_DEFINE.BG_TYPE.STRIPE_PURPLE, "Images/bg_stripe_purple" },
				{ APP_DEFINE.BG_TYPE.STRIPE_BULE, "Images/bg_stripe_bule" },
			};
		}

        /// <summary>
        /// 楽曲ファイル定義
        /// </summary>
		public class MUSIC {
			/// <summary>
			/// Members take implicit values 0 to 11 in declaration order, so inserting or
			/// reordering one changes the integer of every later member.
			/// </summary>
			public enum SE_TYPE {
				TAP_BAD,
				TAP_MISS,
				TAP_GOOD,
				TAP_PERFECT,
				LONG_START,
				LONG_LOOP1,
				LONG_LOOP2,
				LONG_LOOP3,
				LONG_LOOP4,
				/// <summary>
				/// SLIDE_JOINT has no entry in either dictionary below. Reading it through the
				/// indexer throws KeyNotFoundException, while TryGetValue returns false.
				/// </summary>
				SLIDE_JOINT,
				FLICK,
				SKILL,
			}

			/// <summary>
			/// Maps eleven of the twelve SE_TYPE members to names without extension. readonly fixes
			/// only the reference; the dictionary itself can still be changed through IDictionary.
			/// </summary>
			public static readonly IDictionary<SE_TYPE, string> CRI_SE_NAMES = new Dictionary<SE_TYPE, string> {
				{ SE_TYPE.FLICK, "SE_Flick_Fire" },
				{ SE_TYPE.SKILL, "SE_Skill_Fire" },
				{ SE_TYPE.TAP_MISS, "SE_Tap_Miss" },
				{ SE_TYPE.TAP_BAD, "SE_Tap_Bad" },
				{ SE_TYPE.TAP_GOOD, "SE_Tap_Good" },
				{ SE_TYPE.TAP_PERFECT, "SE_Tap_Perfect" },
				{ SE_TYPE.LONG_START, "SE_Slide_Loop_start" },
				{ SE_TYPE.LONG_LOOP1, "SE_Slide_Loop_1" },
				{ SE_TYPE.LONG_LOOP2, "SE_Slide_Loop_2" },
				{ SE_TYPE.LONG_LOOP3, "SE_Slide_Loop_3" },
				{ SE_TYPE.LONG_LOOP4, "SE_Slide_Loop_4" },
			};


			/// <summary>
			/// Ends with a slash so a file name can be appended directly.
			/// </summary>
			public static readonly string androidSeFolder = "androidSe/";
			/// <summary>
			/// Also ends with a slash; id 5 gives se_0005/.
			/// </summary>
			public static readonly string changeSePath = "se_{0:D4}/";    // 任意で変更できるSEの場所
			/// <summary>
			/// Has the same eleven keys as CRI_SE_NAMES, and each value is the matching name with
			/// .wav appended.
			/// </summary>
			public static readonly IDictionary<SE_TYPE, string> SE_PATHS = new Dictionary<SE_TYPE, string> {
				{ SE_TYPE.FLICK, "SE_Flick_Fire.wav" },
				{ SE_TYPE.SKILL, "SE_Skill_Fire.wav" },
				{ SE_TYPE.TAP_MISS, "SE_Tap_Miss.wav" },
				{ SE_TYPE.TAP_BAD, "SE_Tap_Bad.wav" },
				{ SE_TYPE.TAP_GOOD, "SE_Tap_Good.wav" },
				{ SE_TYPE.TAP_PERFECT, "SE_Tap_Perfect.wav" },
				{ SE_TYPE.LONG_START, "SE_Slide_Loop_start.wav" },
				{ SE_TYPE.LONG_LOOP1, "SE_Slide_Loop_1.wav" },
				{ SE_TYPE.LONG_LOOP2, "SE_Slide_Loop_2.wav" },
				{ SE_TYPE.LONG_LOOP3, "SE_Slide_Loop_3.wav" },
				{ SE_TYPE.LONG_LOOP4, "SE_Slide_Loop_4.wav" },
			};
		}

		/// <summary>
		/// イベント用ファイル定義
		/// </summary>
		public class EVENT {
			// 背景
			public enum IMAGE_TYPE {
				/// <summary>
				/// Members 0 to 13 take implicit values. Each later group starts at an explicit
				/// hundred, and the members after it count up from there.
				/// </summary>
				EVENT_BACK_MAIN,            // イベント背景
				TOP_BTN_GIFT,               // TOP画面 ギフトボタン
				TOP_BTN_DETAIL,             // TOP画面 詳細情報ボタン
				TOP_BTN_RANKING,            // TOP画面 ランキングボタン
				TOP_BTN_MUSIC,              // TOP画面 プレイ音楽選択ボタン
				TOP_BACK_SUB,               // TOP画面 サブ部背景
				MODAL_BACK,                 // モーダル 共通背景
				MODAL_BTN_REWARD,           // モーダル 報酬取得ボタン
				MODAL_BTN_RANKING,          // モーダル ランキングボタン
				MODAL_BTN_HS_RANKING,       // モーダル ハイスコアランキングボタン
				MODAL_BTN_GRADE,            // モーダル 段位ボタン
				/// <summary>
				/// Its path takes a second argument: event 3 with sub 2 gives
				/// event0003/event_back_sub_0002.png. With only one argument, string.Format throws
				/// FormatException.
				/// </summary>
				EVENT_BACK_SUB,             // イベント背景下地
				MODAL_BTN_ROUND,            // モーダル 段位対ボタン
				EVENT_TITLE_LOGO,           // インゲームタイトルロゴ

				/// <summary>
				/// Values 100 to 103.
				/// </summary>
				RANKING_TOP_BACK = 100,     // ランキング周辺 トップ画面背景
				RANKING_ARROUND_BACK,       // ランキング周辺 周辺順位画面背景
				RANKING_BTN_ARROUND,        // ランキング周辺 周辺順位タブ
				RANKING_BTN_TOP,            // ランキング周辺 トップ画面タブ

				/// <summary>
				/// Values 201 to 203. A member added after USE_ITEM_BLUE would get 204, the same
				/// value as USE_ITEM_BIG_ICON_RED. Adding it to IMAGE_PATHS would then throw
				/// ArgumentException for the duplicate key when the class is initialised.
				/// </summary>
				USE_ITEM_RED = 201,         // 赤強化メモ
				USE_ITEM_GREEN,             // 緑強化メモ
				USE_ITEM_BLUE,              // 青強化メモ

				/// <summary>
				/// Values 204 to 206; their paths name the same files as the three USE_ITEM members
				/// above.
				/// </summary>
				USE_ITEM_BIG_ICON_RED = 204,    // 赤強化メモ
				USE_ITEM_BIG_ICON_GREEN,        // 緑強化メモ
				USE_ITEM_BIG_ICON_BLUE,         // 青強化メモ

				/// <summary>
				/// Values 301 and 302.
				/// </summary>
				RESULT_BACK_MAIN = 301,         // 結果画面 背景
				RESULT_TITLE,                   // 結果画面 タイトル

				/// <summary>
				/// Values 401 to 406; each path takes the event id and a second four-digit number.
				/// </summary>
				BINGO_BOARD_NAME_TAG = 401,     // ビンゴ用 ネームプレート
				BINGO_SORT_TITLE_IMG,           // ビンゴ用 属性別タイトルロゴ
				/// <summary>
				/// Its path takes three arguments: 5, 2 and 3 give
				/// event0005/board_main_0002_03.png.
				/// </summary>
				BINGO_BOARD_MAIN_IMG,           // ビンゴ用 ビンゴボード下地
				BINGO_BOARD_CENTER_ICON,        // ビンゴ用 ビンゴ中央フリースペースアイコン
				BINGO_BOARD_SORT_ICON,          // ビンゴ用 属性別アイコン
				BINGO_CHARA_SELECT_IMAGE,       // ビンゴ用 キャラ選択画像

                /// <summary>
                /// Values 501 and 502.
                /// </summary>
                RESULT_GET_ITEM_MODAL_BG = 501, // 結果画面 獲得アイテム一覧モーダル背景
				NORMAL_BUTTON_BG,               // 結果画面 通常ボタン背景

				/// <summary>
				/// Values 601 and 602.
				/// </summary>
				RESULT_TOP_MODAL_BG = 601,      // 結果画面 TOP合致モーダル背景
				RESULT_TOP_ENCORE_BG,           // 結果画面 アンコール合致モーダル背景

				/// <summary>
				/// Value 701.
				/// </summary>
				EVENT_HIGH_SCORE_DIALOG_BG = 701,	// ハイスコアイベントダイアログ用背景

				/// <summary>
				/// The path uses a bare {1}, so the file name itself is the second argument: 8 and
				/// "area_a" give event0008/area_a.png.
				/// </summary>
				AREA_MISSION_BACK = 801,		// エリアミッション エリア背景

				/// <summary>
				/// Values 901 to 905.
				/// </summary>
				MEDLEY_SELECT_BG = 901,			// メドレー 選択背景
				MEDLEY_SELECT_BUTTON,			// メドレー 選択ボタン
				MEDLEY_RANK_IN,					// メドレー ランクイン
				MEDLEY_DIFFICULTY_BG,			// メドレー 難易度背景
				MEDLEY_MISSION_BUTTON,			// メドレー ミッションボタン
			}

			// 背景ファイルパス定義
			public static readonly IDictionary<IMAGE_TYPE, string> IMAGE_PATHS = new Dictionary<IMAGE_TYPE, string>() {
				{ IMAGE_TYPE.EVENT_BACK_MAIN, "event{0:D4}/event_back_main.png" },
				{ IMAGE_TYPE.TOP_BTN_GIFT, "event{0:D4}/top_btn_gift.png" },
				{ IMAGE_TYPE.TOP_BTN_DETAIL, "event{0:D4}/top_btn_detail.png" },
				{ IMAGE_TYPE.TOP_BTN_RANKING, "event{0:D4}/top_btn_ranking.png" },
				{ IMAGE_TYPE.TOP_BTN_MUSIC, "event{0:D4}/top_btn_music.png" },
				{ IMAGE_TYPE.TOP_BACK_SUB, "event{0:D4}/top_back_sub.png" },
				{ IMAGE_TYPE.MODAL_BACK, "event{0:D4}/modal_back.png" },
				{ IMAGE_TYPE.MODAL_BTN_REWARD, "event{0:D4}/modal_btn_reward.png" },
				{ IMAGE_TYPE.MODAL_BTN_RANKING, "event{0:D4}/modal_btn_ranking.png" },
				{ IMAGE_TYPE.MODAL_BTN_HS_RANKING, "event{0:D4}/modal_btn_hs_ranking.png" },
				{ IMAGE_TYPE.MODAL_BTN_GRADE, "event{0:D4}/modal_btn_grade.png" },
				{ IMAGE_TYPE.EVENT_BACK_SUB, "event{0:D4}/event_back_sub_{1:D4}.png" },
				{ IMAGE_TYPE.MODAL_BTN_ROUND, "event{0:D4}/modal_btn_round.png" },
				{ IMAGE_TYPE.EVENT_TITLE_LOGO, "event{0:D4}/event_title_logo.png" },

				{ IMAGE_TYPE.RANKING_TOP_BACK, "event{0:D4}/ranking_bg_top.png" },
				{ IMAGE_TYPE.RANKING_ARROUND_BACK, "event{0:D4}/ranking_bg_around.png" },
				{ IMAGE_TYPE.RANKING_BTN_ARROUND, "event{0:D4}/ranking_btn_around_rank.png" },
				{ IMAGE_TYPE.RANKING_BTN_TOP, "event{0:D4}/ranking_btn_top_rank.png" },

				{ IMAGE_TYPE.USE_ITEM_RED, "event{0:D4}/use_item_r.png" },
				{ IMAGE_TYPE.USE_ITEM_GREEN, "event{0:D4}/use_item_g.png" },
				{ IMAGE_TYPE.USE_ITEM_BLUE, "event{0:D4}/use_item_b.png" },
				{ IMAGE_TYPE.USE_ITEM_BIG_ICON_RED, "event{0:D4}/use_item_r.png" },
				{ IMAGE_TYPE.USE_ITEM_BIG_ICON_GREEN, "event{0:D4}/use_item_g.png" },
				{ IMAGE_TYPE.USE_ITEM_BIG_ICON_BLUE, "event{0:D4}/use_item_b.png" },

				{ IMAGE_TYPE.RESULT_BACK_MAIN, "event{0:D4}/result_back_main.png" },
				{ IMAGE_TYPE.RESULT_TITLE, "event{0:D4}/result_title.png" },

				{ IMAGE_TYPE.BINGO_BOARD_NAME_TAG, "event{0:D4}/namepad_{1:D4}.png" },
				{ IMAGE_TYPE.BINGO_SORT_TITLE_IMG, "event{0:D4}/title_sort_{1:D4}.png" },
				{ IMAGE_TYPE.BINGO_BOARD_MAIN_IMG, "event{0:D4}/board_main_{1:D4}_{2:D2}.png" },
				{ IMAGE_TYPE.BINGO_BOARD_CENTER_ICON, "event{0:D4}/board_symbol_{1:D4}.png" },
				{ IMAGE_TYPE.BINGO_BOARD_SORT_ICON, "event{0:D4}/item_icon_{1:D4}.png" },
				{ IMAGE_TYPE.BINGO_CHARA_SELECT_IMAGE, "event{0:D4}/chara_image_{1:D4}.png" },

				{ IMAGE_TYPE.RESULT_GET_ITEM_MODAL_BG, "event{0:D4}/result_get_item_modal_bg.png" },
				{ IMAGE_TYPE.NORMAL_BUTTON_BG, "event{0:D4}/normal_button_bg.png" },

				{ IMAGE_TYPE.RESULT_TOP_MODAL_BG, "event{0:D4}/result_top_modal_bg.png" },
				{ IMAGE_TYPE.RESULT_TOP_ENCORE_BG, "event{0:D4}/result_top_encore_bg.png" },

				{ IMAGE_TYPE.EVENT_HIGH_SCORE_DIALOG_BG, "event{0:D4}/high_score_modal_bg.png" },

				{ IMAGE_TYPE.AREA_MISSION_BACK, "event{0:D4}/{1}.png" },

				{ IMAGE_TYPE.MEDLEY_SELECT_BG, "event{0:D4}/medley_select_bg.png" },
				{ IMAGE_TYPE.MEDLEY_SELECT_BUTTON, "event{0:D4}/medley_select_button.png" },
				{ IMAGE_TYPE.MEDLEY_RANK_IN, "event{0:D4}/medley_rank_in.png" },
				{ IMAGE_TYPE.MEDLEY_DIFFICULTY_BG, "event{0:D4}/medley_difficulty_bg.png" },
				{ IMAGE_TYPE.MEDLEY_MISSION_BUTTON, "event{0:D4}/medley_mission_button.png" },
			};
		}

		/// <summary>
		/// ガチャ用ファイル定義
		/// </summary>
		public class GACHA {
			// ガチャトップ画像
			public enum IMAGE_TYPE {
				/// <summary>
				/// The only member, value 0; its path with id 12 is
				/// gacha0012/gacha_result_back.png.
				/// </summary>
				GACHA_RESULT_BACK,                  // ガチャ結果画面背景
			}

			// 背景ファイルパス定義
			public static readonly IDictionary<IMAGE_TYPE, string> IMAGE_PATHS = new Dictionary<IMAGE_TYPE, string>() {
				{ IMAGE_TYPE.GACHA_RESULT_BACK, "gacha{0:D4}/gacha_result_back.png" },
			};
		}

		// ショップトップ
		public class SHOP {
			// チケット系
			public const string SHOP_CAMPAIGN_DIALOG = "shop/campaign_dialog.png";
		}

		/// <summary>
		/// 鍵情報の定義
		/// </summary>
		public enum CODE_TYPE {

			// 鍵無し
			NONE,

			// AES
			AES,
		}
	}
}
