/// <summary>
/// Copies a symbol row's id and name into read-only properties at construction.
/// </summary>
public class MstSymbolData
{
	public MstSymbolData(AppData appData)
	{
        symbolId = (int)appData["symbol_id"];
        name = (string)appData["name"];
	}
    public int symbolId { get; private set; }	
	public string name { get; private set; }
}
