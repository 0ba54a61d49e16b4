// Stand-in for NGUI (UILabel): written from the game's callers, not from NGUI's source.
using System.Text;
using UnityEngine;

/// <summary>
/// A widget showing text. The host prints text. Text is measured with NGUIText's plain metric
/// (a glyph is fontSize wide, half for ASCII), which is what overflow, printedSize and link
/// lookup use.
/// </summary>
public class UILabel : UIWidget
{
	public enum Effect
	{
		None,
		Shadow,
		Outline,
		Outline8,
	}

	public enum Overflow
	{
		ShrinkContent,
		ClampContent,
		ResizeFreely,
		ResizeHeight,
	}

	public enum Crispness
	{
		Never,
		OnDesktop,
		Always,
	}

	[SerializeField] UIFont mFont;
	[Multiline(6)] [SerializeField] string mText = "";
	[SerializeField] int mFontSize = 16;
	[SerializeField] NGUIText.Alignment mAlignment = NGUIText.Alignment.Automatic;
	[SerializeField] bool mEncoding = true;
	[SerializeField] int mMaxLineCount = 0;
	[SerializeField] Effect mEffectStyle = Effect.None;
	[SerializeField] Color mEffectColor = Color.black;
	[SerializeField] Vector2 mEffectDistance = Vector2.one;
	[SerializeField] Overflow mOverflow = Overflow.ShrinkContent;
	[SerializeField] int mSpacingX = 0;
	[SerializeField] int mSpacingY = 0;

	float mScale = 1f;
	Vector2 mCalculatedSize = Vector2.zero;

	public string text
	{
		get { return mText; }
		set
		{
			if (mText == value) return;
			mText = value ?? "";
			ProcessText();
		}
	}

	public UIFont bitmapFont
	{
		get { return mFont; }
		set { if (mFont != value) { mFont = value; ProcessText(); } }
	}

	public int fontSize
	{
		get { return mFontSize; }
		set
		{
			value = Mathf.Clamp(value, 0, 256);
			if (mFontSize != value) { mFontSize = value; ProcessText(); }
		}
	}

	public int defaultFontSize
	{
		get { return mFont != null ? mFont.defaultSize : mFontSize; }
	}

	public NGUIText.Alignment alignment
	{
		get { return mAlignment; }
		set { if (mAlignment != value) { mAlignment = value; MarkAsChanged(); } }
	}

	public bool supportEncoding
	{
		get { return mEncoding; }
		set { if (mEncoding != value) { mEncoding = value; ProcessText(); } }
	}

	public int maxLineCount
	{
		get { return mMaxLineCount; }
		set { if (mMaxLineCount != value) { mMaxLineCount = Mathf.Max(value, 0); ProcessText(); } }
	}

	public Effect effectStyle
	{
		get { return mEffectStyle; }
		set { if (mEffectStyle != value) { mEffectStyle = value; MarkAsChanged(); } }
	}

	public Color effectColor
	{
		get { return mEffectColor; }
		set { if (mEffectColor != value) { mEffectColor = value; MarkAsChanged(); } }
	}

	public Vector2 effectDistance
	{
		get { return mEffectDistance; }
		set { if (mEffectDistance != value) { mEffectDistance = value; MarkAsChanged(); } }
	}

	public Overflow overflowMethod
	{
		get { return mOverflow; }
		set { if (mOverflow != value) { mOverflow = value; ProcessText(); } }
	}

	public int spacingX
	{
		get { return mSpacingX; }
		set { if (mSpacingX != value) { mSpacingX = value; ProcessText(); } }
	}

	public int spacingY
	{
		get { return mSpacingY; }
		set { if (mSpacingY != value) { mSpacingY = value; ProcessText(); } }
	}

	/// <summary>Size of the text as printed, after shrinking.</summary>
	public Vector2 printedSize
	{
		get
		{
			ProcessText();
			return mCalculatedSize;
		}
	}

	/// <summary>Text without the colour and link tags.</summary>
	public string processedText
	{
		// Unlike NGUI, where processedText gives the text as wrapped to the label's box with line
		// breaks added, this stub inserts no line breaks.
		get { return mEncoding ? NGUIText.StripSymbols(mText) : mText; }
	}

	/// <summary>Fills NGUIText's shared settings from this label (size, scale that makes the text fit, spacing, box).</summary>
	public void UpdateNGUIText()
	{
		NGUIText.fontSize = mFontSize;
		NGUIText.fontScale = mScale;
		NGUIText.spacingX = mSpacingX;
		NGUIText.spacingY = mSpacingY;
		NGUIText.maxLines = mMaxLineCount;
		NGUIText.alignment = mAlignment;
		NGUIText.rectWidth = (mOverflow == Overflow.ResizeFreely) ? 1000000f : mWidth;
		NGUIText.rectHeight = (mOverflow == Overflow.ResizeFreely || mOverflow == Overflow.ResizeHeight) ? 1000000f : mHeight;
	}

	/// <summary>
	/// Measures the text: shrinks the scale until it fits for ShrinkContent, resizes the widget for
	/// ResizeFreely/ResizeHeight.
	/// </summary>
	public void ProcessText()
	{
		mScale = 1f;
		UpdateNGUIText();
		Vector2 size = NGUIText.CalculatePrintedSize(mText);
		if (mOverflow == Overflow.ShrinkContent && mFontSize > 0)
		{
			int ps = mFontSize;
			while (ps > 1 && (size.x > mWidth + 0.01f || size.y > mHeight + 0.01f))
			{
				--ps;
				mScale = (float)ps / mFontSize;
				NGUIText.fontScale = mScale;
				size = NGUIText.CalculatePrintedSize(mText);
			}
		}
		mCalculatedSize = size;
		if (mOverflow == Overflow.ResizeFreely)
		{
			int w = Mathf.Max(Mathf.CeilToInt(size.x), minWidth);
			int h = Mathf.Max(Mathf.CeilToInt(size.y), minHeight);
			if (w != mWidth || h != mHeight)
			{
				mWidth = w;
				mHeight = h;
				DimensionsChanged();
				return;
			}
		}
		else if (mOverflow == Overflow.ResizeHeight)
		{
			int h = Mathf.Max(Mathf.CeilToInt(size.y), minHeight);
			if (h != mHeight)
			{
				mHeight = h;
				DimensionsChanged();
				return;
			}
		}
		MarkAsChanged();
	}

	public override void MakePixelPerfect()
	{
		base.MakePixelPerfect();
		if (mOverflow == Overflow.ResizeFreely) ProcessText();
	}

	/// <summary>
	/// The [url=...] link under a world position, laying the text out from the top-left of the
	/// label with the plain metric; null when there is none.
	/// </summary>
	public string GetUrlAtPosition(Vector3 worldPos)
	{
		if (string.IsNullOrEmpty(mText) || mText.IndexOf("[url=") < 0) return null;
		Vector3 local = cachedTransform.InverseTransformPoint(worldPos);
		Vector3[] c = localCorners;
		// The alignment setting is ignored here, so every line starts at the left edge; NGUI
		// offsets centred or right-aligned lines, so on such labels the link found can differ from
		// the one drawn.
		float px = local.x - c[0].x;
		float py = c[1].y - local.y;
		UpdateNGUIText();
		float lineHeight = mFontSize * mScale + mSpacingY;
		if (px < 0f || py < 0f || lineHeight <= 0f) return null;
		int targetLine = Mathf.FloorToInt(py / lineHeight);

		string url = null;
		int line = 0;
		float x = 0f;
		for (int i = 0; i < mText.Length; ++i)
		{
			char ch = mText[i];
			if (ch == '[')
			{
				if (string.CompareOrdinal(mText, i, "[url=", 0, 5) == 0)
				{
					int end = mText.IndexOf(']', i);
					if (end > i)
					{
						url = mText.Substring(i + 5, end - i - 5);
						i = end;
						continue;
					}
				}
				else if (string.CompareOrdinal(mText, i, "[/url]", 0, 6) == 0)
				{
					url = null;
					i += 5;
					continue;
				}
				else
				{
					int end = mText.IndexOf(']', i);
					if (end > i && NGUIText.StripSymbols(mText.Substring(i, end - i + 1)).Length == 0)
					{
						i = end;
						continue;
					}
				}
			}
			if (ch == '\n')
			{
				++line;
				x = 0f;
				if (line > targetLine) return null;
				continue;
			}
			float w = NGUIText.GetGlyphWidth(ch);
			// A line breaks at the first glyph that would pass the box width. NGUI's word wrap
			// breaks at spaces instead, so near a line's end the link found here can be a line off
			// from NGUI's.
			if (x > 0f && x + w > NGUIText.rectWidth)
			{
				++line;
				x = 0f;
			}
			if (line == targetLine && px >= x && px < x + w) return url;
			if (line > targetLine) return null;
			x += w;
		}
		return null;
	}

	protected override void OnStart()
	{
		base.OnStart();
		ProcessText();
	}
}
