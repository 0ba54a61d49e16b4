/*
 * When the title animation ends, passes the event id to decideAction, if set, as a one-element
 * array, then hides the dialog.
 */
using UnityEngine;

//==============================================================================
/// <summary>
/// イベントタイトルアニメコントローラークラス.
/// </summary>
//==============================================================================
public class EventTitleAnimController : EventDialogController
{
	/// <summary>アニメ終了時の処理.</summary>
	public void AnimEventFinishAnimation()
	{
		if(decideAction != null)
		{
			decideAction(new object[]{ eventId });
		}
		Hide();
	}
}
