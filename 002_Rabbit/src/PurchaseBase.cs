/*
 * Abstract store interface. Subclasses implement init, inventory check, purchase and consume, and
 * keep the caller's callbacks in the shared protected fields until the store answers. The instance
 * property creates a GameObject with a PurchaseAndroid component on first access and returns that
 * same component afterwards. ProductInfo carries a product id and transaction id, plus a receipt
 * and signature that start empty.
 */
using UnityEngine;
using System.Collections.Generic;

public abstract class PurchaseBase : MonoBehaviour
{
	#region CallBack
	protected System.Action<ProductInfo[]> CheckSuccessedCallBack;
	protected System.Action<string> CheckFailedCallBack;

	protected System.Action PurchaseStartCallBack;
	protected System.Action<ProductInfo> PurchaseSuccessedCallBack;
	protected System.Action<ProductInfo, string> PurchaseFailedCallBack;

	protected System.Action ConsumeSuccessedCallBack;
	protected System.Action ConsumeFailedCallBack;
	#endregion

	/// <summary>
	/// Filled by the subclass and keyed by productId followed by transactionId.
	/// </summary>
	protected System.Collections.Generic.Dictionary<string, ProductInfo> productInfoDict;


	/// <summary>
	/// The item of the purchase in progress. Its receipt and signature are filled in on success.
	/// </summary>
	protected ProductInfo nowPurchaseItem;

	/// <summary>
	/// Static, so every caller shares the one component created by the getter.
	/// </summary>
	private static PurchaseBase _instance;
	public static PurchaseBase instance
	{
		get
		{
			if( _instance != null ) return _instance;
			
			var go = new GameObject( "SendAppleStore" );
			
			_instance = go.AddComponent<PurchaseAndroid>();
			return _instance;
		}
	}

	public abstract void SetInit();
	
	public abstract void InitPurchase(System.Action<bool> isSuccessed);

	public abstract void CheckItemConsumed(ProductInfo[] allProducts, System.Action<ProductInfo[]> successed, System.Action<string> failed);

	public abstract void PurchaseItem(ProductInfo product, System.Action start, System.Action<ProductInfo> successed, System.Action<ProductInfo, string>failed);

	public abstract void ConsumeItem(ProductInfo product, System.Action successed, System.Action failed);

	/// <summary>
	/// Empty, so every SetLog call in the subclasses has no effect.
	/// </summary>
	protected void SetLog(string log)
	{
	}
}

public class ProductInfo
{
	public string productId;
	public string transactionId;
	public string receipt = string.Empty;
	public string signature = string.Empty;
	
	/// <summary>
	/// The second argument is stored as transactionId.
	/// </summary>
	public ProductInfo(string _productID, string _productSub)
	{
		this.productId = _productID;
		this.transactionId = _productSub;
	}
}
