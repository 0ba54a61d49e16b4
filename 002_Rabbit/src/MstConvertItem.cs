/// <summary>
/// 登録コード用 パワーアップ変換マスタ
/// </summary>
public class MstConvertItem
{
	//-----------------------------------------------
	// Getter
	//-----------------------------------------------

	/// <summary>
	/// 変換ID
	/// </summary>
	public int ConvertId { get { return _convertId; } }

	/// <summary>
	/// 変換前アイテムカテゴリ
	/// </summary>
	public int BaseItemType { get { return _baseItemType; } }

	/// <summary>
	/// 変換前アイテムID
	/// </summary>
	public int BaseItemId { get { return _baseItemId; } }

	/// <summary>
	/// 変換後アイテムカテゴリ
	/// </summary>
	public int ConvertItemType { get { return _convertItemType; } }

	/// <summary>
	/// 変換後アイテムID
	/// </summary>
	public int ConvertItemId { get { return _convertItemId; } }

	//-----------------------------------------------
	// DB保存値
	//-----------------------------------------------

	/// <summary>
	/// 変換ID
	/// </summary>
	private readonly int _convertId;

	/// <summary>
	/// 変換前アイテムカテゴリ
	/// </summary>
	private readonly int _baseItemType;

	/// <summary>
	/// 変換前アイテムID
	/// </summary>
	private readonly int _baseItemId;

	/// <summary>
	/// 変換後アイテムカテゴリ
	/// </summary>
	private readonly int _convertItemType;

	/// <summary>
	/// 変換後アイテムID
	/// </summary>
	private readonly int _convertItemId;

	/// <summary>
	/// DBのレコードをフィールドへ保持する
	/// </summary>
	/// <param name="record"></param>
	public MstConvertItem(AppData record)
	{
		// Every column is cast directly, so a missing or non-integer field throws during
		// construction.
		_convertId 		= (int)record["convert_id"];
		_baseItemType 	= (int)record["base_item_type"];
		_baseItemId 	= (int)record["base_item_id"];
		_convertItemType = (int)record["convert_item_type"];
		_convertItemId 	= (int)record["convert_item_id"];
	}
}
