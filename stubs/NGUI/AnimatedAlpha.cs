// Stand-in for NGUI (AnimatedAlpha): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>Lets animations drive the alpha of the object's widget or panel through a float field.</summary>
[ExecuteInEditMode]
public class AnimatedAlpha : MonoBehaviour
{
	[Range(0f, 1f)] public float alpha = 1f;

	UIWidget mWidget;
	UIPanel mPanel;

	protected virtual void OnEnable()
	{
		mWidget = GetComponent<UIWidget>();
		mPanel = GetComponent<UIPanel>();
		LateUpdate();
	}

	protected virtual void LateUpdate()
	{
		if (mWidget != null) mWidget.alpha = alpha;
		if (mPanel != null) mPanel.alpha = alpha;
	}
}
