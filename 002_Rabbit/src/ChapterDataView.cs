/*
 * Shows one scenario chapter entry. Init stores the master record and fills the color, title,
 * number label and image, while SettingBadge turns the new and side-story markers on or off from
 * API flags. TweenPlayForawrd and TweenPlayReverse drive a transform, width and alpha tween
 * together. The forward call stores this view's transform in tmpFron, and the reverse call tweens
 * from it, so a reverse call depends on an earlier forward call. The forward call raises the depth
 * of a UIPanel on the tween object, and the reverse call destroys that panel when it finishes.
 */
using System;
using UnityEngine;

public class ChapterDataView : BaseDataView
{
	public Animator subIconAnimator;

	public ColorComponent colorComponent;

	public int chapterId;

	public UILabel lblTitle;

	public UILabel lblChapterNo;

	public UISprite spIndexLabel;

	public GameObject spNewBadge;

	public GameObject objSideStory;

	public GameImageView chapterImage;

	public ButtonComponent selectBtn;

	public TweenWidth twWidth;

	public TweenAlpha twAlpha;

	public TweenTransform twTransform;

	private Transform tmpFron;

	public MstScenarioChapterData mstChapterData
	{
		get;
		private set;
	}

	public bool isAnimSubIcon
	{
		get;
		private set;
	}

	public void Init(MstScenarioChapterData mstChapterData)
	{
		chapterId = mstChapterData.chapterId;
		this.mstChapterData = mstChapterData;
		isAnimSubIcon = false;
		SetChapterInfo();
	}

	public void SettingBadge(AppData infoData)
	{
		// Any nonzero flag counts as set, so a new_flg of 2 still shows the badge.
		int newFlag = infoData["new_flg"];
		bool isNew = newFlag != 0;
		int sideFlag = infoData["side_flg"];
		bool isSideStory = sideFlag != 0;
		UtilComponent.SetActive(spNewBadge, isNew);
		UtilComponent.SetActive(objSideStory, isSideStory);
	}

	private void SetChapterInfo()
	{
		// The SUB1 color is read from the part master for this chapter's partId, so that part must
		// exist in Cache.mst.scenarioPart.
		colorComponent.Init(new System.Collections.Generic.Dictionary<COLOR_TYPE, Color>
		{

			{
				COLOR_TYPE.SUB1,
				Cache.mst.scenarioPart[mstChapterData.partId].subCol
			}
		});
		UtilComponent.SetLabel(lblTitle, mstChapterData.chapterName);

		// サブストーリーの場合「No.x」表記で出さない
		if (2 == mstChapterData.mstPartData.partType)
		{
			UtilComponent.SetLabel(lblChapterNo, mstChapterData.chapterSubName);
		}
		else
		{
			// Every part type other than 2 formats chapterNo through the CHAPTER_NO message.
			UtilComponent.SetLabel(lblChapterNo, string.Format(MST_MESSAGE.STORY.CHAPTER_NO, mstChapterData.chapterNo));
		}

		if (!(chapterImage == null))
		{
			chapterImage.LoadImageName(mstChapterData.chapterImageName);
		}
	}

	/// <summary>
	/// Sets the flag that Init clears, so a caller can poll isAnimSubIcon to learn that the
	/// sub-icon appearance has been reported for the current chapter.
	/// </summary>
	public void AnimEventApearedSubIcon()
	{
		isAnimSubIcon = true;
	}

	/// <summary>
	/// On the normal path only the viewSubIcon trigger fires. On the skip path only the isSkip bool
	/// is set, and the trigger is never fired.
	/// </summary>
	public void ViewSubStoryIcon(bool isSkip = false)
	{
		if (!isSkip)
		{
			subIconAnimator.SetTrigger("viewSubIcon");
		}
		else
		{
			subIconAnimator.SetBool("isSkip", isSkip);
		}
	}

	public void TweenPlayForawrd(Transform to, int toWidth, Action callback)
	{
		// The tween object is deactivated while its panel is added and re-depthed, then activated
		// again.
		UtilComponent.SetActive(twTransform.gameObject, false);
		UIPanel uIPanel = twTransform.GetComponent<UIPanel>();
		if (uIPanel == null)
		{
			uIPanel = twTransform.gameObject.AddComponent<UIPanel>();
		}
		// The depth is added to rather than set, so if forward runs again before reverse has
		// removed the panel, a further +7 stacks on the existing panel.
		uIPanel.depth += 7;
		UtilComponent.SetActive(twTransform.gameObject, true);
		// Remembers the start point that TweenPlayReverse tweens back from.
		tmpFron = base.transform;
		twWidth.to = toWidth;
		twTransform.SetOnFinished(delegate
		{
			callback();
		});
		PlayTweenAnimation(tmpFron, to, true);
	}

	public void TweenPlayReverse(Transform to, Action callback)
	{
		// Clears the handlers first so the forward call's callback does not also run when the
		// reverse tween ends.
		twTransform.onFinished.Clear();
		twTransform.SetOnFinished(delegate
		{
			UIPanel panel = twTransform.GetComponent<UIPanel>();
			if (panel != null)
			{
				UnityEngine.Object.Destroy(panel);
			}
			// Clears the handlers again once this run is done, leaving no handler behind for a
			// later tween.
			twTransform.onFinished.Clear();
			callback();
		});
		PlayTweenAnimation(tmpFron, to, false);
	}

	private void PlayTweenAnimation(Transform from, Transform to, bool isForward)
	{
		// If either tween is missing, nothing plays and the finished callback passed to the
		// forward or reverse call never runs.
		if (!(twTransform == null) && !(twWidth == null))
		{
			twTransform.from = from;
			twTransform.to = to;
			twTransform.Play(isForward);
			twWidth.Play(isForward);
			twAlpha.Play(isForward);
		}
	}

	private void ChangeSprite()
	{
		spIndexLabel.MarkAsChanged();
	}
}
