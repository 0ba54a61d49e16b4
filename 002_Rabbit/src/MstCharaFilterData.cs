/// <summary>
/// Keeps the AppData row and reads each value from it on every property get, so nothing is copied
/// at construction.
/// </summary>
public class MstCharaFilterData
{
	AppData appData;

	public MstCharaFilterData (AppData appData)
	{
		this.appData = appData;
	}

	public int charaFilterId {
		get { 
			return (int)this.appData["chara_filter_id"]; 
		}
	}

	public string name {
		get { 
			return (string)this.appData["name"]; 
		}
	}

	public int sortNo {
		get { 
			return (int)this.appData["sort_no"]; 
		}
	}
}
