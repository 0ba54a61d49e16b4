/*
 * Builds the bingo story map. Init stores the effect flag and the two selection callbacks, then
 * walks the event's chip list in order. Each chip gets a status and is passed to the pre-placed
 * chip view whose position matches its map number. A chip unlocks only once every chip before it
 * is cleared.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class BingoEventMapDataView : BaseDataView
{
    #region SerializeField

    /// <summary>
    /// 他のメニュー選択時に演出発生するかしないか
    /// </summary>
    [SerializeField]
    private bool isEffectSelect = false;

    /// <summary>
    /// ビンゴポストアイテムリスト
    /// </summary>
    [SerializeField]
    private List<BingoEventMapChipDataView> bingoPostItemList;

    #endregion

    #region Field

    /// <summary>
    /// Callback invoked on select bingo.
    /// </summary>
    protected Action<MstEventBingoCardData> selectBingoCb = null;

    /// <summary>
    /// Callback invoked on select invitation.
    /// </summary>
    protected Action<MstEventBingoCardData> selectInvitationCb = null;

    #endregion Field

    /// <summary>
    /// Gets the bingo stage list.
    /// </summary>
    /// <value>The bingo stage list.</value>
    public List<BingoEventMapChipDataView> BingoStageList
    {
        get { return this.bingoPostItemList; }
    }

    /// <summary>
    /// ビンゴマップデータビュー表示初期化
    /// </summary>
    public void Init(Action<MstEventBingoCardData> selectBingoCb, Action<MstEventBingoCardData> selectInvitationCb, bool isEffectSelect = false)
    {
        this.isEffectSelect = isEffectSelect;
        this.selectBingoCb = selectBingoCb;
        this.selectInvitationCb = selectInvitationCb;
        this.CreateMapChip();
    }

    /// <summary>
    /// マップチップ生成
    /// </summary>
    private void CreateMapChip()
    {
        bool allClg = false;
        int clearCount = 0;
        int mapNo = 0;
        foreach (var data in BingoEventData.instance.bingoStoryMapData.bingoStoryMapChipList)
        {
            // mapNo here is the 0-based position and clearCount is the number of cleared chips
            // before it; e.g. clear, clear, uncleared, any gives UNACTIVE, UNACTIVE, UNACTIVE,
            // NOT_SELECT.
            if (mapNo <= clearCount)
            {
                // 選択可能な状態
                data.bingoStatus = APP_DEFINE.EVENT.BINGO_STATUS.UNACTIVE;
            }
            else
            {
                // 選択できない状態
                data.bingoStatus = APP_DEFINE.EVENT.BINGO_STATUS.NOT_SELECT;
            }

            // Counted after the status is set, so a chip's own clear only unlocks later chips.
            if (data.isClear)
                clearCount += 1;

            var uBingoCard = data.lastSelectBingoCard;
            // A chip with a last selected card takes its status from GetNowStatus instead, even if
            // it was locked above; allClg is never changed, so isAllClear is always false here.
            if (uBingoCard != null)
            {
                data.bingoStatus = this.GetNowStatus(uBingoCard, allClg);
                data.lastSelectBingoCard = uBingoCard;
            }

            // Card chips get the bingo callback and all other chip types get the invitation
            // callback; data.mapNo, not the loop index, picks the view.
            if (data.chipType == APP_DEFINE.EVENT.BINGO_MAP_CHIP_TYPE.BINGO_CARD)
            {
                this.CreateMapChip(data.mapNo, data, this.selectBingoCb);
            }
            else
            {
                this.CreateMapChip(data.mapNo, data, this.selectInvitationCb);
            }

            mapNo += 1;
        }
    }


    /// <summary>
    /// マップチップ生成
    /// </summary>
    private void CreateMapChip(int mapNo, BingoStoryMapChip bingoStoryMapChip, System.Action<MstEventBingoCardData> selectCallback)
    {
        // mapNo is 1-based: with 5 views, mapNo 5 uses index 4 and mapNo 6 is skipped; mapNo must
        // be at least 1.
        if (this.bingoPostItemList.Count <= 0 || this.bingoPostItemList.Count < mapNo)
        {
            return;
        }

        bingoPostItemList[mapNo - 1].Init(bingoStoryMapChip, selectCallback, isEffectSelect);
    }

    /// <summary>
    /// 現在の状態取得
    /// </summary>
    /// <param name="uBingoCard"></param>
    /// <returns></returns>
    private APP_DEFINE.EVENT.BINGO_STATUS GetNowStatus(UserBingoCardStatusData uBingoCard, bool isAllClear = false)
    {
        // ビンゴカードのデータがない場合は　非選択
        if (uBingoCard == null)
        {
            return APP_DEFINE.EVENT.BINGO_STATUS.UNACTIVE;
        }

        // 状態取得
        var state = uBingoCard.bingoStatus;
        // A card the server marks ACTIVE stays ACTIVE regardless of isAllClear.
        if (state == APP_DEFINE.EVENT.BINGO_STATUS.ACTIVE)
        {
            return APP_DEFINE.EVENT.BINGO_STATUS.ACTIVE;
        }

        // 挑戦中のカードと同じ　かつ　全クリアしていない
        if (BingoEventData.instance.activeBingoCardUniqueId == uBingoCard.cardUniqueId && !isAllClear)
        {
            return APP_DEFINE.EVENT.BINGO_STATUS.ACTIVE;
        }

        // Any other card, such as one that isn't the event's active card, maps to NONE.
        return APP_DEFINE.EVENT.BINGO_STATUS.NONE;
    }

    /// <summary>
    /// 演出中の場合
    /// </summary>
    /// <returns><c>true</c>, if effect chilled was ised, <c>false</c> otherwise.</returns>
    public bool IsEffectChilled()
    {
        // True while any chip view has isEffectExce set, which lasts from OnEffectStart until its
        // story animation finishes.
        foreach (var item in bingoPostItemList)
        {
            if (item.isEffectExce)
            {
                return true;
            }
        }

        return false;
    }
}
