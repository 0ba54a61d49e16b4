/*
 * Builds the row of gacha buttons for the current selection. Each Switch method first hides every
 * grid child, then turns on and sets up only the buttons that apply, and finally repositions the
 * grid so the visible buttons are laid out without gaps. Normal gachas branch by type into coin,
 * ticket and FP buttons, and each coin button chooses between a sale, count-limit or plain state.
 * Event gachas use their own pair of buttons, with the icon taken from the data's drop type. Each
 * button slot is a single fixed instance, so if several pairs need the same slot, the last one set
 * up wins.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rabbit.Gacha.Top
{
	//=========================================================
	/**
	 * ガチャボタンリストデータビュー
	 */
	//=========================================================
	public class GachaButtonListDataView : ContentsBehaviour
	{
		[SerializeField] UIGrid              grid;
		[SerializeField] GachaButtonDataView singleButton;
		[SerializeField] GachaButtonDataView multipleButton;
		[SerializeField] GachaButtonDataView ticketButton;
		[SerializeField] GachaButtonDataView fpSingleButton;
		[SerializeField] GachaButtonDataView fpMultipleButton;
		[SerializeField] GachaButtonDataView fpFreeGachaBttuon;
		[SerializeField] GachaButtonDataView scoutButton;
		[SerializeField] GachaButtonDataView eventSingleGachaButton;
		[SerializeField] GachaButtonDataView eventMultipleGachaButton;

		/// <summary>
		/// Receives the gacha id, whether this is the multiple draw, and whether the sale price
		/// applies. It must be assigned before a Switch call, because its value at that moment is
		/// captured into each button.
		/// </summary>
		public Action<int, bool, bool> GachaButtonAction;
		public Action                  ScoutButtonAction;

		public void SwitchGachaButtons(IEnumerable<UniRx.Tuple<OpenGachaData, BaseGachaData>> gachaPairs, int fp)
		{
			// Hiding everything first keeps buttons from a previous selection from staying
			// visible.
			grid.GetChildList().ForEach(child => child.gameObject.SafeActive(false));

			foreach (UniRx.Tuple<OpenGachaData, BaseGachaData> gachaPair in gachaPairs)
			{
				OpenGachaData openGachaData = gachaPair.Item1;
				BaseGachaData gachaData     = gachaPair.Item2;

				switch (gachaData.gachaType)
				{
					case APP_DEFINE.GACHA.GACHA_TYPE.COIN:
					case APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN:
						// A negative price means the single draw isn't offered. A negative
						// maxGachaCount means there is no limit; otherwise the button shows only
						// while OnceCount is below the limit.
						if (0 <= gachaData.coin)
						{
							// 制限回数に達してない場合、ボタンがアクティブになる
							if (gachaData.maxGachaCount < 0 || openGachaData.OnceCount < gachaData.maxGachaCount)
							{
								// 1回
								singleButton.SafeActive();
								// Coin gachas, including paid-only ones, always show the free-paid
								// coin icon.
								singleButton.LoadCurrencyImage(APP_DEFINE.DROP_TYPE.FREE_PAID_COIN);
								singleButton.SetCount(gachaData.gachaType, 1);

								// The sale state takes precedence over the count limit. For
								// example, with firstSaleCount 1 and OnceCount 0, the button shows
								// the sale price.
								if (openGachaData.OnceCount < gachaData.firstSaleCount)
								{
									// 初回ガチャの場合
									singleButton.SetMark(MarkType.Sale);
									// The prices are set before the sale text, because the sale
									// text can copy the pre-sale label into the plain price.
									singleButton.SetSaleCoin(gachaData.gachaType, gachaData.coin, gachaData.firstSaleCoin);
									singleButton.SetSaleText(gachaData.gachaType, UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(gachaData.firstSaleType), gachaData.firstSaleCount, openGachaData.OnceCount);
									singleButton.SetGachaButtonAction(gachaData.gachaId, false, true, GachaButtonAction);
								}
								else if (openGachaData.OnceCount < gachaData.maxGachaCount)
								{
									// 制限付きガチャの場合
									singleButton.SetMark(MarkType.CountLimit);
									// Only a non-negative limit reaches this state. An unlimited
									// gacha fails the comparison above and falls through to the
									// plain state.
									singleButton.SetCountLimitText(gachaData.gachaType, gachaData.maxGachaCount, openGachaData.OnceCount);
									singleButton.SetCoin(gachaData.gachaType, gachaData.coin);
									singleButton.SetGachaButtonAction(gachaData.gachaId, false, false, GachaButtonAction);
								}
								else
								{
									// 上記以外のガチャの場合
									singleButton.SetMark(gachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN ? MarkType.PaidOnly : MarkType.None);
									// In the plain state, paid-only gachas still show the
									// paid-only mark, while all others show no mark.
									singleButton.SetCoin(gachaData.gachaType, gachaData.coin);
									singleButton.SetGachaButtonAction(gachaData.gachaId, false, false, GachaButtonAction);
								}
							}
						}

						// The multiple draw follows the same rules as the single draw, but uses
						// the multiple fields and MultipleCount.
						if (0 <= gachaData.multipleCoin)
						{
							// 制限回数に達してない場合、ボタンがアクティブになる
							if (gachaData.multipleMaxGachaCount < 0 || openGachaData.MultipleCount < gachaData.multipleMaxGachaCount)
							{
								// 複数回
								multipleButton.SafeActive();
								multipleButton.LoadCurrencyImage(APP_DEFINE.DROP_TYPE.FREE_PAID_COIN);
								// The caption shows multipleCount, for example 10 draws.
								multipleButton.SetCount(gachaData.gachaType, gachaData.multipleCount);

								if (openGachaData.MultipleCount < gachaData.multipleSaleCount)
								{
									// 初回ガチャの場合
									multipleButton.SetMark(MarkType.Sale);
									multipleButton.SetSaleCoin(gachaData.gachaType, gachaData.multipleCoin, gachaData.multipleSaleCoin);
									multipleButton.SetSaleText(gachaData.gachaType, UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(gachaData.multipleSaleType), gachaData.multipleSaleCount, openGachaData.MultipleCount);
									multipleButton.SetGachaButtonAction(gachaData.gachaId, true, true, GachaButtonAction);
								}
								else if (openGachaData.MultipleCount < gachaData.multipleMaxGachaCount)
								{
									// 制限付きガチャの場合
									multipleButton.SetMark(MarkType.CountLimit);
									multipleButton.SetCountLimitText(gachaData.gachaType, gachaData.multipleMaxGachaCount, openGachaData.MultipleCount);
									multipleButton.SetCoin(gachaData.gachaType, gachaData.multipleCoin);
									multipleButton.SetGachaButtonAction(gachaData.gachaId, true, false, GachaButtonAction);
								}
								else
								{
									// 上記以外のガチャの場合
									multipleButton.SetMark(gachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.ONLY_PAID_COIN ? MarkType.PaidOnly : MarkType.None);
									multipleButton.SetCoin(gachaData.gachaType, gachaData.multipleCoin);
									multipleButton.SetGachaButtonAction(gachaData.gachaId, true, false, GachaButtonAction);
								}
							}
						}
						break;
					case APP_DEFINE.GACHA.GACHA_TYPE.TICKET:
						// The ticket button is shown whenever a ticket gacha is present, with its
						// price read from coin.
						ticketButton.SafeActive();
						ticketButton.LoadCurrencyImage(APP_DEFINE.DROP_TYPE.GACHA_TICKET);
						ticketButton.SetCount(gachaData.gachaType);
						ticketButton.SetCoin(gachaData.gachaType, gachaData.coin);
						ticketButton.SetGachaButtonAction(gachaData.gachaId, false, false, GachaButtonAction);
						break;
					case APP_DEFINE.GACHA.GACHA_TYPE.FREE:
						// 無料ガチャが1回になった場合
						if (openGachaData.OneFreeFlg)
						{
							// When one free draw is available, only this button is shown. The
							// break below skips both the FP single button and the FP multiple
							// button.
							fpFreeGachaBttuon.SafeActive();
							fpFreeGachaBttuon.LoadCurrencyImage(APP_DEFINE.DROP_TYPE.GACHA_PT);
							// The price shown on the free button comes from firstSaleCoin.
							fpFreeGachaBttuon.SetCoin(gachaData.gachaType, gachaData.firstSaleCoin);
							fpFreeGachaBttuon.SetCount(gachaData.gachaType, 0, openGachaData.OneFreeFlg);
							fpFreeGachaBttuon.SetGachaButtonAction(gachaData.gachaId, false, true, GachaButtonAction);
							break;
						}
						else
						{
							//無料ガチャ1回ボタン
							if (0 <= gachaData.coin)
							{
								fpSingleButton.SafeActive();
								fpSingleButton.LoadCurrencyImage(APP_DEFINE.DROP_TYPE.GACHA_PT);
								fpSingleButton.SetCount(gachaData.gachaType, 1);
								fpSingleButton.SetMark(MarkType.None);
								fpSingleButton.SetCoin(gachaData.gachaType, gachaData.coin);
								fpSingleButton.SetGachaButtonAction(gachaData.gachaId, false, false, GachaButtonAction);
							}
						}

						// 無料ガチャ複数ボタン
						int    num = gachaData.multipleCount > 0 ? gachaData.multipleCoin / gachaData.multipleCount : 0; //1回ガチャあたりのコスト
						// The cost per draw is multipleCoin divided by multipleCount. For example,
						// 1000 for 10 draws gives 100 each, and 350 FP then allows 3 draws.
						int    result = num > 0 ? fp / num : 0;//最大可能回数
						// The multiple button appears only when at least two draws are affordable.
						bool   enable = result >= 2;//無料で回せる回数 2回以上？
						if (0 <= gachaData.multipleCoin)
						{
							if (enable)
							{
								fpMultipleButton.SafeActive();

								fpMultipleButton.LoadCurrencyImage(APP_DEFINE.DROP_TYPE.GACHA_PT);
								// The draw count is capped at multipleCount, and the price is that
								// count times the cost per draw. Using the numbers above, 350 FP
								// gives 3 draws for 300, while 5000 FP gives 50 draws capped to
								// 10, for 1000.
								fpMultipleButton.SetCount(gachaData.gachaType, result <= gachaData.multipleCount ? result : gachaData.multipleCount);
								fpMultipleButton.SetMark(MarkType.None);
								fpMultipleButton.SetCoin(gachaData.gachaType, (result <= gachaData.multipleCount ? result : gachaData.multipleCount) * num);
								fpMultipleButton.SetGachaButtonAction(gachaData.gachaId, true, false, GachaButtonAction);
							}
						}

						break;
					default:
						break;
				}
			}

			// Repositioning after all activation changes packs the visible buttons together.
			grid.Reposition();
		}

		public void SwitchScout()
		{
			// Scout mode hides every gacha button and shows only the scout button.
			grid.GetChildList().ForEach(child => child.gameObject.SafeActive(false));

			// スカウトボタン
			scoutButton.SafeActive();
			scoutButton.LoadCurrencyImage(APP_DEFINE.DROP_TYPE.SCOUT_POINT);
			scoutButton.SetButtonText(MST_MESSAGE.GACHA.GACHA_BUTTON_TEXT_SCOUT);
			// The current ScoutButtonAction is captured here, so it must be set before this call.
			scoutButton.SetScoutButtonAction(ScoutButtonAction);

			grid.Reposition();
		}

		public void SwitchEventGachaButtons(IEnumerable<UniRx.Tuple<OpenEventGachaData, BaseGachaData>> eventGachaPairs)
		{
			grid.GetChildList().ForEach(child => child.gameObject.SafeActive(false));

			foreach (UniRx.Tuple<OpenEventGachaData, BaseGachaData> gachaPair in eventGachaPairs)
			{
				OpenEventGachaData openGachaData = gachaPair.Item1;
				BaseGachaData gachaData = gachaPair.Item2;

				// Event gachas skip the type switch. Both of their buttons follow the coin rules,
				// with the icon taken from the data's dropType and itemId.
				if (0 <= gachaData.coin)
				{
					// 制限回数に達してない場合、ボタンがアクティブになる
					if (gachaData.maxGachaCount < 0 || openGachaData.OnceCount < gachaData.maxGachaCount)
					{
						// 1回ボタン
						eventSingleGachaButton.SafeActive();
						eventSingleGachaButton.LoadCurrencyImage(gachaData.dropType, gachaData.itemId);
						eventSingleGachaButton.SetCount(gachaData.gachaType, 1);

						// Event buttons have no count-limit state: once the sale count is used up,
						// they fall back to the plain state with no mark.
						if (openGachaData.OnceCount < gachaData.firstSaleCount)
						{
							// 初回ガチャの場合
							eventSingleGachaButton.SetMark(MarkType.Sale);
							eventSingleGachaButton.SetSaleCoin(gachaData.gachaType, gachaData.coin, gachaData.firstSaleCoin);
							eventSingleGachaButton.SetSaleText(gachaData.gachaType, UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(gachaData.firstSaleType), gachaData.firstSaleCount, openGachaData.OnceCount);
							eventSingleGachaButton.SetGachaButtonAction(gachaData.gachaId, false, true, GachaButtonAction);
						}
						else
						{
							// 上記以外のガチャの場合
							eventSingleGachaButton.SetMark(MarkType.None);
							eventSingleGachaButton.SetCoin(gachaData.gachaType, gachaData.coin);
							eventSingleGachaButton.SetGachaButtonAction(gachaData.gachaId, false, false, GachaButtonAction);
						}
					}
				}

				if (0 <= gachaData.multipleCoin)
				{
					// 制限回数に達してない場合、ボタンがアクティブになる
					if (gachaData.multipleMaxGachaCount < 0 || openGachaData.MultipleCount < gachaData.multipleMaxGachaCount)
					{
						// 複数回
						eventMultipleGachaButton.SafeActive();
						eventMultipleGachaButton.LoadCurrencyImage(gachaData.dropType, gachaData.itemId);
						eventMultipleGachaButton.SetCount(gachaData.gachaType, gachaData.multipleCount);

						if (openGachaData.MultipleCount < gachaData.multipleSaleCount)
						{
							// 初回ガチャの場合
							eventMultipleGachaButton.SetMark(MarkType.Sale);
							eventMultipleGachaButton.SetSaleCoin(gachaData.gachaType, gachaData.multipleCoin, gachaData.multipleSaleCoin);
							eventMultipleGachaButton.SetSaleText(gachaData.gachaType, UtilComponent.ConvertEnumVaule<APP_DEFINE.GACHA.GACHA_SALE_TYPE>(gachaData.multipleSaleType), gachaData.multipleSaleCount, openGachaData.MultipleCount);
							eventMultipleGachaButton.SetGachaButtonAction(gachaData.gachaId, true, true, GachaButtonAction);
						}
						else
						{
							// 上記以外のガチャの場合
							eventMultipleGachaButton.SetMark(MarkType.None);
							eventMultipleGachaButton.SetCoin(gachaData.gachaType, gachaData.multipleCoin);
							eventMultipleGachaButton.SetGachaButtonAction(gachaData.gachaId, true, false, GachaButtonAction);
						}
					}
				}
			}

			// Lays out the visible event buttons.
			grid.Reposition();
		}
	}
}
