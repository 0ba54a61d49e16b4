/*
 * Google Play billing through the Prime31 GoogleIAB plugin. Each public call stores the caller's
 * callbacks and starts a plugin request, and the plugin's manager events, subscribed in OnEnable,
 * pass the results back to them. InitPurchase has to run first because it subscribes those
 * handlers. Before a purchase, the product's transactionId is saved in PlayerPrefs under a
 * per-product key, so that a purchase the inventory query finds later can be matched back to it.
 */
using UnityEngine;

public class PurchaseAndroid : PurchaseBase
{
	private const string APP_PURCHASE_KEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	/// <summary>
	/// Receives the billing-support result from InitPurchase.
	/// </summary>
	private System.Action<bool> isSuccessedCallback;
	/// <summary>
	/// Cleared at each PurchaseItem and set by any pause after that. PurchaseFailedEvent reads it
	/// together with error code -1002.
	/// </summary>
	private bool appPaused = false;

	/// <summary>
	/// Prevents OnEnable from subscribing the handlers twice and OnDisable from removing them
	/// twice.
	/// </summary>
	private bool isEnabled = false;

	/// <summary>
	/// Prefix of the PlayerPrefs key. The full key is this prefix followed by the productId.
	/// </summary>
	private const string KEY_LASTPURCHASED_SUB_ID = "AndroidSubIDList";

	/// <summary>
	/// Nothing to set up on this platform.
	/// </summary>
	public override void SetInit()
	{
	}
	
	public PurchaseAndroid() : base()
	{
	}

	public override void InitPurchase(System.Action<bool> isSuccessed)
	{
		// Called directly so the handlers are subscribed before init raises its events. The
		// isEnabled guard keeps Unity's own OnEnable call from adding them again.
		OnEnable();

		isSuccessedCallback = isSuccessed;
		SetLog( "Init_Start" );
		Prime31.GoogleIAB.init( APP_PURCHASE_KEY );
	}
	
	void BillingSupportedEvent()
	{
		isSuccessedCallback( true );
	}
	
	void BillingNotSupportedEvent(string error)
	{
		isSuccessedCallback( false );
	}
	
	/// <summary>
	/// Indexes the known products by productId plus transactionId, so "coin100" with "abc" becomes
	/// "coin100abc", then queries the store for those ids. A repeated pair makes Dictionary.Add
	/// throw.
	/// </summary>
	public override void CheckItemConsumed(ProductInfo[] allProducts, System.Action<ProductInfo[]> successed, System.Action<string> failed)
	{
		CheckSuccessedCallBack = successed;
		CheckFailedCallBack = failed;
		
		productInfoDict = new System.Collections.Generic.Dictionary<string, ProductInfo>();
		
		System.Collections.Generic.List<string> idList = new System.Collections.Generic.List<string>();
		
		foreach( ProductInfo product in allProducts )
		{
			SetLog( "add:" + product.productId );
			idList.Add( product.productId );
			productInfoDict.Add( product.productId + product.transactionId, product );
		}
		
		SetLog( "GoogleIAB.queryInventory.Start" );
		Prime31.GoogleIAB.queryInventory( idList.ToArray() );
	}
	
	/// <summary>
	/// Each purchase the store reports is matched using the transactionId saved for its product, or
	/// an empty string if none was saved. The existing entry gets the receipt and signature, or a
	/// new entry is added. Only entries with a receipt, meaning those the store reported, go back
	/// to the caller.
	/// </summary>
	void QueryInventorySucceededEvent( System.Collections.Generic.List<Prime31.GooglePurchase> purchases, System.Collections.Generic.List<Prime31.GoogleSkuInfo> skus )
	{
		SetLog( "QueryInventorySucceededEvent:" + purchases.Count );
		
		foreach(Prime31.GooglePurchase purchase in purchases)
		{
			string key = KEY_LASTPURCHASED_SUB_ID + purchase.productId;
			string transactionId = PlayerPrefs.GetString( key, string.Empty );
			ProductInfo product = new ProductInfo( purchase.productId, transactionId );
			if( !productInfoDict.ContainsKey( product.productId + transactionId ) )
			{
				ProductInfo addProduct = new ProductInfo( product.productId, transactionId );
				addProduct.receipt = MakeSendString( purchase );
				addProduct.signature = MakeSignature( purchase );
				productInfoDict.Add( product.productId + transactionId, addProduct );
			}
			else
			{
				productInfoDict[product.productId + transactionId].receipt = MakeSendString( purchase );
				productInfoDict[product.productId + transactionId].signature = MakeSignature( purchase );
			}
		}
		
		System.Collections.Generic.List<ProductInfo> restoreProducts = new System.Collections.Generic.List<ProductInfo>();
		
		foreach( System.Collections.Generic.KeyValuePair<string, ProductInfo> dict in productInfoDict )
		{
			SetLog( "GetRestore:" + dict.Key );
			SetLog( "--productID" + dict.Value.productId );
			SetLog( "--subID" + dict.Value.transactionId );
			
			if( dict.Value.receipt.Length > 0 )
			{
				restoreProducts.Add( dict.Value );
			}

		}
		SetLog( "makeProductList.End" );
		CheckSuccessedCallBack(restoreProducts.ToArray());
	}
	
	/// <summary>
	/// Base64 of the UTF-8 purchase JSON. For example, "{}" becomes "e30=".
	/// </summary>
	string MakeSendString(Prime31.GooglePurchase purchase)
	{
		SetLog( "OriginalJson" );
		SetLog( purchase.originalJson );

		byte[] fromByte = System.Text.Encoding.UTF8.GetBytes(purchase.originalJson);
		string toString = System.Convert.ToBase64String(fromByte);
		return toString;
	}
	
	string MakeSignature(Prime31.GooglePurchase purchase)
	{
		
		byte[] fromByte = System.Text.Encoding.UTF8.GetBytes(purchase.signature);
		return System.Convert.ToBase64String(fromByte);
	}
	
	/// <summary>
	/// The failure callback is checked for null, and the error text is appended to the Android
	/// error prefix.
	/// </summary>
	void QueryInventoryFailedEvent(string error)
	{
		SetLog( "QueryInventoryFailedEvent:" + error );
		
		if(CheckFailedCallBack != null)
		{
			CheckFailedCallBack( PLUGIN_ERROR_DEFINE.PURCHASE.ANDROID_ERROR + error );
		}
	}
	
	/// <summary>
	/// Saves the transactionId under this product's key and forces a save before the store flow
	/// starts, so the pair can be recovered by a later inventory query. The start callback is only
	/// stored.
	/// </summary>
	public override void PurchaseItem(ProductInfo product, System.Action start, System.Action<ProductInfo> successed, System.Action<ProductInfo, string>failed)
	{
		nowPurchaseItem = product;
		
		PurchaseStartCallBack = start;
		PurchaseSuccessedCallBack = successed;
		PurchaseFailedCallBack = failed;
		appPaused = false;

		string key = KEY_LASTPURCHASED_SUB_ID + nowPurchaseItem.productId;

		PlayerPrefs.SetString( key, nowPurchaseItem.transactionId );
		PlayerPrefs.Save();
		Prime31.GoogleIAB.purchaseProduct( nowPurchaseItem.productId );
	}
	
	/// <summary>
	/// Encodes the receipt and signature the same way as MakeSendString and MakeSignature, then
	/// hands back the item from PurchaseItem.
	/// </summary>
	void PurchaseSucceededEvent( Prime31.GooglePurchase purchase )
	{
		SetLog( "purchaseSucceededEvent: " + purchase );

		string toString = MakeSendString(purchase);
		byte[] fromByte = System.Text.Encoding.UTF8.GetBytes(purchase.signature);
		string toSignature = System.Convert.ToBase64String(fromByte);
		
		nowPurchaseItem.receipt = toString;
		nowPurchaseItem.signature = toSignature;
		
		PurchaseSuccessedCallBack(nowPurchaseItem);
	}
	
	/// <summary>
	/// A failure with code -1002 after a pause produces no callback. Every other failure reports
	/// the current item with its error.
	/// </summary>
	void PurchaseFailedEvent( string error, int idx )
	{
		if( appPaused && idx == -1002)
		{
		}
		else
		{
			PurchaseFailedCallBack(nowPurchaseItem, error);
		}
	}

	/// <summary>
	/// Consumption is requested by productId alone.
	/// </summary>
	public override void ConsumeItem(ProductInfo product, System.Action successed, System.Action failed)
	{

		ConsumeSuccessedCallBack = successed;
		ConsumeFailedCallBack = failed;

		Prime31.GoogleIAB.consumeProduct(product.productId);
	}

	void consumePurchaseSucceededEvent( Prime31.GooglePurchase purchase )
	{
		if(ConsumeSuccessedCallBack != null)
			ConsumeSuccessedCallBack();

	}
	
	void consumePurchaseFailedEvent( string error )
	{
		ConsumeFailedCallBack();
	}

	/// <summary>
	/// Subscribed so that the event has a handler, but it does nothing.
	/// </summary>
	void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature )
	{ }

	void OnEnable()
	{
		// if already enabled return
		if( isEnabled ) return;
		isEnabled = true;
		Prime31.GoogleIABManager.billingSupportedEvent += BillingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent += BillingNotSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent += QueryInventorySucceededEvent;
		Prime31.GoogleIABManager.queryInventoryFailedEvent += QueryInventoryFailedEvent;
		Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent += PurchaseSucceededEvent;
		Prime31.GoogleIABManager.purchaseFailedEvent += PurchaseFailedEvent;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}


	/// <summary>
	/// Removes exactly the handlers that OnEnable added.
	/// </summary>
	void OnDisable()
	{
		if( !isEnabled ) return;
		isEnabled = false;
		// Remove all event handlers
		Prime31.GoogleIABManager.billingSupportedEvent -= BillingSupportedEvent;
		Prime31.GoogleIABManager.billingNotSupportedEvent -= BillingNotSupportedEvent;
		Prime31.GoogleIABManager.queryInventorySucceededEvent -= QueryInventorySucceededEvent;
		Prime31.GoogleIABManager.queryInventoryFailedEvent -= QueryInventoryFailedEvent;
		Prime31.GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		Prime31.GoogleIABManager.purchaseSucceededEvent -= PurchaseSucceededEvent;
		Prime31.GoogleIABManager.purchaseFailedEvent -= PurchaseFailedEvent;
		Prime31.GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		Prime31.GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}

	/// <summary>
	/// The OR keeps the flag true after the app resumes, until the next PurchaseItem clears it.
	/// </summary>
	void OnApplicationPause(bool pause)
	{
		appPaused |= pause;
	}
}
