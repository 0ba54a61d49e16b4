/*
 * Empty handlers for UI event messages sent by name (hover, press, click, drag, input, key and
 * others), so this object receives them without acting on them.
 */
using UnityEngine;

public class OtoNGUIDebug : MonoBehaviour
{
	public void OnHover (bool isOver)
	{
	}

	public void OnPress (bool isDown)
	{
	}

	public void OnSelect (bool selected)
	{
	}

	public void OnClick ()
	{
	}

	public void OnDoubleClick ()
	{
	}

	public void OnDrag (Vector2 delta)
	{
	}

	public void OnDrop (GameObject drag)
	{
	}

	public void OnInput (string text)
	{
	}

	public void OnTooltip (bool show)
	{
	}

	public void OnScroll (float delta)
	{
	}

	public void OnKey (KeyCode key)
	{
	}
	
	public void OnActivate (bool isActive)
	{
	}
		
}
