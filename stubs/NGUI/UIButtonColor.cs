// Stand-in for NGUI (UIButtonColor): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>
/// Colours a target widget by the button's state (normal, hover, pressed, disabled) as presses
/// and hovers arrive. Colours change at once; nothing is drawn.
/// </summary>
public class UIButtonColor : UIWidgetContainer
{
	public enum State
	{
		Normal,
		Hover,
		Pressed,
		Disabled,
	}

	public GameObject tweenTarget;
	public Color hover = new Color(225f / 255f, 200f / 255f, 150f / 255f, 1f);
	public Color pressed = new Color(183f / 255f, 163f / 255f, 123f / 255f, 1f);
	public Color disabledColor = Color.grey;
	public float duration = 0.2f;

	[System.NonSerialized] protected Color mStartingColor;
	[System.NonSerialized] protected Color mDefaultColor;
	[System.NonSerialized] protected bool mInitDone = false;
	[System.NonSerialized] protected UIWidget mWidget;
	[System.NonSerialized] protected State mState = State.Normal;

	public State state
	{
		get { return mState; }
		set { SetState(value, false); }
	}

	public Color defaultColor
	{
		get
		{
			if (!mInitDone) OnInit();
			return mDefaultColor;
		}
		set
		{
			if (!mInitDone) OnInit();
			mDefaultColor = value;
			if (mState == State.Normal) ApplyColor(value);
		}
	}

	public virtual bool isEnabled
	{
		get { return enabled; }
		set { enabled = value; }
	}

	protected virtual void Awake()
	{
		if (!mInitDone) OnInit();
	}

	protected virtual void OnInit()
	{
		mInitDone = true;
		// a target without a widget (such as a blank placeholder) leaves the colour to this object's widget
		if (tweenTarget == null || (tweenTarget.GetComponent<UIWidget>() == null && GetComponent<UIWidget>() != null)) tweenTarget = gameObject;
		mWidget = tweenTarget != null ? tweenTarget.GetComponent<UIWidget>() : null;
		mDefaultColor = mWidget != null ? mWidget.color : Color.white;
		mStartingColor = mDefaultColor;
	}

	protected virtual void OnEnable()
	{
		if (!mInitDone) OnInit();
		if (isEnabled) SetState(UICamera.IsHighlighted(gameObject) ? State.Hover : State.Normal, true);
	}

	protected virtual void OnDisable()
	{
		if (mInitDone && mWidget != null) mWidget.color = mDefaultColor;
		mState = State.Normal;
	}

	protected virtual void OnHover(bool isOver)
	{
		if (isEnabled) SetState(isOver ? State.Hover : State.Normal, false);
	}

	protected virtual void OnPress(bool isPressed)
	{
		if (!isEnabled) return;
		if (isPressed) SetState(State.Pressed, false);
		else SetState(UICamera.IsHighlighted(gameObject) ? State.Hover : State.Normal, false);
	}

	protected virtual void OnDragOver() { if (isEnabled) SetState(State.Pressed, false); }
	protected virtual void OnDragOut() { if (isEnabled) SetState(State.Normal, false); }

	/// <summary>
	/// This stub sets the colour at once and ignores both instant and duration, unlike NGUI, which
	/// tweens the target's colour over duration unless the change is instant.
	/// </summary>
	public virtual void SetState(State state, bool instant)
	{
		if (!mInitDone) OnInit();
		mState = state;
		switch (state)
		{
			case State.Hover: ApplyColor(hover); break;
			case State.Pressed: ApplyColor(pressed); break;
			case State.Disabled: ApplyColor(disabledColor); break;
			default: ApplyColor(mDefaultColor); break;
		}
	}

	protected void ApplyColor(Color c)
	{
		if (mWidget != null) mWidget.color = c;
	}

	public void ResetDefaultColor()
	{
		defaultColor = mStartingColor;
	}
}
