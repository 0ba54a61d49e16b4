/*
 * Renders one row of the billing history list. SetLogFlg chooses the kind of history and recolors
 * the frame. SetLogLabel then parses the API record through UserLogData and fills the labels.
 * SetLogLabel reads logFlg, so SetLogFlg should be called before it. Acquisition rows show a price
 * or a free or deficit note, while consumption rows show where coins were spent along with the
 * free and paid amounts.
 */
using System;
using UnityEngine;

public class ShopLogDataView : BaseDataView {

	//ログ用UI
	public UILabel logCreateData; //billing_history.create_date
	public UILabel logQuantity; //billing_history.quantity
	public UILabel logPrice; //APP_DEFINE.SHOP.PRICE
	public UILabel logPlace; //APP_DEFINE.SHOP.PAID_PLACE
	public UISprite edgeSprite;
	public UISprite edgeLine1;
	public UISprite edgeLine2;
	public UISprite edgeLine3;
	[Header("消費履歴用")]
	public UISprite edgeLine4;
	public UILabel logPriceFree;
	public UILabel logPricePaid;

	bool logFlg; //ログ種別（true = 消費履歴／false = 獲得履歴）
	const string modelChangeType = "3"; //呼び出し先別解決用

	private const int DEFAULT_MULTIPLE_COUNT = 11; // おまけ分を含めたガチャ回数のデフォルト値

	/// <summary>
	/// ログ取得用APIのデータをセットしてUI反映
	/// </summary>
	public void SetLogLabel(AppData appData)
	{
		UserLogData userLogData = new UserLogData();
		userLogData.SetApiData(appData);
		UtilComponent.SetLabel(logCreateData, userLogData.createDate.ToString("yyyy/MM/dd"));

		//数量
		UtilComponent.SetLabel(logQuantity, string.Format(MST_MESSAGE.ITEM.DEFAULT_UNIT, userLogData.quantity.ToString()));

		// Only one of the price and place labels is visible per row, chosen by logFlg.
		UtilComponent.SetActive(logPrice, !logFlg);
		UtilComponent.SetActive(logPlace, logFlg);

		//取得履歴
		if (!logFlg)
		{

			// A shop id known to the master table shows the recorded price; otherwise a record
			// with paid coins shows the deficit message, and one without shows the free message.
			if (Cache.mst.shop.ContainsKey(userLogData.shopId))
			{
				UtilComponent.SetLabel(logPrice, string.Format(MST_MESSAGE.SHOP.SHOP_PRICE, userLogData.price));
			}
			else if (userLogData.paidCountQuantity > 0)
			{
				UtilComponent.SetLabel(logPrice, MST_MESSAGE.SHOP.SHOP_DEFICIT);
			}
			else
			{
				UtilComponent.SetLabel(logPrice, MST_MESSAGE.SHOP.SHOP_FREE);
			}
		}
		else
		{
			string placeStr = string.Empty;
			switch (userLogData.placeType)
			{
				//指定の内容の時に、ガチャチケット使用枚数を表示する
				case APP_DEFINE.SHOP.PAID_PLACE.MULTIPLE_CONTEST:

					// A gacha count of 0, including a missing key, falls back to
					// DEFAULT_MULTIPLE_COUNT, so the message is formatted with 11.
					if(userLogData.gachaCount > 0)
					{
						placeStr = string.Format(MST_MESSAGE.SHOP.PAID_PLACE[APP_DEFINE.SHOP.PAID_PLACE.MULTIPLE_CONTEST], (userLogData.gachaCount));
					}
					else
					{
						placeStr = string.Format(MST_MESSAGE.SHOP.PAID_PLACE[APP_DEFINE.SHOP.PAID_PLACE.MULTIPLE_CONTEST], (DEFAULT_MULTIPLE_COUNT));
					}
					break;

				default:

					// Any other place type is used directly as the key into
					// MST_MESSAGE.SHOP.PAID_PLACE.
					placeStr = MST_MESSAGE.SHOP.PAID_PLACE[userLogData.placeType];
					break;
			}
			UtilComponent.SetLabel(logPlace, placeStr);

			UtilComponent.SetLabel(logPriceFree, userLogData.freePaidCountQuantity.ToString()); //無償分消費
			UtilComponent.SetLabel(logPricePaid, userLogData.paidCountQuantity.ToString()); //有償分消費
		}

		// Records whose use_type equals modelChangeType get the place label written again,
		// including acquisition rows where logPlace was hidden above.
		if (userLogData.useType == modelChangeType)
		{
			string placeStr = string.Empty;
			switch (userLogData.placeType)
			{
				//指定の内容の時に、ガチャチケット使用枚数を表示する
				case APP_DEFINE.SHOP.PAID_PLACE.MULTIPLE_CONTEST:

					if (userLogData.gachaCount > 0)
					{
						placeStr = string.Format(MST_MESSAGE.SHOP.PAID_PLACE[APP_DEFINE.SHOP.PAID_PLACE.MULTIPLE_CONTEST], (userLogData.gachaCount));
					}
					else
					{
						placeStr = string.Format(MST_MESSAGE.SHOP.PAID_PLACE[APP_DEFINE.SHOP.PAID_PLACE.MULTIPLE_CONTEST], (DEFAULT_MULTIPLE_COUNT));
					}
					break;

				default:

					placeStr = MST_MESSAGE.SHOP.PAID_PLACE[userLogData.placeType];
					break;
			}
			UtilComponent.SetLabel(logPlace, placeStr);
		}
	}

	public void SetLogFlg(bool flg)
	{
		logFlg = flg;
		// A pink frame marks consumption rows and a blue frame marks acquisition rows.
		if(logFlg)
		{
			edgeSprite.spriteName = "shop_edge_pink";

			edgeLine1.color = APP_DEFINE.COLOR.colorFrameHighPink;
			edgeLine2.color = APP_DEFINE.COLOR.colorFrameHighPink;
			edgeLine3.color = APP_DEFINE.COLOR.colorFrameHighPink;
			edgeLine4.color = APP_DEFINE.COLOR.colorFrameHighPink;
		}
		else
		{
			edgeSprite.spriteName = "shop_edge_blue";

			edgeLine1.color = APP_DEFINE.COLOR.colorFrameHighBlue;
			edgeLine2.color = APP_DEFINE.COLOR.colorFrameHighBlue;
			edgeLine3.color = APP_DEFINE.COLOR.colorFrameHighBlue;
		}
	}

	/// <summary>
	/// Holds one parsed log record; the constructor sets defaults that missing keys keep, e.g.
	/// createDate defaults to the current app time.
	/// </summary>
	public class UserLogData
	{
		public UserLogData()
		{
			createDate = AppDateTime.Now;
			quantity = 0;
			shopId = 0;
			paidCountQuantity = 0;
			freePaidCountQuantity = 0;
			price = 0;
			gachaCount = 0;
			useType = "0";
			placeType = APP_DEFINE.SHOP.PAID_PLACE.NONE ;
		}

		public DateTime createDate { get; private set; }
		public int quantity { get; private set; }
		public int shopId { get; private set; }
		public int paidCountQuantity { get; private set; }
		public int freePaidCountQuantity { get; private set; }
		public int price { get; private set; }
		public int gachaCount { get; private set; }
		public string useType { get; private set; }
		public APP_DEFINE.SHOP.PAID_PLACE placeType { get; private set; }

		/// <summary>
		/// Only keys present in logData overwrite the defaults. Each value is cast directly, so a
		/// boxed value of another runtime type throws InvalidCastException; place is unboxed as int
		/// and then converted to the enum.
		/// </summary>
		public void SetApiData(AppData logData)
		{
			if (logData.ContainsKey("create_date"))
			{
				createDate = (DateTime)logData["create_date"];
			}
			if (logData.ContainsKey("quantity"))
			{
				quantity = (int)logData["quantity"];
			}
			if (logData.ContainsKey("shop_id"))
			{
				shopId = (int)logData["shop_id"];
			}
			if (logData.ContainsKey("price"))
			{
				price = (int)logData["price"];
			}
			if (logData.ContainsKey("paid_coin_quantity"))
			{
				paidCountQuantity = (int)logData["paid_coin_quantity"];
			}
			if (logData.ContainsKey("free_paid_coin_quantity"))
			{
				freePaidCountQuantity = (int)logData["free_paid_coin_quantity"];
			}
			if (logData.ContainsKey("place"))
			{
				placeType = (APP_DEFINE.SHOP.PAID_PLACE)(int)logData["place"];
			}
			if (logData.ContainsKey("gacha_count"))
			{
				gachaCount = (int)logData["gacha_count"];
			}
			if (logData.ContainsKey("use_type"))
			{
				useType = (string)logData["use_type"];
			}
		}
	}
}
