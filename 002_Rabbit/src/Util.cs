/*
 * Stateless helpers used across the app: frame rate choice, memory and cache clearing, dictionary
 * operations that tolerate null, UI spacers, random hex tokens, 0-255 color conversion, padded
 * number formatting, relative time text, MD5 hex digests and points on a circle. The only shared
 * data are two precomputed conversion factors.
 */
using UnityEngine;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Globalization;
using System.IO;
using static APP_DEFINE;


public class Util {

	/// <summary>
	/// Scales 0-255 components to Unity's 0-1 range in ConvertColor.
	/// </summary>
	private static float divisor = 1f / 255f;

	/// <summary>
	/// Degrees-to-radians factor for GetCirclePosition.
	/// </summary>
	private static float invMathPI = 2f * Mathf.PI / 360f;
	
	public Util () {
	}

	public static bool IsIPhoneLowTerminal() {

		return false;

	}

	public static int GetHighSpecFrameRate() {

		return 60;
	}

	public static int GetLowSpecFrameRate() {

		return 30;
	}

	public static int GetIPhoneFrameRate() {
		// IsIPhoneLowTerminal returns false, so this yields 60.
		return Util.IsIPhoneLowTerminal() ? Util.GetLowSpecFrameRate() : Util.GetHighSpecFrameRate();
	}

	public static void MemoryReset () {
		Caching.CleanCache();
		Resources.UnloadUnusedAssets();
		GC.Collect();
	}
	
	/// <summary>
	/// Swaps keys and values; two keys with the same value make Add throw.
	/// </summary>
	public static IDictionary<T1, T2> DictionaryReverse<T1, T2>(IDictionary<T2, T1> val) {
		
		IDictionary<T1, T2> table = new Dictionary<T1, T2>();
		foreach (KeyValuePair<T2, T1> pair in val) {
			table.Add(pair.Value, pair.Key);
		}
		return table;
	}
	
	// DictionaryAdd
	public static void DictionaryAdd<T1, T2>(IDictionary<T1, T2> dic, T1 key, T2 val, bool isOverwrite = false) {
		
		if (dic == null) {
			return;
		}
		// An existing key keeps its value unless isOverwrite is set. A null dictionary is ignored.
		if (dic.ContainsKey(key) == false) {
			dic.Add(key, val);
		} else if (isOverwrite == true) {
			dic[key] = val;
		}
	}
	
	// DictionaryRemove
	public static void DictionaryRemove<T1, T2>(IDictionary<T1, T2> dic, T1 key) {
		
		if (dic == null) {
			return;
		}
		if (dic.ContainsKey(key)) {
			dic.Remove(key);
		}
	}
	
	// Dictionaryから、キーに合う値を返す
	public static T2 DictionaryGetValue<T1, T2>(IDictionary<T1, T2> dic, T1 key, T2 nullVal) {
		
		if (dic == null) {
			return nullVal;
		}
		if (dic.ContainsKey(key)) {
			return dic[key];
		}
		return nullVal;
	}

	public static List<T> CastCollectionToList<T>(ICollection<T> colec) {

		List<T> list = new List<T>();

		foreach (T t in colec) {
			list.Add(t);
		}
		
		return list;

	}

	/** 和暦に対応した再度あるカルチャ情報を取得する */
	public static CultureInfo GetCultureInfo (string encode) {
		// Passing false for useUserOverride ignores the device's custom settings. The culture must
		// accept the Japanese calendar, such as ja-JP, or assigning Calendar throws.
		CultureInfo currentCultureInfo = new CultureInfo(encode, false);
		currentCultureInfo.DateTimeFormat.Calendar = new JapaneseCalendar();
		
		return currentCultureInfo;
	}

	public static bool IsNullOrInactive(GameObject self) {
		
		// True when the object is missing or is inactive itself or through a parent.
		if (self == null || self.activeInHierarchy == false || self.activeSelf == false) return true;
		
		return false;
	}

	/// <summary>
	/// sizeでサイズを指定したスペーサーを作成して返す
	/// </summary>
	/// <returns>スペーサー</returns>
	/// <param name="size">スペーサーのサイズ</param>
	/// <param name="parent">スペーサーの親</param>
	public static GameObject MakeSpacer(Vector2 size, Transform parent, string name = null) {
		var spacer = new GameObject();
		var sp = spacer.AddComponent<UISprite>();
		sp.width  = (int)size.x;
		sp.height = (int)size.y;

		if(name != null) {
			spacer.name = name;
		}

		// Setting parent this way keeps the world scale, so the local scale is reset to one to
		// size the spacer in the parent's units.
		spacer.transform.parent = parent;
		spacer.transform.localScale = Vector3.one;

		return spacer;
	}
	

    /// <summary>
    /// 認証トークン作成
    /// </summary>
    /// <returns>認証トークン</returns>
    public static string GetTokenToken()
    {

        // Each random byte becomes two lowercase hex digits, so a token length of 16 gives 32
        // characters.
        byte[] bytes = new byte[APP_DEFINE.APPLICATION.tokenLength];
        RNGCryptoServiceProvider.Create().GetBytes(bytes);

        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < bytes.Length; i++)
        {
            sb.AppendFormat("{0:x2}", bytes[i]);
        }

        return sb.ToString();

    }

    /// <summary>
    /// 色に
    /// </summary>
    /// <returns>The color.</returns>
    /// <param name="r">The red component.</param>
    /// <param name="g">The green component.</param>
    /// <param name="b">The blue component.</param>
    /// <param name="a">The alpha component.</param>
    public static Color ConvertColor(int r, int g, int b, float a = 255f) {
        
        // Alpha also uses 0-255 units. For example, (255, 128, 0) with the default alpha gives (1,
        // about 0.502, 0, 1).
        return new Color(r * divisor, g * divisor, b * divisor, a * divisor);
    }

    public static void CacheDelete() {

        // Removes each first-level subdirectory of the temp path with all its contents. Files
        // directly in the temp path stay, and the debug folder is kept when its path matches
        // exactly.
        var filesArray = Directory.GetDirectories(APP_DEFINE.FILE.TEMP_PATH, "*", SearchOption.TopDirectoryOnly);
        var debugPath = APP_DEFINE.FILE.TEMP_PATH + "debug";
        foreach (var file in filesArray) {
            if(debugPath.Equals(file)) {
                continue;
            }
            Directory.Delete(file, true);
        }

        Cache.isStartUpFlg       = false;
        Cache.isDbDownloadEnd    = false;
        AppMgrs.app.Reboot();

    }

    /// <summary>
    /// valueGetLeadingValue
    /// </summary>
    public static string GetLeadingAndSeparatFormatValue(int value, int length, int separateLenth = 3, string delimiter = ",", string fillString = "0", bool addDelimterCount = false) {
        // Builds the label from the rightmost digit leftward, padding with fillString up to length
        // characters and adding the delimiter after every separateLenth characters except at the
        // left end. 1234 with length 6 gives 001,234. Digits beyond length are dropped, so 1234567
        // with length 3 gives 567. With addDelimterCount, each delimiter uses up one character of
        // length, so 1234 with length 6 gives 01,234.
        var str   = value.ToString();
        var label = string.Empty;
        var count = 0;
        for (int i = 0; i < length; i++) {
            var word = fillString;
            if(i < str.Length){
                word = str.Substring(str.Length - (i + 1), 1);
            }
            label  = word + label;
            
            // 3桁毎にセパレータ情報を追加する
            count++;
            if(count >= separateLenth) {                
                if(addDelimterCount == true) {
                    length = length - 1;
                }
                if(i < length - 1) {
                    label  = delimiter + label;
                    count  = 0;
                }
            }
            
        }
        return label;
    }
	/// <summary>
    /// 対象日時を現在日から差分時間を取得する
    /// </summary>
    /// <param name="nowDateTime">現在日</param>
    /// <param name="targetDateTime">比較する日付</param>
    /// <returns>差分日時</returns>
    public static string GetDiffDateTime(DateTime nowDateTime, DateTime targetDateTime)
    {

        // Positive when the target is earlier than now. A later target gives negative parts, which
        // fail the year and month checks.
        var timeSpan = (nowDateTime - targetDateTime);
        return GetDiffDateTime(timeSpan);
    }

    /// <summary>
    /// 対象日時を現在日から差分時間を取得する
    /// </summary>
    /// <param name="timeSpan">差分</param>
    /// <returns>差分日時</returns>
    public static string GetDiffDateTime(TimeSpan timeSpan)
    {
        // Reports only the largest matching unit, truncated: 0 days, 3 hours and 40 minutes gives
        // the hour format with 3.
        if(timeSpan.Days >= APP_DEFINE.FRIEND.yearNumbers) {
            var year = timeSpan.Days / APP_DEFINE.FRIEND.yearNumbers;
            return string.Format(MST_MESSAGE.FORMAT.FORMAT_YEAR, year);

        } else if(timeSpan.Days >= APP_DEFINE.FRIEND.monthNumbers) {
            var month = timeSpan.Days / APP_DEFINE.FRIEND.monthNumbers;
            return string.Format(MST_MESSAGE.FORMAT.FORMAT_MONTH, month);

        } else if(timeSpan.Days != 0) {
            return string.Format(MST_MESSAGE.FORMAT.FORMAT_DAY, timeSpan.Days);

        } else if(timeSpan.Hours != 0) {
            return string.Format(MST_MESSAGE.FORMAT.FORMAT_HOUR, timeSpan.Hours);

        } else {
            return string.Format(MST_MESSAGE.FORMAT.FORMAT_MINUTE, timeSpan.Minutes);
        }
    }

    /// <summary>
    /// 「string型」をMD5でハッシュ値を求める
    /// </summary>
    /// <param name="str">値</param>
    /// <returns>ハッシュ値</returns>
    public static string GetMD5Value(string str)
    {
        // Null or empty input returns null instead of a hash; other input is hashed as UTF-8
        // bytes.
        if (string.IsNullOrEmpty(str))
        {
            return null;
        }

        byte[] bytes = System.Text.Encoding.UTF8.GetBytes(str);

        return GetMD5Value(bytes);
    }

    /// <summary>
    /// 「byte配列」をMD5でハッシュ値を求める
    /// </summary>
    /// <param name="bytes">値</param>
    /// <returns>ハッシュ値</returns>
    public static string GetMD5Value(byte[] bytes)
    {
        // An empty array returns null instead of the MD5 of no bytes. Otherwise the result is 32
        // lowercase hex characters.
        if (bytes == null || 0==bytes.Length)
        {
            return null;
        }
        
        System.Security.Cryptography.MD5CryptoServiceProvider md5CSP = new MD5CryptoServiceProvider();
        byte[] retVal = md5CSP.ComputeHash(bytes);

        System.Text.StringBuilder sb = new StringBuilder();
        foreach (byte b in retVal)
        {
            sb.Append(b.ToString("x2"));
        }
        return sb.ToString();
    }

	public static Vector2 GetCirclePosition(float angle, float radius) {
		// The angle is in degrees from the x axis, so angle 90 with radius 2 gives about (0, 2).
		var x = radius * (float)Math.Cos(invMathPI * angle);
		var y = radius * (float)Math.Sin(invMathPI * angle);
		return Vector2.right * x + Vector2.up * y;
	}
}
