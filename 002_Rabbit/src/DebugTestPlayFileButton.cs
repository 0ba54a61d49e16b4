/*
 * A file-pick button tagged with whether it selects MIDI or MP3, with access to its controller as
 * DebugTestPlayController.
 */
using UnityEngine;

public class DebugTestPlayFileButton : DebugToolCallFileButton 
{
	public DebugTestPlayController.SELECT_ITEM select;

	private DebugTestPlayController playController{ get{return debugController as DebugTestPlayController; } }

	protected override void OnClick ()
	{
	}
}
