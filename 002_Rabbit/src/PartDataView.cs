/*
 * Banner for one scenario part. The first Init loads the background and text images by part id,
 * sets the widget width and binds the button. The second Init stores the part master and the badge
 * type from the JSON, then calls the first with the current widget width and a null callback.
 */
using System;
using UnityEngine;
using static APP_DEFINE.FILE;

public class PartDataView : BaseDataView
{
	[SerializeField]
	private GameImageView backImage;

	[SerializeField]
	private GameImageView viewText;

	[SerializeField]
	private ButtonComponent button;

	[SerializeField]
	private UIWidget widget;

	public void Init(int partId, int width, Action buttonCallback)
	{
		backImage.imageType = IMAGE_TYPE.STORY_PART_BACK;
		backImage.LoadImage(partId);
		viewText.imageType = IMAGE_TYPE.STORY_PART_TEXT;
		viewText.LoadImage(partId);
		widget.width = width;
		button.BtnInit(buttonCallback);
	}

	/// <summary>
	/// Part master and badge when the banner is built from a part-list entry (StoryPartChangeModalController).
	/// </summary>
	public MstScenarioPartData mPartData;
	public APP_DEFINE.STORY.PART_BADGE_TYPE badgeType;
	/// <summary>
	/// Exposes the private button so callers can bind it themselves.
	/// </summary>
	public ButtonComponent selectButton { get { return button; } }

	public void Init(MstScenarioPartData partData, AppData json)
	{
		mPartData = partData;
		// badge_type is cast to int and then converted to the badge enum.
		badgeType = UtilComponent.ConvertEnumVaule<APP_DEFINE.STORY.PART_BADGE_TYPE>((int)json["badge_type"]);
		Init(partData.partId, widget.width, null);
	}
}
