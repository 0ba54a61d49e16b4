/*
 * Fills an item-info cell for one appeal reward. It hides the character views and shows a quantity
 * only for non-story rewards. For the image it picks a fixed story or movie image for story
 * rewards and the item image otherwise. The got icon shows when isGet is true.
 */
using UnityEngine;

public class AppealEventRewardView : ItemInfoDataView {

	[SerializeField] UISprite spGetIcon;
	[SerializeField] GameObject _objRewardCount;

	public void SetRewardLabel(AppealEventRewardApiData appealRewardData, bool isGet = false) {
		
		UtilComponent.SetActive(this.ImageView, true);

		UtilComponent.SetActive(this.charaImageView, false);
		UtilComponent.SetActive(this.charaDataView, false);

		// Story rewards carry no count, so the count object is hidden and SetItemQuanitity is
		// skipped for them.
		UtilComponent.SetActive(_objRewardCount, !appealRewardData._isStoryReward);
		UtilComponent.SetLabel(ItemName, appealRewardData.rewardName);
		if (!appealRewardData._isStoryReward) {
			SetItemQuanitity(
				appealRewardData.dropType,
				appealRewardData.itemQuantity);
		}

		SetRewardImage(appealRewardData.rewardDropType, appealRewardData.rewardId, appealRewardData);

		// Pixel-perfect sizing runs after the image is chosen so it applies to whichever image was
		// set.
		SetPixelPerfect();
		
		UtilComponent.SetActive(spGetIcon, isGet);
	}

	/// <summary>
	/// rewardDropType and rewardId are used only on the item branch; story rewards are resolved
	/// from the flags on appealRewardData alone.
	/// </summary>
	private void SetRewardImage(APP_DEFINE.DROP_TYPE dropType, int itemId, AppealEventRewardApiData appealRewardData) {
		if (appealRewardData._isStoryReward) {
			UtilComponent.SetActive(this.ImageView, true);
			if (this.ImageView != null) {

				// _isMovie selects the movie image name, otherwise the story image name, both read
				// from the shared image-name table.
				string fileName = 
					appealRewardData._isMovie
						? APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.EVENT_APPEAL_MOVIE]
						: APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.EVENT_APPEAL_STORY];
				this.ImageView.LoadImageName(fileName, false);
				
			}
		} else {
			SetItemImage(dropType, itemId);
		}
	}
}
