/*
 * Holds a player's mofu event status read from an AppData record; the parameterless constructor
 * leaves every property at its default.
 */
using System;

public class UserEventMofuStatusData
{
	public UserEventMofuStatusData(AppData appData)
	{
		if (appData.ContainsKey("mofu_visit_date")) {
			// The visit date is read as a DateTime already, while last_care_date is a string
			// parsed here. A string that fails to parse leaves LastCareDate at its default.
			MofuVisitDate = (DateTime)appData ["mofu_visit_date"];
		}
		if (appData.ContainsKey("last_care_date")) {
			string lastCareDate = (string)appData ["last_care_date"];
			DateTime tmpCareDate;
			if (DateTime.TryParse (lastCareDate, out tmpCareDate)) {
				LastCareDate = tmpCareDate;
			}
		}
		if (appData.ContainsKey("item_complete_flg")) {
			ItemCompleteFlg = ((int)appData ["item_complete_flg"] == 1) ? true : false;
		}

		// pt, coin and treasure_item_complete are read without a key check, unlike the optional
		// fields above.
		Pt = (int)appData["pt"];
		Coin = (int)appData["coin"];
		IsTreasureComplete = ((int)appData["treasure_item_complete"] == 1) ? true : false;

	}

	public UserEventMofuStatusData()
	{
	}

	/// <summary>
	/// もふちゃんの来訪日時.
	/// </summary>
	public DateTime MofuVisitDate { get; set; }

	/// <summary>
	/// もふちゃんの最終作業日時.
	/// </summary>
	public DateTime LastCareDate { get; set; }

	/// <summary>
	/// もふの作業完了フラグ.
	/// </summary>
	public bool ItemCompleteFlg { get; set; }

	/// <summary>
	/// もふもふフィーバーゲージの値.
	/// </summary>
	public Int32 Pt { get; set; }

	/// <summary>
	/// もうもふコインの値.
	/// </summary>
	public Int32 Coin { get; set; }

	/// <summary>
	/// もふもふ宝箱を受け取ったかどうか.
	/// </summary>
	public bool IsTreasureComplete { get; set; }
}
