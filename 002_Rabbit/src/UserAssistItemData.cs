/// <summary>
/// Holds an item id and count, both fixed at construction.
/// </summary>
public class UserAssistItemData
{
	public int itemId
	{
		get;
		private set;
	}

	public int itemCount
	{
		get;
		private set;
	}

	public UserAssistItemData(int itemId, int itemCount)
	{
		this.itemId = itemId;
		this.itemCount = itemCount;
	}
}
