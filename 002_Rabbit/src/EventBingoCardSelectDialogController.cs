/*
 * Lets the player pick a bingo card for the selected character: either a card from the next map,
 * or a replacement on the map being played. SetData decides the mode and, when changing, picks up
 * the owned cards of the active card's map. ViewActionPrep builds one card view per sort slot and
 * sets the labels. Tapping a card is debounced for a second, then either opens the add dialog for
 * a card not yet owned or posts a change request for an owned one; both paths report to this
 * dialog's decide action and close it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

/// <summary>
/// ビンゴカード選択ダイアログ
/// </summary>
public class EventBingoCardSelectDialogController : EventDialogController
{
    /// <summary>カード表示の親オブジェクト</summary>
    public UIGrid gridSelectCardParent;

    /// <summary>カード表示の親テーブル</summary>
    public APP_DEFINE.KeyValueGameObjectTable[] selectCardParentTable;

    /// <summary>存在読み込みせず、最初からあるオブジェクトにデータを設定する場合</summary>
    public EventBingoCardDataView prefabBingoCardDataView;

    /// <summary>すでに所持しているビンゴカードステータス格納用</summary>
    protected List<UserBingoCardStatusData> userBingoCardStateDataList;

    /// <summary>終了時コールバック</summary>
    protected System.Action endCallback;

    /// <summary>
    /// ビンゴカード管理か
    /// true:管理 false:最初のビンゴカード選択
    /// </summary>
    public bool isBingoChange;

    /// <summary>
    /// ランダムカード扱い
    /// </summary>
    public bool isRandomSelect;

    /// <summary>
    /// 特殊エフェクトカード扱い
    /// </summary>
    public bool isEffectSelect;

    /// <summary>セレクトコメント上</summary>
    public UILabel lblCharaCommentTop;

    /// <summary>セレクトコメント下</summary>
    public UILabel lblCharaCommentBottom;

    /// <summary>Easyビンゴカード説明文</summary>
    public UILabel lblEasyDescription;

    /// <summary>Normalビンゴカード説明文</summary>
    public UILabel lblNormalDescription;

    /// <summary>Hardビンゴカード説明文</summary>
    public UILabel lblHardDescription;

    /// <summary>Expertビンゴカード説明文</summary>
    public UILabel lblExpartDescription;

    /// <summary>ビンゴカード選択ボタン機能不全防止のフラグ</summary>
    bool isShowingDialog;

    /// <summary>閉じる前に処理を停止させる用</summary>
    private CompositeDisposable compositDisposable = new CompositeDisposable();

    /// <summary>プレハブ名</summary>
    public override string PrefabName { get { return "EventBingoCardSelectDialog"; } }

    /// <summary>
    /// ビンゴ用のマスターデータを設定
    /// </summary>
    /// <param name="args"></param>
    /// <returns></returns>
    public override DialogController SetData(params object[] args)
    {
        // Arguments are read in the order change mode, random flag, effect flag; the last two are
        // passed on to the add dialog.
        this.isBingoChange = GetArgs<bool>(0, args);
        this.isRandomSelect = GetArgs<bool>(1, args);
        this.isEffectSelect = GetArgs<bool>(2, args);

        if (this.isBingoChange)
        {
            // In change mode the owned list is the entry of userBingoList keyed by the active
            // card's map id. It is later used to enable card buttons and to find an owned card by
            // id.
            MstEventBingoCardData mBingoCard = BingoEventData.instance.activeBingoCardStatusData.mBingoCardData;
            userBingoCardStateDataList = BingoEventData.instance.userBingoList[mBingoCard.mapId];
        }
        else
        {
            // A null list marks first-time selection, so every tap goes to the add path.
            this.userBingoCardStateDataList = null;
        }
        return this;
    }

    /// <summary>
    /// 表示の始まり
    /// </summary>
    protected override void ViewActionPrep()
    {
        this.eventId = BingoEventData.instance.eventId;
        // ビンゴカードのデータ設定
        CreateBingoCardInfo();

        // ラベル設定
        UtilComponent.SetLabel(this.lblTitle, MST_MESSAGE.EVENT.BINGO_CARD_SELECT_TITLE);
        UtilComponent.SetLabel(this.lblCharaCommentTop, MST_MESSAGE.EVENT.BINGO_CARD_SELECT_COMMENT_TOP);
        UtilComponent.SetLabel(this.lblCharaCommentBottom, MST_MESSAGE.EVENT.BINGO_CARD_SELECT_COMMENT_BOTTOM);

        UtilComponent.SetLabel(this.lblEasyDescription, MST_MESSAGE.EVENT.BINGO_CARD_EASY_DESCRIPTION);
        UtilComponent.SetLabel(this.lblNormalDescription, MST_MESSAGE.EVENT.BINGO_CARD_NORMAL_DESCRIPTION);
        UtilComponent.SetLabel(this.lblHardDescription, MST_MESSAGE.EVENT.BINGO_CARD_HARD_DESCRIPTION);
        UtilComponent.SetLabel(this.lblExpartDescription, MST_MESSAGE.EVENT.BINGO_CARD_EXPERT_DESCRIPTION);

        ViewPreped();
    }

    /// <summary>
    ///  カードをあらかじめ作る
    /// </summary>
    private void CreateBingoCardInfo()
    {
        // 何枚目のカードが表示されているか
        int mapId = 0;
        // mapId holds one less than the map whose cards are shown. When choosing a first card it
        // takes the key visited last in userBingoList, so holding map 2 gives 2 and shows map 3.
        // In change mode it is the active card's map minus one, so an active map 2 shows map 2
        // again.
        if (this.isBingoChange == false)
        {
            foreach (var pair in BingoEventData.instance.userBingoList)
            {

                mapId = pair.Key;
            }

            // userBingoListにデータがない場合の補正
            if (BingoEventData.instance.userBingoList.Count <= 0)
            {
                // With no owned maps the loop above left mapId at 0, so the first entry of the
                // event's story maps is taken: a first map id of 1 gives 0 and shows map 1.
                var mBingoDic = Cache.mst.bingoStoryMapData[eventId];
                foreach (var pair in mBingoDic)
                {
                    if (mapId == 0)
                    {
                        mapId = pair.Value.mapId - 1;
                        break;
                    }
                }
            }

        }
        else
        {
            // ユーザーの開いているビンゴボードと同じcardIndex
            mapId = Cache.mst.eventBingoCard[this.eventId][BingoEventData.instance.activeBingoCardId].mapId - 1;
        }

        // 並び順までセットした辞書型リスト
        IDictionary<int, Dictionary<int, MstEventBingoCardData>> mBingoCardDic = new Dictionary<int, Dictionary<int, MstEventBingoCardData>>();

        // Cards are grouped by sort number and then by card type. Only cards of the selected
        // character are kept, and for a duplicate sort number and type the first card seen wins.
        foreach (var pair in Cache.mst.eventBingoCard[this.eventId])
        {
            // 選択されたキャラのビンゴカードだけをリスト化する
            if (BingoEventData.instance.charaSelectId != pair.Value.charaType)
            {
                continue;
            }

            // The sort slot is created before the map filter. A slot whose cards all belong to
            // other maps therefore still exists with an empty set and still gets a view below.
            if (mBingoCardDic.ContainsKey(pair.Value.sortNum) == false)
            {
                mBingoCardDic.Add(pair.Value.sortNum, new Dictionary<int, MstEventBingoCardData>());
            }

            // 現在表示しているカードと同じカードだけを抜き取る
            if (pair.Value.mapId != mapId + 1)
            {
                continue;
            }
            if (mBingoCardDic[pair.Value.sortNum].ContainsKey(pair.Value.cardType) == false)
            {
                mBingoCardDic[pair.Value.sortNum].Add(pair.Value.cardType, pair.Value);
            }
        }

        UtilComponent.SetActive(this.prefabBingoCardDataView, false);        // 不安定になるのであえて消しておく

        // 並び順にまとめられたビンゴカードのデータから表示
        foreach (var mBingoSortDataPair in mBingoCardDic)
        {
            // The card view goes under the grid, or under this dialog when there is no grid. If a
            // table entry's key matches the sort number, the first such entry's object is used
            // instead.
            int sortNum = mBingoSortDataPair.Key;

            // カードの位置と場所を調査
            Transform parentTF = this.gridSelectCardParent != null ? gridSelectCardParent.transform : this.transform;

            foreach (APP_DEFINE.KeyValueGameObjectTable table in this.selectCardParentTable)
            {
                if (table.Key == sortNum)
                {
                    parentTF = table.Value.transform;
                    break;
                }
            }

            EventBingoCardDataView bingoCardDataView;
            // A scene template is cloned when one is assigned; otherwise the view is loaded from
            // the parts prefab path under the chosen parent.
            if (this.prefabBingoCardDataView != null)
            {
                bingoCardDataView = UnityEngine.GameObject.Instantiate(this.prefabBingoCardDataView);
                UtilComponent.ReParentTransform(bingoCardDataView.transform, parentTF);
            }
            else
            {
                bingoCardDataView = PrefabBehaviour.Load<EventBingoCardDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_BINGO_CARD_DATA_VIEW, parentTF);
            }

            // Each view gets its slot's cards keyed by type and this dialog's select handler. The
            // owned list, which is null when choosing a first card, is passed on for the button
            // check.
            bingoCardDataView.Init(mBingoSortDataPair.Value, this.SelectBingoCard);
            bingoCardDataView.CheckButtonActive(this.userBingoCardStateDataList);
            bingoCardDataView.ViewWillApper();
        }

        if (this.gridSelectCardParent != null)
        {
            this.gridSelectCardParent.Reposition();
        }

    }

    /// <summary>
    /// ビンゴカードを選択した場合のダイアログ
    /// </summary>
    /// <param name="mBingoCard"></param>
    protected void SelectBingoCard(MstEventBingoCardData mBingoCard)
    {
        // 連続確認するとおかしくなるのでフラグ格納
        if (this.isShowingDialog)
        {
            return;
        }
        this.isShowingDialog = true;

        // 一秒コルーチンをかけてからフラグを戻す
        compositDisposable.Clear();
        // Clear disposes any earlier pending timer before a new one-second timer starts, and AddTo
        // also ties the subscription to this game object. A second tap within that second is
        // ignored.
        Observable.Timer(TimeSpan.FromSeconds(1)).Subscribe(_ => 
        {
            this.isShowingDialog = false;
        }).AddTo(compositDisposable, gameObject);

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

        // ビンゴ変更の場合はこっちに入る
        UserBingoCardStatusData uBingoCard = null;
        bool isAdd = true;
        // In change mode the owned list is searched by card id. A match means the card is already
        // held and is switched to; no match means it is added.
        if (this.isBingoChange)
        {
            for (int i = 0; i < this.userBingoCardStateDataList.Count; i++)
            {
                UserBingoCardStatusData uCardStatus = this.userBingoCardStateDataList[i];

                if (mBingoCard.bingoCardId == uCardStatus.bingoCardId)
                {
                    uBingoCard = uCardStatus;
                    break;
                }
            }
            isAdd = uBingoCard == null;
        }

        if (isAdd)
        {
            AddBingoCard(mBingoCard);
            return;
        }
        ChangeBingoCard(mBingoCard, uBingoCard);
    }

    /// <summary>
    /// イベントボードの活動を範囲拡大する
    /// </summary>
    private void AddBingoCard(MstEventBingoCardData mBingoCard)
    {
        string path = APP_DEFINE.FILE.ASSET_BUNDLE.GetEventDialog(eventId);
        string assetName = UtilFile.GetPrefabName<EventBingoCardAddDialogController>();
        // The add dialog prefab is loaded from the event's dialog asset bundle and shown with the
        // card and the two flags, in the order the commit dialog's SetData expects. When it
        // reports a card, this dialog passes it on and hides too.
        AssetBundleManager.Instance.LoadPrefab(path, assetName, ((GameObject prefab) =>
        {
            DialogManager.Show<EventBingoCardAddDialogController>(prefab)
                .SetData(mBingoCard, this.isRandomSelect, this.isEffectSelect)
                .SetDecideAction((args) =>
                {
                    this.decideAction(args);
                    Hide();
                });
        }));
    }

    /// <summary>
    /// イベントボードを交換する
    /// </summary>
    /// <param name="mBingoCard"></param>
    /// <param name="uBingoCard"></param>
    private void ChangeBingoCard(MstEventBingoCardData mBingoCard, UserBingoCardStatusData uBingoCard)
    {
        // 今開いているカードと同じなら処理を帰る
        if (BingoEventData.instance.activeBingoCardId == mBingoCard.bingoCardId)
        {
            // Picking the card that is already active does nothing, and no request is sent.
            return;
        }

        // The change request identifies the owned card by its unique id rather than by its master
        // card id.
        IDictionary<object, object> requestParams = new Dictionary<object, object>()
        {
            { "event_id", this.eventId },
            { "bingo_card_unique_id", uBingoCard.cardUniqueId }
        };

        // On success the owned card's master data is reported to the decide action and the dialog
        // closes.
        ApiAccess access = new ApiAccess(string.Format("event/{0}/bingo/change", this.eventId), requestParams, (_serverAccess, _resultData) =>
        {
            if (this.decideAction != null)
            {
                this.decideAction(uBingoCard.mBingoCardData);
            }

            Hide();
        });
        AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
    }
}
