using System.Collections.Generic;

/// <summary>
/// MSTCONFIGによる制限定数
/// </summary>
public static class MST_CONFING
{
	//---------------------------------------
	// アプリケーションで利用する可変値
	//---------------------------------------

	/// <summary>
	/// 変数アクセスをショートカットする
	/// </summary>
	private static AppData mst { get { return Cache.mst.mstConfig; } }

	/// <summary>
	/// マスターデータのバージョン
	/// </summary>
	public static int MASTER_VERSION { get { return GetInt("MASTER_VERSION"); } }

	/// <summary>
	/// ショップの開閉状態 (0以外のとき開いている）
	/// </summary>
	public static int STORE_IOS_OPEN_FLG { get { return GetInt("IOS_SHOP_OPEN_FLG"); } }

	/// <summary>
	/// ショップの開閉状態 (0以外のとき開いている）
	/// </summary>
	public static int STORE_ANDROID_OPEN_FLG { get { return GetInt("ANDROID_SHOP_OPEN_FLG"); } }

	/// <summary>
	/// ショップの開閉状態 (0以外のとき開いている）
	/// </summary>
	public static int STORE_MYCARD_OPEN_FLG { get { return GetInt("MYCARD_SHOP_OPEN_FLG"); } }

	/// <summary>
	/// カードの最大所持数
	/// </summary>
	public static int MAX_CARD { get { return GetInt("MAX_CARD"); } }

	/// <summary>
	/// カードの増築増加数
	/// </summary>
	public static int INCREMENT_MAX_CARD { get { return GetInt("INCREMENT_MAX_CARD"); } }

	/// <summary>
	/// カードの増築コイン数
	/// </summary>
	public static int INCREMENT_MAX_CARD_PAID_COIN { get { return GetInt("INCREMENT_MAX_CARD_PAID_COIN"); } }

	/// <summary>
	/// 素材の最大所持数
	/// </summary>
	public static int MAX_MATERIAL_STORAGE { get { return GetInt("MAX_MATERIAL_STORAGE"); } }

	/// <summary>
	/// 素材の増築増加数
	/// </summary>
	public static int EXPAND_MAX_MATERIAL_STORAGE { get { return GetInt("EXPAND_MAX_MATERIAL_STORAGE"); } }

	/// <summary>
	/// 素材の増築コイン数
	/// </summary>
	public static int EXPAND_MAX_MATERIAL_STORAGE_PAID_COIN { get { return GetInt("EXPAND_MAX_MATERIAL_STORAGE_PAID_COIN"); } }

	/// <summary>
	/// フレンドリクエスト送信の最大数
	/// </summary>
	public static int FRIEND_REQUEST_MAX { get { return GetInt("FRIEND_REQUEST_MAX"); } }

	/// <summary>
	/// フレンドリクエストの最大数
	/// </summary>
	public static int FRIEND_PENDING_MAX { get { return GetInt("FRIEND_PENDING_MAX"); } }

	/// <summary>
	/// 第一章最終節の前ストーリーの背景
	/// </summary>
	public static int END_SCENARIO_ONE_BEFORE_BG_ID { get { return GetInt("END_SCENARIO_ONE_BEFORE_BG_ID"); } }

	/// <summary>
	/// シナリオの再生制限解除のタイトル背景ID
	/// </summary>
	public static int TITLE_SP_BACKGROUND_ID { get { return GetInt("TITLE_SP_BACKGROUND_ID"); } }

	/// <summary>
	/// 第2章最終節の前ストーリーの背景
	/// </summary>
	public static int END_SCENARIO_TWO_BEFORE_BG_ID { get { return GetInt("END_SCENARIO_TWO_BEFORE_BG_ID"); } }

	/// <summary>
	/// 第2章最終節終了後の背景
	/// </summary>
	public static int END_SCENARIO_TWO_BG_ID { get { return GetInt("END_SCENARIO_TWO_BG_ID"); } }

	/// <summary>
	/// 第3章最終節の前ストーリーの背景
	/// </summary>
	public static int END_SCENARIO_THREE_BEFORE_BG_ID { get { return GetInt("END_SCENARIO_THREE_BEFORE_BG_ID"); } }

	/// <summary>
	/// 第3章最終節終了後の背景
	/// </summary>
	public static int END_SCENARIO_THREE_BG_ID { get { return GetInt("END_SCENARIO_THREE_BG_ID"); } }

	/// <summary>
	/// 第4章最終節の前ストーリーの背景
	/// </summary>
	public static int END_SCENARIO_FOUR_BEFORE_BG_ID { get { return GetInt("END_SCENARIO_FOUR_BEFORE_BG_ID"); } }

	/// <summary>
	/// 第4章最終節終了後の背景
	/// </summary>
	public static int END_SCENARIO_FOUR_BG_ID { get { return GetInt("END_SCENARIO_FOUR_BG_ID"); } }

	/// <summary>
	/// 第一章最終節終了後のタイトルに流す音声ID
	/// </summary>
	public static string END_SCENARIO_ONE_TITLE_VOICE { get { return GetStr("END_SCENARIO_ONE_TITLE_VOICE"); } }

	/// <summary>
	/// 第二章最終節終了後のタイトルに流す音声ID
	/// </summary>
	public static string END_SCENARIO_TWO_TITLE_VOICE { get { return GetStr("END_SCENARIO_TWO_TITLE_VOICE"); } }

	/// <summary>
	/// 第三章最終節終了後のタイトルに流す音声ID
	/// </summary>
	public static string END_SCENARIO_THREE_TITLE_VOICE { get { return GetStr("END_SCENARIO_THREE_TITLE_VOICE"); } }

	/// <summary>
	/// 第四章最終節終了後のタイトルに流す音声ID
	/// </summary>
	public static string END_SCENARIO_FOUR_TITLE_VOICE { get { return GetStr("END_SCENARIO_FOUR_TITLE_VOICE"); } }
	
	/// <summary>
	/// HP回復に必要なコイン数
	/// </summary>
	public static int CURE_HP_PAID_COIN { get { return GetInt("CURE_HP_PAID_COIN"); } }

	/// <summary>
	/// HPが１回復するのに必要な時間(秒)
	/// </summary>
	public static int CURE_HP_SECOND { get { return GetInt("CURE_HP_SECOND"); } }

	/// <summary>
	/// イベント中の回復HP回復に必要なコイン数
	/// </summary>
	public static int CURE_EVENT_LIFE_PAID_COIN { get { return GetInt("CURE_EVENT_LIFE_PAID_COIN"); } }

	/// <summary>
	/// プレゼント交換コードの開閉状態 (0以外のとき開いている)
	/// </summary>
	public static int PRESENT_CODE_FLG { get { return GetInt("PRESENT_CODE_FLG"); } }

	/// <summary>
	/// メンテナンスの開閉状態(0以外のとき開いている)
	/// </summary>
	public static int MAINTENANCE_FLG { get { return GetInt("MENTENANCE_FLG"); } }

	/// <summary>
	/// ポイントシステム関連の開閉状態
	/// </summary>
	public static int SCOUT_POINT_GET_FLG { get { return GetInt("SCOUT_POINT_GET_FLG"); } }

	/// <summary>
	/// 解析パケットで送信する最大値
	/// </summary>
	public static int MUSIC_BREAK_DATA_LIMIT { get { return GetInt("MUSIC_BREAK_DATA_LIMIT"); } }

	/// <summary>
	/// 重複数による高評価枠(◎数表示）になる閾値(この数を含まない）
	/// </summary>
	public static int CHARA_COUNT_ATTENTION_VALUE { get { return GetInt("CHARA_COUNT_ATTENTION_VALUE"); } }

	/// <summary>
	/// 家具の増築増加数
	/// </summary>
	public static int INCREMENT_MAX_ORNAMENT { get { return GetInt("INCREMENT_MAX_ORNAMENT"); } }

	/// <summary>
	/// 家具の増築に必要なコイン数
	/// </summary>
	public static int INCREMENT_MAX_ORNAMENT_PAID_COIN { get { return GetInt("INCREMENT_MAX_ORNAMENT_PAID_COIN"); } }

	/// <summary>
	/// 家具の最大所持数
	/// </summary>
	public static int MAX_ORNAMENT { get { return GetInt("MAX_ORNAMENT"); } }

	/// <summary>
	/// 家具の配置可能数
	/// </summary>
	public static int MAX_ORNAMENT_LOCATE_COUNT { get { return GetInt("MAX_ORNAMENT_LOCATE_COUNT"); } }

	/// <summary>
	/// メンバー収納数拡張値
	/// </summary>
	public static int MEMBER_STORAGE_EXPAND_VALUE { get { return GetInt("MEMBER_STORAGE_EXPAND_VALUE"); } }

	/// <summary>
	/// メンバー収納数の最大増築値
	/// </summary>
	public static int MEMBER_STORAGE_EXPAND_MAX_VALUE { get { return GetInt("MEMBER_STORAGE_MAX_VALUE"); } }

	/// <summary>
	/// メンバー収納数拡張時に必要なスタミナスターの数
	/// </summary>
	public static int MEMBER_STORAGE_EXPAND_NEED_STONE_VALUE { get { return GetInt("MEMBER_STORAGE_EXPAND_NEED_STONE_VALUE"); } }

	/// <summary>
	/// メンバーリストへの移動可能数
	/// </summary>
	public static int MEMBER_MOVE_TO_LIST_LIMIT_COUNT { get { return GetInt("MEMBER_MOVE_TO_LIST_LIMIT_COUNT"); } }

	/// <summary>
	/// メンバー収納数への移動可能数（基本使用しない）
	/// </summary>
	public static int MEMBER_MOVE_TO_STORAGE_LIMIT_COUNT { get { return GetInt("MEMBER_MOVE_TO_STORAGE_LIMIT_COUNT"); } }

	/// <summary>
	/// 素材櫛一括選択可能数
	/// </summary>
	public static int SELL_SELECT_MAX_VALUE { get { return GetInt("SELL_SELECT_MAX_VALUE"); } }

	/// <summary>
	/// ホールイベント エフェクト使用時獲得基本ポイント
	/// </summary>
	public static int HALL_EVENT_MAX_POINT_BY_EFFECT { get { return GetInt("HALL_EVENT_MAX_POINT_BY_EFFECT"); } }

	/// <summary>
	/// ホールイベント モーション使用時獲得基本ポイント
	/// </summary>
	public static int HALL_EVENT_MAX_POINT_BY_MOTION { get { return GetInt("HALL_EVENT_MAX_POINT_BY_MOTION"); } }

	/// <summary>
	/// ホールイベント ダンス使用時獲得基本ポイント
	/// </summary>
	public static int HALL_EVENT_MAX_POINT_BY_DANCE { get { return GetInt("HALL_EVENT_MAX_POINT_BY_DANCE"); } }

	/// <summary>
	/// ホールイベント ポイントをゲージにした場合に元となるポイント値
	/// </summary>
	public static int HALL_EVENT_GAUGE_MAX_POINT { get { return GetInt("HALL_EVENT_GAUGE_MAX_POINT"); } }

	/// <summary>
	/// ホールイベント ライブ時のVS数
	/// </summary>
	public static int HALL_EVENT_BATTLE_FIGHT_COUNT { get { return GetInt("HALL_EVENT_BATTLE_FIGHT_COUNT"); } }

	/// <summary>
	/// ホールイベント アバター使用可能最大数
	/// </summary>
	public static int HALL_EVENT_AVATAR_MAX_COUNT { get { return GetInt("HALL_EVENT_AVATAR_MAX_COUNT"); } }

	/// <summary>
	/// 約款バージョン
	/// </summary>
	public static int TERMS_VERSION { get { return GetInt("TERMS_VERSION"); } }

	/// <summary>
	/// プライバシポリシーバージョン
	/// </summary>
	public static int PRIVACY_POLICY_VERSION { get { return GetInt("PRIVACY_POLICY_VERSION"); } }

	/// <summary>
	/// メール１ページの最大表示数
	/// </summary>
	public static int MAIL_DISPLAY_COUNT_PER_PAGE { get { return GetInt("MAIL_DISPLAY_COUNT_PER_PAGE"); } }

	/// <summary>
	/// 未開封メールの個数制限数
	/// </summary>
	public static int LOCKED_MAIL_COUNT_LIMIT { get { return GetInt("LOCKED_MAIL_COUNT_LIMIT"); } }

	/// <summary>
	/// メールの開封期間(日)
	/// </summary>
	public static int MAIL_OPEN_PERIOD { get { return GetInt("MAIL_OPEN_PERIOD"); } }

	/// <summary>
	/// メールの履歴保持期間(日)
	/// </summary>
	public static int MAIL_HISTORY_PERIOD { get { return GetInt("MAIL_HISTORY_PERIOD"); } }

	/// <summary>
	/// 選択削除で削除される期間指定(日)
	/// </summary>
	public static int MAIL_DELETING_PERIOD { get { return GetInt("MAIL_DELETEING_PERIOD"); } }

	/// <summary>
	/// ホール演出ポイントがshowされるフラグ
	/// </summary>
	public static bool HALL_EFFECT_FLAG { get { return GetInt("HALL_EFFECT_FLAG") == 1; } }

	/// <summary>
	/// ツアーイベントでSSにする判定の基準値
	/// </summary>
	public static int TOUR_EVENT_SS_COUNT { get { return GetInt("TOUR_EVENT_SS_COUNT"); } }

	/// <summary>
	/// 実行時入手アセットの最新リビジョン番号
	/// </summary>
	public static int RUN_GAME_REVISION { get { return GetInt("RUN_GAME_REVISION"); } }

	/// <summary>
	/// 一度に表示するダウンロード容量
	/// </summary>
	public static int DOWNLOAD_DISPLAY_LIMIT_SIZE { get { return GetInt("DOWNLOAD_DISPLAY_LIMIT_SIZE"); } }

	/// <summary>
	/// 一度に表示するファイル数の制限
	/// </summary>
	public static int DOWNLOAD_DISPLAY_LIMIT_COUNT { get { return GetInt("DOWNLOAD_DISPLAY_LIMIT_COUNT"); } }

	/// <summary>
	/// 輪回イベント：世話のクールタイム
	/// </summary>
	public static int MOFU_EVENT_CARE_COOLTIME { get { return GetInt("MOFU_EVENT_CARE_COOLTIME"); } }

	/// <summary>
	/// 輪回イベント：世話の上昇ポイント
	/// </summary>
	public static int MOFU_EVENT_CARE_RISE_PT { get { return GetInt("MOFU_EVENT_CARE_RISE_PT"); } }

	/// <summary>
	/// 輪回イベント：来客発生間隔（秒）
	/// </summary>
	public static int MOFU_EVENT_VISITOR_INTERVAL_SECOND { get { return GetInt("MOFU_EVENT_VISITOR_INTERVAL_SECOND"); } }

	/// <summary>
	/// 輪回イベント：ほこり溜まり始める時間
	/// </summary>
	public static int MOFU_DUST_STACK_MINUTES { get { return GetInt("MOFU_DUST_STACK_MINUTES"); } }

	/// <summary>
	/// 輪回イベント：夜の時間帯
	/// </summary>
	public static string MOFU_EVENT_NIGHT_TIME { get { return GetStr("MOFU_EVENT_NIGHT_TIME"); } }

	/// <summary>
	/// 購入コイン履歴数
	/// </summary>
	public static int PAID_COIN_HISTORY_COUNT { get { return GetInt("PAID_COIN_HISTORY_COUNT"); } }

	/// <summary>
	/// 売却時価値算出定数
	/// </summary>
	public static float SALE_PRICE_CONST_1 { get { return GetFloat("SALE_PRICE_CONST_1"); } }

	/// <summary>
	/// 拡大画像マーカーの拡大倍率
	/// </summary>
	public static float BIGGER_MARKER_SCALE { get { return GetFloat("BIGGER_MARKER_SCALE"); } }

	/// <summary>
	/// サーバアクセス待機時間(投稿)
	/// </summary>
	public static float WAIT_SERVER_ACCESS { get { return GetFloat("WAIT_SERVER_ACESS"); } }

	/// <summary>
	/// サーバアクセス待機時間(GET系,リトライ時)
	/// </summary>
	public static float WAIT_SERVER_ACCESS_RETRY { get { return GetFloat("WAIT_SERVER_ACESS_RETRY"); } }

	/// <summary>
	/// 檄を送る時にさらに何秒延長するかの定数
	/// </summary>
	public static float ADD_YELL_SECOND { get { return GetFloat("ADD_YELL_SECOND"); } }

	/// <summary>
	/// 輪回イベント：世話の最短吹き出しインターバル
	/// </summary>
	public static float AVATAR_MESSAGE_INTERVAL_MIN_SECOND { get { return GetFloat("AVATAR_MESSAGE_INTERVAL_MIN_SECOND"); } }

	/// <summary>
	/// 輪回イベント：世話の最大吹き出しインターバル
	/// </summary>
	public static float AVATAR_MESSAGE_INTERVAL_MAX_SECOND { get { return GetFloat("AVATAR_MESSAGE_INTERVAL_MAX_SECOND"); } }

	/// <summary>
	/// 輪回イベント：世話の吹き出し表示時間
	/// </summary>
	public static float AVATAR_MESSAGE_DURATION_SECOND { get { return GetFloat("AVATAR_MESSAGE_DURATION_SECOND"); } }

	/// <summary>
	/// ホールイベント ライブに掛かる時間数
	/// </summary>
	public static float HALL_EVENT_BATTLE_DURATION { get { return GetFloat("HALL_EVENT_BATTLE_DURATION"); } }

	/// <summary>
	/// ホールイベント エフェクト使用時間間隔
	/// </summary>
	public static float HALL_EVENT_BATTLE_EFFECT_INTERVAL { get { return GetFloat("HALL_EVENT_BATTLE_EFFECT_INTERVAL"); } }

	/// <summary>
	/// ホールイベント ダンス使用時間間隔
	/// </summary>
	public static float HALL_EVENT_BATTLE_DANCE_INTERVAL { get { return GetFloat("HALL_EVENT_BATTLE_DANCE_INTERVAL"); } }

	/// <summary>
	/// ホールイベント モーション使用時間間隔
	/// </summary>
	public static float HALL_EVENT_BATTLE_MOTION_INTERVAL { get { return GetFloat("HALL_EVENT_BATTLE_MOTION_INTERVAL"); } }

	/// <summary>
	/// ホールイベント どちらかがポイントを獲得する間隔
	/// </summary>
	public static float HALL_EVENT_BATTLE_JUDGE_INTERVAL { get { return GetFloat("HALL_EVENT_BATTLE_JUDGE_INTERVAL"); } }

	/// <summary>
	/// ホールイベント ポイント判定計算式に使用する勢力値
	/// </summary>
	public static float HALL_EVENT_BATTLE_POINT_POWER { get { return GetFloat("HALL_EVENT_BATTLE_POINT_POWER"); } }
	
	/// <summary>
	/// PVファイル名設定用
	/// </summary>
	public static string PV_FILE_NAMES { get { return GetStr("PV_FILE_NAMES"); } }

	/// <summary>
	/// PVオープンフラグ
	/// </summary>
	public static bool PV_OPEN_FLAG { get { return GetInt("PV_OPEN_FLAG") != 0; } }

	/// <summary>
	/// PVサイズ
	/// </summary>
	public static int PV_SIZE { get { return GetInt("PV_SIZE"); } }

	/// <summary>
	/// PVバナーパス
	/// </summary>
	public static string PV_BANNER_PATH { get { return GetStr("PV_BANNER_PATH"); } }

	/// <summary>
	/// ブローチスキルの最大レベル上限
	/// </summary>
	public static int BROOCH_SKILL_MAX_LEVEL { get { return GetInt("BROOCH_SKILL_MAX_LEVEL"); } }

	/// <summary>
	/// ブローチスキルの詳細表示フラグ
	/// </summary>
	public static bool BROOCH_SKILL_DETAIL_DISPLAY_FLAG { get { return GetInt("BROOCH_SKILL_DETAIL_DISPLAY_FLAG") != 0; } }

	/// <summary>
	/// iOS環境のお気に入りURL
	/// </summary>
	public static string STORE_IOS_URL { get { return GetStr("STORE_IOS_URL"); } }

	/// <summary>
	/// iOS環境のお気に入りURL(レビュー版)
	/// </summary>
	public static string STORE_IOS_URL_REVIEW { get { return GetStr("STORE_IOS_URL_REVIEW"); } }

	/// <summary>
	/// Android環境のお気に入りURL
	/// </summary>
	public static string STORE_ANDROID_URL { get { return GetStr("STORE_ANDROID_URL"); } }

	/// <summary>
	/// Android環境のお気に入りURL(レビュー版)
	/// </summary>
	public static string STORE_ANDROID_URL_REVIEW { get { return GetStr("STORE_ANDROID_URL_REVIEW"); } }

	/// <summary>
	/// お気に入り誘導報酬の文言
	/// </summary>
	public static string REVIEW_INDUCTION_REWARD_TEXT { get { return GetStr("REVIEW_INDUCTION_REWARD_TEXT"); } }

	/// <summary>
	/// お気に入り誘導報酬の文言（受取済み）
	/// </summary>
	public static string REVIEW_INDUCTION_REWARD_TEXT_RECEIVED { get { return GetStr("REVIEW_INDUCTION_REWARD_TEXT_RECEIVED"); } }

	/// <summary>
	/// お気に入り誘導の文言
	/// </summary>
	public static string REVIEW_INDUCTION_TEXT { get { return GetStr("REVIEW_INDUCTION_TEXT"); } }

	/// <summary>
	/// お気に入り誘導の文言（受取済み）
	/// </summary>
	public static string REVIEW_INDUCTION_TEXT_RECEIVED { get { return GetStr("REVIEW_INDUCTION_TEXT_RECEIVED"); } }

	/// <summary>
	/// 資金決済法に基づく表示の文言（Android）
	/// </summary>
	public static string SETTLEMENT_ANDROID { get { return GetStr("SETTLEMENT_ANDROID"); } }

	/// <summary>
	/// 特定商取引法に基づく表示の文言（Android）
	/// </summary>
	public static string ASCT_ANDROID { get { return GetStr("ASCT_ANDROID"); } }


	/// <summary>
	/// 輪回イベント:サブチュートリアルJSONファイルのパス
	/// </summary>
	public static string DAILY_EVENT_SUB_TUTORIAL_FILE_PATH { get { return GetStr("DAILY_EVENT_SUB_TUTORIAL_FILE_PATH"); } }

	/// <summary>
	/// ショップバナーファイルのパス
	/// </summary>
	public static string SHOP_BANNER_FILE_PATH { get { return GetStr("SHOP_BANNER_FILE_PATH"); } }


	//--------------------------------------------
	// 外部誘導
	//--------------------------------------------
	/// <summary>
	/// Twitter誘導用URL
	/// </summary>
	public static string TWITTER_URL { get { return GetStr("TWITTER_URL"); } }

	/// <summary>
	/// Twitterイベント誘導用URL
	/// </summary>
	public static string TWITTER_EVENT_URL { get { return GetStr("TWITTER_EVENT_URL"); } }

	/// <summary>
	/// 遊び方HPのURL
	/// </summary>
	public static string ANIM_HP_URL { get { return GetStr("ANIM_HP_URL"); } }

	/// <summary>
	/// ループコースイベントのクリアボーダー(配列ではなくJSON文字列で返す。）
	/// </summary>
	public static string LOOP_EVENT_CLEAR_BORDER { get { return GetStr("LOOP_EVENT_CLEAR_BORDER"); } }

	/// <summary>
	/// メールの登録コードの正規表現
	/// </summary>
	public static string MAIL_REGEX_SERIAL_CODE { get { return GetStr("MAIL_REGEX_SERIAL_CODE"); } }
	
	/// <summary>
	/// お気に入り機能登録時の報酬情報
	/// </summary>
	public static List<ItemApiData> REVIEW_ITEM_DATA { get { return GetItemDataList("REVIEW_ITEM_DATA"); } }

	/// <summary>
	/// モデルコードのボーナスアイテム情報
	/// </summary>
	public static List<ItemApiData> MODEL_CODE_BONUS_ITEM_DATA { get { return GetItemDataList("MODEL_CODE_BONUS_ITEM_DATA"); } }

	/// <summary>
	/// トップ画面の「ダンジョンジャンプ」の表示文言や飛び先など
	/// </summary>
	public static AppData TOP_JUMP_PANEL_DATA { get { return GetAppData("TOP_JUMP_PANEL_DATA"); } }

	/// <summary>
	/// パワーアップの成功率UP演出表示に必要な値が設定されているかどうか
	/// </summary>
	public static bool IsPowerupExpSuccessUp()
	{
		// KEYが無かった場合は未設定として処理する（本番データに設定されていない想定）
		if (mst == null) return false;
		// Either rate counts only while its custom value is set and inside its open/close window;
		// the base config_value is never consulted.
		string bonus        = "POWERUP_EXP_SUCCESS_BONUS_RATE";
		string superBonus   = "POWERUP_EXP_SUPER_SUCCESS_BONUS_RATE";
		if (ContainsKey(bonus) && CheckCustomValue(bonus))
		{
			return true;
		}
		if (ContainsKey(superBonus) && CheckCustomValue(superBonus))
		{
			return true;
		}
		return false;
	}

	#region API_DATAに関係する情報を取得

	/// <summary>
	/// ItemApiDataリストから最初の1件を取得する
	/// </summary>
	/// <param name="itemDataList">ItemApiDataリスト</param>
	/// <returns>ItemApiData</returns>
	public static ItemApiData GetItemApiDataWithList(List<ItemApiData> itemDataList)
	{
		// Throws if the list is null, which GetItemDataList returns when the key is absent.
		if (itemDataList.Count == 0) return null;
		return itemDataList[0];
	}

	#endregion

	#region bool制御に必要なメソッド

	/// <summary>
	/// アシストアイテム使用設定
	/// </summary>
	/// <param name="stageKind"></param>
	/// <returns></returns>
	public static bool canUseAssitItem(APP_DEFINE.LIVE.STAGE_KIND stageKind)
	{
		// The key is built from the enum name, so renaming a STAGE_KIND member silently changes
		// which config entry is read.
		string key = "CAN_USE_ASSIST_"+stageKind.ToString();

		// Defaults to 0, so a missing key disables assist items for that stage.
		int hasData = GetInt(key,0);
		return hasData == 1;
	}

	/// <summary>
	/// スコア改ざんチェックの有効化設定
	/// </summary>
	public static bool isCheckScoreCheat
	{
		get
		{
			string key = "CHECK_SCORE_CHEAT";
			// Defaults to 1, so the cheat check stays on when the key is missing; only an explicit
			// value other than 1 turns it off.
			int hasData = GetInt(key, 1);
			return hasData == 1;
		}
	}

	/// <summary>
	///	ゲリラLIVE関連の開放(発動中判定)
	/// </summary>
	public static bool CheckGuerrillaFlg(System.DateTime targetTime)
	{
		// Inside an active custom window the flag depends only on targetTime falling strictly
		// between open and close; the custom value itself is not read.
		if (CheckCustomValue("GUERRILLA_FLG"))
		{
			System.DateTime open_date = (System.DateTime)mst["GUERRILLA_FLG"]["open_date"];
			System.DateTime close_date = (System.DateTime)mst["GUERRILLA_FLG"]["close_date"];

			return (open_date < targetTime && targetTime < close_date) ? true : false;
		}

		// Indexes mst directly without ContainsKey, so this assumes the GUERRILLA_FLG row exists.
		return ((int)mst["GUERRILLA_FLG"]["config_value"] == 1) ? true : false;
	}

	/// <summary>
	/// キャンペーンを開催しているか
	/// </summary>
	public static bool IsCampaignTerm()
	{
		// 期間内のカスタム値が設定されていたらそちらを優先
		if (CheckCustomValue("SHOP_CAMPAIGN_TERM"))
		{
			// An active custom window alone means the campaign is on, whatever config_value holds.
			return true;
		}

		// 値で判定 1であれば有効
		return (int)mst["SHOP_CAMPAIGN_TERM"]["config_value"] == 1;
	}

	/// <summary>
	/// キャンペーンの終了日時を取得.
	/// カスタム値が期間外の場合は現在日時を返す.
	/// </summary>
    /// <returns></returns>
    public static System.DateTime GetCampaignCloseDate()
	{
		if (CheckCustomValue("SHOP_CAMPAIGN_TERM"))
	    {
	        // Returns the custom close date only while the custom window is active; otherwise the
	        // current time is returned, so callers see an already-reached end.
	        return DateTimeExtension.ConvertFromLanguage((System.DateTime)mst["SHOP_CAMPAIGN_TERM"]["close_date"]);
	    }

        return DateTimeExtension.ConvertFromLanguage(AppDateTime.Now);
	}

	#endregion

	//-----------------------------------------
	// 共通
	// customの存在確認 config
	//-----------------------------------------

	/// <summary>
	/// キーに対しCustomValueが存在し、期間内かどうかを確認する
	/// </summary>
	private static bool CheckCustomValue(string key)
	{
		// A non-empty custom_value is needed first; the date checks below are skipped when it is
		// empty.
		if (string.IsNullOrEmpty((string)mst[key]["custom_value"])) return false;

		// custom value が設定されているが、open,close日時が登録されていない場合は無効
		if (string.IsNullOrEmpty((string)mst[key]["open_date"]) ||
		    string.IsNullOrEmpty((string)mst[key]["close_date"]))
		{
			// A custom value with no dates is ignored rather than treated as permanent.
			return false;
		}

		var openTime  = (System.DateTime)mst[key]["open_date"];
		var closeTime = (System.DateTime)mst[key]["close_date"];
		// Compares against AppDateTime, so the same key can switch values while the app runs as
		// the window opens or closes.
		return AppDateTime.IsWithIn(openTime, closeTime);
	}

	/// <summary>
	/// キーからConfigの値を返す
	/// </summary>
	public static string GetStr(string key, string def = "")
	{
		// Every getter resolves in the same order: a missing key gives the default, then an active
		// custom value, then config_value.
		if (!ContainsKey(key)) return def;
		if (CheckCustomValue(key)) return (string)mst[key]["custom_value"];
		return (string)mst[key]["config_value"];
	}

	/// <summary>
	/// キーからConfigの値を返す
	/// </summary>
	public static int GetInt(string key, int def = -1)
	{
		// The default of -1 is what the int properties above return for keys missing from
		// mstConfig.
		if (!ContainsKey(key)) return def;
		if (CheckCustomValue(key)) return (int)mst[key]["custom_value"];
		return (int)mst[key]["config_value"];
	}

	/// <summary>
	/// キーからConfigの値を返す
	/// </summary>
	public static float GetFloat(string key, float def = -1)
	{
		// The cast from the stored value assumes it is already a float-compatible type.
		if (!ContainsKey(key)) return def;
		if (CheckCustomValue(key)) return (float)mst[key]["custom_value"];
		return (float)mst[key]["config_value"];
	}

	/// <summary>
	/// mstConfigにキーの値があるかどうかを確認する
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	private static bool ContainsKey(string key)
	{
		// Also covers the case where mstConfig has not been loaded yet, which makes every getter
		// return its default.
		if (mst == null) return false;
		return mst.ContainsKey(key);
	}

	/// <summary>
	/// Keyから取得したJsonを、ItemApiDataへ変換してリストへ格納する
	/// </summary>
	/// <returns></returns>
	private static List<ItemApiData> GetItemDataList(string key)
	{
		// Returns null instead of an empty list when the key is missing, so GetItemApiDataWithList
		// on the result throws.
		if (!ContainsKey(key)) return null;

		var itemDataList = new List<ItemApiData>();
		AppData appData = null;

		// カスタム値からのget
		if (CheckCustomValue(key))
		{
			// The JSON string is used as-is; a null or empty custom or config value reaches
			// Deserialize unchecked, unlike GetAppData.
			appData = MiniJsonData.Deserialize((string)mst[key]["custom_value"]);
		}
		// 取得
		else
		{
			appData = MiniJsonData.Deserialize((string)mst[key]["config_value"]);
		}

		ItemApiData itemApiData;
		// list
		if (appData.IsArray)
		{
			foreach (AppData setData in appData)
			{
				// itemType、itemId、numが含まれたItemApiDataを作成して追加する
				itemApiData = new ItemApiData(setData);
				itemDataList.Add(itemApiData);
			}
		}
		else if (appData.IsMap)
		{
			foreach (KeyValuePair<object, object> kv in appData)
			{
				itemApiData = new ItemApiData(kv.Value as AppData);
				itemDataList.Add(itemApiData);
			}
		}
		// A value that is neither an array nor an object yields an empty list.
		return itemDataList;
	}

	/// <summary>
	/// 指定したキーからJsonを取得してAppDataへ変換して返す
	/// </summary>
	/// <param name="key"></param>
	/// <returns></returns>
	private static AppData GetAppData(string key)
	{
		if (!ContainsKey(key)) return null;

		AppData appData = null;

		// カスタム値からのget
		if (CheckCustomValue(key))
		{
			// Empty strings are skipped before parsing, so an empty value results in null rather
			// than a parse attempt.
			if (!string.IsNullOrEmpty((string)mst[key]["custom_value"]))
			{
				appData = MiniJsonData.Deserialize((string)mst[key]["custom_value"]);
			}
		}
		// 取得
		else
		{
			if (!string.IsNullOrEmpty((string)mst[key]["config_value"]))
			{
				appData = MiniJsonData.Deserialize((string)mst[key]["config_value"]);
			}
		}
		if (appData != null)
		{
			if (appData.IsArray)
			{
				foreach (AppData setData in appData)
				{
					// Only the first element is returned; any further entries in the array are
					// ignored.
					return setData;
				}
			}
			else if (appData.IsMap)
			{
				foreach (KeyValuePair<object, object> kv in appData)
				{
					// For an object, the value of the first enumerated entry is returned and the
					// rest are dropped.
					return kv.Value as AppData;
				}
			}
		}
		// Reached when the key's value is empty, unparsable into an array or object, or an empty
		// array or object.
		return null;
	}

}
