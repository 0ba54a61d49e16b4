using System;

/// <summary>
/// マスター：ビンゴガチャ
/// </summary>
public class MstEventBingoGachaData
{
	/// <summary>
	/// マスター：ビンゴガチャ
	/// </summary>
	/// <param name="appData">AppData.</param>
	public MstEventBingoGachaData(AppData appData)
	{
		this.appData = appData;
	}
	/// <summary> 入力データ </summary>
	public AppData appData { get; private set; }
	/// <summary> ビンゴガチャID </summary>
	public int bingoGachaId
	{
		get
		{
			return (int)this.appData["event_bingo_gacha_id"];
		}
	}

	/// <summary> ビンゴガチャデータID </summary>
	public int bingoGachaDataId
	{
		get
		{
			return (int)this.appData["event_bingo_gacha_data_id"];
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
	/// <summary> ガチャ画面ID </summary>
	public int gachaPanelId
	{
		get
		{
			return (int)this.appData["gacha_panel_id"];
		}
	}
	/// <summary> ガチャ名 </summary>
	public string gachaName
	{
		get
		{
			return (string)this.appData["name"];
		}
	}

	/// <summary> 説明 </summary>
	public string description
	{
		get
		{
			return (string)this.appData["description"];
		}
	}

	/// <summary> 利用アイテムID </summary>
	public int useItemId
	{
		get
		{
			return (int)this.appData["item_id"];
		}
	}

	private int _useType
	{
		get
		{
			return (int)this.appData["item_type"];
		}
	}
	/// <summary> 利用アイテムタイプ </summary>
	public APP_DEFINE.DROP_TYPE useType
	{
		get
		{
			// Values outside DROP_TYPE are not rejected and come back as an undefined enum value.
			return (APP_DEFINE.DROP_TYPE)System.Enum.ToObject(typeof(APP_DEFINE.DROP_TYPE), this._useType);
		}
	}

	/// <summary> 利用アイテム数 </summary>
	public int useItemQuantity
	{
		get
		{
			return (int)this.appData["item_quantity"];
		}
	}

	/// <summary> 有効期間（開始） </summary>
	public DateTime startDate
	{
		get
		{
			return (DateTime)this.appData["start_date"];
		}
	}

	/// <summary> 有効期間（終了） </summary>
	public DateTime endDate
	{
		get
		{
			return (DateTime)this.appData["end_date"];
		}
	}

	/// <summary>
	/// 現在、有効なデータかを判定する
	/// </summary>
	public bool isOpenEventData
	{
		get
		{
			// Both ends are inclusive, so a time equal to startDate or endDate counts as open.
			DateTime nowTime = AppDateTime.Now;
			return (this.startDate <= nowTime && nowTime <= this.endDate);
		}
	}
}
