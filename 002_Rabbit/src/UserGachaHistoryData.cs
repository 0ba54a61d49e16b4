/*
 * Holds one gacha history record read from AppData, with the comma-separated drop character ids
 * also split into dropCharaIdsList.
 */
using UnityEngine;
using System.Collections.Generic;

public class UserGachaHistoryData
{
	public List<int> dropCharaIdsList = new List<int>();
	
	public UserGachaHistoryData(AppData appData)
	{
		this.gachaId = (int)appData["gacha_id"];
		this.useItemQuantity = (int)appData["use_item_quantity"];
		this.dropCharaIds = (string)appData ["drop_chara_ids"];
		this.updateDate = (System.DateTime)appData ["update_date"];
		// Example: "3,7" gives [3, 7]. An empty or null string leaves the list empty, and a
		// non-numeric part makes int.Parse throw.
		if(!string.IsNullOrEmpty(this.dropCharaIds))
		{
			string[] stringIds = this.dropCharaIds.Split (',');
			foreach (string id in stringIds) 
			{
				this.dropCharaIdsList.Add (int.Parse (id));
			}
		}
	}

	public int gachaId { get; private set; }
	public int useItemQuantity { get; private set; }
	public string dropCharaIds { get; private set; }
	public System.DateTime updateDate { get; private set; }

}
