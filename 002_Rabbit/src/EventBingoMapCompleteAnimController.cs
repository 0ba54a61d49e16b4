using UnityEngine;
using System;

/// <summary>
/// Map-complete version of the complete animation. Init reads the selected character's first map
/// reward, shows it as a character image when imageView is set, and triggers the animator.
/// </summary>
public class EventBingoMapCompleteAnimController : ContentsBehaviour
{
	public Animator mainAnimator;
	public GameImageView imageView;

	public bool isAction = false;
	protected Action endAction = null;

	public void Init (Action endAction = null) {
		this.isAction = true;
		this.endAction = endAction;

		AppMgrs.scene.SetFullScreen (true);
		var charaSelectId = BingoEventData.instance.charaSelectId;
		// このAPI内に含まれる該当報酬は１つのみの想定
		ItemApiData apiData = Cache.mst.bingoData[BingoEventData.instance.eventId].mapCompleteRewardDic[charaSelectId][0];

		if(imageView != null) {
			imageView.LoadCharaImage (apiData.itemId);
		}

		this.mainAnimator.SetTrigger ("StartAnim");
	}

	public void OnEndAnimation () {
		// The end callback runs before isAction is cleared and full screen is left.
		if(endAction != null) {
			endAction();
		}
		this.isAction = false;

		UtilComponent.SetActive (gameObject, false);

		AppMgrs.scene.SetFullScreen (false);
	}
}
