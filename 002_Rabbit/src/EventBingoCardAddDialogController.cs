/*
 * Shows the confirmation dialog for adding a new bingo card and sends the add request when the
 * player confirms. It extends the shared commit dialog. The base sets up the board and the reward
 * name, and this class then fills the gift list, the button and section labels, and the card
 * description. Confirming plays a sound and posts the card's event, type, id and map to the
 * add-story endpoint through the base's guarded API call, which reports the card back and closes
 * the dialog.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventBingoCardAddDialogController : EventBingoCardCommitDialogBase
{
    /// <summary>コンテンツ表示</summary>
    public EventBingoGiftListDataView giftListDataView;
    /// <summary>キャンセルボタン</summary>
    public UILabel lblCancelButton;
    /// <summary>決定ボタン</summary>
    public UILabel lblDoneButton;
    /// <summary>達成時のラベル</summary>
    public UILabel lblCompleteRewardTitle;
    /// <summary>それぞれのマスの報酬ラベル</summary>
    public UILabel lblGridRewardTitle;

    /// <summary>プレハブ名</summary>
    public override string PrefabName { get { return "EventBingoCardAddDialog"; } }

    /// <summary>
    /// 初期化
    /// </summary>
    public override void Init()
    {
        // The base call must come first. It loads the main reward data, draws the board and calls
        // the overridden card info method, so the description label is filled before the gift list
        // is set up.
        base.Init();

        if (this.giftListDataView != null)
        {
            this.giftListDataView.InitBingoGiftList(this.mBingoCard.bingoCardId, !this.isRandomSelect);
        }

        // ラベルセット
        UtilComponent.SetLabel(this.lblCancelButton, MST_MESSAGE.BUTTON.BACK);
        UtilComponent.SetLabel(this.lblDoneButton, MST_MESSAGE.EVENT.BINGO_GET_CARD);

        UtilComponent.SetLabel(this.lblCompleteRewardTitle, MESSAGE_DEFINE.EVENT.EVENT_BINGO_CLEAR);
        UtilComponent.SetLabel(this.lblGridRewardTitle, MESSAGE_DEFINE.EVENT.EVENT_BINGO_GRID_CLEAR_REWARD);
    }

    /// <summary>
    /// ビンゴカードの情報を最初にセット
    /// </summary>
    public override void SetBingoCardInfo()
    {
        base.SetBingoCardInfo();

        // ビンゴカードの説明分
        UtilComponent.SetLabel(this.lblContents, this.mBingoCard.cardText);
    }


    /// <summary>
    /// 決定ボタン押下
    /// </summary>
    public override void OnDone()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // requestParam作る
        var requestParams = new Dictionary<object, object>
        {
            { "event_id", this.eventId },
            { "card_type", this.mBingoCard.cardType },
            { "bingo_card_id", this.mBingoCard.bingoCardId },
            { "map_id", this.mBingoCard.mapId }
        };

        // APIアクセス
        this.ApiBingoChange(string.Format("event/{0}/bingo/addstory", this.eventId), requestParams);
    }
}
