using System;

/// <summary>
/// イベントマスター
/// </summary>
public class MstEventData
{
	public MstEventData(AppData appData)
	{
		this.appData = appData;
		this.eventId = (int)appData["event_id"];

		// The raw int is kept privately; the enum conversion does not check the range.
		this._eventType = (int)appData["event_type"];
		this.eventType = (APP_DEFINE.EVENT.EVENT_TYPE)System.Enum.ToObject(typeof(APP_DEFINE.EVENT.EVENT_TYPE), this._eventType);

		this.bgmId = (int)appData["bgm_id"];
		this.title = (string)appData["title"];
		this.messesage = (string)appData["messesage"];
		this.infoId = (int)appData["info_id"];

		// Only exactly 1 allows assist items; 0, 2 or any other value means not allowed.
		this.canUseAssistItem = ((int)appData["assist_flg"] != 1 ? 0 : 1) != 0;

		this.openDate = (DateTime)appData["open_date"];
		this.closeDate = (DateTime)appData["close_date"];

		this.openFlg = (int)appData["open_flg"];

		this.exchangeCloseDate = (DateTime)appData["exchange_close_date"];
		this.exchangeBackImage = (int)appData["exchange_back_image"];

		this.recoverSecond = (int)appData["recover_second"];
		this.maxStamina = (int)appData["max_stamina"];
	}
	/// <summary> データ </summary>
	public AppData appData { get; private set; }

	/// <summary> イベントID </summary>
	public int eventId { get; private set; }

	private int _eventType { get; set; }
	/// <summary> イベント種別 </summary>
	public APP_DEFINE.EVENT.EVENT_TYPE eventType { get; private set; }

	/// <summary> BGMID </summary>
	public int bgmId { get; private set; }

	/// <summary> イベントタイトル </summary>
	public string title { get; private set; }

	/// <summary> イベントメッセージ </summary>
	public string messesage { get; private set; }

	/// <summary> お知らせID </summary>
	public int infoId { get; private set; }

	/// <summary> アシスト利用有無 </summary>
	public bool canUseAssistItem { get; private set; }

	/// <summary> 開始日 </summary>
	public DateTime openDate { get; private set; }

	/// <summary> 終了日 </summary>
	public DateTime closeDate { get; private set; }

	/// <summary> オープンフラグ </summary>
	public int openFlg { get; private set; }

	/// <summary> 交換所制限日時 </summary>
	public DateTime exchangeCloseDate { get; private set; }

	/// <summary> 交換所背景指定 </summary>
	public int exchangeBackImage { get; private set; }

	/// <summary> 体力回復秒数 イベント専用 </summary>
	public int recoverSecond { get; private set; }

	/// <summary> 最大体力 イベント専用 </summary>
	public int maxStamina { get; private set; }

	/// <summary> 取得アイテム名 </summary>
	public string getEventItemText
	{
		get
		{
			// A missing key falls back to the shared default message, but a present null is
			// returned as is.
			if (appData.ContainsKey("item_get_message"))
			{
				return (string)this.appData["item_get_message"];
			}
			return MESSAGE_DEFINE.EVENT.EVENT_COLLECT_ITEM_RESULT;
		}
	}
	
	/// <summary> 現在、有効なデータかを判定する</summary>
	public bool isOpenDate
	{
		get
		{
			DateTime nowTime = AppDateTime.Now;
			// Both bounds inclusive; openFlg and exchangeCloseDate play no part in this check.
			return (this.openDate <= nowTime && nowTime <= this.closeDate);
		}
	}
}
