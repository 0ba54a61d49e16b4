// Stand-in for NGUI (NGUIText): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>
/// The shared text settings a label fills in (UILabel.UpdateNGUIText) and the measuring done with
/// them. With no font files, a glyph is taken as fontSize wide (half of it for ASCII).
/// </summary>
public static class NGUIText
{
	public enum Alignment
	{
		Automatic,
		Left,
		Center,
		Right,
		Justified,
	}

	public static int fontSize = 16;
	public static float fontScale = 1f;
	public static float spacingX = 0f;
	public static float spacingY = 0f;
	public static int maxLines = 0;
	public static float rectWidth = 1000000f;
	public static float rectHeight = 1000000f;
	public static Alignment alignment = Alignment.Left;

	/// <summary>Width of one character at the current size.</summary>
	public static float GetGlyphWidth(char ch)
	{
		float size = fontSize * fontScale;
		return (ch < 128 ? size * 0.5f : size) + spacingX;
	}

	/// <summary>Removes [..] colour/url tags from the text.</summary>
	public static string StripSymbols(string text)
	{
		if (string.IsNullOrEmpty(text)) return text;
		System.Text.StringBuilder sb = new System.Text.StringBuilder(text.Length);
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (c == '[')
			{
				int end = text.IndexOf(']', i + 1);
				if (end > i && end - i <= 12 + 256 && IsTag(text.Substring(i + 1, end - i - 1)))
				{
					i = end;
					continue;
				}
			}
			sb.Append(c);
		}
		return sb.ToString();
	}

	static bool IsTag(string inner)
	{
		if (inner.Length == 0) return false;
		if (inner == "-" || inner == "b" || inner == "/b" || inner == "i" || inner == "/i" || inner == "u" || inner == "/u"
			|| inner == "s" || inner == "/s" || inner == "sub" || inner == "/sub" || inner == "sup" || inner == "/sup"
			|| inner == "c" || inner == "/c" || inner == "/url") return true;
		if (inner.StartsWith("url=")) return true;
		if (inner.Length == 6 || inner.Length == 8)
		{
			for (int i = 0; i < inner.Length; ++i)
			{
				if (System.Uri.IsHexDigit(inner[i]) == false) return false;
			}
			return true;
		}
		return false;
	}

	/// <summary>Size of the text when wrapped at rectWidth with the current settings.</summary>
	public static Vector2 CalculatePrintedSize(string text)
	{
		if (string.IsNullOrEmpty(text)) return Vector2.zero;
		text = StripSymbols(text);
		float lineHeight = fontSize * fontScale + spacingY;
		float maxX = 0f, x = 0f;
		int lines = 1;
		for (int i = 0; i < text.Length; ++i)
		{
			char c = text[i];
			if (c == '\n')
			{
				++lines;
				x = 0f;
				continue;
			}
			float w = GetGlyphWidth(c);
			if (x > 0f && x + w > rectWidth)
			{
				++lines;
				x = 0f;
			}
			x += w;
			if (x > maxX) maxX = x;
		}
		if (maxLines > 0 && lines > maxLines) lines = maxLines;
		return new Vector2(maxX, lines * lineHeight - spacingY);
	}
}
