/// <summary>
/// ビンゴイベント マスター
/// </summary>
public class MstEventBingoListData : ItemApiData
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="appData">AppData.</param>
	public MstEventBingoListData(AppData appData)
		: base(appData)
	{
		// "bingo_grid_no" must be a comma-separated list of ints, e.g. "1,5,9" gives {1,5,9}; an
		// empty string or a stray space makes int.Parse throw.
		string[] gridNos = this.bingoGridNos.Split(',');
		this.bingoGridNoList = new int[gridNos.Length];
		for (int i = 0; i < gridNos.Length; i++)
		{
			this.bingoGridNoList[i] = int.Parse(gridNos[i]);
		}
	}

	/// <summary> ビンゴカードID </summary>
	public int bingoCardId
	{
		get
		{
			return (int)this.appData["card_id"];
		}
	}

	/// <summary> イベントID </summary>
	public int eventId
	{
		get
		{
			return (int)this.appData["event_id"];
		}
	}

	/// <summary> ビンゴリストID </summary>
	public int bingoNo
	{
		get
		{
			return (int)this.appData["bingo_no"];
		}
	}

	/// <summary> ビンゴ列 </summary>
	public string bingoGridNos
	{
		get
		{
			return (string)this.appData["bingo_grid_no"];
		}
	}

	/// <summary> ビンゴ列のリスト。複数指定（ストーリーエリア、報酬通知用） </summary>
	public int[] bingoGridNoList { get; private set; }

	/// <summary> アイテムID </summary>
	public override int itemId
	{
		get
		{
			// Missing "reword_id" yields 0, but quantity and type keys are still required.
			return !this.appData.ContainsKey("reword_id") ? 0 : (int)this.appData["reword_id"];
		}
	}

	/// <summary> アイテム数 </summary>
	public override int itemQuantity
	{
		get
		{
			return (int)this.appData["reword_quantity"];
		}
	}
	/// <summary> アイテムタイプ </summary>
	public override int itemType
	{
		get
		{
			return (int)this.appData["reword_type"];
		}
	}
}
