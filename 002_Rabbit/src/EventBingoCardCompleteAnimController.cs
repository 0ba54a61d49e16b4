/*
 * Plays the all-cards-complete animation for the selected character's reward. Init marks it
 * running, switches to full screen, shows the first reward's image and triggers the animator.
 * OnEndAnimation clears the flag, hides the object and leaves full screen.
 */
using UnityEngine;

public class EventBingoCardCompleteAnimController : ContentsBehaviour
{
	[SerializeField] Animator mainAnimator = null;
	[SerializeField] GameImageView imageView = null;

	[SerializeField] bool isAction = false;
	public bool IsAction
	{
		get { return this.isAction; }
	}

	public void Init () {
		this.isAction = true;

		AppMgrs.scene.SetFullScreen (true);

		var charaSelectId = BingoEventData.instance.charaSelectId;
		// このAPI内に含まれる該当報酬は１つのみの想定
		ItemApiData apiData = Cache.mst.bingoData[BingoEventData.instance.eventId].allCompleteRewardDic[charaSelectId][0];
		// Character and secret-character rewards use the small icon type of their kind; any other
		// drop type loads an item image.
		switch(apiData.dropType) {
			case APP_DEFINE.DROP_TYPE.CHARA:
				this.imageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S;
				this.imageView.LoadCharaImage(apiData.itemId, false);
				break;
			case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
				this.imageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.SECRET_CHARA_ICON_S;
				this.imageView.LoadCharaImage(apiData.itemId, false);
				break;
			default:
				this.imageView.LoadItemImage(apiData.itemId);
				break;
		}

		this.mainAnimator.SetTrigger ("StartAnim");
	}

	public void OnEndAnimation () {
		this.isAction = false;
		
		UtilComponent.SetActive (gameObject, false);

		AppMgrs.scene.SetFullScreen (false);
	}
}
