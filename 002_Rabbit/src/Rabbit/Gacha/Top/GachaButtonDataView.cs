/*
 * Drives one gacha button's visuals: the mark label, a plain price or a before-and-after sale
 * price, the currency icon, the caption and the tap callback. A list view sets it up by calling
 * these setters in turn, and the order matters. The price setters must run before the sale-text
 * setter, because a no-sale type copies the pre-sale price label into the plain price label.
 * SetMark decides which of the two price groups is visible. The text builders all pass their
 * result to one private helper, which keeps the mark label within its original width.
 */
using System;
using System.Text;
using UnityEngine;

namespace Rabbit.Gacha.Top
{
	//=========================================================
	/**
	 * ガチャボタンデータビュー
	 */
	//=========================================================
	public class GachaButtonDataView : MonoBehaviour
	{
		[SerializeField] UILabel        markText;
		[SerializeField] UILabel        buttonText;
		[SerializeField] GameImageView  currencyImage;
		[SerializeField] GameObject     coinObject;
		[SerializeField] GameObject     saleCoinObject;
		[SerializeField] UILabel        coin;
		[SerializeField] UILabel        coinBeforeSale;
		[SerializeField] UILabel        coinAfterSale;
		[SerializeField] ButtonComponent button;

		/// <summary>
		/// Mark label width, captured on the first text change; zero means not yet captured. Later
		/// texts that would grow past it are shrunk back to this width.
		/// </summary>
		private int defaultSaleLabelWidth = 0;

		public void SetGachaButtonAction(int gachaId, bool multiple, bool sale, Action<int, bool, bool> tapAction)
		{
			// The lambda captures the id and both flags, so the tap callback receives them without
			// the caller keeping any state.
			button.BtnInit(() => tapAction(gachaId, multiple, sale));
		}

		public void SetScoutButtonAction(Action tapAction)
		{
			button.BtnInit(tapAction);
		}

		public void SetMark(MarkType viewType)
		{
			// Each mark type turns the mark label on or off and shows one of the plain price group
			// or the sale price group (before and after price).
			switch (viewType)
			{
				case MarkType.None:
					markText.SafeActive(false);
					saleCoinObject.SafeActive(false);
					coinObject.SafeActive();
					break;
				case MarkType.Sale:
					markText.SafeActive();
					saleCoinObject.SafeActive();
					coinObject.SafeActive(false);
					break;
				case MarkType.CountLimit:
					markText.SafeActive();
					saleCoinObject.SafeActive(false);
					coinObject.SafeActive();
					break;
				case MarkType.PaidOnly:
					markText.SafeActive();
					// The paid-only mark writes its own text here. The other marks rely on the
					// caller to set the text through SetSaleText or SetCountLimitText.
					this.SetSaleText(MST_MESSAGE.GACHA.GACHA_BUTTON_PAID_ONLY);
					saleCoinObject.SafeActive(false);
					coinObject.SafeActive();
					break;
				// Unknown mark types change nothing, so the previous visibility stays.
				default:
					break;
			}
		}

		public void LoadCurrencyImage(APP_DEFINE.DROP_TYPE dropType, int itemId = 0)
		{
			// Picks the currency icon. Paid and free-paid coins share one image.
			switch (dropType)
			{
				case APP_DEFINE.DROP_TYPE.PAID_COIN:
				case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
					currencyImage.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MELODYSTAR]);
					break;
				case APP_DEFINE.DROP_TYPE.GACHA_TICKET:
					currencyImage.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_TICKET]);
					break;
				case APP_DEFINE.DROP_TYPE.GACHA_PT:
					currencyImage.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_PT]);
					break;
				case APP_DEFINE.DROP_TYPE.SCOUT_POINT:
					currencyImage.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_POINT_ICON]);
					break;
				case APP_DEFINE.DROP_TYPE.ITEM:
					// Item icons are built from a format string filled with itemId. If the caller
					// omits it, the default of 0 is used as is.
					currencyImage.LoadImageName(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_S], itemId));
					break;
				case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
					// Event item icons come from the master cache, looked up by itemId, so the id
					// must exist there.
					currencyImage.LoadImageName(Cache.mst.eventItem[itemId].imageUrl);
					break;
				default:
					break;
			}
		}

		public void SetCoin(APP_DEFINE.GACHA.GACHA_TYPE gachaType, int coin)
		{
			// Coin, item and paid-only gachas share the coin price format, while ticket and FP
			// gachas each have their own. Other types leave the label unchanged.
			switch (gachaType)
			{
				case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
				case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
				case APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN:
					this.coin.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_COUNT_COIN_FORMAT, coin));
					break;
				case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
					this.coin.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_COUNT_TICKET_FORMAT, coin));
					break;
				case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
					this.coin.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_COUNT_FP_FORMAT, coin));
					break;
				default:
					break;
			}
		}

		public void SetSaleCoin(APP_DEFINE.GACHA.GACHA_TYPE gachaType, int coin, int saleCoin)
		{
			// Fills both sale labels with the same format, so the original and reduced prices
			// always use matching units.
			switch (gachaType)
			{
				case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
				case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
				case APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN:
					this.coinBeforeSale.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_COUNT_COIN_FORMAT, coin));
					this.coinAfterSale.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_COUNT_COIN_FORMAT, saleCoin));
					break;
				case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
					this.coinBeforeSale.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_COUNT_TICKET_FORMAT, coin));
					this.coinAfterSale.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_COUNT_TICKET_FORMAT, saleCoin));
					break;
				case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
					this.coinBeforeSale.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_COUNT_FP_FORMAT, coin));
					this.coinAfterSale.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_COUNT_FP_FORMAT, saleCoin));
					break;
				default:
					break;
			}
		}

		public void SetCount(APP_DEFINE.GACHA.GACHA_TYPE gachaType, int count = 0, bool oneFreeFlg = false)
		{
			switch (gachaType)
			{
				case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
				case APP_DEFINE.GACHA.GACHA_TYPE.ITEM:
				case APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN:
					// The caption format is filled with the draw count; for example, a count of 10
					// gives the ten-draw caption.
					buttonText.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_BUTTON_TEXT_FORMAT, count));
					break;
				case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
					// The ticket caption is fixed and ignores count, which is why callers can omit
					// the count for this type.
					buttonText.SetLabel(MST_MESSAGE.GACHA.GACHA_BUTTON_TEXT_TICKET);
					break;
				case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
					// When the one-free flag is set, the fixed one-free caption replaces the count
					// caption, and count is ignored.
					if (oneFreeFlg)
					{
						buttonText.SetLabel(MST_MESSAGE.GACHA.GACHA_BUTTON_TEXT_ONE_FREE);
					}
					else
					{
						buttonText.SetLabel(string.Format(MST_MESSAGE.GACHA.GACHA_BUTTON_TEXT_FORMAT, count));
					}
					break;
				default:
					break;
			}
		}

		public void SetButtonText(string text)
		{
			this.buttonText.SetLabel(text);
		}

		public void SetSaleText(APP_DEFINE.GACHA.GACHA_TYPE gachaType, APP_DEFINE.GACHA.GACHA_SALE_TYPE saleType, int saleCount, int currentCount)
		{
			// Paid-only gachas get the paid-only prefix first, and the sale-specific parts are
			// appended after it.
			StringBuilder builder = new StringBuilder();

			if (gachaType == APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN)
			{
				builder.Append(MST_MESSAGE.GACHA.GACHA_BUTTON_PAID_ONLY);
			}

			switch (saleType)
			{
				case APP_DEFINE.GACHA.GACHA_SALE_TYPE.NONE:
					SetMark(MarkType.None);
					// With no sale, this switches back to the plain price and copies the pre-sale
					// text into it. SetSaleCoin must therefore have run first for the right value
					// to appear.
					coin.text = coinBeforeSale.text;
					break;
				case APP_DEFINE.GACHA.GACHA_SALE_TYPE.DAY:
					builder.Append(string.Format(MST_MESSAGE.GACHA.GACHA_BUTTON_SALE_TYPE_DAY_FORMAT, saleCount));
					// The remaining count is saleCount minus currentCount; for example, a sale of
					// 3 per day used once shows 2 left.
					builder.Append(string.Format(MST_MESSAGE.GACHA.GACHA_BUTTON_LEFT_COUNT_FORMAT, saleCount - currentCount));
					break;
				case APP_DEFINE.GACHA.GACHA_SALE_TYPE.FRAME:
					// A single-use sale that hasn't been used yet (saleCount 1, currentCount 0)
					// shows the first-time-only text instead of a remaining count.
					if (saleCount == 1 && currentCount == 0)
					{
						builder.Append(MST_MESSAGE.GACHA.GACHA_BUTTON_FIRST_ONLY);
					}
					else
					{
						builder.Append(string.Format(MST_MESSAGE.GACHA.GACHA_BUTTON_SALE_TYPE_CONTENT_FORMAT, saleCount));
						builder.Append(string.Format(MST_MESSAGE.GACHA.GACHA_BUTTON_LEFT_COUNT_FORMAT, saleCount - currentCount));
					}
					break;
				default:
					break;
			}


			// This runs for every sale type, so with no sale the mark text becomes either empty or
			// the paid-only prefix.
			SetSaleText(builder.ToString());
		}

		public void SetCountLimitText(APP_DEFINE.GACHA.GACHA_TYPE gachaType, int maxGachaCount, int currentGachaCount)
		{
			StringBuilder builder = new StringBuilder();

			if (gachaType == APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN)
			{
				builder.Append(MST_MESSAGE.GACHA.GACHA_BUTTON_PAID_ONLY);
			}
			else
			{
				builder.Append(string.Format(MST_MESSAGE.GACHA.GACHA_BUTTON_COUNT_LIMIT_FORMAT, maxGachaCount));
			}

			// The remaining count is the limit minus the count used so far; for example, a limit
			// of 5 with 2 used shows 3 left.
			builder.Append(string.Format(MST_MESSAGE.GACHA.GACHA_BUTTON_LEFT_COUNT_FORMAT, maxGachaCount - currentGachaCount));

			SetSaleText(builder.ToString());
		}

		private void SetSaleText(string _text)
		{
			// Identical text returns early, which skips the remeasuring and resizing below.
			if(markText.text == _text)
			{
				return;
			}
			if(defaultSaleLabelWidth == 0)
			{
				defaultSaleLabelWidth = markText.width;
			}
			// Resizing freely first lets the label take the natural width of the new text so it
			// can be measured.
			markText.overflowMethod = UILabel.Overflow.ResizeFreely;
			markText.SetLabel(_text);
			// If the text would be wider than the original label, switching to shrink mode and
			// restoring the width scales the text down instead of letting it spread.
			if(markText.width > defaultSaleLabelWidth)
			{
				markText.overflowMethod = UILabel.Overflow.ShrinkContent;
				markText.width = defaultSaleLabelWidth;
			}
		}
	}
}
