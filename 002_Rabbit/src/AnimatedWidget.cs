/*
 * Copies a float width and height onto an NGUI widget every frame, rounding each to whole pixels,
 * so animating the floats resizes the widget; for example, 99.6 becomes 100.
 */
using UnityEngine;

/// <summary>
/// AdNGUI's script for the Animation helper functionality.
/// </summary>

[ExecuteInEditMode]
public class AnimatedWidget : MonoBehaviour
{
	public UIWidget widget;
	[SerializeField] private float width  = 100f;
	[SerializeField] private float height = 100f;

	void Start()
	{
		if(widget != null){
			width = widget.width;
			height = widget.height;
		}
	}
	
	void Update()
	{
		if (widget != null)
		{
			widget.width  = Mathf.RoundToInt(width);
			widget.height = Mathf.RoundToInt(height);
		}
	}
}
