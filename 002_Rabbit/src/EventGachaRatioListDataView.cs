/*
 * Builds a ratio list grouped by rarity. It sums each group's ratios and the overall total,
 * creates one rare-title view per group under gachaItemRoot, and registers each title's grid with
 * the display checker. The table is repositioned at once and again one frame later. The checker is
 * enabled again only after that second layout pass.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class EventGachaRatioListDataView : BaseDataView 
{
	// -------------------------------------------------- define	
	
	
	// -------------------------------------------------- variable
	public EventGachaRatioRareTitleDataView	prfabGachaRareTitle;
	
	public ListDisplayChecker displayChecker;
	
	public UITable gachaItemTable;
	public Transform gachaItemRoot;
	
	// -------------------------------------------------- method
	
	public void InitGachaRatio(IDictionary<int, List<MstEventBingoGachaItemData>> gachaItemDataDict)
	{
		// Sum of the ratios across every group. Each title divides its own group sum by this value
		// to get its percentage.
		int maxValue = 0;
		
		Dictionary<int,int> rareSumDic = new Dictionary<int,int>();
		// 最大ratioを求める
		foreach (KeyValuePair<int, List<MstEventBingoGachaItemData>> item in gachaItemDataDict)
		{
			int sumValue = 0;
			AppDebug.Log("rare=" + item.Key);
			foreach(MstEventBingoGachaItemData gachaItemData in item.Value)
			{
				maxValue += gachaItemData.ratio;
				sumValue += gachaItemData.ratio;
			}
			// Dictionary keys are unique, so each rarity gets exactly one sum entry, and the
			// lookup in the next loop always finds it.
			rareSumDic.Add(item.Key, sumValue);
		}
		
		if(displayChecker != null)
		{
			// スクロール内のアイテムを再チェック
			displayChecker.ResetTargetList();
			displayChecker.enabled = false;	// 初期位置が分からないためここで止める
		}
		
		foreach (KeyValuePair<int, List<MstEventBingoGachaItemData>> item in gachaItemDataDict)
		{
			EventGachaRatioRareTitleDataView gachaRatioObj = MakeGachaRareTitle(item.Key, item.Value, rareSumDic[item.Key], maxValue, gachaItemRoot);

			if(displayChecker != null)
			{
				displayChecker.AddTargetParent(gachaRatioObj.gridRoot.transform);
			}
		}
		
		if(gachaItemTable != null)
		{
			gachaItemTable.Reposition();
			// The second reposition runs after one frame so the table uses the sizes of children
			// laid out in this frame. The checker resumes only after that.
			AppMgrs.scene.CallbackWaitForFrame(() => {
				gachaItemTable.Reposition();
				if(displayChecker != null)
				{
					displayChecker.enabled = true;
				}
			});

		}		
	}
	
	private EventGachaRatioRareTitleDataView MakeGachaRareTitle(int rare, List<MstEventBingoGachaItemData> gachaItemList, int rareRatioSum , int maxValue, Transform parent)
	{
		EventGachaRatioRareTitleDataView cloneObj = Instantiate(prfabGachaRareTitle) as EventGachaRatioRareTitleDataView;
		UtilComponent.ReParentTransform(cloneObj.transform, parent);
		// The name suffix is the rarity padded to four digits, so rare 3 gives "_0003".
		cloneObj.name = prfabGachaRareTitle.name + "_" + string.Format("{0:D4}", rare);
		
		cloneObj.InitEventGachaRareTitle(rare, gachaItemList, rareRatioSum, maxValue);
		
		UtilComponent.SetActive(cloneObj, true);
		
		return cloneObj;
	}
}
