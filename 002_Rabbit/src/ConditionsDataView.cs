/*
 * Displays one unlock condition of a story. Init wraps the data in UnlockConditionApiData and
 * picks a layout from the condition group. Rank, live and story use the default icon, with a
 * sprite named after the group, and take their text from SetConditionsInfo. ITEM and EVENT switch
 * to their own icon objects and compare a stock count from Cache.storySelectData with the required
 * "count". SetConditionsInfo is virtual so subclasses can rewrite the message. The owner calls
 * IsConditionsClaer and SetItemSprite after Init to mark the cleared state and set the item
 * sprites.
 */
using UnityEngine;
using static APP_DEFINE.MST_UNLOCK;

public class ConditionsDataView : BaseDataView
{
	public GameObject objDefalutIcon;

	public GameObject objItemIcon;

	public UISprite spDefalutClear;

	public UISprite spDefalutNotClear;

	public UISprite spItemClear;

	public UISprite spItemNotClear;

	public Transform transItemClear;

	public Transform transItemNotClear;

	public UILabel lblUnlockMessage;

	public UnlockConditionApiData unlockcConditionData;

	[Header("イベントアイテム")]
	public GameObject objEventItemIcon;

	public GameImageView imageViewEventItem;

	public GameImageView imageViewEventItemShadow;

	public Transform transEventClear;

	public Transform transEventNotClear;

	public TweenPosition twEventItem;

	public UILabel lblEventUnlockMessage;

	public void Init(AppData appData)
	{
		// Wraps the raw API data, then follows the same path as the other overload.
		Init(new UnlockConditionApiData(appData));
	}

	public void Init(UnlockConditionApiData unlockConditionApiData)
	{
		unlockcConditionData = unlockConditionApiData;
		SetConditionsIcon();
	}

	/// <summary>
	/// Only the clear markers are toggled here; the not-clear sprites keep their current state.
	/// </summary>
	public void IsConditionsClaer(bool isClear)
	{
		UtilComponent.SetActive(spDefalutClear, isClear);
		UtilComponent.SetActive(transItemClear, isClear);
	}

	private void SetConditionsIcon()
	{
        // The group name fills the placeholder, so group RANK gives "release_rank_icon".
        const string   fileName = "release_{0}_icon";
        const string checkIconFileName = "release_check_icon";
		string name = string.Empty;
		switch (unlockcConditionData.conditionGroup)
		{
		case CONDITION_GROUP.RANK:
			name = "rank";
			break;
		case CONDITION_GROUP.LIVE:
			name = "live";
			break;
		case CONDITION_GROUP.STORY:
			name = "story";
			break;
		// STYLE leaves name empty, which makes the not-clear sprite name "release__icon".
		case CONDITION_GROUP.STYLE:
			// 未使用の項目
			break;
		case CONDITION_GROUP.ITEM:
			SetItemConditionIcon();
			// ITEM and EVENT return early, so objDefalutIcon is not activated and
			// SetConditionsInfo is never called for them.
			return;
		case CONDITION_GROUP.EVENT:
			SetEventItemConditionIcon();
			return;
		}
		UtilComponent.SetActive(objDefalutIcon, true);
		UtilComponent.SetSprite(spDefalutClear, checkIconFileName);
		UtilComponent.SetSprite(spDefalutNotClear, string.Format(fileName, name));
		SetConditionsInfo();
	}

	private void SetItemConditionIcon()
	{
		UtilComponent.SetActive(objDefalutIcon, false);
		UtilComponent.SetActive(objItemIcon, true);
		UtilComponent.SetActive(objEventItemIcon, false);
		// The count is read for the last viewed part, so storyItemCountDic must hold that part id.
		// For example, owning 3 with a count of 3 counts as cleared.
		bool isCleared = Cache.storySelectData.storyItemCountDic[Cache.kvsUser.lastViewPartId] >= unlockcConditionData.appData["count"];
		UtilComponent.SetActive(transItemClear, isCleared);
		UtilComponent.SetActive(transItemNotClear, !isCleared);
		if (isCleared)
		{
			UtilComponent.SetLabel(lblUnlockMessage, MST_MESSAGE.STORY.UNLOCK);
		}
		else
		{
            UtilComponent.SetLabel(lblUnlockMessage, unlockcConditionData.unlockMessage);
        }
	}

	private void SetEventItemConditionIcon()
	{
		UtilComponent.SetActive(objDefalutIcon, false);
		UtilComponent.SetActive(objItemIcon, false);
		UtilComponent.SetActive(objEventItemIcon, true);
		int eventItemId = unlockcConditionData.appData["item_id"];
		// A missing item id counts as 0 in stock, so any required count of 1 or more stays
		// uncleared.
		int stockCount = (!Cache.storySelectData.stockEventItemCountDic.ContainsKey(eventItemId)) ? 0 : Cache.storySelectData.stockEventItemCountDic[eventItemId];
		bool isCleared = stockCount >= unlockcConditionData.appData["count"];
		imageViewEventItem.LoadImageName(Cache.mst.eventItem[eventItemId].imageUrl);
		UtilComponent.SetActive(transEventClear, isCleared);
		UtilComponent.SetActive(transEventNotClear, !isCleared);
		// The position tween runs only when the condition is cleared.
		twEventItem.enabled = isCleared;
		if (isCleared)
		{
			// Cleared text goes to lblUnlockMessage, but uncleared text goes to
			// lblEventUnlockMessage.
			UtilComponent.SetLabel(lblUnlockMessage, MST_MESSAGE.STORY.UNLOCK);
		}
		else
		{
			// The shadow image loads the same image URL as the main event item image.
			imageViewEventItemShadow.LoadImageName(Cache.mst.eventItem[eventItemId].imageUrl);
			UtilComponent.SetActive(imageViewEventItemShadow, true);
			UtilComponent.SetLabel(lblEventUnlockMessage, unlockcConditionData.unlockMessage);
		}
	}

	/// <summary>
	/// 開放条件の取得
	/// DBに保存されている開放メッセージはタイトル情報が欠落しているのでその情報を詰めている
	/// </summary>
	protected virtual void SetConditionsInfo()
	{
		// The base version shows the master unlock message unchanged.
		UtilComponent.SetLabel(lblUnlockMessage, unlockcConditionData.unlockMessage);
    }

	public void SetItemSprite(string clearfileName, string notClearfileName)
	{
		UtilComponent.SetSprite(spItemClear, clearfileName);
		UtilComponent.SetSprite(spItemNotClear, notClearfileName);
	}
}
