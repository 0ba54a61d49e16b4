/// <summary>
/// 文字列が持つ通貨記号データの変換
/// </summary>
public class MstCurrencySymbolData
{
	/// <summary>
	/// ローカル/キャッシュから変換してDataを作る
	/// </summary>
	/// <param name="appData"></param>
	public MstCurrencySymbolData( AppData appData)
	{
		// Only the record is stored; the code and symbol are read from it on each access.
		this.appData = appData;
	}

	public AppData appData { get; protected set; }

	/// <summary>
	/// 通貨コード
	/// </summary>
	public string currencyCode { get { return (string)appData["currency_code"]; } }
	/// <summary>
	/// 通貨記号
	/// </summary>
	public string currencySymbol { get { return (string)appData["currency_symbol"]; } }
}
