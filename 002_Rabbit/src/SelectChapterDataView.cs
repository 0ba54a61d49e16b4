/*
 * Chapter entry that adds a MAIN/SIDE tag and a selection state. SelectionBtn adds a UIPanel with
 * +3 depth to this object. NonSelectionBtn clears the flag and destroys the UIPanel found on
 * twTransform's object.
 */
using System;
using UnityEngine;

public class SelectChapterDataView : ChapterDataView
{
	[Header("SelectChapterDataView")]
	public UILabel lblChapterType;

	public UISprite spTypeColor;

	public ButtonComponent selectButtonComponent;

	public Color colorMain;

	public Color colorSide;

	private bool isSelect;

	private bool isMain;

	public void InitSelectButton(int chapterType)
	{
		// Only type 1 counts as main; any other value shows SIDE with colorSide.
		isMain = (chapterType == 1);
		string text = "MAIN";
		UtilComponent.SetSprite(spTypeColor, colorMain);
		if (!isMain)
		{
			text = "SIDE";
			UtilComponent.SetSprite(spTypeColor, colorSide);
		}
		UtilComponent.SetLabel(lblChapterType, text);
	}

	public void SelectionBtn()
	{
		// The isSelect guard keeps repeated selections from stacking more depth.
		if (!isSelect)
		{
			isSelect = true;
			UtilComponent.SetActive(base.gameObject, false);
			UIPanel uIPanel = base.gameObject.GetComponent<UIPanel>();
			if (uIPanel == null)
			{
				uIPanel = base.gameObject.AddComponent<UIPanel>();
			}
			uIPanel.depth += 3;
			UtilComponent.SetActive(base.gameObject, true);
		}
	}

	public void NonSelectionBtn()
	{
		isSelect = false;
		if (!(twTransform == null))
		{
			UIPanel panel = twTransform.GetComponent<UIPanel>();
			if (panel != null)
			{
				UnityEngine.Object.Destroy(panel);
			}
		}
	}
}
