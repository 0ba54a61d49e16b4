using UnityEngine;

public partial class APP_DEFINE
{
	/// <summary>
	/// Wraps MetapsAnalyticsScript calls behind fixed category names so every call site sends the
	/// same category strings, and logs each send through AppDebug.
	/// </summary>
	public class METAPS {

		/// <summary>
		/// Currency code passed with every purchase, so TrackPurchase reports all prices as yen
		/// whatever the store's local price was.
		/// </summary>
		public static readonly string CURRENCY = "JPY";

		public static readonly string CATEGORY_LOGIN = "login";
		public static readonly string SUBCATEGORY_LOGIN = "logined";
		public static readonly string CATEGORY_VERSION = "version";
		/// <summary>
		/// Built once from DISPLAY_VERSION when the class is first initialised, so login events
		/// always carry the version of the running build, such as "ver:" followed by that string.
		/// </summary>
		public static readonly string SUBCATEGORY_LOGIN_WITH_VERSION = "ver:" + APP_DEFINE.APPLICATION.DISPLAY_VERSION;
		public static readonly string CATEGORY_TUTORIAL = "tutorial";
		public static readonly string SUBCATEGORY_TUTORIAL = "endTutorial";
		public static readonly string CATEGORY_DOWNLOAD_MUSIC = "download_music";
		public static readonly string SUBCATEGORY_DOWNLOAD_MUSIC = "music_id";
		public static readonly string CATEGORY_SPEND = "spend_stone";
		public static readonly string SUBCATEGORY_SPEND_CARD_INCREMENT = "card_increment";
		public static readonly string SUBCATEGORY_ORNAMENT_INCREMENT = "ornament_increment";
		public static readonly string SUBCATEGORY_SPEND_CURE_HP = "cure_hp";
		public static readonly string SUBCATEGORY_SPEND_HALL_EVENT_CURE_HP = "hall_event_cure_hp";
		public static readonly string SUBCATEGORY_SPEND_GACHA = "gacha";
		public static readonly string SUBCATEGORY_MEMBER_STORAGE_INCREMENT = "member_storage_increment";
		public static readonly string CATEGORY_USER_ACTION = "user_action";

		/// <summary>
		/// Sends two events per login: a plain login count, then a version event so logins can be
		/// split by build.
		/// </summary>
		public static void TrackEventLogin(){
			MetapsAnalyticsScript.TrackEvent (CATEGORY_LOGIN, SUBCATEGORY_LOGIN);
			MetapsAnalyticsScript.TrackEvent (CATEGORY_VERSION, SUBCATEGORY_LOGIN_WITH_VERSION);

			AppDebug.Log ("Metaps.Send.TrackEventLogin");
		}

		public static void TrackEventTutorialEnd(){
			MetapsAnalyticsScript.TrackEvent (CATEGORY_TUTORIAL, SUBCATEGORY_TUTORIAL);

			AppDebug.Log ("Metaps.Send.TrackEventTutorialEnd");
		}
			
		/// <summary>
		/// subCategory is passed through as given; callers are expected to use one of the
		/// SUBCATEGORY_* constants above so spending is grouped under spend_stone consistently.
		/// quantity is the number of stones spent.
		/// </summary>
		public static void TrackSpendStone(string subCategory, int quantity){
			MetapsAnalyticsScript.TrackSpend (CATEGORY_SPEND, subCategory, quantity);
			
			AppDebug.Log ("Metaps.Send.TrackSpendStone:" + subCategory + ":" + quantity);
		}

		public static void TrackPurchase(string productId, int price){
			// The int price is widened to double only because TrackPurchase takes a double; no
			// scaling is applied, so a price of 120 is sent as 120.0 JPY.
			MetapsAnalyticsScript.TrackPurchase (productId, (double)price, CURRENCY);
			
			AppDebug.Log ("Metaps.Send.TrackPurchase:" + productId + ":" + price);
		}

		/// <summary>
		/// Any caller-supplied name becomes a subcategory of user_action, so distinct strings show
		/// up as distinct event rows.
		/// </summary>
		public static void TrackUserEvent(string subCategoryName) {
			MetapsAnalyticsScript.TrackEvent(CATEGORY_USER_ACTION, subCategoryName);

			AppDebug.Log("Metaps.Send.TrackUserEvent:" + subCategoryName);
		}
	}

	/// <summary>
	/// Content sizes in design units. With IS_VERTICAL false the horizontal pair is used, giving a
	/// range from 960x640 up to 1136x720.
	/// </summary>
	public static class SCREEN
	{
		/// <summary>
		/// readonly and false, so CONTENT_MIN and CONTENT_MAX resolve to the horizontal sizes in
		/// this build.
		/// </summary>
		public static readonly bool IS_VERTICAL = false;

		/// <summary>
		/// The vertical sizes are the horizontal ones with width and height swapped, for example
		/// 640x960 against 960x640.
		/// </summary>
		private static Vector2 CONTENT_VERTICAL_MIN = new Vector2(640f, 960f);
		private static Vector2 CONTENT_VERTICAL_MAX = new Vector2(720f, 1136f);
		private static Vector2 CONTENT_HORIZONTAL_MIN = new Vector2(960f, 640f);
		private static Vector2 CONTENT_HORIZONTAL_MAX = new Vector2(1136f, 720f);
		/// <summary>
		/// Public and read outside the MIN/MAX switch, so it applies whichever orientation is set.
		/// It is wider than CONTENT_HORIZONTAL_MAX at the same 720 height.
		/// </summary>
		public static Vector2 NEW_CONTENT_HORIZONTAL_MAX = new Vector2(1560f, 720f);

		/// <summary>
		/// Chosen on every read rather than cached, so the orientation flag decides the result.
		/// </summary>
		public static Vector2 CONTENT_MIN {
			get { return IS_VERTICAL ? CONTENT_VERTICAL_MIN : CONTENT_HORIZONTAL_MIN; }
		}

		public static Vector2 CONTENT_MAX {
			get { return IS_VERTICAL ? CONTENT_VERTICAL_MAX : CONTENT_HORIZONTAL_MAX; }
		}
	}

	public partial class FILE
	{
		/// <summary>
		/// Numeric IDs are grouped by tens for downloaded kinds and by hundreds from 1000 upward
		/// for the rest. Values such as 51 and 53 sit between tens to keep related CRI kinds
		/// together. Changing a value changes what any stored or exchanged number means.
		/// </summary>
		public enum RESOURCE_TYPE
		{
			/*
		 	 * DB (マスタデータ)
		 	 */
			DB = 10,

			/*
			 * その他 (ダウンロード必須ですが、そのまま保存ではない素材)
			 */
			IMAGE = 20,
			/// <summary>
			/// The CRI entries share the 50s; 52 and 53 sit under the music heading even though
			/// they are numbered next to 50 and 51.
			/// </summary>
			UNITY_ASSET = 30,
			ATLAS_ZIP = 40,
			CRI_CPK = 50,
			CRI_ACF = 51,

			/*
			 * 楽曲
			 */
			CRI_ACB = 52,
			CRI_USM = 53,
			/// <summary>
			/// Music entries fill 52 to 71; the music headings run on until the scenario block at
			/// 80.
			/// </summary>
			MUSIC_JSON = 60,

			MUSIC_CLIP = 70,
			MUSIC_SE = 71,

			/*
			 * シナリオ関連
			 */
			SCENARIO = 80,        // シナリオ本体 (4MB以下)
			SCENARIO_CHARA = 81,  // キャラ表示データ
			CHARA_STORY = 82,     // キャラストーリー

			/*
			 * Android用効果音
			 */
			ANDROID_SE = 90,

			/*
			 * フォント
			 */
			FONT = 100,

			/* お知らせ関連*/
			INFO = 110,        // お知らせ本体

			/*
			 * その他 (ダウンロード不要)
			 * この定義に足りない部分は更新時のSEと決めておく。(00から始まり十の位から順に定義する様に)
			 */

			/*
			 * RUN GAME
			 */
			RUNGAME_CONFIG = 1000,

			/*
			 * 立ち絵のspine格納
			 */
			SPINE = 1100,

			/*
			 * ホールスロット
			 */
			HALL_SLOT = 1200,

			/*
			 *アバター会話 
			 */
			AVATAR_TALK		= 1300
		}

		/*
		 * Image Type 定義 100から200がCombiAtlas
		 */
		public enum IMAGE_TYPE
		{
			/// <summary>
			/// The IDs are grouped by range per feature, such as 100 to 300 for characters, 5000
			/// and up for banners, and 7000 for hall. New values should go inside the range of
			/// their feature.
			/// </summary>
			NONE = 0,

			BACKGROUND = 1,

			/* タイトル画像 */
			TITLE = 2,
			/* タイトル画像(ぼかし) */
			TITLE_BLUR = 3,

			COMMON_RANK_UP_MODAL_BG = 10,

			/*
			 * キャラアイコンS
			 */
			CHARA_ICON_S = 100,

			/* キャラ関連(300まで) */
			CHARA_ACTOR = 103,
			CHARA = 104,
			CHARA_CARD_M = 105,
			CHARA_CARD_L = 106,
			CHARA_MUSIC = 107,
			CHARA_EPISODE_BG = 108,
			CHARA_EPISODE_STAMP = 109,
			/* カード表示用画像 */
			CHARA_CARD_BG = 110,
			CHARA_CARD_FRAME = 111,
			CHARA_CARD_ICON = 112,
			CHARA_EPISODE_ICON = 113,
			CHARA_ENDING = 114,
			CHARA_CARD_FRAME_L = 115,
			CHARA_SYMBOL = 116,
			CHARA_SYMBOL_AROUSAL = 117,
			CHARA_SYMBOL_BASE = 118,
			CHARA_SIGN = 119,
			CHARA_KINAKO = 120,
			CHARA_STORAGE_EMPTY = 121,
			UR_PANORAMA = 122,

			/// <summary>
			/// The SECRET_ entries mirror the CHARA_ entries, for example CHARA_CARD_M 105 against
			/// SECRET_CHARA_CARD_M 126. No secret counterpart is defined at 124.
			/// </summary>
			SECRET_CHARA_ICON_S = 123,
			SECRET_CHARA = 125,
			SECRET_CHARA_CARD_M = 126,
			SECRET_CHARA_CARD_L = 127,
			SECRET_CHARA_MUSIC = 128,
			SECRET_CHARA_CARD_FRAME = 129,
			SECRET_CHARA_CARD_FRAME_L = 130,
			CHARA_MUSIC_CENTER = 131,			// ライブのセンター表示
			CHARA_MUSIC_SECRET_CENTER = 132,

			/* Home関連 */
			HOME_TEAM_BG = 200,          //Homeのチームトップ画像
			HOME_CHARA_BG = 201,         //Homeのキャラトップ画像
			HOME_SPECIAL_BUTTON = 202,   // Homeキャラボタン、イベントボタン画像
			HOME_CUSTOM_BG = 203,        // Home背景設定画像
			HOME_CUSTOM_BG_S = 204,      // Home背景設定画像(小)
			HOME_CUSTOM_BG_ICON = 205,   // Home背景設定アイコン画像

			PHOTO = 300,
			NAME_PLATE = 301,
			GRAFFITL = 302,
			RIBBON = 303,
			STORY_FOOTER_PREV = 304,
			STORY_PART_BACK = 305,
			STORY_PART_TEXT = 306,
			DAILY_MISSION_GRAFFITI = 307,	// デイリーミッションの落書き

			/* ライブ関連 */
			MUSIC_SCENE = 401,
			JACKET = 402,
			ASSIST_ITEM_HELP = 403,
			GUERRILLA_PRIN_ON = 404,
			GUERRILLA_PRIN_OFF = 405,
			GUERRILLA_TITLE_HOLIDAY = 406,
			GUERRILLA_TITLE_WEEKDAY = 407,
			LIVE_SUB_TUTORIAL_1_1 = 408,
			LIVE_SUB_TUTORIAL_1_2 = 409,
			LIVE_SUB_TUTORIAL_1_3 = 410,
			LIVE_SUB_TUTORIAL_2_1 = 411,
			LIVE_ASSIST_TITLE = 412,
			LIVE_BOOST_SUB_TUTORIAL = 413,

			/* アイテム関連 */
			ITEM_S = 700,
			ITEM_L = 701,
			ITEM_AROUSAL = 702,
			ITEM_MELODYSTAR = 703,
			ITEM_GACHA_PT = 704,
			ITEM_GAME_COIN = 705,
			ITEM_GACHA_TICKET = 706,
			ITEM_EVENT_POINT = 707,
			ITEM_EVENT_CONSUME_POINT = 708,
			ITEM_ASSIST_ON = 709,
			ITEM_ASSIST_OFF = 710,
			ITEM_ASSIST_TYPE = 711,
			TITLE_ASSIST_TYPE = 712,
			ITEM_UR_OVERLIMIT = 713,
			ITEM_CURE = 714,
			ITEM_NANACOLLE = 715,
			ITEM_HALL_COIN = 716,
			ITEM_PUDDING = 717,
			ITEM_MULTI_CATALOG = 718,

			/*
			 * 800番台はSCOUT用
			 */
			ITEM_CATALOG_L = 801,

			/* ガチャ関連 */
			GACHA_TOP_TAP_IMAGE = 1301,
			GACHA_RESULT_BG_MAIN = 1303,
			GACHA_RESULT_BG_SUB = 1304,
			GACHA_RESULT_ICON_MAIN = 1305,
			GACHA_RESULT_ICON_SUB = 1306,
			GACHA_RESULT_NAME_BG_MAIN = 1307,
			GACHA_RESULT_NAME_BG_SUB = 1308,
			GACHA_SCREEN_TITLE = 1309,
			GACHA_SCREEN_GROUP = 1310,
			GACHA_RESULT_BONUS_MODAL_BANNER = 1311,
			GACHA_GROUP_EXTRA = 1320,
			GACHA_GROUP_LOGO = 1321,
			GACHA_GROUP_BANNER = 1322,
			GACHA_GROUP = 1323,
			GACHA_GROUP_ICON = 1324,

			/*
			 * スカウト
			 */
			SCOUT_BACKGROUND = 2200,
			SCOUT_CARD_GET_BACKGROUNT = 2201,
			SCOUT_PICKUP_ICON = 2202,
			SCOUT_POINT_ICON = 2203,
			/// <summary>
			/// 2004 lies outside the 2200 scout block and in the range of EVENT_HALL_GRADE 2000; it
			/// does not collide with any value defined here.
			/// </summary>
			SCOUT_SUB_TUTORIAL = 2004,
			SCOUT_CATALOG = 2205,

			/* プロフィール関連 */
			PROFILE_CHARA = 1600,
			TEAM_LOGO = 1601,
			PROFILE_BACK = 1602,
			PROFILE_CHARA_BACK = 1603,

			// ピンズ
			PINS_ICON = 1700,
			PINS_SUB_TUTORIAL_1 = 1701,
			PINS_SUB_TUTORIAL_2 = 1702,

			// その他 (ダウンロード不要)

			// ゲリラリザルト背景
			EVENT_GUERRILLA_RESULT_BG = 1800,
			EVENT_GUERRILLA_RESULT_TITLE = 1801,

			EVENT_GUERRILLA_RESULT_BUTTON = 1802,
			EVENT_GUERRILLA_RANK_ICON = 1803,
			EVENT_GUERRILLA_RANK_UP_BG = 1804,
			EVENT_GUERRILLA_RANK_BG = 1805,

			EVENT_POINT_GET_EVENT_POINT_MESSAGE = 1810,
			EVENT_HIGH_SCORE_NOW_CHANGING_RANKING_MESSAGE = 1820,

			//ホールランクオープンイベント
			EVENT_HALL_GRADE = 2000,

			EVENT_TOUR_SS = 2102,
			EVENT_TOUR_BACK = 2103,

			// アピールイベント報酬
			EVENT_APPEAL_MOVIE = 2110,
			EVENT_APPEAL_STORY = 2111,

			EXCHANGE_BG = 2300,
			EXCHANGE_CUSTOM_BG = 2301,

			// 静止画アイコン
			STILL_ICON = 2400,

			// ラビットチャット
			RABITTER_ICON = 2500,

			// バナー関連　(5000以上)
			BANNER_INFO = 5000,
			BANNER_HOME = 5001,
			BANNER_DAILY_EVENT = 5002,
			BANNER_STORY = 5003,
			BANNER_GACHA = 5004,
			BANNER_GACHA_MODAL = 5005,
			BANNER_SHOP = 5006,
			BANNER_DETAIL = 5007,
			BANNER_SHOP_EVENT = 5008,

			// サブサイト関連
			SUB_LOGIN_BONUS = 6000,

			//HALL関連
			HALL_IDOL_ICON = 7000,
			/// <summary>
			/// These hall values are not in ascending order: 7009 comes before 7008, and 7106 comes
			/// before 7010. Check the whole block for a free number before adding one.
			/// </summary>
			HALL_COSUTUME_ICON = 7009,
			HALL_AVATAR_ITEM_ICON = 7008,
			HALL_AVATAR_ITEM = 7106,
			HALL_MOTION = 7010,
			HALL_AVATAR_YELL = 7011,
			HALL_AVATAR_LV_UP = 7012,
			HALL_AVATAR_SAMPLE = 7013,	//意見に合わせて着せてみる画像
			HALL_AVATAR_SAMPLE_BANNER = 7014,	//意見に合わせて着せてみるをアピールするバナー

			HALL_SLOT_EMPTY = 7015,	//ホールスロットの空きスロット

			//開催中イベントバナー
			HALL_EVENT_BANNER = 7016,

			//着替え室背景
			HALL_CHANGING_ROOM_BACK_GROUND = 7100,

			// Talk List アイドルアイコン
			HALL_TALK_LIST_IDOL = 7501,
			HALL_TALK_BALLOON = 7502,

			// Idol Pass関連
			IDOL_PASS_IDOL_SELECT = 8000,

			//CH6-PART2 プレイアブルキャラ再配布
			IDOL_PASS_SELECT = 8001,

			//7th ラビットノート
			//アイドルアイコン画像
			RABBIT_NOTE_IDOL_ICON = 8100,

			//アイドルアイコン画像
			RABBIT_NOTE_POLAROID = 8101,


			//上記アイドルアイコン付属画像
			RABBIT_NOTE_GRID_OPEN_TEXT = 8102,

			//お知らせモーダル表記
			RABBIT_NOTE_GRID_OPEN_NOTICE_TITLE = 8103,

			MODEL_CHANGE_BANNER = 9001,

			//フッターのボタン用文字画像
			FOOTER_BUTTON_TEXT_HOME = 9002,	//HOME
			FOOTER_BUTTON_TEXT_LIVE = 9003,	//LIVE
			FOOTER_BUTTON_TEXT_STORY = 9004,//STORY
			FOOTER_BUTTON_TEXT_MEMBER = 9005,//MEMBER
			FOOTER_BUTTON_TEXT_GACHA = 9006,//GACHA
			FOOTER_BUTTON_TEXT_SHOP = 9007,	//SHOP
			FOOTER_BUTTON_TEXT_HALL = 9008,	//HALL
			FOOTER_BUTTON_TEXT_MENU = 9009,	//MENU

			MAIL_ALL_GET_BANNER = 9010,	//LINE風一括受取バナー
			STORY_REWARD_TEXT = 9011,	//報酬テキスト画像
			GACHA_BONUS_BANNER = 9012,	//ガチャボーナスバナー画像
			SCOUT_ANNOUNCE_BANNER = 9013,	//スカウトバナー画像
			LIVE_RESULT_EVENT_SKILL_ICON = 9014, // リザルト獲得GPアイコン背景
			LIVE_RESULT_EVENT_SKILL_ICON_LIGHT = 9015, // リザルト獲得GP背景光
			EVENT_RESULT_GET_ITEM_MODAL_TITLE_TEXT = 9016,	// イベント報酬受取テキスト

			// ボックスガチャピックアップ
			BOX_GACHA_PICUP = 10001,

			// プリンカードイラスト画像
			PUDDING_FACTORY_ITEM = 11001,
			PUDDING_FACTORY_ICON = 11002,

			//専用ログインキャラ
			SPECIAL_LOGIN_ANIM_CHARA = 12000,

			// ログインボーナスキャラ
			LOGIN_BONUS_CHARA = 13000,

			//ブローチ
			BROOCH_ICON = 14000,
			BROOCH = 14001,

			//もふもふモンスターゲーム
			// TOP　画像
			MOFU_GAME_ITEM_ICON = 15000,
			MOFU_GAME_TITLE_LOGO = 15001,
			MOFU_GAME_TEXT_BACK = 15002,
			MOFU_GAME_TEXT_TREASURE = 15003,
			MOFU_GAME_TEXT_SHOP = 15004,
			MOFU_GAME_TEXT_ITEM = 15005,
			MOFU_GAME_TEXT_MEAL = 15006,
			MOFU_GAME_TEXT_STROKE = 15007,
			MOFU_GAME_TEXT_CLEAN = 15008,
			MOFU_GAME_TEXT_HOME = 15009,
			MOFU_GAME_TEXT_CARE_PT = 15010,
		}
	}

	/// <summary>
	/// File names for separate debug logs: current, access and downloaded files.
	/// </summary>
	public static class DEBUG
	{
		public const string LOG_FILE_CURRENT = "current";
		public const string LOG_FILE_ACCESS = "access";
		public const string LOG_FILE_DL_FILE= "dl_file";
	}

	// タブレットのみ横固定が可能かを設定する。
	public enum ROTATE_SETTING
	{
		AUTO_ROTATION = 0,			// アプリケーションの向き自動設定
		LANDSCAPE_LEFT = 1,			// LANDSCAPE_LEFT：左向きの横方向のみ
		LANDSCAPE_RIGHT = 2,		// LANDSCAPE_RIGHT：右向きの横方向のみ
	}

	/// <summary>
	/// Reward and currency kinds. Most values run from 1 to 26 with gaps; the event kinds use the
	/// 1000s (1001, 1002, 1011). The two stone kinds, 1 and 2, separate paid stones from free ones.
	/// </summary>
	public enum DROP_TYPE
	{
		NONE = 0,

		/*
		 * request/response共通　レスポンスのみ
		 */
		PAID_COIN = 1,	//有償魔法石
		FREE_PAID_COIN = 2,	//無償魔法石
		GAME_COIN = 3,	//ゲーム内コイン
		GACHA_PT = 4,	//ガチャPT
		CHARA = 5,	//キャラ
		ITEM = 6,	//アイテム
		AROUSAL_ITEM = 7,	//覚醒アイテム
		GACHA_TICKET = 11,//ガチャチケット
		EVENT_POINT = 12,	//イベントポイント
		EVENT_CONSUME_POINT = 1001,	// イベント消費ポイント
		EVENT_ITEM = 1002,	//イベントアイテム
		HALL_COIN = 1011,   // Hallコイン
		ASSIST_ITEM = 13,	//ライブ用アイテム
		SCOUT_POINT = 14,	//スカウトポイント
		PINS = 15,	//ピンズ
		UR_OVERLIMIT_ITEM = 16,	//UR限界突破のフラグメント
		CURE_ITEM = 17,	//回復アイテム
		STILL = 18,	//静止画
		HOME_CUSTOM_BG = 19,	//ホーム背景
		HALL_AVATAR = 20,	//ホールアバター用
		HALL_ORNAMENT = 21,	//ホール飾り用
		AVATAR_MOTION = 22,	//アバターモーション
		PUDDING_ITEM = 23,	//プリン収集アイテム
		SECRET_CHARA = 24,
		BROOCH = 25,//ブローチ
		BROOCH_CHARA = 26,//ブローチ付きカード
	}

	public class VOICE
	{
		/// <summary>
		/// The hundreds digit gives the scene: 0 for miscellaneous, 100 for home, 200 for live.
		/// GROUPING_ELEMENT holds a coarser grouping with its own separate numbering.
		/// </summary>
		public enum PLAY_TYPE
		{	
			NONE = 0,
			
			// 他
			LOGIN_BOUNS = 1,
			POWER_UP = 2,
			OVER_LIMIT = 3,
			AROUSAL = 4,

			// ホーム
			HOME_SCREEN_R = 100,	// 		ボイス再生：ホーム：初回画面 //<title>ボイス再生:ホーム:初回画面 R</title>
			HOME_SCREEN_SR = 101,	//		ボイス再生：ホーム：初回画面 R～UR
			HOME_MORMING = 102,		//		ボイス再生：ホーム：時間　朝
			HOME_AFTERMOON = 103,	//									昼
			HOME_NIGHT = 104,		//									夜

			/// <summary>
			/// Used as the broad category when the tap mode cannot find its category title,
			/// covering the head, chest and body entries below.
			/// </summary>
			HOME_TOUCH = 105,		//タップモードでカテゴリタイトルへの参照が失敗した時用の大カテゴリ
			HOME_TOUCH_HEAD = 106,	//		ボイス再生：ホーム：キャラを触る　頭
			HOME_TOUCH_CHEST = 107,	//									　胸
			HOME_TOUCH_BODY = 108,	//									　体

			HOME_EVENT = 109,		//		ボイス再生：ホーム：イベント中のホームでメールタブにいるときの声
			HOME_MAIL = 110,		//		ボイス再生：ホーム：メールタブにいるときの声

			// ライブ
			LIVE_MENU = 200,		// 		ボイス再生：ライブ：メニュー中				<title>ボイス再生:ライブ:メニュー中</title>
			LIVE_START = 201,		//		ボイス再生：ライブ：ゲーム開始				<title>ボイス再生:ライブ:ゲーム開始</title>
			LIVE_RESULT_SS = 202,	//		ボイス再生：ライブ：リザルト SS
			LIVE_RESULT_S = 203,	//		ボイス再生：ライブ：リザルト S				<title>ボイス再生:ライブ:リザルト S</title>
			LIVE_RESULT_A = 204,	//		ボイス再生：ライブ：リザルト A				<title>ボイス再生:ライブ:リザルト A</title>
			LIVE_RESULT_B = 205,	//		ボイス再生：ライブ：リザルト B				<title>ボイス再生:ライブ:リザルト B</title>
			LIVE_RESULT_C = 206,	//		ボイス再生：ライブ：リザルト C				<title>ボイス再生:ライブ:リザルト C</title>
		}

		public enum GROUPING_ELEMENT
		{
			NONE = 0,
			LOGIN_BOUNS = 1,
			HOME = 2,
			LIVE_START = 3,
			LIVE_RESULT = 4,
			ETC = 5,
		}
	}

	//UIに表示するバッジの種類
	public enum BADGE_TYPE
	{
		NONE = 0,
		MAIL = 1, 
		FRIEND = 2,
		GACHA = 3,
		LIVE = 4,
		STORY = 5,
		SUB_STORY = 6,
		DAILY_MISSION = 7,
	}

	//デイリーイベント会場背景
	public enum BG_ID
	{
		OFFICE = 1,//事務所
	}

	//背景種類
	public enum BG_TYPE
	{
		NONE = 0,

		STRIPE_GRAY = 1,	//ストライプ柄,ライブ結果画面でのみ表示
		STRIPE_PURPLE = 2,	//ストライプ柄,ライブ結果画面でのみ表示
		STRIPE_BULE = 3,	//ストライプ柄,ライブ結果画面でのみ表示

		DAILY_EVENT = 4,	//デイリーイベント
	}

	//キャンペーン増加効果対象タイプ
	public enum CAMPAIGN_TARGET_TYPE : int {
		ALL = 0,
		TEAM_ID = 1,
		CHARA_PROFILE_ID = 2,
		CHARA_STYLE_ID = 3,
		MAIN_ATTRIBUTE_ID = 4,
		STAGE_GROUP_ID = 5,
	};

	//キャンペーン増加効果値タイプ
	public enum CAMPAIGN_BONUS_VALUE_TYPE : int {
		/// <summary>
		/// Chooses whether the bonus value is added as a fixed amount or applied as a percentage.
		/// </summary>
		FIXED_VALUE = 1,
		PERCENT = 2,
	};

	//キャンペーン増加効果タイプ
	public enum CAMPAIGN_BONUS_TYPE : int
	{
		LIVE_GET_TRUST_UP = 14,
		MEMBER_GET_EXP_UP = 20,    //経験値増加
		MEMBER_SUCCESS_RATIO_UP = 21,    //覚醒成功率増加
		SUPER_SUCCESS = 23,    //超成功確率増加（元データ 22 をずらす）
	}
	//プロフィール
	public enum CharaProfileId : int {
		// 開始プロフィール
		Iori  = 1,
		Yamato = 2,
		Mitsuki = 3,
		Tamaki = 4,
		Sogo = 5,
		Nagi = 6,
		Riku = 7,
		Gaku = 8,
		Ten = 9,
		Tsunashi = 10,

		// その他
		Momo = 41,
		Yuki = 42,
	}

	//======================プレハブの種類を定義===========================

	//画面種類
	public enum PAGE_ID : int {

		NONE = 0,
		
		SPLASH = 1,				//スプラッシュ(ロゴとロード)
		TITLE = 100,			//タイトル画面
		HOME = 200,  			//ホーム画面
		STORY = 300,			//ストーリー
		LIVE = 400,  			//ライブ
		CHARA = 500, 			//メンバー
		MAIL = 600, 			//メール
		ITEM = 700, 			//アイテム
		SERIAL = 800,			//シリアル
		FRIEND = 900,			//フレンド
		OPTION = 1000,			//オプション
		SHOP = 1100,			//ショップ
		HELP = 1200, 			//ヘルプ
		GACHA = 1300, 			//ガチャ
		INFO = 1400, 			//インフォメーション
		MODEL_CHANGE = 1500, 	//解像度変更

		GALLERY = 1600,			//ギャラリー
		PROFILE = 1700,			//プロフィール

		//#4
		ADVENTURE = 1800,		//アドベンチャーパート

		//#5
		DAILY_EVENT = 1900,		//デイリーイベント
		USE_ITEM = 2000,		//アイテム使用

		//デイリーミッション
		DAILY_MISSION = 2100,	//デイリーミッション

		//スカウト関連
		SCOUT_CATALOG = 2200,	//スカウトカタログ

		PAST_EVENT = 2300,		//過去イベント

		PINS = 2500,			//ピンズ

		USER_TERM = 2600,		//利用規約/プライバシーポリシー

		RUN_GAME = 2700,		//ラビラン

		PUDDING_FACTORY = 3000,	//プリン作成

		MOFU_GAME = 3100,		//もふもふモンスターゲーム

		EVENT = 5000,				//期間限定イベント
		LOOP_EVENT = 5300,			//ループイベント
		MEDLEY_EVENT = 6400,		//メドレーイベント

		HALL = 6000,			//ホール

		IDOL_PASS = 7000,		//アイドルパス(事前DL画面)

		RABBIT_NOTE = 8000,		//ラビットノート
		
		PV = 9000,				//PV画面

		/// <summary>
		/// TUTORIAL is 100000, placed above DEBUG 99999, so tutorial and debug do not follow the
		/// ascending order of the other pages.
		/// </summary>
		TUTORIAL = 100000,		//チュートリアル

		DEBUG = 99999,			//デバッグ

		FOOTER = 99000,			//フッター（チュートリアル中の表示制御用）
		__NONE__ = -1,			//マスタで遷移先なし
	}

	//パネルの種類
	public enum PANEL_ID : int {
		//プレハブの種類をパネルとしてまとめて定義しておく
		
		NONE			= 0,	//エラー
		__NONE__		= -1,	//マスタで遷移先なし
		
		//PageType: Splash
		SPLASH			= 1,	//スプラッシュ
		
		//PageType: Title
		TITLE_TOP		= 101,	//データダウンロードや新規アカウント登録
		MAINTENANCE		= 102,										//メンテナンス
		
		//PageType: Home
		HOME_TOP		= 201,

		//PageType: Story
		CHAPTER_SELECT	= 301,	//ストーリーチャプター一覧
		STORY_SELECT	= 302,	//ストーリー一覧
		PART_SELECT		= 303,	//パート一覧
		STORY_ADVENTURE	= 311,	//ストーリー実行
		STORY_RESULT	= 321,	//ストーリーリザルト

		//PageType: Live
		LIVE_SELECT		= 401, 	// ライブのセレクト画面
		LIVE_DECK		= 411,	// ライブのデッキ編成画面
		LIVE_DECK_SCENARIO = 412,// ライブシナリオのデッキ編成画面
		LIVE_FRIEND		= 421,	// フレンド編成
		LIVE_RESULT		= 431,	// ライブのリザルト
		LIVE_STAGE_RANKING = 441,	// ライブのランキング
		LIVE_PLAYING	= 450,	// ライブ再生画面
		LIVE_CALIBRATION = 451, // ライブ調整画面

		//PageType: Chara
		CHARA_TOP		= 501, 	// キャラトップページ
		CHARA_DETAIL	= 502, 	// キャラ詳細
		CHARA_STAGING	= 506,	// キャラ演出
		CHARA_LONG_TAP_DETAIL = 503, // キャラ詳細(長押し)
		CHARA_LIST		= 504, 	// キャラ管理画面
		CHARA_SALE		= 505,	// キャラの売却
		CHARA_EPISODE	= 507,	// キャラエピソード
		CHARA_STORY		= 508,	// キャラストーリー

		CHARA_POWERUP_TOP = 510, 		// キャラリミットアップ演出
		CHARA_POWERUP_BASE_LIST = 511, 	// レベルアップ対象キャラ選択
		CHARA_POWERUP_MAT_LIST = 512, 	// レベルアップ元キャラ一覧
		CHARA_POWERUP_RESULT = 513, 	// レベルアップ演出

		CHARA_OVERLIMIT_TOP = 520, 			// キャラリミットアップ演出
		CHARA_OVERLIMIT_BASE_LIST = 521, 	// リミットアップ対象キャラ選択
		CHARA_OVERLIMIT_RESULT = 522, 		// リミットアップ演出
		CHARA_OVERLIMIT_ITEM_CHECK = 523,	// 限界突破確認

		CHARA_AROUSAL_TOP = 530, 			// キャラ覚醒演出
		CHARA_AROUSAL_BASE_LIST = 531, 		// キャラ覚醒対象キャラ選択
		CHARA_AROUSAL_RESULT = 532, 		// キャラ覚醒演出

		CHARA_FORMATION_TOP = 540, 			// キャラ進化素材選択
		CHARA_FORMATION_LIST = 541, 		// キャラ進化素材選択リスト

		CHARA_OVERLIMIT_UR_RESULT = 542, 	// キャラ限界突破演出
		CHARA_AROUSAL_UR_RESULT = 543, 		// キャラ覚醒演出

		CHARA_FORMATION_LIST_SCENARIO = 544, 	// 形成素材選択リスト

		CHARA_RABBIT_NOTE_TOP = 551,		//キャララビットノートリスト画面
		CHARA_RABBIT_NOTE_MAP = 552,		//キャララビットノートマップ画面
		CHARA_STORAGE_LIST = 553,			//キャラタレント倉庫
		CHARA_STORAGE_SELL = 554,			//キャラタレント倉庫売却画面
		CHARA_MOVE_TO_LIST = 555,			//キャラタレント倉庫から戻す画面
		CHARA_MOVE_TO_STORAGE = 556,		//キャラタレント倉庫に入れる画面

		//PageType: Mail
		MAIL_TOP		= 601, 	// メール一覧
		MAIL_CONTENT	= 602, 	// メール本文
		
		//PageType: Item
		ITEM_TOP		= 701, 	// アイテム一覧
		
		//PageType: Serial
		SERIAL_TOP		= 801,	// シリアルコード入力
		
		//PageType: Friend
		FRIEND_TOP		= 901,	// フレンド一覧
		
		//PageType: Option
		OPTION_TOP		= 1001,	// オプションメニュー一覧
		OPTION_HOME_BG	= 1002,	// ホーム設定
		
		//PageType: Shop
		SHOP_TOP		= 1101,	// ショップ一覧
		SHOP_LIST		= 1102,	// ショップ品一覧
		SHOP_GET_LOG	= 1103,	// 魔法ストーン(入手履歴)
		SHOP_USE_LOG	= 1104,	// 魔法ストーン(消費履歴)

		//PageType: Help
		HELP_TOP		= 1201,	// ヘルプ
		
		//PageType: Gacha
		GACHA_TOP		= 1301, 		// ガチャのセレクト画面

		GACHA_DIRECTION = 1302,			// ガチャ演出パネル
		GACHA_RESULT = 1304,			// ガチャ演出パネル(結果)

		//PageType: Info
		INFO_TOP		= 1401, 		// インフォメーション
		
		//PageType: ModelChange
		MODEL_CHANGE_TOP= 1501, 		// 解像度変更

		GALLERY_TOP		= 1601,			//ギャラリートップ
		GALLERY_CHARA	= 1602, 		//ギャラリーメインキャラ
		GALLERY_MOVIE	= 1603, 		//ギャラリービデオ
		GALLERY_PHOTO	= 1604,			//ギャラリー写真
		GALLERY_PROFILE	 = 1605, 		//プロフィール(新：報酬配布対応版)
		GALLERY_PROFILE_CONTENT = 1606,	//プロフィール詳細1ページ(絵,文章)
		GALLERY_CHARA_DETAIL = 1607, 	//キャラ立ち絵＆ボイス
		GALLERY_PANORAMA = 1608, 		// パノラマ背景

		PROFILE_DETAIL	= 1701, 	// プロフィール詳細

		//#4
		ADVENTURE_VIEW	= 1801, 	//アドベンチャーパート

		//#5
		DAILY_EVENT_TOP		= 1901, 	//デイリーイベントTOP
		DAILY_EVENT_SELECT	= 1902, 	//デイリーイベントセレクト

		//#6
		USE_ITEM_TOP	= 2001,		//アイテム使用
		USE_ITEM_CATALOG	= 2002,	//アイテム交換
		MULTI_CATALOG		= 2003,	//アイテム交換(複数使えるタイプ)

		//デイリーミッション
		DAILY_MISSION_TOP	= 2101,

		//スカウト関連
		SCOUT_CATALOG_TOP	= 2201,	//スカウトトップ
		SCOUT_CATALOG_CHECK	= 2202,	//スカウト確認
		SCOUT_CATALOG_GET	= 2203,	//スカウト結果
		SCOUT_CATALOG_DETAIL= 2204,	//スカウト詳細
		SCOUT_HISTORY 		= 2205,	//スカウト履歴

		PAST_EVENT_LIST		= 2301,	//過去イベント

		PINS_TOP		= 2501,	//ピンズ

		USER_TERM_TOP	= 2601,		//利用規約/プライバシーポリシー

		RUN_GAME_TITLE	= 2701,		//ラビランタイトル
		RUN_GAME		= 2702,		//ラビランゲーム
		RUN_GAME_END	= 2703,		//ラビランゲーム終了画面

		//ホール関連
		HALL_TOP_AND_PREVIEW = 2801,//ホールトップ兼アバタープレビュー
		HALL_BACKSTAGE_COSTUME = 2802,	//ホールコスチューム画面
		HALL_SHOP = 2803,				//ホールショップ
		HALL_TALK_LIST = 2804,	//TALK LIST画面
		HALL_TALK = 2805,		//TALK画面
		HALL_FRIEND = 2806,		//フレンド招待画面
		HALL_BACKSTAGE_ORNAMENT = 2809,//ホール着替え部屋の飾り選択

		//プリン作成
		PUDDING_FACTORY_TOP = 3001,	//ぷりんくり☆ふぁくとりーTOP
		PUDDING_FACTORY_MAKE = 3002,//ぷりん作成画面
		PUDDING_FACTORY_PREVIEW = 3003,//ぷりんプレビュー画面

		//もふもふモンスターゲーム
		MOFU_GAME_TOP			= 3101,	//もふもふモンスターゲームTOP兼プレビュー
		MOFU_GAME_TREASURE_LIST = 3102,	//もふもふモンスターゲーム図鑑
		MOFU_GAME_ITEM_SHOP		= 3103,	//もふもふモンスターゲームアイテムお店

		EVENT_EXCHANGE		= 5001,	//リアガチャ交換画面
		EVENT_SCENARIO		= 5002, 	//イベントシナリオ画面
		EVENT_SCENARIO_RESULT = 5003,	//イベントシナリオリザルト画面
		EVENT_TOP			= 5004,	//イベントTOP
		EVENT_MUSIC_SELECT	= 5005,	//イベント楽曲選択
		EVENT_BOX_GACHA		= 5010,	//スカウトボックス画面

		//コレクションイベント
		EVENT_COLLECT_TOP				= 5101,	//コレクションTOP
		EVENT_COLLECT_MUSIC_SELECT		= 5102,	//コレクション楽曲選択
		EVENT_COLLECT_RANKING			= 5103,	//コレクションランキング

		//ビンゴイベント
		EVENT_BINGO_TOP				= 5201,	//ビンゴイベントTOP
		EVENT_BINGO_POST			= 5202,	// ビンゴ投稿
		EVENT_BINGO_MUSIC_SELECT	= 5203,	// ビンゴ楽曲選択



		//========ここから開催記念-7周年=========

		//コレクションハイスコアイベント
		EVENT_CLCT_HS_TOP 				= 5301,	//コレクションハイスコアイベントTOP
		EVENT_CLCT_HS_MUSIC_SELECT		= 5302,	//コレクションハイスコア楽曲選択
		EVENT_CLCT_HS_RANKING			= 5303,	//コレクションハイスコアランキング

		//ビンゴストーリーイベント
		EVENT_BINGO_STORY_CARD_SELECT	= 5401,	//ビンゴストーリーイベント選択画面
		EVENT_BINGO_STORY_CARD			= 5402,	//ビンゴストーリーカード表示＆リザルト
		EVENT_BINGO_STORY_MUSIC_SELECT	= 5403,	//ビンゴストーリー楽曲選択

		// ミッションイベント
		EVENT_MISSION_MAP		= 5701,	//ミッションイベント:マップ
		EVENT_MISSION_STAGE		= 5702,	// ミッションイベント:ステージ説明
		EVENT_MISSION_MUSIC_SELECT		= 5703,	//選曲
		// ツアーイベント
		EVENT_TOUR_TOP			= 5901,	//ツアーTOP
		EVENT_TOUR_FRIEND_SELECT= 5902,	//フレンド選択

		// ループイベント
		EVENT_LOOP_TOP			= 6101,	//ループイベントTOP
		EVENT_LOOP_SET_LIST		= 6102,	//セットリスト編集画面

		// アピールイベント
		EVENT_APPEAL_TOP			= 6201,	//アピールイベントTOP
		EVENT_APPEAL_MUSIC_SELECT	= 6202,	//選曲
		EVENT_APPEAL_FRIEND_SELECT	= 6203,	//フレンド選択

		// エリアミッションイベント
		EVENT_AREA_MISSION_MAP		= 6301,	//マップ
		EVENT_AREA_MISSION_MUSIC_SELECT	= 6302,	//選曲

		// メドレーイベント (PAGE_ID.MEDLEY_EVENT)
		EVENT_MEDLEY_TOP			= 6401,	//メドレーイベントTOP
		EVENT_MEDLEY_MUSIC_SELECT	= 6402,	//選曲
		EVENT_MEDLEY_FRIEND_SELECT	= 6403,	//フレンド選択
		EVENT_MEDLEY_DECK_SELECT	= 6404,	//デッキ選択

		/// <summary>
		/// Shares 9000 with PAGE_ID.PV, unlike other pages whose panels start at the page ID plus
		/// 1.
		/// </summary>
		PV = 9000,				// PV画面

		//----------チュートリアル！！！---------
		TUTORIAL_CHAPTER_SELECT = 100301, 	//ストーリーチャプター一覧
		TUTORIAL_STORY_SELECT = 100302,		//ストーリー一覧
		TUTORIAL_STORY_ADVENTURE = 100311,	//ストーリー実行
		TUTORIAL_STORY_RESULT = 100321,		//ストーリーリザルト
		
		TUTORIAL_LIVE_RESULT = 100431,		//ライブのリザルト
		/// <summary>
		/// Tutorial-only panels with no regular counterpart use low offsets, 100001 to 100004,
		/// alongside the mirrored IDs.
		/// </summary>
		TUTORIAL_CALIBRATION = 100001,		//ライブ調整理画面
		TUTORIAL_PRE_LIVE	= 100002, 		//ライブデッキ選択
		TUTORIAL_SELECT_SR	= 100003, 		//SRセレクト
		TUTORIAL_CHARA_DETAIL = 100503, 	//キャラ詳細
		TUTORIAL_FINISH		= 100004,		//チュートリアル終了
		
		TUTORIAL_HALL_TOP_AND_PREVIEW_TOP = 280100,
		TUTORIAL_HALL_TOP_AND_PREVIEW_SET = 280110,//新ホール
		TUTORIAL_HALL_TOP_AND_PREVIEW_LIVE_SELECT = 280120,
		TUTORIAL_HALL_TOP_AND_PREVIEW_LIVE_SWITCH = 280121,//交換画面
		TUTORIAL_HALL_TOP_AND_PREVIEW_FRIEND = 280130,


		//----------デバッグ画面！！！歓喜！---------
		DEBUG = 99999,						//デバッグ
		DEBUG_DATA_VIEW_LIST = 900001,  	//担当データ一覧
		DEBUG_ACCESS = 900002,  			//アクセス
		DEBUG_TAG = 900003,  				//タグ
		DEBUG_ACTOR = 900005,  				//アクターviewer
		DEBUG_LEVEL_METER = 900006,  		//レベルメーター
		DEBUG_GOOGLE_PLAY = 900007,  		//GooglePlay
		DEBUG_APP_EXCEPTION = 900008,  		//例外発生ボタン
		DEBUG_ADVENTURE = 900009,  			//アドベ確認用
		DEBUG_SKILLLIST = 900010,  			//スキル数確認用
		DEBUG_USER = 900011,  				//ユーザーID確認用
		DEBUG_FILE = 900012,  				//DLファイル確認用
		DEBUG_DATA = 900013,  				//DataStore確認用
		DEBUG_TRUST = 900014,  				//信頼度確認用
		
		DEBUG_EVENT = 900015,  				//イベント使用OBJデバッグ
		DEBUG_CHARA_DELIVER = 900016,  		//キャラ装備店デバッグ
		DEBUG_AVATAR = 900017,  			//アバターデバッグ
		DEBUG_AVATAR_ANIMATOR = 900018,  	//アバターアニメーションデバッグ
		
		DEBUG_LIVE_RESULT_IMAGE = 900019,   	//ライブリザルト表示候補確認用

		DEBUG_DB = 900020,   //DBテーブル確認用
		DEBUG_DB_CONTENTS = 900021,   //DBテーブル中身確認
		DEBUG_CONFIG = 900022,   //設定
		DEBUG_TRAST = 900023,   //プレゼント信頼度

		/// <summary>
		/// 999922 breaks from the 9000xx pattern of the other debug panels.
		/// </summary>
		DEBUG_API_LIST		= 999922,	//API List
		
		DEBUG_CHARA = 900100,  				//キャラ
		DEBUG_CHARA_DATA = 900101,  		//キャラ基礎データ
		DEBUG_CHARA_PICT = 900102,  		//キャラピクトチャート
		DEBUG_CHARA_ICON = 900103,  		//キャラアイコン
		DEBUG_CHARA_EPISODE = 900104,  		//エピソード
		DEBUG_CHARA_CHAT = 900105,  		//チャット
	}

	/// <summary>
	/// AUTO is 0 here, but in RABBIT_CHAT_BACKGROUND AUTO is 1 and each group is shifted up by one.
	/// The two enums cannot be cast into each other directly.
	/// </summary>
	public enum HOME_BACKGROUND{
		AUTO = 0,
		I7 = 1,
		TRIGGER = 2,
		REVALE = 3,
		ZOOL = 4
	}

	public enum RABBIT_CHAT_BACKGROUND{
		DEFAULT = 0,
		AUTO = 1,
		I7 = 2,
		TRIGGER = 3,
		REVALE = 4,
		ZOOL = 5	
	}


	//背景音種類
	public enum BGM_ID{

		/// <summary>
		/// Negative IDs are control values rather than tracks. CONTINUE keeps whatever is playing,
		/// and SPLASH is the splash entry.
		/// </summary>
		NONE = 0,

		//通常BGM
		DEFAULT  =      1,

		//特殊BGM
		CONTINUE = -1,
		SPLASH   = -2,

		//ガチャ
		GACHA_TOP         = 110,

		GACHA_AUDIENCE     = 130,

		//アドベンチャー
		ADV_DEFAULT = 300,
		ADV_EXCITEMENT = 301,
		ADV_ANGER = 302,
		ADV_SHOCK = 303,
		ADV_HARMONY = 304,
		
		PUDDING_FACTORY     = 307,


		//インストルメンタルBGM
		INST_MONSTER_GENERATION = 2000,
		INST_SECRET_NIGHT = 2001,
		INST_JOKER_FLAG = 2002,
		INST_MISS_YOU = 2003,
		INST_NATSU_SIYOUZE = 2004,
		INST_GOOD_NIGHT_AWESOME = 2005,
		INST_THE_FUNKY_UNIVERSE = 2006,
		INST_MEMORIES_MELODIES = 2007,
		INST_LEOPARD_EYES = 2008,

		//ホール
		HALL = 2801,
		
		//イベントホール対戦
		EVENT_HALL_BATTLE = 2901

		//ラビラン
	   ,RUN_GAME = 9201
	   ,RUN_GAME_SP = 9202
	   ,RUN_GAME_ENDING = 9203
	}
}
