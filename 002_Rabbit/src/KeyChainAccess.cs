using UnityEngine;

/// <summary>
/// 端末に保存したユーザー情報の取得.
/// LoginManager が PlayerPrefs に保存した値を読む.
/// </summary>
public static class KeyChainAccess
{
	/// <summary>
	/// 保存されたユーザー情報を取得する.
	/// 未保存なら空文字を返す.
	/// </summary>
	/// <param name="key">キー("uuid"など).</param>
	public static string BindGetKeyChainUser(string key)
	{
		return PlayerPrefs.GetString(key, string.Empty);
	}
}
