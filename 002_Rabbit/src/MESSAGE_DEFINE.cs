/*
 * Holds user-facing text grouped into nested classes by screen or purpose, mostly as fixed
 * Japanese strings, many of them with {0}-style composite format placeholders that callers fill. A
 * few entries are resolved at call time instead: the private helpers look up a "message" field in
 * the message master table under Cache, and the BUTTON properties forward to MST_MESSAGE.
 * EVENT.missionTypeMessageFormat joins two of its own dictionaries into a mission label whose
 * placeholders the caller still fills.
 */
using UnityEngine;
using System.Collections.Generic;

public static partial class MESSAGE_DEFINE 
{
	/// <summary>
	/// Re-read from Cache.mst on every access, so a message table loaded or replaced later is seen
	/// by the next lookup; ContainsKey treats a null table as empty.
	/// </summary>
	private static AppData mst{
		get
		{
			return Cache.mst.mMessage;
		}
	}
	/// <summary>
	/// Returns def when the table is absent or lacks the key; otherwise casts the entry's "message"
	/// child to string. GetInt and GetFloat below follow the same pattern with -1 and -1f as
	/// defaults, so a caller cannot tell a stored -1 from a missing key.
	/// </summary>
	private static string GetStr(string key, string def = "")
	{
		if(!ContainsKey(key)) return def;
		return (string)mst[key]["message"];
	}
	
	
	private static int GetInt(string key, int def = -1)
	{
		if(!ContainsKey(key)) return def;
		return (int)mst[key]["message"];
	}
	
	private static float GetFloat(string key, float def = -1f)
	{
		if(!ContainsKey(key)) return def;
		return (float)mst[key]["message"];
	}

	/// <summary>
	/// Checking mst for null first lets each getter fall back to its default instead of
	/// dereferencing a missing table.
	/// </summary>
	private static bool ContainsKey(string key)
	{
		if(mst == null)  { return false; }
		return mst.ContainsKey(key);
	}

	/// <summary>
	/// イベント内容
	/// </summary>
	public class EVENT
	{
		/// <summary>
		/// Builds a mission label by choosing a prefix from MISSION_COUNT_FORMAT and appending the
		/// type's text from MISSION_TYPE_MESSAGE_FORMAT; the result still holds placeholders. For
		/// example, COMBO with isIncrement true gives 累計ライブで plus コンボ {0}以上, that is 累計ライブでコンボ
		/// {0}以上.
		/// </summary>
		public static string missionTypeMessageFormat(APP_DEFINE.EVENT.MISSION_TYPE missionType, bool isIncrement)
		{
			string returnStr = string.Empty;
			switch (missionType)
			{
				// COMBO, PERFECT and SCORE honour isIncrement: true picks the cumulative prefix
				// and false picks the single-live prefix.
				case APP_DEFINE.EVENT.MISSION_TYPE.COMBO:
				case APP_DEFINE.EVENT.MISSION_TYPE.PERFECT:
				case APP_DEFINE.EVENT.MISSION_TYPE.SCORE:
				returnStr = MISSION_COUNT_FORMAT[isIncrement] + MISSION_TYPE_MESSAGE_FORMAT[missionType] ;
				break;
				// These types get no prefix at all; the EVENT_ITEM text carries two placeholders,
				// {0} and {1}, rather than one.
				case APP_DEFINE.EVENT.MISSION_TYPE.CLEAR:
				case APP_DEFINE.EVENT.MISSION_TYPE.MOVIE:
				case APP_DEFINE.EVENT.MISSION_TYPE.STORY:
				case APP_DEFINE.EVENT.MISSION_TYPE.EVENT_ITEM:
				returnStr = MISSION_TYPE_MESSAGE_FORMAT[missionType];
				break;
				// MISS and GRADE ignore isIncrement and always take the false (single-live)
				// prefix.
				case APP_DEFINE.EVENT.MISSION_TYPE.MISS:
				case APP_DEFINE.EVENT.MISSION_TYPE.GRADE:
				returnStr = MISSION_COUNT_FORMAT[false] + MISSION_TYPE_MESSAGE_FORMAT[missionType];
				break;
			}
		       
		        // A mission type with no matching case falls through the switch and returns
		        // string.Empty, while a handled type lacking an entry in
		        // MISSION_TYPE_MESSAGE_FORMAT would throw KeyNotFoundException from the indexer.
		        return returnStr;
		 }

                /// <summary>
                /// {0:#,0} prints an integer with group separators and no decimals, e.g. 1234567
                /// becomes 1,234,567Pt where the current culture groups with commas;
                /// APPEAL_POINT_COUNT below uses the same pattern with a lowercase pt.
                /// </summary>
                public static readonly string EVENT_POINT_COUNT = "{0:#,0}Pt";
                /// <summary>
                /// Takes two arguments in order: the start and then the end of the open period.
                /// </summary>
                public static readonly string EVENT_OPEN_TARM = "{0}〜{1}まで開催中";
                
                public static readonly string BINGO_CARD_TIPS_MESSAGE = "挑戦中のビンゴカードは、未達成のビンゴカードに変更できます。" +
                        "\n全てのパネルを達成したビンゴカードは『CLEAR』となります。";
                public static readonly string INVITATION_TIPS_MESSAGE = "招待状を開封して、ビンゴカードを選択してください。\n一度、開封したビンゴカードは変更する事ができません。";
                
                /// <summary>
                /// Both templates take two arguments in order; CLEAR_STAGE_DESCRIPTION breaks the
                /// line after the first.
                /// </summary>
                public static readonly string CLEAR_STAGE_DESCRIPTION = "{0}を\n{1}でクリアしよう！";
                public static readonly string COLLECT_DESCRIPTION = "{0}を{1}個集めよう！";
                
                public static readonly string LABEL_GRADE = "{0}以上獲得";
                public static readonly string TOP_RANKING = "TOP100ランキング";
                public static readonly string TOP_PT_RANKING = "ポイント累計TOP100ランキング";
                public static readonly string TOP_HS_RANKING = "ハイスコアTOP100ランキング";
                public static readonly string ZERO_RANKING = "----位";


				public static readonly string CLOSE_EVENT_RANKING = "最終ランキング";
				public static readonly string CLOSE_EVENT_RESULT_POINT = "最終累計pt";
				public static readonly string CLOSE_EVENT_RESULT_HIGHTSCORE = "最終合計スコア";

                public static readonly string GET_REWARD_STILL = "ランキング報酬を受け取る";
                public static readonly string GET_REWARD_ALREADY = "受け取れる報酬はありません";
                
                public static readonly string GET_PT_BY_EVENT_SKILL = "特効ボーナスでpt{0}%アップ！";
                
                public static readonly string NOT_ENOUGH_ITEM = "必要なアイテムが足りません。";
                
                public static readonly string EVENT_LIVE = "イベントライブ";
                public static readonly string EVENT_STORY = "イベントストーリー";
                public static readonly string EVENT_MOVIE = "イベントムービー";
                public static readonly string EVENT_ITEM = "イベントアイテム";
                
                /// <summary>
                /// Single-argument count labels: BINGO_GRID takes the column count and
                /// BINGO_GACHA_COUNT the number of draws.
                /// </summary>
                public static readonly string BINGO_GRID = "{0}列";
                
                public static readonly string BINGO_GACHA_COUNT = "{0}回引く";
                
                public static readonly string ITEM_HAVE_COUNT = "所持数";
                public static readonly string GOODS_HAVE_COUNT = "所持グッズ数";
                
                public static readonly string EVENT_REWARD_RANKING_TITLE = "ランキング報酬一覧";
                public static readonly string EVENT_REWARD_GIFT_TITLE = "差し入れ一覧";
                public static readonly string EVENT_REWARD_GRADE_TITLE = "グレード達成報酬一覧";
                public static readonly string EVENT_CONTENT_REWARD_TITLE = "報酬一覧";
                
                
                public static readonly string NOT_ENOUGH_EVENT_ITEM = "必要なキーアイテムが足りません。\n\nキーアイテムは通常ステージで\n獲得する事が出来ます。";
                
                /// <summary>
                /// Takes three arguments in order: the step between thresholds, the reward, and the
                /// amount gained at each step.
                /// </summary>
                public static readonly string EVENT_REWARD_NOTE = "♪以降{0}ごとに{1}が{2}ゲットできるよ♪";
                public static readonly string EVENT_GET_REWARD = "ランキング報酬を受け取りました！\n\nメールに移動しますか？";
                
                public static readonly string EVENT_BINGO_NOT_SELECT = "ビンゴカードが選択されていません";
                public static readonly string EVENT_BINGO_DECIDE_CHARA_CAUTION = "このメンバーにしますか？\n\nメンバーを確定すると\nメンバーの変更はできなくなります。";
                public static readonly string EVENT_BINGO_CLEAR = "コンプリートビンゴ";
                public static readonly string EVENT_BINGO_GRID_CLEAR_REWARD = "ライン達成毎の報酬";
                public static readonly string BINGO_GACHA_RESULT_TITLE = "おめでとう！{0}が出ました！";
                
                public static readonly string EVENT_CHARA_SELECT_MESSAGE = "{0}\nと一緒にイベントを行いますか？";
                public static readonly string EVENT_COLLECT_ITEM_RESULT = "アイテムを獲得しました！";
                public static readonly string EVENT_COLLECT_REWARD_RANKING_TITLE = "累計ランキング報酬一覧";
                public static readonly string EVENT_COLLECT_REWARD_HS_RANKING_TITLE = "ハイスコアランキング報酬一覧";


                public static readonly string EVENT_MISSION_NOT_SELECT = "ミッションを選択していませんが、\nライブを行いますか？";
                public static readonly string EVENT_CHARA_SELECT_WARNINT = "キャラを選択してください！";
                public static readonly string EVENT_MISSION_LET_SELECT = "ミッションを選択してください！";
                public static readonly string EVENT_MISSION_CHANGE = "挑戦中のミッションがありますが切り替えますか？";
                public static readonly string EVENT_AREA_CLEAR = "エリアクリア";
                public static readonly string EVENT_HOLD_ITEM_FORMAT = "所持{0}";

                
                public static readonly string EVENT_TOUR_MISSION_TITLE = "【{0}】ライブ課題";
                
                public static readonly string EVENT_TOUR_MISSION_CHANGE = "挑戦中のミッションがありますが切り替えますか？";
                
                public static readonly string EVENE_MISSION_CHALLENGE_WARNING = "ストーリーを読むとミッションに挑戦できるようになります。";
                
                public static readonly string EVENT_UNABLE_EXCHANGE = "交換に必要なアイテムが足りません。";
                public static readonly string EVENT_EXCHANGE_CHECK = "以下のアイテムと交換します。\nよろしいですか？";
                public static readonly string EVENT_EXCHANGE = "交換しました。\nアイテムはメールボックスに届きます。";
		
		public static readonly string EVENT_GUERRILLA_RANK_UP_GET_REWARD = "クラスアップおめでとうございます！\n以下の報酬を手に入れました！";
		
		public static readonly string EVENT_GUERRILLA_USER_SCORE_TITLE = "自分のスコア";
		public static readonly string EVENT_GUERRILLA_USER_CLASS_TITLE = "現在のクラス";

		public static readonly string GO_TO_STORY = "ストーリーへ";
		/// <summary>
		/// Takes two arguments, each printed on its own line after a blank line.
		/// </summary>
		public static readonly string OPEN_STORY_MODAL_MESSAGE = "ストーリーを開放しました！\n\n{0}\n{1}";

		public static readonly string MISSION_AREA_NAME = "エリア{0}";
		public static readonly string MISSION_MAP_NAME = "マップ{0}";
		public static readonly string MISSION_CONTENT_NAME = "ミッション{0}";

		/// <summary>
		/// Keyed by mission type, and missionTypeMessageFormat indexes it directly, so each type it
		/// handles must appear here. The SCORE entry's {0:#,0} groups digits, e.g. 50000 becomes
		/// スコア 50,000達成.
		/// </summary>
		public static readonly Dictionary<APP_DEFINE.EVENT.MISSION_TYPE, string> MISSION_TYPE_MESSAGE_FORMAT = new Dictionary<APP_DEFINE.EVENT.MISSION_TYPE, string>
		{
			{APP_DEFINE.EVENT.MISSION_TYPE.CLEAR, "ライブを {0}回プレイ"},
			{APP_DEFINE.EVENT.MISSION_TYPE.MISS , "MISS {0}回以内"},
			{APP_DEFINE.EVENT.MISSION_TYPE.GRADE, "グレード {0}達成"},
			{APP_DEFINE.EVENT.MISSION_TYPE.COMBO, "コンボ {0}以上"},
			{APP_DEFINE.EVENT.MISSION_TYPE.PERFECT, "PERFECT {0}回以上"},
			{APP_DEFINE.EVENT.MISSION_TYPE.SCORE, "スコア {0:#,0}達成"},
			{APP_DEFINE.EVENT.MISSION_TYPE.STORY, "ストーリーを読む"},
			{APP_DEFINE.EVENT.MISSION_TYPE.MOVIE, "ムービーを見る"},
			{APP_DEFINE.EVENT.MISSION_TYPE.EVENT_ITEM, "{0}を{1}個集めよう"}
			};

		/// <summary>
		/// Prefix table keyed by bool: false gives the per-live wording and true the cumulative
		/// wording; both keys are present, so a lookup with any bool succeeds.
		/// </summary>
		public static readonly Dictionary<bool, string> MISSION_COUNT_FORMAT = new Dictionary<bool, string>
		{
			{false, "1回のライブで"},
			{true, "累計ライブで"},
		};
		public static readonly string MISSION_CHANGE = "挑戦中のミッションがありますが切り替えますか？";
		public static readonly string MISSION_NONE_DIFFICULTY = "難易度指定なし";
		public static readonly string MISSION_MULTI_DIFFICULTY_EOW = "以上";
		/// <summary>
		/// Unlike most neighbours these two are plain static fields, not readonly, so any code can
		/// reassign them at runtime.
		/// </summary>
		public static string OPEN_TERM = "{0}に開放";
		//【課題】ツアー、ライブ周回、グレード_数値
		public static string MISSION_ACHIVMENT_FORMAT = "課題.....{0}/{1}";

		/// <summary>
		/// d4 zero-pads an integer to at least four digits, e.g. 42 gives 必要スコア：0042; longer values
		/// are not truncated, and a non-integer argument makes string.Format throw FormatException.
		/// </summary>
		public static readonly string GUERRILLA_NEED_SCORE = "必要スコア：{0:d4}";

		/// <summary>
		/// {0} is the round number, e.g. 3 gives 3回目.
		/// </summary>
		public static readonly string GUERRILLA_COUNT = "{0}回目";

		// アピールイベント
		public static readonly string APPEAL_POINT = "アピールポイント";
		public static readonly string APPEAL_POINT_COUNT = "{0:#,0}pt";
	}


	/// <summary>
	/// loader
	/// </summary>
	public class LOADER
	{
		public static readonly string DELETE_MESSAGE = "キャッシュ削除中...";
		public static readonly string DELETE_COUTION = "データファイルを修復しています。\nファイルが破損する可能性があるため、強制終了しないでください。";
		public static readonly string FILE_MOVE_MESSAGE = "データファイル読み込み中...";
		public static readonly string FILE_MOVE_COUTION = "データファイルを読み込んでいます。\nファイルが破損する可能性があるため、強制終了しないでください。";
		public static readonly string DOWNLOAD_COUTION = "※データダウンロードはWi-Fi環境をおすすめします。";
		public static readonly string HINT_TITLE = "ヒント";
	}

	/// <summary>
	/// BUTTONのキャプション
	/// </summary>
	public class BUTTON
	{
		public static readonly string DONE = "決定";
		public static readonly string CANCEL = "キャンセル";
		public static readonly string REBOOT = "再起動";
		public static readonly string NONE = "なし";
		public static readonly string DATE_REPIR = "ダウンロード";
		public static readonly string CLOSE = "閉じる";
		public static readonly string YES = "はい";
		public static readonly string NO = "いいえ";
		/// <summary>
		/// These properties read MST_MESSAGE on each access, so the caption follows whatever
		/// MST_MESSAGE holds at that moment, while the readonly fields above are fixed when the
		/// type is initialised.
		/// </summary>
		public static string OK { get { return MST_MESSAGE.BUTTON.OK; } }
		public static string BACK { get { return MST_MESSAGE.BUTTON.BACK; } }
		public static string INCREMENT { get { return MST_MESSAGE.BUTTON.INCREMENT; } }
		public static string MODEL_CODE_OK { get { return MST_MESSAGE.MODEL_CHANGE.MODEL_CODE_OK; } }
		public static string MODEL_CODE_CANCEL { get { return MST_MESSAGE.MODEL_CHANGE.MODEL_CODE_CANCEL; } }
	}

	public class HELP
	{
		public static readonly string HELP_CONTACT_US = "お問い合わせ";
		public static readonly string HELP_CONTACT_MESSAGE = "お問い合わせページを\n ブラウザで開きます。";
	}

	public class MODEL_CHANGE
	{
		public static readonly string CONTAC_US_BTN_TEXT = "お問い\n合わせ";
	}

	public class TIPS
	{
		/// <summary>
		/// The list reference is readonly but its contents are not, so entries can still be added
		/// or removed at runtime.
		/// </summary>
		public static readonly System.Collections.Generic.List<string> TIPS_LIST = new System.Collections.Generic.List<string>()
			{
				"通信に時間がかかる場合はLTEやWiFiの環境でお試し下さい。",
				"スマートフォンの空き容量が少ない時は、データのダウンロードに時間がかかる場合があります。"
			};
	}
	/**
	 * title
	 */ 
	public class TITLE
	{
		public static string TITLE_CUNTUCT_US = "お問い合わせ";
		public static string TITLE_MODEL_CHANGE = "引き継ぎ";
		public static string TITLE_DATA_REPAIR = "キャッシュ削除";
		public static string TITLE_DATA_REBOOT = "データ更新";
		public static string TITLE_TWITTER = "公式Twitterへ";
		
		public static string RESTORE_DB_MESSAGE = "破損しているユーザ情報の\n修正を行います。\nOKを押すと修正処理が始まり、\n完了後アプリを再起動致します。";
		/// <summary>
		/// Begins with a line break, so when concatenated after RESTORE_DB_MESSAGE the note starts
		/// on a new line.
		/// </summary>
		public static string RESTORE_LOCAL_DB_APPEND_MESSAGE = "\n※オプションでの設定内容は\n初期化されます。";
		public static string DATE_REPIR = "ゲームに必要なデータを再ダウンロードして、\nキャッシュ削除を行います。\n\nゲームが正しく起動しない場合などにご利用ください。\n（ゲームのプレイデータは消えません。）\n\n※ダウンロードを選択すると、アプリ再起動後\nデータのダウンロードを行います。";
	}

	/// <summary>
	/// error関連
	/// </summary>
	public class ERROR
	{
		/// <summary>
		/// Begins with a line break, so appending it to another message puts it on its own line.
		/// </summary>
		public static readonly string RETURN_TITLE = "\n一度タイトルに戻ります";
		public static readonly string ANDROID_PERMISSION_ERROR = "IDOLiSH7のファイル読み込みを機器上に許可する必要がございます。\nアプリを再起動して再びIDOLiSH7のファイル許可を実行してください。";

		/// <summary>
		/// フロントエンド
		/// </summary>
		public class FW
		{
			/// <summary>
			/// Takes four arguments: {0} the message, {1} the error code shown in parentheses, then
			/// {2} and {3} each on its own line; APP_SERVER_ERROR_BASE is the two-argument form
			/// without the trailing lines.
			/// </summary>
			public static readonly string APP_ERROR_BASE = "{0}\n（エラーコード：{1}）\n{2}\n{3}";
			public static readonly string APP_ERROR_KVS = "エラーが続く場合、中断情報を削除して下さい";
			public static readonly string APP_SERVER_ERROR_BASE = "{0}\n（エラーコード：{1}）";
			public static readonly string APP_ERROR_DOWNLOAD = "ダウンロード中のファイルにエラーが発生しました。";
			public static readonly string APP_ERROR_ANNOUNCE = "※再起動で改善しない場合は\nお問い合わせをお願いします。";
			public static readonly string APP_ERROR_RESUME = "※タップでゲーム画面に戻ります。";
			public static readonly string APP_ERROR_REBOOT = "※一度再起動をお試しください。";
		}

		/// <summary>
		/// フロントエンド
		/// </summary>
		public class FE
		{
			public static readonly string SYSTEM_ERROR_TITLE = "システムエラー";
			public static readonly string SYSTEM_ERROR_MESSAGE = "システムエラーが発生しました。";

			public static readonly string ACCESS_ERROR_TITLE = "通信エラー";
			public static readonly string ACCESS_ERROR_MESSAGE = "予期せぬエラーが発生しました。\n通信状況の良い場所で再度お試し下さい。";

			public static readonly string USER_ERROR_TITLE = "エラー";
			public static readonly string USER_ERROR_MESSAGE = "ユーザー情報が不正です。";

			public static readonly string DOWNLOAD_ERROR_TITLE = "ダウンロードエラー";
			public static readonly string DOWNLOAD_ERROR_MESSAGE = "ファイルダウンロードに失敗しました。";

			public static readonly string DISPLAY_ERROR_MESSAGE = "画面表示時にエラーが発生しました。";
			public static readonly string UNIT_ERROR_MESSAGE = "ユニット情報取得中にエラーが発生しました。";

			public static readonly string INIT_ERROR_MESSAGE = "初期化に失敗しました。\nエラーが続く場合、\nお手数ですが空き容量をご確認の上、\n再インストールを試みてください。";

		}

		/// <summary>
		/// エラー
		/// </summary>
		public class ADV
		{
			/// <summary>
			/// {0} is the command name, shown in brackets after a blank line.
			/// </summary>
			public static readonly string COMMEND_ERROR = "コマンド実行中にエラーが発生しました。\n\nコマンド名[{0}]";
		}

		/// <summary>
		/// ストレージ
		/// </summary>
		public class Storage
		{
			public static readonly string DISK_FULL = "端末の空き容量が不足しています。\n不要なデータを削除してください。";
		}
	}

	public static class ACCESS
	{
		/// <summary>
		/// These are plain static fields and can be replaced at runtime; SERVER_ERR_MESSAGE
		/// currently carries the same text as NETWORK_ERR_MESSAGE.
		/// </summary>
		public static string NETWORK_TIMEOUT_MESSAGE = "通信がタイムアウトしました。";	//タイムアウト時表示するメッセージ
		public static string NETWORK_ERR_MESSAGE = "通信エラーが発生しました。";	//通信エラー時表示するメッセージ
		public static string SERVER_ERR_MESSAGE = "通信エラーが発生しました。";	//サーバエラー時表示するメッセージ
		/// <summary>
		/// Same two-argument layout as ERROR.FW.APP_SERVER_ERROR_BASE, apart from a leading space
		/// before the error-code part.
		/// </summary>
		public static string APP_ERR_MESSAGE = "{0}\n （エラーコード：{1}）";	//アプリエラー時表示するメッセージ
		public static string RETRY_BTN = "リトライ";	//リトライ時表示するボタン
		public static string RESUME_BTN = "諦める";	//タイトルに戻る時表示するボタン
		public static string ACCESS_CLOSE = "閉じる";	//アクセス中断時表示するボタン
		/// <summary>
		/// The only English message in this class, shown as is, with no placeholders.
		/// </summary>
		public static string ERROR_MODAL_MESSAGE = "Bad connection.\nPlease check it and restart the application.";
	}
}
