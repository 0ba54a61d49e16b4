using System;
using System.Security.Cryptography;
using System.Text;

/// <summary>
/// アプリ設定.
/// 接続先サーバー・ログ・スレッドの設定と暗号鍵を持つ.
/// 接続先は環境変数 RABBIT_SERVER_URL で指定し、APP_DEFINE.ACCESS に LOCAL として登録する.
/// デバッグ用KVS(AppKvsDebug)に保存された値があれば Init で上書きする.
/// </summary>
public static class APP_CONFIG
{
	/// <summary>
	/// 接続先サーバーURLの環境変数名.
	/// </summary>
	public const string ENV_SERVER_URL = "RABBIT_SERVER_URL";

	/// <summary>
	/// デバッグメニューを出す設定の環境変数名(値 "1" で出す).
	/// </summary>
	public const string ENV_DEBUG_MENU = "RABBIT_DEBUG_MENU";

	/// <summary>
	/// 参照先サーバー.
	/// </summary>
	public static APP_DEFINE.ACCESS.SERVER_TYPE SERVER_TYPE { get; private set; }

	/// <summary>
	/// スレッドを利用するか.
	/// </summary>
	public static bool IS_USE_THREAD { get; private set; }

	/// <summary>
	/// ログをファイルに出力するか.
	/// </summary>
	public static bool IS_DEBUG_LOG_FILE { get; private set; }

	/// <summary>
	/// 全種別のログを出すか.
	/// </summary>
	public static bool IS_LOG_ALL { get; private set; }

	/// <summary>
	/// エラーログを出すか.
	/// </summary>
	public static bool IS_LOG_ERROR { get; private set; }

	/// <summary>
	/// デバッグメニュー(メニューのデバッグ欄とデバッグページ)を出すか.
	/// </summary>
	public static bool IS_DEBUG_MENU { get; private set; }

	/// <summary>
	/// スプラッシュをスキップ可能になるまでの秒数.
	/// </summary>
	public static float SPLASH_WAIT_SECONDS = 1.0f;

	/// <summary>
	/// 暗号化設定.
	/// 値はこのプロジェクト独自のもの.
	/// </summary>
	public static class SECURITY
	{
		/// <summary>
		/// ファイル名・ディレクトリ名ハッシュのソルト.
		/// </summary>
		public static readonly string KEY_DECRYPT_STR = "RabbitProjectFileNameSalt01";

		/// <summary>
		/// マスター・リソースDBの鍵.
		/// </summary>
		public static readonly string KEY_DB_DECRYPT_STR = "RabbitProjectDatabaseKey01";

		/// <summary>
		/// 保存データ・リソースの暗号鍵(256bit)と初期化ベクタ(128bit).
		/// </summary>
		private static readonly string KEY_RIJINDAEL = "RabbitProjectRijndaelKey32Bytes!";
		private static readonly string IV_RIJINDAEL = "RabbitProjectIV!";

		/// <summary>
		/// 保存データ・リソースの暗号化に使うRijndael設定.
		/// </summary>
		public static readonly RijndaelManaged RIJINDAEL_MANAGED = CreateRijndael();

		private static RijndaelManaged CreateRijndael()
		{
			RijndaelManaged rijndael = new RijndaelManaged();
			rijndael.BlockSize = 128;
			rijndael.KeySize = 256;
			rijndael.Mode = CipherMode.CBC;
			rijndael.Padding = PaddingMode.PKCS7;
			rijndael.Key = Encoding.UTF8.GetBytes(KEY_RIJINDAEL);
			rijndael.IV = Encoding.UTF8.GetBytes(IV_RIJINDAEL);
			return rijndael;
		}
	}

	static APP_CONFIG()
	{
		Reset();
	}

	/// <summary>
	/// 設定を既定値に戻す.
	/// RABBIT_SERVER_URL があれば LOCAL を登録して接続先にする.
	/// </summary>
	public static void Reset()
	{
		SERVER_TYPE = APP_DEFINE.ACCESS.SERVER_TYPE.PRODUCT;
		IS_USE_THREAD = true;
		IS_DEBUG_LOG_FILE = false;
		IS_LOG_ALL = false;
		IS_LOG_ERROR = true;
		IS_DEBUG_MENU = Environment.GetEnvironmentVariable(ENV_DEBUG_MENU) == "1";

		string serverUrl = Environment.GetEnvironmentVariable(ENV_SERVER_URL);
		if (!string.IsNullOrEmpty(serverUrl))
		{
			Uri uri = new Uri(serverUrl);
			// SetLocalPath は http://{host}:8080 を登録する.
			if (uri.Port != 8080)
			{
				AppDebug.LogError(string.Format("[APP_CONFIG] {0} port {1}: the LOCAL entry uses port 8080", ENV_SERVER_URL, uri.Port));
			}
			APP_DEFINE.ACCESS.SetLocalPath(uri.Host);
			SERVER_TYPE = APP_DEFINE.ACCESS.SERVER_TYPE.LOCAL;
		}
	}

	/// <summary>
	/// 設定を生成する.
	/// デバッグKVSに保存された値で上書きする. 接続先は RABBIT_SERVER_URL の LOCAL が優先.
	/// </summary>
	public static void Init()
	{
		AppKvsDebug kvsDebug = AppKvsDebug.instance;
		if (kvsDebug.serverTypeIsSet && SERVER_TYPE != APP_DEFINE.ACCESS.SERVER_TYPE.LOCAL)
		{
			SERVER_TYPE = kvsDebug.serverType;
		}
		if (kvsDebug.isLogFileIsSet)
		{
			IS_DEBUG_LOG_FILE = kvsDebug.isLogFile;
		}
		if (kvsDebug.isLogAllIsSet)
		{
			IS_LOG_ALL = kvsDebug.isLogAll;
		}
		if (kvsDebug.isUseThreadIsSet)
		{
			IS_USE_THREAD = kvsDebug.isUseThread;
		}
	}

	/// <summary>
	/// ログを出すか.
	/// </summary>
	/// <param name="type">ログ種別.</param>
	/// <param name="isError">エラーログか.</param>
	public static bool IsDebugLog(AppDebug.LogType type, bool isError = false)
	{
		if (IS_LOG_ALL)
		{
			return true;
		}
		return isError && IS_LOG_ERROR;
	}
}
