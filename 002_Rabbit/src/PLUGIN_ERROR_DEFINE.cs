/// <summary>
/// ネイティブプラグインのエラー: prefixes put in front of the plugin's own message.
/// </summary>
public static class PLUGIN_ERROR_DEFINE
{
	public static class PURCHASE
	{
		public const string ANDROID_ERROR = "Android billing error: ";
	}
}
