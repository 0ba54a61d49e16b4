// Stand-in for NGUI (TweenAlpha): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>Tweens the alpha of the object's widget or panel.</summary>
public class TweenAlpha : UITweener
{
	[Range(0f, 1f)] public float from = 1f;
	[Range(0f, 1f)] public float to = 1f;

	bool mCached = false;
	UIRect mRect;
	float mValue = 1f;

	void Cache()
	{
		mCached = true;
		// NGUI also tweens a SpriteRenderer, Light or material here; this stub seeks only a
		// UIRect, otherwise keeping alpha in mValue alone.
		mRect = GetComponent<UIRect>();
		if (mRect == null) mRect = GetComponentInChildren<UIRect>();
		if (mRect != null) mValue = mRect.alpha;
	}

	public float value
	{
		get
		{
			if (!mCached) Cache();
			return mRect != null ? mRect.alpha : mValue;
		}
		set
		{
			if (!mCached) Cache();
			mValue = value;
			if (mRect != null) mRect.alpha = value;
		}
	}

	[System.Obsolete("Use 'value' instead")]
	public float alpha { get { return value; } set { this.value = value; } }

	protected override void OnUpdate(float factor, bool isFinished)
	{
		value = Mathf.Lerp(from, to, factor);
	}

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = UITweener.Begin<TweenAlpha>(go, duration);
		comp.from = comp.value;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}

	public override void SetStartToCurrentValue() { from = value; }
	public override void SetEndToCurrentValue() { to = value; }
}
