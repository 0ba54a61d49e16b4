/// <summary>
/// Holds one row of a character list: an owned character (isDeck is true for any deckNo other than
/// "-1"), a pudding item with its stock count, or a dummy entry from the parameterless constructor.
/// </summary>
public class CharaListInfo
{
	public int myIndex;
	
	public bool isDeck;
	
	public UserCharaData myCharaData;
	
	public MstPuddingItemData puddingItemData;
	
	public int stockCount;
	
	public bool isDummy = false;
	
	
	public CharaListInfo(UserCharaData myCharaData)
	{
		myIndex = 0;
		isDeck = myCharaData.deckNo != "-1";
		this.myCharaData = myCharaData;
	}
	
	public CharaListInfo(MstPuddingItemData puddingItemData, int count)
	{
		myIndex = 0;
		isDeck = false;
		this.puddingItemData = puddingItemData;
		this.stockCount = count;
	}
	public CharaListInfo()
	{
		isDummy = true;
	}
}
