/*
 * Lets the user choose how many of one recovery item to use, and shows the life before and after
 * along with the item's details. SetData supplies the item, the current life and the maximum life.
 * ViewActionPrep caps the count and fills the view, and SetSelectCount keeps the count, the arrow
 * shadows and the preview in step. OnCure checks the choice and passes the count to decideAction.
 */
using UnityEngine;
using UniRx;

public class CureItemCountSelectDialogController : BaseDialogController
{
	[SerializeField]
	private GameImageView imageView;
	[SerializeField]
	private UILabel haveCountLabel;
	[SerializeField]
	private UILabel nameLabel;
	[SerializeField]
	private UILabel termLabel;
	[SerializeField]
	private UILabel selectCountLabel;
	[SerializeField]
	private UILabel cureButtonLabel;
	[SerializeField]
	private UIGrid nameRepositionGrid;
	[SerializeField]
	private GameObject rightButtonObj;
	[SerializeField]
	private GameObject rightShadowObj;
	[SerializeField]
	private GameObject leftButtonObj;
	[SerializeField]
	private GameObject leftShadowObj;
	[SerializeField]
	private GameObject oaverObj;
	[SerializeField]
	private UILabel overLabel;
	[SerializeField]
	private GameObject normalLifeObj;
	[SerializeField]
	private GameObject eventLifeObj;
	[SerializeField]
	private UILabel currentLifeLabel;
	[SerializeField]
	private UILabel afterCureLifeLabel;

	public override string Path { get { return "Prefabs/Dialog/CureItemCountSelectDialog"; } }

	private UserCureItemData userCureItemData;
	private int maxLife;
	private int currentLife;
	private int maxSelectCount;
	private int currentSelectCount;

	// 動的にDialog上で使用するデータを作成する
	public override DialogController SetData(params object[] args)
	{
		this.userCureItemData = GetArgs<UserCureItemData>(0, args);
		this.currentLife = GetArgs<int>(1, args);
		this.maxLife = GetArgs<int>(2, args);
		return this;
	}

	protected override void ViewActionPrep()
	{
		// The cap is the number of items needed to reach the maximum, rounded up, but no more than
		// the items held. With maximum 100, current 40 and 25 per item, 60 / 25 = 2.4 rounds up to
		// 3; holding only 2 items makes the cap 2.
		int needCure = this.maxLife - this.currentLife;
		int count = Mathf.CeilToInt((float)needCure / (float)CalculatingFormula.CureLifeParam(this.userCureItemData.mstCureItemData));
		this.maxSelectCount = count >= this.userCureItemData.itemCount ? this.userCureItemData.itemCount : count;
		MstCureItemData data = this.userCureItemData.mstCureItemData;
		UtilComponent.SetLabel(lblTitle, MST_MESSAGE.ITEM.CURE_ITEM_COUNT_SELECT_TITLE);
		UtilComponent.SetLabel(cureButtonLabel, MST_MESSAGE.ITEM.SELECT_CURE_VIEW_CURE);
		UtilComponent.SetLabel(overLabel, MST_MESSAGE.ITEM.SELECT_CURE_VIEW_OVER_LIFE);
		// Exactly one of the normal and event life icons is shown, chosen by whether the item is
		// an event item.
		UtilComponent.SetActive(this.normalLifeObj, !(data.itemType == APP_DEFINE.ITEM.CURE_ITEM_TYPE.EVENT));
		UtilComponent.SetActive(this.eventLifeObj, (data.itemType == APP_DEFINE.ITEM.CURE_ITEM_TYPE.EVENT));
		UtilComponent.SetLabel(this.currentLifeLabel, this.currentLife);
		this.imageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_CURE;
		this.imageView.LoadImage(data.itemId);
		UtilComponent.SetLabel(this.haveCountLabel, string.Format(MST_MESSAGE.ITEM.SELECT_CURE_VIEW_COUNT_FORMAT, this.userCureItemData.itemCount));
		string addMent = string.Empty;
		var type = data.cureType;
		switch (type)
		{
			case APP_DEFINE.ITEM.CURE_TYPE.MAX: {
					addMent = MST_MESSAGE.ITEM.SELECT_CURE_VIEW_ALL_CURE;
				}
				break;
			case APP_DEFINE.ITEM.CURE_TYPE.PERCENT:
			case APP_DEFINE.ITEM.CURE_TYPE.FIXED:
			{
					addMent = string.Format(MST_MESSAGE.ITEM.SELECT_CURE_VIEW_CURE_FORMAT, CalculatingFormula.CureLifeParam(data));
				}
				break;
		}
		UtilComponent.SetLabel(this.nameLabel, string.Format(MST_MESSAGE.ITEM.SELECT_CURE_VIEW_NAME_FORMAT, data.itemName, addMent));
		// Items tied to an event show that event's close date; other items hide the term line.
		if (data.eventId > 0) {
			UtilComponent.SetActive(this.termLabel, true);
			MstEventData eventData = Cache.mst.mstEventData[data.eventId];
			string closeDateStr = eventData.closeDate.ConvertFromLanguage().ToString(MST_MESSAGE.FORMAT.DATE_FORMAT_SHORT);
			UtilComponent.SetLabel(this.termLabel, string.Format(MST_MESSAGE.ITEM.SELECT_CURE_VIEW_TERM_FORMAT, closeDateStr));
		} else {
			UtilComponent.SetActive(this.termLabel, false);
		}
		this.nameRepositionGrid.Reposition();
		// Items of the MAX type always use a count of 1, so their arrows are hidden and the
		// over-limit notice is off.
		UtilComponent.SetActive(this.rightButtonObj, !(type == APP_DEFINE.ITEM.CURE_TYPE.MAX));
		UtilComponent.SetActive(this.leftButtonObj, !(type == APP_DEFINE.ITEM.CURE_TYPE.MAX));
		switch (type)
		{
			case APP_DEFINE.ITEM.CURE_TYPE.MAX: {
					this.currentSelectCount = 1;
					UtilComponent.SetLabel(this.selectCountLabel, 1);
					UtilComponent.SetActive(this.oaverObj, false);
				}
				break;
			case APP_DEFINE.ITEM.CURE_TYPE.PERCENT:
			case APP_DEFINE.ITEM.CURE_TYPE.FIXED:
			{
					SetSelectCount(1);
				}
				break;
		}
		ViewPreped();
	}

	private void SetSelectCount(int count)
	{
		this.currentSelectCount = count;
		UtilComponent.SetLabel(this.selectCountLabel, count);
		// The left shadow shows at 1 and the right shadow at the cap, marking the ends the arrow
		// buttons will not go past.
		UtilComponent.SetActive(this.leftShadowObj, count == 1);
		UtilComponent.SetActive(this.rightShadowObj, count == this.maxSelectCount);
		int afterCureLife = CalculatingFormula.CureLifeParam(this.userCureItemData.mstCureItemData) * count;
		// The preview is capped at the maximum. With 25 per item, count 3 and current 40, 75 + 40
		// = 115 exceeds 100, so the over notice shows and the label reads 100.
		bool isOver = (afterCureLife + this.currentLife) > this.maxLife;
		UtilComponent.SetActive(this.oaverObj, isOver);
		UtilComponent.SetLabel(this.afterCureLifeLabel, !isOver ? afterCureLife + this.currentLife : this.maxLife);
	}

	public void OnRight()
	{
		if (this.currentSelectCount < this.maxSelectCount)
		{
			SetSelectCount(this.currentSelectCount + 1);
		}
	}

	public void OnLeft()
	{
		if (this.currentSelectCount > 1)
		{
			SetSelectCount(this.currentSelectCount - 1);
		}
	}

	public void OnCure()
	{
		// Using the item at full life is refused with a message.
		if (this.currentLife >= this.maxLife) {
			DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.SHOP.SHOP_MAX_LIFE);
			return;
		}
		int cure = CalculatingFormula.CureLifeParam(this.userCureItemData.mstCureItemData);
		// after is how far the chosen count would go past the maximum, and only an overshoot
		// larger than one item's worth is refused. With 25 per item, current 40 and maximum 100,
		// count 4 overshoots by 40 and shows the notice.
		int after = cure * this.currentSelectCount + this.currentLife - this.maxLife;
		if (after > cure)
		{
			DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.ITEM.USE_CURE_ITEM_NOTICE);
			return;
		}
		if (this.decideAction != null) {
			// The chosen count is passed to decideAction before the dialog hides.
			this.decideAction(this.currentSelectCount);
		}
		Hide();
	}
}
