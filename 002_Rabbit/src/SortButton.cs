/*
 * A sort option button: SetButton stores its sort type, names it from the sort name table and
 * shows an icon only for types that have one. CheckSortType highlights the button when it matches
 * the active sort.
 */
using UnityEngine;

public class SortButton : BaseDataView
{
	public APP_DEFINE.SORT.CARD_SORT_TYPE sortType;

	public UILabel lblSortName;

	public bool isSelect;

	public UISprite selectSprite;

	public UISprite selectLineSprite;

	public UISprite iconSprite;

	public ButtonComponent buttonComponent;

	public void SetButton(APP_DEFINE.SORT.CARD_SORT_TYPE sortType)
	{
		this.sortType = sortType;
		if (lblSortName.text != null)
		{
			lblSortName.text = APP_DEFINE.SORT.sortNameDic[sortType];
		}
		SetIcon(sortType);
	}

	public void CheckSortType(APP_DEFINE.SORT.CARD_SORT_TYPE sortType)
	{
		isSelect = ((this.sortType != sortType) ? false : true);
		// An ATTRIBUTE button also counts as selected when the active sort is the red, blue or
		// green attribute sort, so one button covers all three.
		if (this.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE && (sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED || sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE || sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN))
		{
			isSelect = true;
		}
		if (isSelect)
		{
			selectLineSprite.color = APP_DEFINE.COLOR.colorSortSelect;
			selectSprite.alpha = 1f;
		}
		else
		{
			selectLineSprite.color = APP_DEFINE.COLOR.white;
			selectSprite.alpha = 0f;
		}
	}

	private void SetIcon(APP_DEFINE.SORT.CARD_SORT_TYPE sortType)
	{
		// Only trust, the three attribute colours and arousal count look up an icon in
		// sortIconDic; every other type hides the icon sprite.
		switch (sortType)
		{
		case APP_DEFINE.SORT.CARD_SORT_TYPE.TRUST:
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
		case APP_DEFINE.SORT.CARD_SORT_TYPE.AROUSAL_COUNT:
			UtilComponent.SetActive(iconSprite, isActive: true);
			iconSprite.spriteName = APP_DEFINE.SORT.sortIconDic[sortType];
			break;
		default:
			UtilComponent.SetActive(iconSprite, isActive: false);
			break;
		}
	}
}
