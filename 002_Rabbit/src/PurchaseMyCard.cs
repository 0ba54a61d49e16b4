/*
 * Declares SDKResult, a serializable group of string fields for a payment SDK result. It also
 * declares PurchaseMyCard, a PurchaseBase whose init, query, purchase and consume overrides each
 * report failure immediately. SetInit does nothing. With this store, InitPurchase yields false, so
 * PurchaseManagerBase takes its unpurchasable path.
 */
using UnityEngine;
using System;

[Serializable]
public class SDKResult{
	public string returnCode;
	public string returnMsg;
	public string payResult;
	public string facTradeSeq;
	public string paymentType;
	public string amount;
	public string currency;
	public string myCardTradeNo;
	public string myCardType;
	public string promoCode;
	public string serialId;
}

public class PurchaseMyCard : PurchaseBase{

	public override void InitPurchase(Action<bool> isSuccessed){
		isSuccessed(false);
	}
	public override void CheckItemConsumed(ProductInfo[] allProducts, Action<ProductInfo[]> successed, Action<string> failed){
		failed("error");
	}
	public override void PurchaseItem(ProductInfo product, Action start, Action<ProductInfo> successed, Action<ProductInfo, string> failed){
		failed(product, "error");
	}
	public override void ConsumeItem(ProductInfo product, Action successed, Action failed){
		failed();
	}
	public override void SetInit(){}
}
