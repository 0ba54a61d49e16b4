/*
 * Shows a career count with grouping and its unit, such as 1234 as 1,234 followed by the unit,
 * plus the item when one is given.
 */
using UnityEngine;

public class ManagerCareerLoginBonusItemInfoDataView : ItemInfoDataView 
{
	[SerializeField]
	private UILabel careerLabel;

	//
	// Public Methods
	//
	public void SetCareerBonusData(int careerCount, ItemApiData itemApiData)
	{
		careerLabel.SetLabel(string.Format("{0:#,0}{1}", careerCount, MST_MESSAGE.PROFILE.MANAGER_CAREER_UNIT));
		if(itemApiData != null)
		{
			SetItemLabel(itemApiData);
		}
	}
}
