/// <summary>
/// マスター：オシャレ交換所
/// </summary>
public class MstEventExchangeData
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	/// <param name="appData">AppData.</param>
	public MstEventExchangeData(AppData appData)
	{
		this.appData = appData;
	}
	/// <summary> 入力データ </summary>
	public AppData appData { get; protected set; }

	/// <summary> 管理ID </summary>
	public int exchangeId
	{
		get
		{
			return (int)appData["exchange_id"];
		}
	}
	
	/// <summary> 変動ジャンプイベントID </summary>
	public int eventId
	{
		get
		{
			return (int)appData["event_id"];
		}
	}

	/// <summary> 画面表示テキスト</summary>
	public string displayText
	{
		get
		{
			return (string)appData["display_text"];
		}
	}

	/// <summary> 交換するアイテムタイプ </summary>
	public int itemType
	{
		get
		{
			return (int)appData["item_type"];
		}
	}

	/// <summary> 交換するアイテムID </summary>
	public int itemId
	{
		get
		{
			return (int)appData["item_id"];
		}
	}

	/// <summary> 交換するアイテム数 </summary>
	public int itemQuantity
	{
		get
		{
			return (int)appData["item_quantity"];
		}
	}

	/// <summary> イベントが終了するまでに必要な交換ポイント </summary>
	public int needPoint
	{
		get
		{
			return (int)appData["need_point"];
		}
	}

	/// <summary> 交換回数制約 </summary>
	public int repeatTerms
	{
		get
		{
			return (int)appData["repeat_terms"];
		}
	}

	/// <summary> 交換回数指定 </summary>
	public int repeatValue
	{
		get
		{
			return (int)appData["repeat_value"];
		}
	}

	/// <summary> 交換所表示時の色 </summary>
	public int colorType
	{
		get
		{
			return (int)appData["color_type"];
		}
	}
}
