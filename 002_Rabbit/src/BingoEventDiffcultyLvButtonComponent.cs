/*
 * A bingo card button whose overlays reflect the card's progress. Init binds the card and its
 * selection callback, resets the button to the not-cleared look and sets the detail text;
 * UpdateStatus later switches the overlays, and a click returns the bound card through the
 * callback.
 */
using System;
using UnityEngine;

public class BingoEventDiffcultyLvButtonComponent : ContentsBehaviour
{
    #region SerializeField

    [SerializeField] private GameObject objClear;

    [SerializeField] private GameObject objNotClear;

    [SerializeField] private GameObject objActive;

    [SerializeField] private UILabel lblDetail;

    #endregion SerializeField

    /// <summary>
    /// ビンゴカードデータ
    /// </summary>
    public MstEventBingoCardData mBingoCardData = null;

    /// <summary>
    /// カード選択時のコールバック
    /// </summary>
    private Action<MstEventBingoCardData> selectCallback = null;

    /// <summary>
    /// 初期化
    /// </summary>
    public void Init(MstEventBingoCardData mBingoCardData, Action<MstEventBingoCardData> selectCallback)
    {
        this.mBingoCardData = mBingoCardData;
        this.selectCallback = selectCallback;

        UtilComponent.SetActive(objClear, false);
        UtilComponent.SetActive(objNotClear, true);
        UtilComponent.SetActive(objActive, false);

        UtilComponent.SetLabel(lblDetail, MST_MESSAGE.EVENT.BINGO_CARD_DETAIL);
    }

    /// <summary>
    /// 状態更新
    /// </summary>
    /// <param name="bingoStatus"></param>
    /// <param name="isClear"></param>
    public void UpdateStatus(APP_DEFINE.EVENT.BINGO_STATUS bingoStatus, bool isClear)
    {
        bool isActive = bingoStatus == APP_DEFINE.EVENT.BINGO_STATUS.ACTIVE;
        UtilComponent.SetActive(objClear, isClear);
        // Not-clear shows only when the card is neither cleared nor active; the clear and active
        // overlays are set independently, so (ACTIVE, true) shows both of them.
        UtilComponent.SetActive(objNotClear, !isClear && !isActive);
        UtilComponent.SetActive(objActive, isActive);
    }

    /// <summary>
    /// カードがクリックされた時
    /// </summary>
    public void OnButtonClick()
    {
        // Init must have run before a click, since the callback is invoked without a null check.
        selectCallback(mBingoCardData);
    }
}
