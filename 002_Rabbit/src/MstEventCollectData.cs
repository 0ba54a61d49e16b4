/// <summary>
/// マスター：イベントコレクション報酬
/// </summary>
public class MstEventCollectData
{
	public MstEventCollectData(AppData appData)
	{
		this.appData = appData;
		// Converted once here, so a missing main_attribute throws in the constructor.
		this.mainAttribute = (OtoAttribute.ATTRIB)System.Enum.ToObject(typeof(OtoAttribute.ATTRIB), (int)this.appData["main_attribute"]);
	}

	/// <summary> データ </summary>
	public AppData appData { get; protected set; }
	/// <summary> イベントID </summary>
	public int eventId
	{
		get
		{
			return (int)appData["event_id"];
		}
	}

	/// <summary> ステージグループID </summary>
	public int stageGroupId
	{
		get
		{
			return (int)appData["stage_group_id"];
		}
	}

	/// <summary> 周回数 </summary>
	public int dateCount
	{
		get
		{
			return (int)appData["date_count"];
		}
	}

	/// <summary> ロストアイテムID </summary>
	public int lostItemId
	{
		get
		{
			return (int)appData["lost_item_id"];
		}
	}

	/// <summary> メイン属性 </summary>
	public OtoAttribute.ATTRIB mainAttribute { get; protected set; }
}
