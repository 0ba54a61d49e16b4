/*
 * Holds the app's shared constants and small static helpers, all as nested types of the partial
 * APP_DEFINE class. ACCESS works out server addresses: serverPathSetting looks up the entry for
 * APP_CONFIG.SERVER_TYPE in a private table, SetLocalPath adds or replaces the LOCAL entry, and
 * GetServerPath picks either the API base or a formatted resource base from the runtime type of an
 * Access. API lists relative endpoint paths, and GetServerPath compares SSL_LIST against an
 * access's FileName. STORY and LIVE hold story enums, format strings and rank and difficulty
 * helpers, and SetScreenRotate maps a rotation setting onto Unity's Screen.orientation. Shared
 * mutable state includes AUTH_KEY, the server table and several public static fields, lists and
 * arrays.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public partial class APP_DEFINE
{
	public const int SERVER_ERROR_CODE_BOX_GACHA_EXPIRED = 6945;

	public static bool bgDotFlg = true;

	/// <summary>
	/// Maps the three handled settings onto Unity orientations; any other ROTATE_SETTING value
	/// matches no case and leaves Screen.orientation as it was.
	/// </summary>
	public static void SetScreenRotate(ROTATE_SETTING rotateSetting)
	{
		switch (rotateSetting)
		{
			case ROTATE_SETTING.AUTO_ROTATION:
				Screen.orientation = ScreenOrientation.AutoRotation;
				break;
			case ROTATE_SETTING.LANDSCAPE_LEFT:
				Screen.orientation = ScreenOrientation.LandscapeLeft;
				break;
			case ROTATE_SETTING.LANDSCAPE_RIGHT:
				Screen.orientation = ScreenOrientation.LandscapeRight;
				break;
		}
	}

	/// <summary>
	/// These fields are static but neither const nor readonly, so any code may reassign them at
	/// runtime, and readers always see the current value rather than a compile-time copy.
	/// </summary>
	public class APPLICATION
	{
		public static string VERSION = "3.17.1";
		public static string DISPLAY_VERSION = "3.17.1";

		// トークン生成に利用する文字列の長さ
		public static int tokenLength = 16;
	}

	/// <summary>
	/// サーバアクセス時に利用するパスなどアクセス周りの設定情報
	/// </summary>
	public class ACCESS
	{
		/// <summary>
		/// Every status number is explicit, so declaration order has no effect and casting the
		/// integer 210 yields MAINTENANCE; an integer that isn't listed still casts without error
		/// but matches no member.
		/// </summary>
		public enum SERVER_STATUS
		{
			SUCCESS = 200,// 実行成功
			VERTION = 211,// バージョン異常
			MAINTENANCE = 210,// メンテナンス中
			NO_AUTH = 220,// AUTH情報不正
			BAN = 230,// アカウントBAN
			NO_CREATE_UUID = 240,	// UUID作成失敗（未登録プレイヤー用）
			LOGIN_LIMITTED = 250,	// ログイン制限中
			LOGIN_LIMMIT_ON = 260,	// ログイン制限EXCEPT!!
			WARNING = 500,// エラー（リトライ）
			NG = 400,// エラー（ダメージ）
		};
		public enum SERVER_CODE
		{
			PURCHASE_STORE_ERROR = 6022,
			PURCHASE_REGISTERED = 6016,
		};

		/// <summary>
		/// NONE is 0, so a field of this type left at its default value means no action on timeout.
		/// </summary>
		public enum API_TIME_OUT_TYPE
		{
			NONE = 0,	// タイムアウト時に特に処理ない
			REBOOT = 1,	// タイムアウト時に再起動する
		};

		/// <summary>
		/// Derived wholly from AUTH_KEY: true once it holds any non-empty string, and false while
		/// it is null or empty. Empty is its initial value, so resetting AUTH_KEY to empty is what
		/// makes this read as logged out.
		/// </summary>
		public static bool isLogined
		{
			get
			{
				return string.IsNullOrEmpty(AUTH_KEY) == false;
			}
		}

		// サーバアクセス URL部分
		public static ServerPathSetting serverPathSetting
		{
			// Reads APP_CONFIG.SERVER_TYPE again on every call, so switching the type or replacing
			// an entry takes effect at the next access. The indexer throws KeyNotFoundException
			// when the table has no entry for that type. At start the table holds PRODUCT only,
			// and LOCAL exists only after SetLocalPath has run.
			get
			{
				return SERVER_PATH_LIST[APP_CONFIG.SERVER_TYPE];
			}
		}

		public static string PATH_API_BASE
		{
			get
			{
				// Same value GetServerPath returns for a ServerAccess: the SSL API base of the
				// current setting.
				return serverPathSetting.apiPathSSLBase;
			}
		}

		/// <summary>
		/// Starts empty, which keeps isLogined false until a key is assigned.
		/// </summary>
		public static string AUTH_KEY = string.Empty;

		// ベースとなるリソースパス(相対パス)
		public static readonly string DIR_RESOUSE_BASE = "app/";

		/// <summary>
		/// Not readonly and keyed by SERVER_TYPE. Dictionary.Add throws on a key that is already
		/// present, so code that adds an entry has to remove any existing one first, as
		/// SetLocalPath does.
		/// </summary>
		private static IDictionary<SERVER_TYPE, ServerPathSetting> SERVER_PATH_LIST = new Dictionary<SERVER_TYPE, ServerPathSetting>()
		{
			{
				SERVER_TYPE.PRODUCT
				, new ServerPathSetting(SERVER_TYPE.PRODUCT, "https://api.example:10443/", "https://api.example:10443/", "https://cdn.example/prod/{0}/{1}/assets/", "https://cdn.example/prod/info/{0}/{1}/", true)
			},
		};

        /// <summary>
        /// ローカル対応用
        /// </summary>
        /// <param name="ipAdress"></param>
        public static void SetLocalPath(string ipAdress)
        {
            // Removing first makes the method repeatable: a second call with another host replaces
            // the LOCAL entry instead of making Add throw ArgumentException.
            if (SERVER_PATH_LIST.ContainsKey(SERVER_TYPE.LOCAL))
            {
                SERVER_PATH_LIST.Remove(SERVER_TYPE.LOCAL);
            }

            // The host fills the {0} slot of all four addresses, and each uses plain http on port
            // 8080. The constructor then appends "app/" to the resource base, so it ends in
            // "/assets/app/" while the info base stays at "/assets/"; isCDNServer is false for
            // this entry.
            string apiBaseUrl = string.Format("http://{0}:8080", ipAdress);
            string apiBaseUrlSsl = string.Format("http://{0}:8080", ipAdress);
            string assetPath = string.Format("http://{0}:8080/assets/", ipAdress);
            string assetInfoPath = string.Format("http://{0}:8080/assets/", ipAdress);;

			// Must run before serverPathSetting is read while SERVER_TYPE is LOCAL, or that lookup
			// finds no entry.
			SERVER_PATH_LIST.Add(SERVER_TYPE.LOCAL, new ServerPathSetting(SERVER_TYPE.LOCAL, apiBaseUrl, apiBaseUrlSsl, assetPath, assetInfoPath, false));
		}

		/// <summary>
		/// アクセス種別に応じた接続先パス
		/// </summary>
		public static string GetServerPath(Access access)
		{
			// ServerAccess is tested first, and every server access resolves to apiPathSSLBase of
			// the current setting.
			if (access is ServerAccess)
			{
				if (System.Array.IndexOf(APP_DEFINE.API.SSL_LIST, access.FileName) >= 0)
				{
					return serverPathSetting.apiPathSSLBase;
				}
				return serverPathSetting.apiPathSSLBase;
			}

			// An access that is neither a ServerAccess nor a ResourceAccess gets null, so callers
			// must handle a null path.
			if (!(access is ResourceAccess))
			{
				return null;
			}

			// Defaults for a plain resource: the resource version from FileManager, category
			// "resource", and the resource base, which already ends in "app/". The branches below
			// replace some of these for database and info JSON accesses.
			int version = FileManager.Instance.ResourceVersion;
			string category = "resource";
			string basePath = serverPathSetting.resourcePahBase;

			// The else-if order means an object that is both a DbAccess and an InfoJsonAccess
			// takes only the DbAccess branch.
			if (access is DbAccess)
			{
				DbAccess dbAccess = access as DbAccess;
				// Only a master database switches to the master version and the "master" category;
				// a DbAccess with any other appSqlite keeps the resource defaults.
				if (dbAccess.appSqlite is MasterSqlite)
				{
					version = FileManager.Instance.MasterVersion;
					category = "master";
				}
			}
			else if (access is InfoJsonAccess)
			{
				// Info JSON takes its version from the access itself and uses the info base,
				// which, unlike the resource base, gets no "app/" suffix from the constructor.
				InfoJsonAccess infoAccess = access as InfoJsonAccess;
				version = infoAccess.InfoVersion;
				category = "sys_info";
				basePath = serverPathSetting.infoResourcePathBase;
			}

			// {0} receives the category and {1} the version, so a master database at master
			// version 12 turns the PRODUCT resource base into a path ending in
			// prod/master/12/assets/app/.
			return string.Format(basePath, category, version);
		}

		// 次回リトライまでの待ち時間
		public static readonly float TIME_OUT_API = 30.0f;
		/// <summary>
		/// Written as 20 × 60, which is 1200, forty times the 30 of TIME_OUT_API.
		/// </summary>
		public static readonly float TIME_OUT_RESOURCE = 20.0f * 60.0f;
		public static readonly float REBOOT_WAIT_TIME = 10.0f;

		/// <summary>
		/// Six waits: the first two are zero, and the rest rise by 5 each up to 20. static readonly
		/// fixes only the reference, so code holding the list can still add or change entries.
		/// </summary>
		public static readonly List<float> RETRY_WAIT_TIME_LIST = new List<float>()
		{
			0.0f,
			0.0f,
			5.0f,
			10.0f,
			15.0f,
			20.0f,
		};

		public static readonly string API_NAME_HASH_SOLT = "API_NAME_HASH_SALT_PLACEHOLDER";

		/// <summary>
		/// 参照先サーバー用
		/// </summary>
		public enum SERVER_TYPE
		{
			/// <summary>
			/// Values are explicit and leave gaps (0, 1, 10, 21 to 25, 100). Only PRODUCT has a
			/// table entry at start, and LOCAL gets one through SetLocalPath.
			/// </summary>
			PRODUCT		= 0,    // 本番
			AWS_PRODUCT	= 1,	// AWS本物
			STG			= 10,
            DEV01 = 21,
            DEV02 = 22,
            DEV03 = 23,
            DEV04 = 24,
            DEV05 = 25,
            LOCAL = 100,
        }

		//サーバのアドレスを取得する先のサーバ名
		public class ServerPathSetting
		{
			/// <summary>
			/// Every field is readonly and set once in the constructor, so a setting can't change
			/// after it is created. To change addresses, a new instance has to replace the table
			/// entry, as SetLocalPath does.
			/// </summary>
			public readonly APP_DEFINE.ACCESS.SERVER_TYPE serverType;
			public readonly string apiPathBase;
			public readonly string apiPathSSLBase;
			public readonly string resourcePahBase;
			public readonly string infoResourcePathBase;
			public readonly bool isCDNServer;

			public ServerPathSetting(SERVER_TYPE serverType, string apiPathBase, string apiPathSSLBase, string resourcePahBase, string infoResourcePathBase, bool isCDNServer)
			{
				this.serverType = serverType;
				this.apiPathBase = apiPathBase;
				this.apiPathSSLBase = apiPathSSLBase;
				// DIR_RESOUSE_BASE is concatenated directly, so the resource base passed in needs
				// a trailing slash for the stored value to end in "/app/". The info base is stored
				// exactly as given.
				this.resourcePahBase = resourcePahBase + DIR_RESOUSE_BASE;
				this.infoResourcePathBase = infoResourcePathBase;
				this.isCDNServer = isCDNServer;
			}
		}

		/*
		 * ローダーのタイプ
		 */
		public enum LOADER_TYPE
		{
			/// <summary>
			/// Members have no explicit values and are numbered from 0 in declaration order, so
			/// inserting a member shifts the value of every member after it.
			/// </summary>
			DownloadMusic,
			Download,
			Normal,
			Clear,
			None,
			BackGound,
			ClearWall,
			Delete,
			Null,
			WALL,
			DB,
		}
	}

	/// <summary>
	/// サーバAPIに関する情報
	/// </summary>
	public class API
	{
		/// <summary>
		/// Entries are literals, not references to the constants below. GetServerPath compares them
		/// with an access's FileName by exact string equality through Array.IndexOf. Several match
		/// constants such as AUTH_LOGIN and SHOP_PURCHASE_COMMIT, so changing one of those paths
		/// means editing this array too. The field is public static and not readonly, so both the
		/// array and its elements can be replaced.
		/// </summary>
		public static string[] SSL_LIST =
		{
			"auth/login/index",
			"stage/result/index",
			"campaign/input/code",
			"campaign/input/word",
			"shop/transaction/prepare/index",
			"shop/transaction/begin/index",
			"shop/transaction/commit",
			"event/daily/result/index"
		};

        // テスト関連
		public const string TEST_TUTORIAL = "test/tutorial/index";
		public const string TEST_USER = "test/user/index";
		public const string TEST_TIME = "test/time/index";
		public const string TEST_GIFT_PRIN = "test/gift/purin";
		public const string TEST_DELETE = "test/delete/index";
		public const string TEST_EVENT = "test/event/index";
		public const string TEST_EVENT_POINT = "test/event/get_point";
		public const string TEST_GIFT_TRAST = "test/trust/index";
		public const string TEST_GIFT_PINS = "test/pins/index";

		public const string TEST_POINT_RESET		= "test/event/point_event_reset";
		public const string TEST_HIGH_SCORE_RESET	= "test/event/highscore_event_reset";
		public const string TEST_BINGO_RESET		= "test/event/bingo/reset";
		public const string TEST_MISSION_RESET		= "test/event/mission_reset";
		public const string TEST_TOUR_RESET			= "test/event/tour_mission_reset";
		public const string TEST_LOOP_RESET			= "test/event/loop_event_reset";
		public const string TEST_LOOP_JUMP			= "test/event/loop_event_move";

		public const string TEST_ADD_CLEAR_MISSION	= "test/event/add_clear_mission";
		public const string TEST_TOUR_CLEAR_MISSION	= "test/event/tour_clear_mission";

		public const string TEST_ADD_OPEN_AREA		= "test/event/add_open_area";

		public const string TEST_TEST_USER_INDEX	= "test/testuser/index";
		public const string TEST_USER_RANK_UP		= "test/user/rankup";
		public const string TEST_USER_MISSION_RESET	= "test/user/mission_reset";
		public const string TEST_STAGE_INDEX		= "test/stage/index";
		public const string TEST_FRIEND_INDEX		= "test/friend/index";
		public const string TEST_STORY_INDEX		= "test/story/index";
		public const string TEST_GIFT_CARD			= "test/gift/card";
		public const string TEST_SERVER_CACHE_RESET = "test/cache/delete_event";

		public const string TEST_DELETE_GACHA			= "test/delete/gacha";
		public const string TEST_GALLERY_ALL_OPEN		= "test/gallery/open_all";

		// 各種リセット
		public const string TEST_GROWTHBOARD_RESET			= "test/growthboard/grid_reset";
		public const string TEST_LOGIN_BONUS_RESET			= "test/user/loginbonus_reset";
		public const string TEST_SUB_LOGIN_BONUS_RESET		= "test/user/sub_loginbonus_reset";
		public const string TEST_EVENT_BOX_GACHA_RESET		= "test/event/box_gacha_reset";
        public const string TEST_KPI_CHECK              = "test/user/check_kpi";
        public const string TEST_SP_LOGIN_ANIM_RESET = "test/user/sp_loginbonus_reset";
        public const string TEST_LIVE_COUNTUP = "test/live/countup";
		public const string TEST_LIVE_RESET_CHALLANGE		= "test/live/reset_challenge";

		public const string TEST_LIST						= "test/list";
		public const string TEST_CLEAR_MISSION				= "test/event/clear_mission";
		public const string TEST_CLEAR_BINGO_CARD			= "test/event/bingo_clear_card";
		public const string TEST_CLEAR_BINGO_PANEL			= "test/event/bingo_clear_panel";


		public const string TEST_RESET_CYCLE_LOGIN_BONUS	= "test/user/cycle_loginbonus_reset";
		public const string TEST_RESET_CAREER_LOGIN_BONUS	= "test/user/career_loginbonus_reset";
		public const string TEST_EVENT_MOFU_PT_RESET		= "test/event/mofu/pt_reset";
		public const string TEST_EVENT_MOFU_RESET			= "test/event/mofu/reset";

		// 認証
		public const string AUTH_LOGIN = "auth/login/index";
        public const string AUTH_POLICY_AGREE   = "auth/policy/agree";

        public const string USER_RESET			= "user/reset/index";
		// ホーム関係
		public const string HOME				= "user/home/index/";	// ユーザー情報

		// インフォーマーション
		public const string INFO_HOME			= "info/version/index";
		public const string INFO_LOGINBONUS		= "info/loginbonus/sub_login_bonus";

		// シナリオ関係
		public const string SCENARIO_LIST							= "scenario/list/";	// ステージ情報
		public const string SCENARIO_LIST_STORY_LIST				= "scenario/list/story_list";	// ステージ情報
		public const string SCENARIO_STORY_LIST_BY_CHAPTER			= "scenario/list/story_list_by_chapter";	// ステージ情報
		public const string SCENARIO_LIST_CHANGE_STATUS				= "scenario/list/change_status";	// シナリオデータ OPENUP
		public const string SCENARIO_LIST_CHANGE_PART_LIST			= "scenario/list/change_part_status";	// パートデータ OPENUP
		/// <summary>
		/// A few paths, such as this one, SCENARIO_LIST, HOME and GACHA_TOP, end in a slash while
		/// most don't, so code that joins them with other text has to allow for both forms.
		/// </summary>
		public const string SCENARIO_START							= "scenario/start/";	// ゲーム開始
		public const string SCENARIO_RESULT							= "scenario/result/";	// ゲーム結果

		public const string SCENARIO_EPISODE_LIST					= "scenario/episode/list/index";	// エピソードリスト
		public const string SCENARIO_EPISODE_RESULT					= "scenario/episode/result/index";	// エピソード終了

		public const string SCENARIO_STORY_LIST						= "scenario/story/list/index";	// ストーリー単位の読み込み
		public const string SCENARIO_STORY_RESULT					= "scenario/story/result/index";	// ストーリー単位の終了

		public const string SCENARIO_STAGE_START					= "scenario/stage/start/index";	// シナリオゲーム開始
		public const string SCENARIO_STAGE_RESULT					= "scenario/stage/result/index";	// シナリオゲーム終了
		public const string SCENARIO_STAGE_COUNTUP					= "scenario/stage/countup";	// シナリオゲームリトライカウント

		public const string SCENARIO_CHECK							= "scenario/check/index";	// シナリオ整合性確認
		public const string SCENARIO_CHECK_SCENARIO_STAGE			= "scenario/check/scenario_stage/index";	// シナリオ整合性確認

		public const string SCENARIO_EVENT_ITEM						= "scenario/event/item/index";	// シナリオで取得したソニックランのアイテムデータ受信

		// ステージ関係
		public const string STAGE_LIST				= "stage/list/index";	// ステージ情報
		public const string STAGE_SUPPORT_LIST		= "stage/friend/index";	// サポート情報
		public const string STAGE_START				= "stage/start/index";	// ゲーム開始
		public const string STAGE_GAME_RESULT_INDEX	= "stage/result/index";	// ゲーム結果
		public const string STAGE_RANKING			= "stage/ranking/index";	// ランキング
		public const string STAGE_CHECK				= "stage/check/index";	// プレイデータチェック

		public const string ASSIST_ITEM_GET			= "user/item/list/assist";
		public const string USE_CURE_ITEM			= "user/cure/item/index";

		// カード関係
		public const string CARD_DECK_TOP			= "card/deck/top/index";	// デッキ情報
		public const string CARD_DECK_TOP_LIST		= "card/deck/top/list";	// デッキリスト
		public const string CARD_DECK_EDIT			= "card/deck/edit/index";	// デッキ編集
		public const string CARD_DECK_RESET			= "card/deck/edit/reset";	// デッキリセット
		public const string CARD_DECK_SLOT			= "card/deck/edit/deck_slot";	// デッキスロット
		public const string CARD_LOCK				= "card/lock/index";	// ロック
		public const string CARD_DECK_NAME			= "card/deck/name/index";	// デッキ名編集
		public const string CARD_DECK_SELECT		= "card/deck/select/index";	// ステージ用デッキ編集
		public const string CARD_POWERUP_RESULT		= "card/powerup/result/index";	// 限界突破結果
		public const string CARD_OVERLIMIT_UR_TOP		= "card/overlimit/ur/top";	// UR限界突破トップ
		public const string CARD_OVERLIMIT_RESULT	= "card/overlimit/result/index";	// ランク解放結果
		public const string CARD_OVERLIMIT_UR_RESULT	= "card/overlimit/ur/result";	// UR限界突破結果
		public const string CARD_AROUSAL_RESULT		= "card/arousal/result/index";	// 覚醒結果
		public const string CARD_AROUSAL_UR_RESULT	= "card/arousal/ur/result";	// UR覚醒結果
		public const string CARD_SALE_RESULT		= "card/sale/result/index";	// 売却結果
		public const string CARD_ISNEW				= "card/isnew/index";
		public const string CARD_AROUSAL_DETAIL		= "card/arousal/detail/index";	// 覚醒カード詳細
		public const string CARD_AROUSAL_DETAIL_UR	= "card/arousal/detail/ur";	// UR覚醒カード詳細
		public const string CARD_FAVOLITE_RESULT		= "card/favorite/result";

		public const string CARD_STORAGE_SEND		= "card/storage/send";	// 倉庫に送る
		public const string CARD_STORAGE_PICK		= "card/storage/pick";	// 倉庫から戻す
		public const string CARD_STORAGE_SELL		= "card/storage/sell";	// バルク売却
		public const string CARD_STORAGE_EXPAND		= "card/storage/expand";	// 倉庫拡張
		public const string CARD_LOCK_STORAGE		= "card/storage/lock";	// 倉庫のカードをロック

		// メール関係
		public const string MAIL_TOP_LIST						= "user/mail/list/index";	// リスト取得
		public const string MAIL_ONE_DELETE						= "user/mail/delete/one";	// 一件削除
		public const string MAIL_ALL_DELETE						= "user/mail/delete/all";	// 全件削除
		public const string MAIL_ONE_ITEM_GET					= "user/mail/item/accept/one";	// アイテム一件取得
		public const string MAIL_ALL_ITEM_GET					= "user/mail/item/accept/all";	// アイテム全件取得
		public const string MAIL_READ							= "user/mail/read/one";	// 既読

		// アイテム関係
		public const string ITEM_TOP_LIST			= "user/item/list/arousal";	// UR覚醒欄アイテム表示用
		public const string USE_ITEM_TOP_LIST		= "user/item/list/index";	// アイテムリスト
		public const string USE_CATALOG				= "user/item/catalog/use";	// アイテム利用
		public const string ITEM_LIST_OVERLIMIT		= "user/item/list/overlimit";
		public const string CURE_ITEM_LIST			= "user/item/list/cure";	// キュアアイテムリスト
		public const string USE_MULTI_CATALOG		= "user/item/multicatalog/use";	// アイテム複数利用

		// シリアル関係
		public const string SERIAL_SEND_CODE					= "campaign/input/code";	// 特定のシリアルコードコード送信
		public const string SERIAL_SEND_WORD					= "campaign/input/word";	// 不特定シリアルコード送信

		// フレンド関係
		public const string FRIEND_GET_USER_DATA				= "user/friend/list/invite_code";
		public const string FRIEND_SEND_REQUEST					= "user/friend/request/index";
		public const string FRIEND_GET_LIST						= "user/friend/list/index";
		public const string FRIEND_REQUEST_LIST					= "user/friend/list/request";

		public const string FRIEND_RELEASE						= "user/friend/release/index";
		public const string FRIEND_CANCEL						= "user/friend/cancel/index";
		public const string FRIEND_ACCEPT						= "user/friend/accept/index";
		public const string FRIEND_REJECT						= "user/friend/reject/index";
		public const string FRIEND_GET_PENDING_LIST				= "user/friend/list/pending";

		public const string OPTION_RENAME						= "user/name/index";
		public const string OPTION_STORY_NAME_RENAME			= "user/name/set_story_name";
		public const string USER_GPGS_LOGIN						= "user/gpgs/login";		// GPGS連携ログイン
		public const string USER_GPGS_LOGIN_FORCING				= "user/gpgs/login/forcing";		// GPGS連携ログイン
		public const string USER_GPGS_REMOVE					= "user/gpgs/remove/index";	// GPGS連携解除
		public const string USER_GPGS_CHANGE					= "user/gpgs/change/index";	// UUID更新
		public const string USER_GPGS_CHANGE_CHECK				= "user/gpgs/change/check";// UUID更新チェック
		public const string REVIEW								= "user/review/index";		// レビューのお願い
		public const string OPTION_REVIEW_CONFIRM				= "user/option/index";
		public const string USER_BACKGROUND_TOP_INDEX			= "user/background/top/index";		// 背景選択

		//ショップ関係
		public const string SHOP_LIST							= "shop/top/index";	// ショップ情報取得
		public const string SHOP_GET_HISTORY_LIST				= "shop/history/get";	// 特商法表記
		public const string SHOP_USE_HISTORY_LIST				= "shop/history/use";	// 特商法表記

		public const string SHOP_CURE_HP						= "user/cure/hp/index";	//スタミナ回復
		public const string SHOP_CARD_INCREMENT					= "user/card/count/increment";	//カード所持数増加
		public const string SHOP_MATERIAL_STORAGE_INCREMENT		= "user/card/count/expand_material_storage";	//ボーカル練習キャラストレージ拡張
		public const string SHOP_ORNAMENT_INCREMENT				= "user/hall/ornament/increment";
		public const string SHOP_USER_ORNAMENT_GET_COUNT		= "user/hall/ornament/get_count";	//小物取得数

		public const string SHOP_PURCHASE_PREPARE				= "shop/transaction/prepare/index";	//商品購入（課金準備）
		public const string SHOP_PURCHASE_BEGIN					= "shop/transaction/begin/index";	//商品購入（課金開始）
		public const string SHOP_PURCHASE_COMMIT				= "shop/transaction/commit";	//商品購入（課金処理完了）
		public const string SHOP_PURCHASE_CANCEL				= "shop/transaction/cancel";	//商品購入（課金処理中キャンセル）
		public const string SHOP_PURCHASE_RECOVERY				= "shop/transaction/recovery";

		public const string SHOP_INPUT_BIRTHDAY					= "user/birthday/index";	//誕生日入力

		// ガチャ関係
		public const string GACHA_TOP							= "gacha/top/";		// ガチャ選択画面
		public const string GACHA_RESULT						= "gacha/result/";	// ガチャ結果
		public const string GACHA_RESULT_EVENT					= "gacha/result/event";
		// ログ
		public const string GACHA_LOG							= "gacha/log/index";		// ガチャログ

		// 引き継ぎ系
		public const string MODEL_CHANGE_TOP					= "user/modelchange/code/get";	// TOP
		public const string MODEL_CHANGE_INPUT_CODE				= "auth/overwrite/index";	// データ引き継ぎ コード入力
		public const string MODEL_CHANGE_CREATE_ACCOUNT			= "user/modelchange/issue/account";	// 引き継ぎ用アカウント発行
		public const string MODEL_CHANGE_INPUT_ACCOUNT			= "auth/overwrite/account";	// データ引き継ぎ アカウント確認
		public const string MODEL_CHANGE_RESET_PASSWORD			= "user/modelchange/overwrite/index";	// データ引き継ぎ アカウント確認
		public const string MODEL_CHANGE_CHECK_PASS				= "user/modelchange/check/pass";

		// ギャラリー
		public const string GALLERY_TOP							= "user/gallery/top/index";		// ギャラリーTOP
		public const string GALLERY_MOVIE						= "user/gallery/movie/index";		// ギャラリー動画
		public const string GALLERY_PHOTO						= "user/gallery/photo/index";		// ギャラリー画像
		public const string GALLERY_READ_MOVIE					= "user/gallery/read/movie";
		public const string GALLERY_READ_PHOTO					= "user/gallery/read/photo";
		public const string GALLERY_CHARA						= "user/gallery/chara/index";		// キャラ図鑑
		public const string GALLERY_CHARA_ARUSAL				= "user/gallery/arusal/index";		// キャラ図鑑覚醒
		public const string GALLERY_PROFILE						= "user/gallery/profile";			// プロフィール詳細

		//プロフィール
		public const string PROFILE_FRIEND						= "user/friend/profile/index";		// プロフィール詳細

		public const string EDIT_COMMENT						= "user/comment/index";		// 自己紹介編集

		// ログインボーナス
		public const string CHECK_LOGIN_BONUS					= "user/bonus/get_login_bonus";		// ログインボーナス更新

		//デイリー系
		public const string DAILY_EVENT_GET_WEEK				= "event/daily/week/index";		// デイリー系イベント情報
		public const string DAILY_EVENT_LOTO					= "event/daily/loto/index";		// デイリー系抽選
		public const string DAILY_EVENT_COMMIT					= "event/daily/commit/index";		// デイリー系抽選確認
		public const string DAILY_EVENT_START					= "event/daily/start/index";		// デイリー系スタート
		public const string DAILY_EVENT_RESULT					= "event/daily/result/index";		// デイリー系リザルト

		// 本日のミッション
		public const string DAILY_MISSION_TOP					= "user/mission/mission/index";		// 今日のミッション
		public const string DAILY_MISSION_COUNTUP				= "user/mission/countup/index";		// 今日のミッションチャレンジ回数カウントアップ

		// カードスカウト
		public const string SCOUT_LIST							= "card/scout/list/index";			// スカウトガチャ情報取得
		public const string SCOUT_LOG							= "card/scout/history/index";			// スカウトガチャ情報取得
		public const string SCOUT_RESULT						= "card/scout/result";			// スカウトガチャ情報取得

		//ピンズ関係
		public const string PINS_TOP							= "user/pins/top/index";
		public const string PINS_CHANGE							= "user/pins/change/index";
		public const string PINS_STATUS							= "user/pins/status/index";

		//ミニゲーム
		public const string RUN_LIST							= "event/minigame/run/list/index";
		public const string RUN_RESULT							= "event/minigame/run/result/index";

		//汎用イベント系
		public const string EVENT_TOP							= "event/{0}/top/index";		// イベントTOP
		public const string EVENT_RANKING						= "event/ranking/index";		// ランキング情報
		public const string EVENT_LIFE							= "event/status/life";			// ライフ回復情報
		public const string EVENT_SCORE_RANKING					= "event/ranking/score";		//ハイスコア情報
		public const string EVENT_MUSIC_SELECT					= "event/{0}/stage/list";		// 楽曲、カード選択スタート前の情報取得
		public const string EVENT_GAME_START					= "event/{0}/stage/start/index";	// ゲーム開始
		public const string EVENT_GAME_RESULT					= "event/{0}/stage/result/index";	// ゲーム結果
		//ビンゴ9
		public const string EVENT_BINGO_TOP						= "event/{0}/bingo/top";		// ビンゴ情報
		public const string EVENT_BINGO_CARD					= "event/{0}/bingo/card";		// ビンゴカード情報
		public const string EVENT_BINGO_CHARA_SELECT			= "event/{0}/chara/select";		// キャラ選択（イベント共通）
		public const string EVENT_BINGO_ADD_STORY				= "event/{0}/bingo/addstory";	// ストーリー追加
		public const string EVENT_BINGO_CHANGE					= "event/{0}/bingo/change";		// パネル交換
		public const string EVENT_BINGO_GACHA_RESULT			= "event/{0}/gacha/result";		// ビンゴガチャ結果実行
		public const string EVENT_BINGO_CHECK					= "event/{0}/bingo/check/index";	//ビンゴチェック
		//大逆転イベント
		public const string EVENT_GUERRILLA_RANK				= "event/{0}/rank";				//大逆転入力人数
		//中継ぎイベント
		public const string EVENT_REWARD_LIST					= "event/reward/list";			//中継ぎイベント報酬リスト
		public const string EVENT_REWARD						= "event/reward/index";			//中継ぎイベント報酬実行
		//交換系イベント
		public const string EVENT_EXCHANGE_ITEM_LIST			= "event/exchange/list/index";	//交換リスト
		public const string EVENT_EXCHANGE						= "event/exchange/result/index";//交換実行
		//ライフ回復
		public const string EVENT_LIFE_CURE						= "event/cure/life";			//ドリンクによるライフ回復

		//キャラ選択
		public const string EVENT_CHARA_SELECT					= "event/{0}/chara/select/index";		// キャラ選択（イベント共通）

		//ミッション
		public const string EVENT_MISSION_TOP					= "event/{0}/mission/top/index";		// ミッションTOP
		public const string EVENT_MISSION_ADDMISSION			= "event/{0}/mission/addmission/index";		// ミッションリスト
		public const string EVENT_MISSION_CHANGE				= "event/{0}/mission/change/index";				//ミッションセット
		public const string EVENT_MISSION_RELEASE				= "event/{0}/mission/release/index";				//ミッション達成扱いにする
		public const string EVENT_MISSION_CONSUME				= "event/{0}/mission/consume/index";				//ミッション達成扱いにする

		//シナリオイベント
		public const string EVENT_SCENARIO_RESULT				= "event/{0}/scenario/result/index";	// シナリオリザルト

		//戦争系イベント
		public const string EVENT_HALL_TOP						= "event/{0}/top";
		public const string EVENT_HALL_MATCH					= "event/{0}/battle/match";
		public const string EVENT_HALL_RESULT					= "event/{0}/battle/result";
		public const string EVENT_HALL_GRADE_DOWN				= "event/{0}/battle/grade/down";
		public const string EVENT_HALL_RANKING_TOP				= "event/{0}/ranking/top";
		public const string EVENT_HALL_RANMING_GET_AVATAR_SET	= "event/{0}/ranking/get_avatar_set";
		public const string EVENT_HALL_DECK_EDIT				= "event/{0}/deck/edit";
		public const string EVENT_HALL_DECK_SLOT				= "event/{0}/deck/edit/slot";
		public const string EVENT_HALL_DECK_RESET				= "event/{0}/deck/edit/reset";
		public const string EVENT_HALL_EDIT_INDEX				= "event/{0}/hall/edit/index";
		public const string EVENT_HALL_EDIT_SET					= "event/{0}/hall/edit/set";
		public const string EVENT_HALL_BACKSTAGE_GET_COSTUME	= "event/{0}/hall/backstage/get_costume";
		public const string EVENT_HALL_BACKSTAGE_CHANGE_COSTUME	= "event/{0}/hall/backstage/change_costume";

		// モフモフ専用
		public const string EVENT_MINIGAME_MOFU_TOP					= "event/minigame/mofu/top";	// トップ取得
		public const string EVENT_MINIGAME_MOFU_CARE				= "event/minigame/mofu/care";	// モフモフのお世話
		public const string EVENT_MINIGAME_MOFU_ITEM_TREASURE_LIST	= "event/minigame/mofu/item/treasure/list";	// 拾ったアイテム一覧
		public const string EVENT_MINIGAME_MOFU_ITEM_LIST			= "event/minigame/mofu/item/list";	// アイテム一覧
		public const string EVENT_MINIGAME_MOFU_ITEM_USE			= "event/minigame/mofu/item/use";	// アイテム使用
		public const string EVENT_MINIGAME_MOFU_EXCHANGE_LIST		= "event/minigame/mofu/exchange/list";	// 小物交換一覧
		public const string EVENT_MINIGAME_MOFU_EXCHANGE_RESULT		= "event/minigame/mofu/exchange/result";	// 小物交換結果

		// チュートリアル
		public const string TUTORIAL_UPDATE_STEP					= "tutorial/update/index";	//チュートリアルステップ更新
		public const string TUTORIAL_NAME_INPUT						= "tutorial/name/index";	//名前入力
		public const string TUTORIAL_SCENARIO_RESULT				= "tutorial/scenario/result/index";	//チュートリアル用シナリオ終了
		public const string TUTORIAL_STAGE_GAME_START				= "tutorial/stage/start/index";	// チュートリアルゲーム開始
		public const string TUTORIAL_GAME_RESULT					= "tutorial/stage/result/index";	// チュートリアルゲーム終了
		public const string TUTORIAL_VIEW_CARD_LIST					= "tutorial/view/index";	// チュートリアルガチャ後のカード一覧で取得するものと同じ
		public const string TUTORIAL_GIFT_CARD						= "tutorial/gift/index";	// チュートリアルガチャ後のカード一覧でプレゼントボタンをタッチしたときに実行
		public const string TUTORIAL_COMPLETE						= "tutorial/complete/index";	//チュートリアル完了

		// ホール
		public const string HALL_TOP_INDEX		= "user/hall/top/index";	//ホールTOP
		public const string HALL_TALK_INDEX		= "user/hall/talk/index";	//掲示板
		public const string HALL_EXCHANGE_INDEX	= "user/hall/exchange/index";	//交換所
		public const string HALL_EXCHANGE_BUY	= "user/hall/exchange/buy";	//交換所商品購入
		public const string HALL_TALK_READ		= "user/hall/talk/read";	//掲示板既読
		public const string HALL_BACKSTAGE_GET_COSTUME = "user/hall/backstage/get_costume";
		public const string HALL_BACKSTAGE_CHANGE_COSTUME = "user/hall/backstage/change_costume";
		public const string HALL_BACK_STAGE_ORNAMENT	= "user/hall/backstage/get_ornament";
		public const string HALL_EXCHANGE_SELL	= "user/hall/exchange/sell";	//商品売却
		public const string HALL_EDIT_GET		= "user/hall/edit/get";
		public const string HALL_EDIT_SET		= "user/hall/edit/set";
		public const string HALL_EDIT_SET_NAME	= "user/hall/edit/set_name";
		public const string HALL_TOP_YELL		= "user/hall/top/yell";

		public const string HALL_FRIEND_DETAIL	= "user/hall/friend/detail";
		public const string HALL_FRIEND_LIKE	= "user/hall/friend/like";
		public const string HALL_FRIEND_PARAM	= "user/hall/friend/param";
		public const string HALL_FRIEND_RANDOM	= "user/hall/friend/random";

		// 成長ボード
		public const string GROWTH_BOARD_TOP_INDEX			= "user/growthboard/top/index";
		public const string GROWTH_BOARD_GRID_OPEN			= "user/growthboard/grid/open";	// グリッド開放

		//ボックスガチャ ユーザ用
		public const string EVENT_BOX_GACHA_LIST			= "event/gacha/box/list";
		public const string EVENT_BOX_GACHA_RESULT			= "event/gacha/box/result";
		public const string EVENT_BOX_GACHA_RESET			= "event/gacha/box/reset";

		public const string USER_KPI_SEND_INDEX				= "user/kpi/send/index";
	}

	/// <summary>
	/// Closes the generic Serialize.KeyAndValue over int and GameObject and adds only a constructor
	/// that forwards both arguments; the Serializable attribute marks this concrete type for
	/// serialization.
	/// </summary>
	[System.Serializable]
	public class KeyValueGameObjectTable : Serialize.KeyAndValue<int, GameObject>
	{
		public KeyValueGameObjectTable(int key, GameObject value)
			: base(key, value)
		{ }
	}

	/// <summary>
	/// Same pattern as the GameObject table, with a string as the value.
	/// </summary>
	[System.Serializable]
	public class KeyValueStringTable : Serialize.KeyAndValue<int, string>
	{
		public KeyValueStringTable(int key, string value)
			: base(key, value)
		{ }
	}

	/// <summary>
	/// ストーリー情報
	/// </summary>
	public partial class STORY
	{
		/// <summary>
		/// Numbering starts at 1, so SIDE is 2 and a default value of 0 matches no member.
		/// </summary>
		public enum CHAPTER_TYPE
		{
			MAIN = 1,
			SIDE,
		}

		public enum PART_TYPE
		{
			/// <summary>
			/// Numbering starts at 1, so COLLABO is 4 and 0 matches no member.
			/// </summary>
			MAIN = 1,
			SPECIAL,
			SIDE_STORY,
			COLLABO,
		}


		public enum PART_ID
		{
			/// <summary>
			/// ONE to FOUR rise by 100 from 101, while SPECIAL and EVENT are set apart at 10001 and
			/// 10002.
			/// </summary>
			ONE = 101,
			TWO = 201,
			THREE = 301,
			FOUR = 401,
			SPECIAL = 10001,
			EVENT = 10002,
		}

		/// <summary>
		/// Holds five panel ids. readonly fixes only the reference, so the list contents can still
		/// be changed at runtime.
		/// </summary>
		public static readonly System.Collections.Generic.List<APP_DEFINE.PANEL_ID> SHOW_HEADER_PANEL = new System.Collections.Generic.List<APP_DEFINE.PANEL_ID>()
		{
			APP_DEFINE.PANEL_ID.PART_SELECT,
			APP_DEFINE.PANEL_ID.CHAPTER_SELECT,
			APP_DEFINE.PANEL_ID.STORY_SELECT,
			APP_DEFINE.PANEL_ID.TUTORIAL_CHAPTER_SELECT,
			APP_DEFINE.PANEL_ID.TUTORIAL_STORY_SELECT,
		};

		public enum STATUS
		{
			DISPLAY, // 表示のみ
			CLOSE, // 未解放
			OPEN, // 利用可能
			FIN, // クリア済み
		}

		public enum MISSION_STATUS
		{
			NOT_CLEAR, // 未クリア
			CLEAR, // クリア状態
			CLEARED, // クリア済み
		}

		public enum CLEAR_TYPE
		{
			ONCE,
			MULTIPLE
		}
		// シナリオ演出用の解放状態
		public enum BADGE_TYPE
		{
			/// <summary>
			/// SHADOW is 0 and NEW is 1, while FIN is set to 3, so no member has the value 2.
			/// </summary>
			SHADOW,
			NEW,
			FIN = 3,
		}
		// パート用の演出状態
		public enum PART_BADGE_TYPE
		{
			/// <summary>
			/// Implicit values run from 0 for NON to 3 for CONTINUED.
			/// </summary>
			NON,
			NEW,
			LOCK,
			CONTINUED,
		}

		// シナリオアンロックアイテムの文字列
		public static readonly string SCENARIO_UNLOCK_ITEM_NAME = "item_{0}_{1:D2}";
		/// <summary>
		/// The item-name format above takes two arguments and zero-pads the second to two digits
		/// with D2, so (5, 3) gives item_5_03 and (5, 12) gives item_5_12. This background name
		/// takes a single argument.
		/// </summary>
		public static readonly string SCENARIO_UNLOCK_ITEM_BG_NAME = "story_item_bg_{0}";

		public static readonly int TEXT_DEFULT_SPEED = 2;

		/// <summary>
		/// Five values rising from 10 to 200; the comments mark the first as very fast and the last
		/// as very slow, so a larger number means slower text. The array reference is readonly, but
		/// its elements can still be overwritten.
		/// </summary>
		public static readonly int[] TEXT_SPEED =
		{
			10,	// とても速い
			20,
			30,
			50,
			200, // とても遅い
		};

		public enum FUNCTION_TYPE
		{
			/// <summary>
			/// None is 0 and comes first, so a field of this type left at its default holds None.
			/// </summary>
			None,
			OPEN,		// 選択できる状態まで解放
			UNLOCKED,	// 選択できる状態
		}
	}

	public partial class LIVE
	{
		/// <summary>
		/// The getter returns a constant true, so elementScoreIndex below evaluates to 0. Its 5
		/// applies only if this getter is changed to return false.
		/// </summary>
		public static bool isNewScoreIndex
		{
			get
			{
				return true;
			}
		}

		public static int elementScoreIndex
		{
			get
			{
				return (isNewScoreIndex) ? 0 : 5;
			}
		}

		public const int RECOMMEND_DECK_NO = 0;

		public static DIFFICULTY GetDifficulty(int difficultyLabel)
		{
			// Enum.ToObject doesn't check that the integer is a defined member, so a label with no
			// DIFFICULTY member comes back as that raw number cast to DIFFICULTY, with no
			// exception.
			return (DIFFICULTY)System.Enum.ToObject(typeof(DIFFICULTY), difficultyLabel);
		}

		// ランクの文字取得
		public static string GetRankString( RANK rank )
		{
			// Each named rank maps to its own letters, and any other RANK value falls to default
			// and yields "NoRank".
			switch (rank)
			{
			case RANK.SS:
				return "SS";
			case RANK.S:
				return "S";
			case RANK.A:
				return "A";
			case RANK.B:
				return "B";
			case RANK.C:
				return "C";
			case RANK.D:
				return "D";
			default:
				return "NoRank";
			}
		}

		public static Texture2D GetRankTexture( RANK rank )
		{
			// The file name is the rank string, so RANK.S loads Images/RankIcons/S and an
			// unmatched rank loads Images/RankIcons/NoRank. Resources.Load returns null when no
			// Texture2D exists at that path.
			string path = "Images/RankIcons/";
			string rankStr = GetRankString( rank );
			return Resources.Load<Texture2D>(path + rankStr);
		}
	}
}
