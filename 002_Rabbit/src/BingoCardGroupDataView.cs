/*
 * Holds the two tap callbacks for bingo cards and decides a card's display status from its user
 * status data and the id of the card in progress. Subclasses override the empty group setup and
 * the effect check.
 */
using System;

public class BingoCardGroupDataView : BaseDataView
{
	/// <summary>生成カード枚数</summary>
	protected const int CREATE_COUNT = 1;

	/// <summary>大当たりカードタップ時のコールバック</summary>
	protected Action<MstEventBingoCardData> selectBingoCb;

	/// <summary>招待カードタップ時のコールバック</summary>
	protected Action<MstEventBingoCardData> selectInvitationCb;

	/// <summary>カード設定</summary>
	public void SetCallback(Action<MstEventBingoCardData> selectBingoCb, Action<MstEventBingoCardData> selectInvitationCb)
	{
		// Both callbacks are only stored here. Either may be null, since nothing in this class
		// calls them.
		this.selectBingoCb = selectBingoCb;
		this.selectInvitationCb = selectInvitationCb;
	}
	
	/// <summary>グループデータ初期化</summary>
	protected virtual void InitGropuData()
	{
	}
	
	/// <summary>現在の状態を取得</summary>
	protected virtual APP_DEFINE.EVENT.BINGO_STATUS GetNowStatus(UserBingoCardStatusData uBingoCard, string activeBingoCardId, bool isAllClear = false)
	{
		// カードステータスデータが無ければ、非アクティブ
		if(uBingoCard == null)
		{
			return APP_DEFINE.EVENT.BINGO_STATUS.UNACTIVE;
		}

		// A card whose own status is ACTIVE stays ACTIVE even when the board is all clear. Any
		// other status becomes ACTIVE only through the id match below.
		switch(uBingoCard.bingoStatus)
		{
			case APP_DEFINE.EVENT.BINGO_STATUS.ACTIVE:
				return APP_DEFINE.EVENT.BINGO_STATUS.ACTIVE;

			default:
				// For example, with a status that is not ACTIVE, a matching id and isAllClear
				// false, the result is ACTIVE. The same card with isAllClear true falls through to
				// NONE.
				if(activeBingoCardId == uBingoCard.cardUniqueId)
				{// 進行中のカードと的中済みのカードIDが一致 && 全当たりではない
					// カードステータスはアクティブ
					if(!isAllClear){
						return APP_DEFINE.EVENT.BINGO_STATUS.ACTIVE;
					}
				}
				break;
		}

		return APP_DEFINE.EVENT.BINGO_STATUS.NONE;
	}

	/// <summary>エフェクトを冷やしてOKかチェック</summary>
	public virtual bool IsEffectChilled()
	{
		// The base class never allows chilling. Subclasses return true to permit it.
		return false;
	}
}
