using System.Collections.Generic;

/// <summary>
/// ネイティブSE再生(OpenSL/SoundPool)のバインディング.
/// ネイティブの再生先がない環境では読み込んだキーだけを保持し、再生は行わない.
/// </summary>
public static class AndroidBinding
{
	/// <summary>
	/// 読み込んだSEのキーとファイルパス.
	/// </summary>
	private static Dictionary<string, string> seList = new Dictionary<string, string>();

	/// <summary>
	/// SE再生の初期化.
	/// </summary>
	/// <param name="count">読み込むSEの数.</param>
	public static void InitAndroidSe(int count)
	{
		seList = new Dictionary<string, string>(count);
	}

	/// <summary>
	/// SEを読み込む(OpenSL).
	/// </summary>
	public static void LoadOpenSLSe(string key, string filePath)
	{
		seList[key] = filePath;
	}

	/// <summary>
	/// SEを読み込む.
	/// </summary>
	public static void LoadAndroidSe(string key, string filePath)
	{
		seList[key] = filePath;
	}

	/// <summary>
	/// SEを再生する(OpenSL).
	/// </summary>
	public static void PlayOpenSLSe(string key, float volume)
	{
		if (!seList.ContainsKey(key))
		{
			AppDebug.LogWarning("[AndroidBinding] not loaded: " + key, AppDebug.LogType.OtoGame);
		}
	}

	/// <summary>
	/// SEを再生する.
	/// </summary>
	public static void PlayAndroidSe(string key, float volume)
	{
		PlayOpenSLSe(key, volume);
	}

	/// <summary>
	/// 読み込んだSEを破棄する.
	/// </summary>
	public static void DeleteAndroidSe()
	{
		seList.Clear();
	}
}
