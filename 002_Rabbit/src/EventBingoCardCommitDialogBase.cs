/*
 * Supplies the shared flow for dialogs that commit a chosen bingo card. SetData takes the master
 * card, a random flag and an effect flag in that order, and reads the event id from the bingo
 * event singleton. Showing the dialog then runs Init, which looks up the card's main reward, draws
 * the board and fills the name labels. Subclasses override Init, SetBingoCardInfo, OnDone and
 * OnCancel, and call ApiBingoChange to post a request. On success the dialog passes its card to
 * the decide action and hides.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// ビンゴ選択時のダイアログ
/// </summary>
public class EventBingoCardCommitDialogBase : EventDialogController
{
    /// <summary>ビンゴカードのデータ</summary>
    public MstEventBingoCardData mBingoCard { get; protected set; }

    /// <summary>ビンゴカードのゴールデータ</summary>
    public MstEventBingoListData itemData { get; protected set; }

    /// <summary>ラベル</summary>
    public UILabel lblJapanName;
    public UILabel lblEnglishName;
    public UILabel lblContents;

    protected bool isRandomSelect;
    protected bool isEffectSelect;

    /// <summary>ビンゴボード表示</summary>
    public EventBingoBoardDataView bingoBoardObj;

    // マスターデータ、ユーザーデータセット
    public override DialogController SetData(params object[] args)
    {
        this.mBingoCard = GetArgs<MstEventBingoCardData>(0, args);
        this.isRandomSelect = GetArgs<bool>(1, args);
        this.isEffectSelect = GetArgs<bool>(2, args);

        this.eventId = BingoEventData.instance.eventId;
        return this;
    }

    /// <summary>
    /// 表示の始まり
    /// </summary>
    protected override void ViewActionPrep()
    {
        this.Init();

        ViewPreped();
    }

    /// <summary>
    /// 初期化
    /// </summary>
    public virtual void Init()
    {
        // itemData has to be set before SetBingoCardInfo runs, since that method branches on its
        // drop type and reads its item id.
        this.itemData = this.mBingoCard.GetMainRewardItem();

        this.bingoBoardObj.InitBingoBoard(this.eventId, this.mBingoCard.bingoCardId, null, this.isRandomSelect, this.isEffectSelect);

        this.SetBingoCardInfo();
    }

    /// <summary>
    /// ビンゴカードの情報を最初にセット
    /// </summary>
    public virtual void SetBingoCardInfo()
    {
        // For characters and secret characters, both names come from the character master keyed by
        // item id, and the second label is built as first name, a space, then family name. Any
        // other reward shows its item name and hides the second label.
        if (this.itemData.dropType == APP_DEFINE.DROP_TYPE.CHARA || this.itemData.dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA)
        {
            var chara = Cache.mst.chara[this.itemData.itemId];
            UtilComponent.SetLabel(this.lblJapanName, chara.mstProfile.name);
            UtilComponent.SetLabel(this.lblEnglishName, string.Format("{0} {1}", chara.mstProfile.firstName, chara.mstProfile.familyName));
            UtilComponent.SetActive(this.lblEnglishName, true);
        }
        else
        {
            UtilComponent.SetLabel(this.lblJapanName, this.itemData.itemName);
            UtilComponent.SetActive(this.lblEnglishName, false);
        }
    }

    /// <summary>
    /// 決定ボタンを押した場合の処理
    /// </summary>
    public virtual void OnDone()
    {
    }

    /// <summary>
    /// キャンセル時の処理
    /// </summary>
    public virtual void OnCancel()
    {
    }

    /// <summary>
    /// ビンゴの変更(コミット)API
    /// </summary>
    /// <param name="url"></param>
    protected void ApiBingoChange(string url, IDictionary<object, object> requestParams)
    {
        // A call made while a request is still in flight is dropped; the counter raised here is
        // lowered in the success callback.
        if (isProcess)
        {
            return;
        }
        ProcessIncrement();
        ApiAccess access = new ApiAccess(url, requestParams, ApiSuccessBingoList);
        AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }

    /// <summary>
    /// ビンゴ変更API戻り
    /// </summary>
    /// <param name="_serverAccess"></param>
    /// <param name="_resultData"></param>
    void ApiSuccessBingoList(ServerAccess _serverAccess, AppData _resultData)
    {
        ProcessDecrement();
        if (this.decideAction != null)
        {
            this.decideAction(this.mBingoCard);
        }
        Hide();
    }
}
