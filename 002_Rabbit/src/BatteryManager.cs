/// <summary>
/// 端末のバッテリー情報.
/// バッテリー情報を取れない環境では満充電・非接続を返す.
/// </summary>
public static class BatteryManager
{
	/// <summary>
	/// バッテリー残量(0-100).
	/// </summary>
	public static int GetBatteryInfo()
	{
		return 100;
	}

	/// <summary>
	/// 充電状態(0:非接続、1以上:接続中).
	/// </summary>
	public static int GetPluggedStatus()
	{
		return 0;
	}
}
