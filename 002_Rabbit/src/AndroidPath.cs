using UnityEngine;

/// <summary>
/// Androidのアプリ用ディレクトリ.
/// 外部ストレージがない環境では Application のパスを返す.
/// </summary>
public static class AndroidPath
{
	/// <summary>
	/// 外部ストレージのファイルディレクトリ.
	/// </summary>
	public static string applicationExternalFilePath
	{
		get { return Application.persistentDataPath; }
	}

	/// <summary>
	/// 外部ストレージのキャッシュディレクトリ.
	/// </summary>
	public static string applicationExternalCachePath
	{
		get { return Application.temporaryCachePath; }
	}

	/// <summary>
	/// 内部ストレージのファイルディレクトリ.
	/// 外部ストレージと同じ場所なのでファイル移動は行われない.
	/// </summary>
	public static string applicationFilePath
	{
		get { return Application.persistentDataPath; }
	}

	/// <summary>
	/// 外部ストレージへのアクセス権限があるか.
	/// </summary>
	public static bool CheckExternalPermission()
	{
		return true;
	}
}
