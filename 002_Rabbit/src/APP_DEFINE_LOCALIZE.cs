/*
 * Converts between the LANGUAGE_TYPE enum and the short language names kept in LOCATE_NAME_DICT,
 * and supplies the language name the app uses, which it reads from that dictionary's TW entry.
 */
using UnityEngine;
using System.Collections.Generic;

public static class APP_DEFINE_LOCALIZE
{
	// Static Method
	/// <summary>
	/// 言語名から言語列挙型に変換
	/// </summary>
	public static LANGUAGE_LOCATE.LANGUAGE_TYPE LanguageFromStringToType(string language)
	{
		// Scans the dictionary by value, and the first entry whose name equals the argument wins;
		// a name not in the dictionary, including null, yields NONE.
		foreach(KeyValuePair<LANGUAGE_LOCATE.LANGUAGE_TYPE, string> pair in LANGUAGE_LOCATE.LOCATE_NAME_DICT)
		{
			if(pair.Value == language)
			{
				return pair.Key;
			}
		}

		return LANGUAGE_LOCATE.LANGUAGE_TYPE.NONE;
	}

	/// <summary>
	/// 使用する言語名を取得
	/// </summary>
	public static string GetSystemLanguage()
	{
		AppDebug.Log("use system language.");
		SystemLanguage language = Application.systemLanguage;
		
		return LANGUAGE_LOCATE.LOCATE_NAME_DICT[LANGUAGE_LOCATE.LANGUAGE_TYPE.TW];
	}

	public class LANGUAGE_LOCATE
	{
		public enum LANGUAGE_TYPE
		{
			NONE = 0,
			TW = 2, // UNITY設定は[ChineseTraditional]
		}

		/// <summary>
		/// [LANGUAGE_TYPE]と実際の呼び名の辞書
		/// </summary>
		public static Dictionary<LANGUAGE_TYPE, string> LOCATE_NAME_DICT = new Dictionary<LANGUAGE_TYPE, string>
		{
			{LANGUAGE_TYPE.NONE	, string.Empty},
			{LANGUAGE_TYPE.TW,    "tw"},
		};
	}

	public class NCMB
	{
		public static string LANGUAGE_KEY = "language";
	}
}
