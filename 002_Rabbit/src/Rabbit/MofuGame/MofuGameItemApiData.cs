/*
 * Reads one item-list entry's item_id, count and new_flg into read-only properties; only new_flg
 * equal to 1 counts as new.
 */
namespace Rabbit.MofuGame
{
	/// <summary>
	/// モフアイテムリストAPIデータ
	/// </summary>
	public class MofuGameItemApiData
	{
		public MofuGameItemApiData (AppData appData)
		{
			ItemId = (int)appData ["item_id"];
			Quantity = (int)appData ["count"];
			IsNew = (int)appData ["new_flg"] == 1;
		}

		public int ItemId {
			private set;
			get;
		}

		public int Quantity {
			private set;
			get;
		}

		public bool IsNew {
			private set;
			get;
		}
	}
}
