using System;

/// <summary>
/// 属性タイプ.
/// </summary>
public class OtoAttribute
{
	/// <summary>
	/// 属性定義
	/// </summary>
	public enum ATTRIB
	{
		NONE,
		RED,
		BLUE,
		GREEN,

		/// <summary>
		/// SIZE counts the attributes and is not itself an attribute.
		/// </summary>
		SIZE,
	}
	public ATTRIB attribute;

	/// <summary>
	/// 属性なし（呼ぶたびに新しいインスタンス）.
	/// </summary>
	public static OtoAttribute NONE
	{
		get { return new OtoAttribute(); }
	}

	/// <summary>
	/// 初期化.
	/// </summary>
	public OtoAttribute()
	{
		attribute = ATTRIB.NONE;
	}
	/// <summary>
	/// 初期化
	/// </summary>
	public OtoAttribute(ATTRIB attrib)
	{
		attribute = attrib;
	}

	/// <summary>
	/// 属性値を返す.
	/// </summary>
	/// <returns>属性値(String).</returns>
	public static string GetAttributeValue(ATTRIB attribute)
	{
		switch (attribute)
		{
		case ATTRIB.RED: return MST_MESSAGE.LIVE.ATTRIBUTE_RED;
		case ATTRIB.BLUE: return MST_MESSAGE.LIVE.ATTRIBUTE_BLUE;
		case ATTRIB.GREEN: return MST_MESSAGE.LIVE.ATTRIBUTE_GREEN;
		// NONE and SIZE map to an empty label.
		default: return string.Empty;
		}
	}
}
