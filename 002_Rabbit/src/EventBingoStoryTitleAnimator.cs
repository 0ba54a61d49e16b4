/*
 * Title dialog whose finish-animation call invokes the decide action with empty arguments.
 */
using UnityEngine;

public class EventBingoStoryTitleAnimator : EventDialogController{	
	public void AnimEventFinishAnimation() {
		if(decideAction != null) {
			decideAction(new object[0]);
		}
	}
}
