/// <summary>
/// Wraps a label row and reads its id and name from the stored AppData whenever they are accessed.
/// </summary>
public class MstLabelData
{
	public MstLabelData(AppData appData)
	{
		this.appData = appData;
	}

	public AppData appData { get; protected set; }

	public int label_id
	{
		get
		{
			return (int)this.appData["label_id"];
		}
	}

	public string name
	{
		get
		{
			return (string)this.appData["name"];
		}
	}
}
