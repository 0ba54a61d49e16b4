// Stand-in for NGUI (TweenWidth): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>Tweens the width of the object's widget.</summary>
public class TweenWidth : UITweener
{
	public int from = 100;
	public int to = 100;
	public bool updateTable = false;

	UIWidget mWidget;
	UITable mTable;

	public UIWidget cachedWidget
	{
		get { if (mWidget == null) mWidget = GetComponent<UIWidget>(); return mWidget; }
	}

	public int value
	{
		get { return cachedWidget != null ? cachedWidget.width : 0; }
		set { if (cachedWidget != null) cachedWidget.width = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished)
	{
		// NGUI first copies from and to from its fromTarget and toTarget widgets when set; this
		// stub has neither.
		value = Mathf.RoundToInt(from * (1f - factor) + to * factor);
		if (updateTable)
		{
			if (mTable == null)
			{
				mTable = NGUITools.FindInParents<UITable>(gameObject);
				if (mTable == null) { updateTable = false; return; }
			}
			mTable.repositionNow = true;
		}
	}

	public static TweenWidth Begin(UIWidget widget, float duration, int width)
	{
		TweenWidth comp = UITweener.Begin<TweenWidth>(widget.gameObject, duration);
		comp.from = widget.width;
		comp.to = width;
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
