
/// <summary>
/// A character held in storage: it adds the record's id key and reports isStorage as true.
/// </summary>
public class UserCharaStorageData : UserCharaData
{
	public UserCharaStorageData(AppData appData):base(appData)
	{
		id = (string)appData["id"];
	}

	public string id {get;private set;}

	public override bool isStorage { get { return true; } }
}
