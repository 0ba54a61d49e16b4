/*
 * Shows the confirmation step before a gacha draw. The caller passes the stone cost, the draw
 * count and whether only paid coins are spent. Just before display these values fill the labels.
 * The paid-only flag chooses the warning format, the attention text and its colour: red for
 * paid-only, white otherwise. The before and after stone figures come from
 * UtilComponent.GetAfterConsumedStoneCountList. The Android back key acts like cancel.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// ガチャ 引くを押した時の確認ダイアログ
/// </summary>
public class GachaConfirmDialog : BaseDialogController
{
    /// <summary>
    /// 星の砂消費数ラベル
    /// </summary>
    [SerializeField]
    UILabel havingStoneText;
    /// <summary>
    /// 消費後の砂数変化ラベル
    /// </summary>
    [SerializeField]
    UILabel stoneComparision;
    /// <summary>ガチャを引く前の警告文</summary>
    [SerializeField]
    UILabel checkText;
    /// <summary>
    /// 注釈文
    /// </summary>
    [SerializeField]
    UILabel attention;
    
    /// <summary>消費する砂の数</summary>
    int consumeCount;
    /// <summary>ガチャを引く回数</summary>
    int executeCount;
    // 有償コインのみ消費するか否か
    bool isPaidCoinOnly;

    /// <summary>
    /// プレハブのパス
    /// </summary>
    public override string Path { get { return "Prefabs/Dialog/Gacha/GachaConfirmDialog"; } }

    /// <summary>
    /// データを挿入する。必要に応じてオーバーライドする。
    /// </summary>
    /// <param name="args">Arguments.</param>
    public override DialogController SetData(params object[] args)
    {
        // Arguments are positional: index 0 is the stones to consume, 1 the number of draws, 2 the
        // paid-only flag; fewer than three entries throws on the array access.
        consumeCount = Convert.ToInt32(args[0]);
        executeCount = Convert.ToInt32(args[1]);
        isPaidCoinOnly = Convert.ToBoolean(args[2]);

        return this;
    }

    /// <summary>
    /// 表示直前を実装
    /// </summary>
    protected override void ViewActionWillApper()
    {
        havingStoneText.text = MST_MESSAGE.GACHA.HAVE_STONE;
        
        // The list is read at indices 0 and 1 below, so it must hold at least two entries.
        List<int> consumedList = UtilComponent.GetAfterConsumedStoneCountList(consumeCount, isPaidCoinOnly);

        // {0} and {1} are the user's current paid-coin sum and paid coin; {2} is the sum of both
        // returned entries and {3} the second entry alone, so the message template decides how
        // each is labelled.
        var stoneComparisonString = string.Format(
            MST_MESSAGE.SHOP.SHOP_CONSUME_STONE,
            Cache.user.param.paidCoinSum,
            Cache.user.param.paidCoin,
            consumedList[0] + consumedList[1],
            consumedList[1]
            );
        
        stoneComparision.text = stoneComparisonString;

        var checkTextFormat = !isPaidCoinOnly ? MST_MESSAGE.GACHA.SELECT_GACHA_WARNING_FORMAT : MST_MESSAGE.GACHA.FORMAT_PAID_GACHA_CONFIRM;
        // Both formats get the item name as {0} and the draw count as {1}; for example, a 10-draw
        // fills {1} with 10.
        var checkTextString = string.Format(checkTextFormat, MST_MESSAGE.ITEM.MELODY_STAR_NAME, executeCount);

        checkText.text = checkTextString;

        attention.text = !isPaidCoinOnly ? MST_MESSAGE.GACHA.ATTENTION_CONSUME_FREE_FIRST : MST_MESSAGE.GACHA.ATTENTION_LIMITED_PAID_COIN;
        attention.color = !isPaidCoinOnly ? Color.white : Color.red;

        // The base call comes last so every label is set before the base appear step runs.
        base.ViewActionWillApper();
    }

    /// <summary>
    /// Raises the android back button event.
    /// </summary>
    public override void OnAndroidBackButton()
    {
        this.OnCancelButton();
    }
}
