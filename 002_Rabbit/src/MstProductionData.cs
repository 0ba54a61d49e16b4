/// <summary>
/// 製作会社マスタデータ
/// </summary>
public class MstProductionData
{
	/// <summary>
	/// Only keeps the record; production_id and name are read and cast from it on each access.
	/// </summary>
	public MstProductionData(AppData appData)
	{
		this.appData = appData;
	}

	public AppData appData
	{
		get;
		protected set;
	}

	public int production_id { get { return (int)this.appData["production_id"]; } }
	public string name { get { return (string)this.appData["name"]; } }
}
