// Stand-in for NGUI (TypewriterEffect): written from the game's callers, not from NGUI's source.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

/// <summary>
/// Types its label's text out, charsPerSecond characters a second (with pauses after sentence ends
/// and new lines); colour and link tags appear whole. myText (the game's own addition) sets the
/// full text and starts typing it again. onFinished runs when everything is shown.
/// </summary>
[RequireComponent(typeof(UILabel))]
public class TypewriterEffect : MonoBehaviour
{
	public static TypewriterEffect current;

	public int charsPerSecond = 20;
	public float fadeInTime = 0f;
	public float delayOnPeriod = 0f;
	public float delayOnNewLine = 0f;
	public UIScrollView scrollView;
	public bool keepFullDimensions = false;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	UILabel mLabel;
	string mFullText = "";
	int mCurrentOffset = 0;
	float mTime = 0f;
	float mNextChar = 0f;
	bool mReset = true;
	bool mActive = false;

	/// <summary>Is text still being typed?</summary>
	public bool isActive
	{
		get { return mActive; }
	}

	/// <summary>The full text to type; setting it starts typing it from the beginning.</summary>
	public string myText
	{
		get { return mFullText; }
		set
		{
			mFullText = value ?? "";
			mReset = true;
			mActive = true;
			enabled = true;
			if (mLabel == null) mLabel = GetComponent<UILabel>();
			if (mLabel != null) mLabel.text = "";
		}
	}

	/// <summary>Starts typing the label's current text again.</summary>
	public void ResetToBeginning()
	{
		Finish();
		mReset = true;
		mActive = true;
		mNextChar = 0f;
		mCurrentOffset = 0;
		Update();
	}

	/// <summary>Shows the whole text at once.</summary>
	public void Finish()
	{
		if (mActive)
		{
			mActive = false;
			if (!mReset)
			{
				mCurrentOffset = mFullText.Length;
				if (mLabel != null) mLabel.text = mFullText;
			}
			else if (mLabel != null && mFullText.Length > 0)
			{
				mLabel.text = mFullText;
			}
			Fire();
		}
	}

	protected virtual void OnEnable()
	{
		mReset = true;
		mActive = true;
	}

	protected virtual void OnDisable()
	{
		Finish();
	}

	void Fire()
	{
		current = this;
		try
		{
			EventDelegate.Execute(onFinished);
		}
		finally
		{
			current = null;
		}
	}

	protected virtual void Update()
	{
		if (!mActive) return;
		mTime += Time.unscaledDeltaTime;

		if (mReset)
		{
			mCurrentOffset = 0;
			mReset = false;
			if (mLabel == null) mLabel = GetComponent<UILabel>();
			if (mLabel == null)
			{
				mActive = false;
				return;
			}
			if (string.IsNullOrEmpty(mFullText)) mFullText = mLabel.text ?? "";
			mNextChar = mTime;
			mLabel.text = "";
		}

		while (mCurrentOffset < mFullText.Length && mNextChar <= mTime)
		{
			int last = mCurrentOffset;
			float delay = 1f / Mathf.Max(1, charsPerSecond);
			// a tag ([ff0000], [-], [url=...], [/url] ...) appears whole with the next character
			while (mCurrentOffset < mFullText.Length && mFullText[mCurrentOffset] == '[')
			{
				int end = mFullText.IndexOf(']', mCurrentOffset);
				if (end < 0 || NGUIText.StripSymbols(mFullText.Substring(mCurrentOffset, end - mCurrentOffset + 1)).Length != 0) break;
				mCurrentOffset = end + 1;
			}
			if (mCurrentOffset < mFullText.Length) ++mCurrentOffset;
			if (mCurrentOffset <= last) break;

			char c = mFullText[mCurrentOffset - 1];
			if (c == '\n')
			{
				delay += delayOnNewLine;
			}
			else if (c == '.' || c == '!' || c == '?' || c == '。' || c == '！' || c == '？')
			{
				if (mCurrentOffset == mFullText.Length || char.IsWhiteSpace(mFullText[mCurrentOffset]) || c > 127)
					delay += delayOnPeriod;
			}
			mNextChar += delay;
			mLabel.text = mFullText.Substring(0, mCurrentOffset);
		}

		if (mCurrentOffset >= mFullText.Length)
		{
			mLabel.text = mFullText;
			mActive = false;
			Fire();
		}
	}
}
