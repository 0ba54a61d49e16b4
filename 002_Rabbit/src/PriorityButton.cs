/*
 * A toggle-style option button that labels itself from one of three name tables and shows as
 * selected when its configured value matches the one passed in. ButtonOn and ButtonOff keep the
 * mark colour, the active object and isButtonOn in step.
 */
using UnityEngine;

public class PriorityButton : ContentsBehaviour
{
	public APP_DEFINE.SORT.CARD_FILTER_TYPE filterType;

	public UILabel lblPriorityButtonName;

	public UISprite selectMarkSprite;

	public GameObject objActive;

	public APP_DEFINE.SORT.CARD_SORT_TYPE priorityType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;

	public APP_DEFINE.SORT.CARD_SORT_TYPE sortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;

	private bool isSelect;

	public bool isButtonOn => isSelect;

	/// <summary>
	/// The label comes from this button's own priorityType field; the parameter is only the current
	/// choice it is compared against.
	/// </summary>
	public void InitPriority(APP_DEFINE.SORT.CARD_SORT_TYPE priorityType)
	{
		UtilComponent.SetLabel(lblPriorityButtonName, APP_DEFINE.SORT.priorityNameDic[this.priorityType]);
		if (this.priorityType == priorityType)
		{
			ButtonOn();
		}
		else
		{
			ButtonOff();
		}
	}

	/// <summary>
	/// Same pattern keyed by the sortType field; the parameter holds the current sort to match.
	/// </summary>
	public void InitNormalSort(APP_DEFINE.SORT.CARD_SORT_TYPE priorityType)
	{
		UtilComponent.SetLabel(lblPriorityButtonName, APP_DEFINE.SORT.sortNameDic[sortType]);
		if (sortType == priorityType)
		{
			ButtonOn();
		}
		else
		{
			ButtonOff();
		}
	}

	public void InitFilter(APP_DEFINE.SORT.CARD_FILTER_TYPE filterType)
	{
		UtilComponent.SetLabel(lblPriorityButtonName, APP_DEFINE.SORT.filterModalNameDic[this.filterType]);
		if (this.filterType == filterType)
		{
			ButtonOn();
		}
		else
		{
			ButtonOff();
		}
	}

	/// <summary>
	/// Within this class isSelect changes only here and in ButtonOff, so isButtonOn matches the
	/// shown state.
	/// </summary>
	public void ButtonOn()
	{
		UtilComponent.SetSprite(selectMarkSprite, APP_DEFINE.COLOR.colorSortSelect);
		UtilComponent.SetActive(objActive, isActive: true);
		isSelect = true;
	}

	public void ButtonOff()
	{
		UtilComponent.SetSprite(selectMarkSprite, APP_DEFINE.COLOR.colorSortNonSelect);
		UtilComponent.SetActive(objActive, isActive: false);
		isSelect = false;
	}
}
