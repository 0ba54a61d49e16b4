/// <summary>
/// 演奏ゲーム用のログ出力（AppDebug の OtoGame 区分）.
/// </summary>
public static class OtoDebug
{
	public static void Log(object message)
	{
		AppDebug.Log(message, AppDebug.LogType.OtoGame);
	}

	/// <summary>
	/// condition が偽のときにエラーログを出す.
	/// </summary>
	public static void Assert(bool condition, string message)
	{
		if (!condition)
		{
			AppDebug.LogError(message, AppDebug.LogType.OtoGame);
		}
	}
}
