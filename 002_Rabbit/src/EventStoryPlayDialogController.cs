/*
 * Calls the decide action, when one is set, without hiding the dialog.
 */
using UnityEngine;

public class EventStoryPlayDialogController : BaseDialogController
{
	public void OnDone()
	{
		if (decideAction != null)
		{
			decideAction();
		}

	}
}
