// Stand-in for NGUI (UIEventTrigger): written from the game's callers, not from NGUI's source.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Runs EventDelegate lists on the event messages its object receives.</summary>
public class UIEventTrigger : MonoBehaviour
{
	public static UIEventTrigger current;

	public List<EventDelegate> onHoverOver = new List<EventDelegate>();
	public List<EventDelegate> onHoverOut = new List<EventDelegate>();
	public List<EventDelegate> onPress = new List<EventDelegate>();
	public List<EventDelegate> onRelease = new List<EventDelegate>();
	public List<EventDelegate> onSelect = new List<EventDelegate>();
	public List<EventDelegate> onDeselect = new List<EventDelegate>();
	public List<EventDelegate> onClick = new List<EventDelegate>();
	public List<EventDelegate> onDoubleClick = new List<EventDelegate>();
	public List<EventDelegate> onDragStart = new List<EventDelegate>();
	public List<EventDelegate> onDragEnd = new List<EventDelegate>();
	public List<EventDelegate> onDragOver = new List<EventDelegate>();
	public List<EventDelegate> onDragOut = new List<EventDelegate>();
	public List<EventDelegate> onDrag = new List<EventDelegate>();

	void Run(List<EventDelegate> list)
	{
		if (current != null || !enabled) return;
		current = this;
		// NGUI clears current only after the delegates return, but this stub clears it in a
		// finally block, so a delegate that throws doesn't leave every later trigger returning
		// early.
		try
		{
			EventDelegate.Execute(list);
		}
		finally
		{
			current = null;
		}
	}

	void OnHover(bool isOver) { Run(isOver ? onHoverOver : onHoverOut); }
	void OnPress(bool pressed) { Run(pressed ? onPress : onRelease); }
	void OnSelect(bool selected) { Run(selected ? onSelect : onDeselect); }
	void OnClick() { Run(onClick); }
	void OnDoubleClick() { Run(onDoubleClick); }
	void OnDragStart() { Run(onDragStart); }
	void OnDragEnd() { Run(onDragEnd); }
	void OnDragOver(GameObject go) { Run(onDragOver); }
	void OnDragOut(GameObject go) { Run(onDragOut); }
	void OnDrag(Vector2 delta) { Run(onDrag); }
}
