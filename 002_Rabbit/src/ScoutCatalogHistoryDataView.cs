/*
 * Fills one scout history row from an AppData record: create_date as yyyy/MM/dd, the character's
 * rarity name and name from master data, and the scout points spent.
 */
using System;
using UnityEngine;

public class ScoutCatalogHistoryDataView : BaseDataView
{
	public UILabel lblScoutDate;

	public UILabel lblCharaName;

	public UILabel lblUseSP;

	public void Init(AppData historyData)
	{
		// Each key must be present and hold the cast type, or the cast throws.
		DateTime createDate = (DateTime)historyData["create_date"];
		UtilComponent.SetLabel(lblScoutDate, createDate.ToString("yyyy/MM/dd"));
		MstCharaData mChara = Cache.mst.chara[(int)historyData["chara_id"]];
		UtilComponent.SetLabel(lblCharaName, string.Format("{0} {1}", mChara.mstCharaRare.name, mChara.name));
		UtilComponent.SetLabel(lblUseSP, (int)historyData["scout_point"]);
	}
}
