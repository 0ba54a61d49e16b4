// Stand-in for NGUI (UIDragScrollView): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>Passes the presses and drags on its object to a scroll view (the one above when not set).</summary>
public class UIDragScrollView : MonoBehaviour
{
	public UIScrollView scrollView;

	protected virtual void Start()
	{
		// a scroll view without a panel (such as a blank placeholder) can't scroll; the one above is used
		if (scrollView == null || scrollView.panel == null) scrollView = NGUITools.FindInParents<UIScrollView>(gameObject);
	}

	protected virtual void OnPress(bool pressed)
	{
		if (scrollView != null && enabled && NGUITools.GetActive(gameObject)) scrollView.Press(pressed);
	}

	protected virtual void OnDrag(Vector2 delta)
	{
		if (scrollView != null && NGUITools.GetActive(this)) scrollView.Drag(delta);
	}

	protected virtual void OnScroll(float delta)
	{
		if (scrollView != null && NGUITools.GetActive(this)) scrollView.Scroll(delta);
	}
}
