/*
 * Confirms an event exchange, letting the player pick how many times to trade with a slider or
 * arrow buttons. SetData stores the held count of the reward item, the exchanges already made and
 * the master entry. ViewActionPrep fills the labels, works out how many exchanges are affordable
 * and allowed, and sizes the slider. ChangeSliderValue turns the slider position into count, and
 * OnDecideButton sends count through ApiExchange. ApiSuccessExchange then hides the dialog, shows
 * a result message and reports the item and count to decideAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Constant = APP_DEFINE;
using static APP_DEFINE;


/// <summary>
/// イベント交換所 交換確認ダイアログ.
/// </summary>
public class EventExchangeCheckDialogController : BaseDialogController
{
	[Header("交換アイテム")]
	[SerializeField]
	private ItemInfoDataView exchangeItemView; // 交換アイテム View
	[SerializeField]
	private UILabel exchangeItemNameLabel;	// 交換アイテム名
	[SerializeField]
	private UILabel exchangeItemHaveLabel;	// 交換アイテム所持数の見出し
	[SerializeField]
	private UILabel exchangeItemHaveCountLabel;	// 交換アイテム所持数
	[SerializeField]
	private UILabel exchangeItemCountLabel; // 交換アイテム取得数
	[SerializeField]
	private UISlider slider;				// 交換枚数 slider

	[Header("必要アイテム")]
	[SerializeField]
	private GameImageView needItemView;		// 必要アイテム画像
	[SerializeField]
	private UILabel needHaveItemLabel;	// 必要アイテム所持数の見出し
	[SerializeField]
	private UILabel needItemBeforeLabel;	// 必要アイテム所持数
	[SerializeField]
	private UILabel needItemAfterLabel;		// 交換後の必要アイテム残数
	[SerializeField]
	private UISprite leftButton;			// 矢印
	[SerializeField]
	private UISprite rightButton;			// 矢印

	public UILabel	lblDone;

	// パラメータ
	private int maxCount;	// 交換上限（交換アイテム取得数）.
	private MstEventExchangeItemData exchangeItemData;	// マスタ交換データ.
	private int maxExchangeCount;	// アイテムの所持数で交換できる回数.
	/// <summary>
	/// Slider distance of one step, set by InitSlider; the arrow buttons move the slider by this
	/// amount.
	/// </summary>
	private float addValue = 0f;	// ボタンを押したときの変化値.
	private const int SLIDER_MAX_VALUE = 1;

	// 必要アイテムの情報.
	private int needCount;	// 必要数
	private int useHaveCount;	// 所持数
	private int getHaveCount;	// 交換アイテム所持数
	private Constant.DROP_TYPE useHaveDropType;
	private const string unit = "個";

	// 交換成功時に使用するパラメータ
	private int exchangeCount;	// 交換した回数
	private int count = 1;		// 交換する回数


	public override string Path {
		get
		{
			return "Prefabs/Dialog/Event/EventExchangeCheckDialog";
		}
	}

	// アイテム所持数を取得
	public override DialogController SetData(params object[] args)
	{
		// Argument 0 is the held count of the reward item, 1 the number of exchanges already made,
		// 2 the master exchange entry.
		this.getHaveCount = this.GetArgs<int>(0, args);
		this.exchangeCount = this.GetArgs<int>(1, args);
		this.exchangeItemData = this.GetArgs<MstEventExchangeItemData>(2, args);

		return this;
	}

	// 通貨種ごとに単位を付ける
	private string AddUnit(Constant.DROP_TYPE type, int amount)
	{
		// Uses the per-type format when one exists, otherwise appends the unit constant, so 12
		// becomes 12 followed by that unit.
		if(Constant.ITEM.DROP_UNIT_FORMAT.ContainsKey(type))
			return string.Format(Constant.ITEM.DROP_UNIT_FORMAT[type], amount);
		
		return amount.ToString() + unit;
	}

	// 準備をする
	protected override void ViewActionPrep()
	{
		this.lblDone.SetLabel(MESSAGE_DEFINE.BUTTON.DONE);

		this.SetButtonActive(this.leftButton, false);
		this.SetButtonActive(this.rightButton, false);
		// count is reset to 1 on every preparation, so the labels below show the totals for a
		// single exchange.
		count = 1;

		// 交換アイテム
		this.exchangeItemView.SetItemLabel(exchangeItemData.getItemDropType, exchangeItemData.getItemId, 0);
		this.exchangeItemNameLabel.SetLabel(exchangeItemData.itemName);	// 交換アイテム名
		this.exchangeItemHaveLabel.SetLabel(MST_MESSAGE.EXCHANGE.EXCHANGE_HAVE_ITEM);	// 交換アイテム所持数の見出し
		this.exchangeItemHaveCountLabel.SetLabel(AddUnit(exchangeItemData.getItemDropType, this.getHaveCount));	// 交換アイテム所持数
		this.exchangeItemCountLabel.SetLabel(AddUnit(exchangeItemData.getItemDropType, exchangeItemData.getItemCount * count));	// 交換アイテム取得数

		this.maxExchangeCount = 0;
		// 必要アイテム
		this.needHaveItemLabel.SetLabel(MST_MESSAGE.EXCHANGE.EXCHANGE_HAVE_ITEM);	// 必要アイテム所持数の見出し
		// Only the first required item is used; with an empty list maxExchangeCount stays 0 and
		// the required-item labels are not filled.
		if((0 < exchangeItemData.itemList.Count))
		{
			var item = exchangeItemData.itemList[0];
			// 必要アイテム情報
			needCount = item.itemQuantity;
			this.useHaveCount = ItemUtility.GetHaveItemCount(item);
			this.useHaveDropType = item.dropType;
			needItemView.LoadExchangeItem(item.dropType, item.itemId); // 必要アイテムView
			this.needItemBeforeLabel.SetLabel(AddUnit(item.dropType, this.useHaveCount));	// 必要アイテム所持数
			// The remainder is the held count minus need times count, so holding 23 with 5 needed
			// leaves 18 for one exchange; integer division then gives 23 / 5 = 4 affordable
			// exchanges.
			this.needItemAfterLabel.SetLabel(AddUnit(item.dropType, (this.useHaveCount - needCount * count)));		// 交換後の必要アイテム残数

			// 最大交換可能回数を取得
			this.maxExchangeCount = this.useHaveCount / needCount;
		}

		this.maxCount = 0;
		// スライダー 最大回数
		if(exchangeItemData.isUnlimited){
			this.maxCount = maxExchangeCount;
		}else{
			// With a limit of 10 and 7 already made, 3 remain; if 4 are affordable the 3 stands,
			// and if only 2 are affordable maxCount drops to 2.
			this.maxCount = exchangeItemData.maxExchangeCount - this.exchangeCount;	// maxExchangeCount(上限数) - exchangeCount(交換済み数).
			if(this.maxExchangeCount <= this.maxCount){
				this.maxCount = this.maxExchangeCount;
			}
		}

		InitSlider(this.maxCount);

		base.ViewPreped();
	}

	/// <summary>
	/// スライダーのセットアップ.
	/// </summary>
	private void InitSlider(int step)
	{
		// With a single step the slider is disabled and pinned at its end, since there is nothing
		// to choose.
		if (step == 1) {
			slider.enabled = false;
			slider.value = 1;	// max.
		}else{
			slider.enabled = true;
			slider.numberOfSteps = step;
			// The positions span 0 to 1, so one step is 1/(step-1): with 5 steps addValue is 0.25
			// and positions 0, 0.25, 0.5, 0.75, 1 stand for counts 1 to 5.
			addValue = ((float)1/((float)step - 1));
			slider.value = 0;	// 1.
		}
	}

	/// <summary>
	/// 交換ボタン.
	/// </summary>
	public override void OnDecideButton ()
	{
		// Ignores presses while the dialog is not showing or while isProcess is set, so a second
		// tap cannot send another request.
		if (!this.IsShowing) return;
		if(this.isProcess) return;

		ProcessIncrement();

		ApiExchange();
	}

	/// <summary>
	/// 交換数右矢印.
	/// </summary>
	public void OnArrowRight()
	{
		AppMgrs.audio.PlaySe(SE_ID.SELECT);
		// Only the slider moves here; count is derived from the new position in ChangeSliderValue.
		this.slider.value += addValue;
	}

	/// <summary>
	/// 交換数左矢印.
	/// </summary>
	public void OnArrowLeft()
	{
		AppMgrs.audio.PlaySe(SE_ID.SELECT);
		this.slider.value -= addValue;
	}

	/// <summary>
	/// スライダー数値変更よびます.
	/// </summary>
	public void ChangeSliderValue(){
		// 交換する回数を算出
		// step -1がスライダーの上限数.
		this.count = Mathf.CeilToInt((float)System.Math.Round(slider.value / addValue, 3)) + 1;
		// The position is divided by addValue and rounded to three decimals before the ceiling, so
		// float error such as 3.0000004 does not become 4. With addValue 0.25 and value 0.75,
		// count is 3 + 1 = 4, then capped at maxCount.
		if (this.count > this.maxCount) {
			this.count = this.maxCount;
		}

		this.exchangeItemCountLabel.SetLabel(AddUnit(exchangeItemData.getItemDropType , exchangeItemData.getItemCount * count));	// 交換アイテム取得数
		this.needItemAfterLabel.SetLabel(AddUnit(this.useHaveDropType , (this.useHaveCount - needCount * count)));		// 交換後の必要アイテム残数

		// 矢印ボタン表示
		if (count == 1){
			// At 1 only the right arrow is usable, at maxCount only the left one, and any value
			// between enables both.
			this.SetButtonActive(leftButton, false);
			this.SetButtonActive(rightButton, true);
		}else if(count == maxCount){
			this.SetButtonActive(leftButton, true);
			this.SetButtonActive(rightButton, false);
		}else{
			this.SetButtonActive(leftButton, true);
			this.SetButtonActive(rightButton, true);
		}

	}

	/// <summary>
	/// 矢印ボタンの有効・無効を切り替える.
	/// </summary>
	private void SetButtonActive(UISprite sprite, bool isActive){
		// ボタンの見栄え
		if(isActive){
			// Sprite and collider change together, so a grey arrow also stops taking taps.
			sprite.SetSprite ("btn_corner_pink");
		}else{
			sprite.SetSprite ("btn_corner_gray");
		}

		// ボタンの動作
		var collider = sprite.GetComponent<BoxCollider>();
		if(collider != null){
			collider.enabled = isActive;
		}
	}

	/// <summary>
	/// 交換する API.
	/// </summary>
	private void ApiExchange()
	{
		// Sends the event id, the exchange entry id and the chosen count; ApiSuccessExchange runs
		// when the request succeeds.
		var param = new Dictionary<object, object>();
		param.Add("event_id", exchangeItemData.eventId);
		param.Add("id", exchangeItemData.id);
		param.Add("count", count);
		var access = new ApiAccess("event/exchange/result/index", param, ApiSuccessExchange);
		AppMgrs.access.AccessSet(access, Constant.ACCESS.LOADER_TYPE.Normal);
	}

	/// <summary>
	/// 交換完了後.
	/// </summary>
	private void ApiSuccessExchange(Access access, AppData resultData)
	{
		// ポップアップを消す
		this.Hide();

		// The master entry is read again only for directFlg, which picks between the direct and
		// the event exchange wording.
		var checkData = Cache.mst.exchangeItem[exchangeItemData.eventId][exchangeItemData.id];
		// コンバートリストのセット
		ConvertItemManager.Instance.SetData(resultData["action"]);
		string message = string.Empty;
		// When the server action yields converted items, the message names the first conversion
		// before and after, each as item name plus formatted quantity.
		var convertData = ConvertItemManager.Instance.GetFirstItemData();
		if (convertData != null)
		{
			string beforeItemName = convertData.BeforeItem.itemName +
									string.Format(MST_MESSAGE.EXCHANGE.CONVERT_ITEM_COUNT, convertData.BeforeItem.itemQuantity);
			string afterItemName =	convertData.AfterItem.itemName +
									string.Format(MST_MESSAGE.EXCHANGE.CONVERT_ITEM_COUNT, convertData.AfterItem.itemQuantity);
			if (checkData.directFlg)
			{
				message = string.Format(MST_MESSAGE.EXCHANGE.EXCHANGE_DIRECT_CONVERT,
										beforeItemName,
										afterItemName);
			}
			else
			{
				message = string.Format(MST_MESSAGE.EXCHANGE.EVENT_EXCHANGE_CONVERT,
										beforeItemName,
										afterItemName);
			}
		}
		else
		{
			message = (checkData.directFlg)
								? MST_MESSAGE.EXCHANGE.EXCHANGE_DIRECT
								: MESSAGE_DEFINE.EVENT.EVENT_EXCHANGE;
		}

		// 一定数の交換が出来たことをダイアログで表示
		DialogManager.Show<ButtonStandardDialogController>(false)
					 .SetMessage(message)
					 .SetButtonType(MODAL.BUTTON_TYPE.ONE);

		// 交換完了通知
		if (this.decideAction != null) this.decideAction.Invoke(exchangeItemData, count);
	}
}
