/// <summary>
/// ビンゴ用キャラ選択データ
/// </summary>
public class BingoSelectCharaData : MstCatalogItemData
{
	/// <summary>
	/// キャラ選択画面で選択したキャラID
	/// </summary>
	public int selectId { get; private set; }

	/// <summary>
	/// [コンストラクタ]ビンゴ用キャラ選択データ
	/// </summary>
	/// <param name="appData">AppData api形式</param>
	public BingoSelectCharaData( AppData appData ) : base ( appData )
	{
		// selectId is the key used by charaDataDic and must match the select_id in the reward
		// data.
		this.selectId = ( int ) appData [ "select_id" ];
	}
}
