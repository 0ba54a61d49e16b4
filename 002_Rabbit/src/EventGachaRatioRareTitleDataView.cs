/*
 * Shows one rarity group. It activates only the title objects whose key matches the rarity, prints
 * the group's share of the total ratio as a percentage, and creates one item view per entry under
 * gridRoot before repositioning the grid.
 */
using UnityEngine;
using System.Collections.Generic;
public class EventGachaRatioRareTitleDataView : BaseDataView 
{
	// -------------------------------------------------- define	
	
	
	// -------------------------------------------------- variable
	
	public APP_DEFINE.KeyValueGameObjectTable[] titleObjects;
	
	public UILabel lblRareRatio;
	
	public UIGrid gridRoot;
	
	public EventGachaItemDataView prfabGachaRatio;
	
	public string strFormatRareRatio = "{0}%";
	/// <summary>
	/// Scale for the decimal places kept in the percentage. A value of 100 keeps two places.
	/// </summary>
	public int decimalValue = 100;
	
	// -------------------------------------------------- method

	public void InitEventGachaRareTitle(int rare, List<MstEventBingoGachaItemData> bingoItemList, int rareRatioSum, int maxRatio)
	{
		foreach(APP_DEFINE.KeyValueGameObjectTable table in titleObjects)
		{
			bool isActiveObj = (table.Key == rare);
			UtilComponent.SetActive(table.Value, isActiveObj);
		}
		
		// When the total is zero the label is left unchanged, which avoids dividing by zero.
		if(maxRatio > 0)
		{
			// Clamped to 1 so the divisor below is never zero or negative.
			if(decimalValue <= 0)
			{
				decimalValue = 1;
			}
			// Integer division truncates before scaling back. For example, a sum of 1, a total of
			// 3 and decimalValue 100 give 1*100*100/3 = 3333, then 3333/100 = 33.33.
			float rareRatio = (float)(rareRatioSum * 100 * decimalValue / maxRatio)/(float)decimalValue;
			UtilComponent.SetLabel(lblRareRatio, string.Format(strFormatRareRatio, rareRatio));
		}
		
		foreach(MstEventBingoGachaItemData bingoItemData in bingoItemList)
		{
			MakeGachaRatio(bingoItemData, maxRatio, gridRoot.transform);
		}
		
		gridRoot.Reposition();
	}
	
	private EventGachaItemDataView MakeGachaRatio(MstEventBingoGachaItemData itemData, int maxRatio, Transform parent)
	{
		EventGachaItemDataView cloneObj = Instantiate(prfabGachaRatio) as EventGachaItemDataView;
		UtilComponent.ReParentTransform(cloneObj.transform, parent);
		cloneObj.InitGachaRatio(itemData, maxRatio);
		// The name suffix is the unique ID padded to four digits.
		cloneObj.name = prfabGachaRatio.name + "_" + string.Format("{0:D4}", itemData.bingoGachaUniqueId);
		
		UtilComponent.SetActive(cloneObj, true);
		
		return cloneObj;
	}
}
