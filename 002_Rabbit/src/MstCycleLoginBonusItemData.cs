/// <summary>
/// Reads one login bonus item row whose item_data is a JSON string parsed with MiniJsonData. For an
/// array or a map, each element overwrites ItemData, so only the last one remains; ItemData stays
/// null when the key is absent.
/// </summary>
public class MstCycleLoginBonusItemData
{
	public MstCycleLoginBonusItemData(AppData appData)
	{
		this.Id = (int)appData["id"];
		this.CycleLoginBonusItemId = (int)appData["cycle_login_bonus_item_id"];
		this.No = (int)appData["no"];

		if (appData.ContainsKey("item_data"))
		{
			AppData r = MiniJsonData.Deserialize((string)appData["item_data"]);
			if (r.IsArray)
			{
				foreach (AppData item in r)
				{
					this.ItemData = new ItemApiData(item);
				}
			}
			else if (r.IsMap)
			{
				foreach (System.Collections.Generic.KeyValuePair<object, object> pair in r)
				{
					this.ItemData = new ItemApiData(pair.Value as AppData);
				}
			}
		}
	}

	public int Id { get; private set; }
	public int CycleLoginBonusItemId { get; private set; }
	public int No { get; private set; }
	public ItemApiData ItemData { get; private set; }
}
