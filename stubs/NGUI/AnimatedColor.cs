// Stand-in for NGUI (AnimatedColor): written from the game's callers, not from NGUI's source.
using UnityEngine;

/// <summary>Lets animations drive the colour of the object's widget through a Color field.</summary>
[ExecuteInEditMode]
[RequireComponent(typeof(UIWidget))]
public class AnimatedColor : MonoBehaviour
{
	public Color color = Color.white;

	UIWidget mWidget;

	protected virtual void OnEnable()
	{
		mWidget = GetComponent<UIWidget>();
		LateUpdate();
	}

	protected virtual void LateUpdate()
	{
		if (mWidget != null) mWidget.color = color;
	}
}
