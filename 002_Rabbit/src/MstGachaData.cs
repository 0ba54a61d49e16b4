/// <summary>
/// Adds nothing to BaseGachaData; the constructor only passes the row on.
/// </summary>
public class MstGachaData : BaseGachaData
{
	

	// コンストラクタ
	public MstGachaData(AppData appData) : base(appData)
    {
		
    }

}
