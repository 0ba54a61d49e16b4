/*
 * Shows a bingo card's clear progress as a count out of eight and turns the clear mark on only
 * when that count reaches MAX_CLEAR_COUNT; with no card data both widgets go back to the empty
 * state.
 */
using UnityEngine;

public class BingoEventCardClearCountComponent : ContentsBehaviour
{
    #region SerializeField

    /// <summary>
    /// クリア数表示ラベル
    /// </summary>
    [SerializeField] private UILabel lblClearCount;

    /// <summary>
    /// クリアマーク画像
    /// </summary>
    [SerializeField] private UISprite spClearMark;

    #endregion SerializeField

    /// <summary>
    /// 最大クリア数
    /// </summary>
    private const int MAX_CLEAR_COUNT = 8;

    /// <summary>
    /// ビンゴカードの初期化
    /// </summary>
    public void Init(UserBingoCardStatusData uBingoCard)
    {
        // ビンゴカードのデータがない場合ははじめからクリアとしない。
        if (uBingoCard == null)
        {
            UtilComponent.SetLabel(lblClearCount, "0/8");
            UtilComponent.SetActive(spClearMark, false);
            return;
        }

        UtilComponent.SetLabel(lblClearCount, string.Format("{0}/8", uBingoCard.clearCount));


        // Uses <= so a count of 8 or more shows the mark; a count of 7 hides it.
        var isClear = MAX_CLEAR_COUNT <= uBingoCard.clearCount;
        UtilComponent.SetActive(spClearMark, isClear);
    }
}
