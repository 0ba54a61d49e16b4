/*
 * Builds the difficulty-selection buttons of an event bingo. Init stores the card master lookup
 * and the selection callback. CheckButtonActive then binds each serialized key/button pair to its
 * card and applies the player's status for that card type. Every button sends presses back to
 * OnPushButton, which passes the chosen card to the stored callback and blocks further presses for
 * one second. Init must run before CheckButtonActive and before any press, since both read the
 * fields it sets.
 */
using System.Collections.Generic;
using System;
using UniRx;
using System.Linq;

/// <summary>
/// <inheritdoc/>
/// </summary>
[Serializable]
public class DiffcultyLvButtonTable : Serialize.KeyAndValue<int, BingoEventDiffcultyLvButtonComponent>
{
	/// <summary>
	/// <inheritdoc/>
	/// </summary>
	/// <param name="key"><inheritdoc/></param>
	/// <param name="value"><inheritdoc/></param>
	public DiffcultyLvButtonTable(int key, BingoEventDiffcultyLvButtonComponent value) : base(key, value) { }
}

/// <summary>
/// イベントビンゴカードデータビュー
/// </summary>
public class EventBingoCardDataView : BaseDataView
{
	/// <summary>
	/// 難易度ボタンの格納
	/// </summary>
	public DiffcultyLvButtonTable[] cardButtonTable;

	/// <summary>
	/// 依存辞書
	/// </summary>
	private IDictionary<int, MstEventBingoCardData> bingoCardDataDic;
	/// <summary>
	/// カード選択時のコールバック
	/// </summary>
	private Action<MstEventBingoCardData> selectCallback;

	/// <summary>
	/// 中断フラグ
	/// </summary>
	private bool isDoing;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="bingoCardDataDic"></param>
	/// <param name="selectCallback"></param>
	public void Init(IDictionary<int, MstEventBingoCardData> bingoCardDataDic, Action<MstEventBingoCardData> selectCallback)
	{
		this.bingoCardDataDic = bingoCardDataDic;
		this.selectCallback = selectCallback;
	}


	/// <summary>
	/// ステータスによるボタンの無効化
	/// </summary>
	/// <param name="userBingoCardStatusDataList"> プレイヤーのビンゴステータスリスト</param>
	public void CheckButtonActive(List<UserBingoCardStatusData> userBingoCardStatusDataList)
	{
		for (int i = 0; i < cardButtonTable.Length; i++)
		{
			var buttons = cardButtonTable[i];
			// Each key must exist in the dictionary given to Init. The button receives
			// OnPushButton as its press handler.
			buttons.Value.Init(bingoCardDataDic[buttons.Key], OnPushButton);
			if ( userBingoCardStatusDataList!=null)
			{
				if ( userBingoCardStatusDataList.Count < i)
				{
					buttons.Value.UpdateStatus(APP_DEFINE.EVENT.BINGO_STATUS.UNACTIVE, false);
				}
				// Every status whose card type equals this key is applied in list order, so with
				// several matches the last one decides. With no match, no UpdateStatus call is
				// made here for this button.
				for (int index = 0; index < userBingoCardStatusDataList.Count; ++index)
				{
					var userBingoCardStatus = userBingoCardStatusDataList[index];
					if (userBingoCardStatus.mBingoCardData.cardType != buttons.Key)
					{
						continue;
					}
					buttons.Value.UpdateStatus(userBingoCardStatus.bingoStatus, userBingoCardStatus.isClear);
				}
			}
			else
			{
				buttons.Value.UpdateStatus(APP_DEFINE.EVENT.BINGO_STATUS.UNACTIVE, false);
			}
		}
	}

	/// <summary>
	/// ボタン押下処理
	/// </summary>
	/// <param name="cardData"></param>
	public void OnPushButton(MstEventBingoCardData cardData)
	{
		if (isDoing)
		{
			return;
		}

		// The flag is set before the callback runs, so a press raised from inside the callback is
		// ignored as well.
		isDoing = true;

		selectCallback(cardData);

		// The timer is tied to this GameObject through AddTo, so destroying the object disposes
		// the subscription before the flag is cleared.
		Observable
			.Timer(TimeSpan.FromSeconds(1))
			.Subscribe(_ =>
			{
				isDoing = false;
			})
			.AddTo(gameObject);

	}
}
