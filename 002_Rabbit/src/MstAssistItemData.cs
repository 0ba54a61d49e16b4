/*
 * Describes one assist item on top of MstSkillData, reading its own columns from appData on every
 * property access rather than copying them. The constructor runs the base constructor with the row
 * and resets isScreenIcon and deckIndex. It then splits the discount_ids text into discountIdList.
 * skillId is overridden to return itemId, so code working with MstSkillData identifies this item
 * by its item_id. _activeRatio ignores the row.
 */
using System;
using System.Collections.Generic;

//================================================================================
/*!
    @brief 「MstAssistItemData」のマスターデータ
*/
//================================================================================
public class MstAssistItemData : MstSkillData
{
    public List<int> discountIdList = new List<int>();

    public MstAssistItemData(AppData appData)
        : base(appData)
    {
        isScreenIcon = false;
        deckIndex = int.MinValue;

        // A null or empty discount_ids leaves discountIdList empty.
        if (!string.IsNullOrEmpty(discountIds))
        {
            string[] values = discountIds.Split(',');
            foreach (var value in values)
            {
                // Each comma-separated piece goes through int.Parse, so "3,5" gives [3, 5]. An
                // empty piece, as in "3,,5", makes int.Parse throw.
                discountIdList.Add(int.Parse(value));
            }
        }
    }

    //! アイテムID.
    public int itemId
    {
        get
        {
            return (int)appData["item_id"];
        }
    }

    //! スキルIDを取得します.
    public override int skillId
    {
        get
        {
            return itemId;
        }
    }

    //! 消費コインを取得します.
    public int lostCoin
    {
        get
        {
            return (int)appData["lost_coin"];
        }
    }

    //! アイテムタイプを取得します.
    public int itemType
    {
        get
        {
            return (int)appData["item_type"];
        }
    }

    //! ディスカウントIdsを取得します.
    public string discountIds
    {
        get
        {
            return (string)appData["discount_ids"];
        }
    }

    //! 消費コインﾃﾞｨｽｶｳﾝﾄを取得します.
    public int lostCoinDiscount
    {
        get
        {
            return (int)appData["lost_coin_discount"];
        }
    }

    //! グラフィック表示開始日時を取得します.
    public DateTime discoutOpenDate
    {
        get
        {
            return (DateTime)appData["discount_open_date"];
        }
    }

    //! グラフィック表示終了日時を取得します.
    public DateTime discoutCloseDate
    {
        get
        {
            return (DateTime)appData["discount_close_date"];
        }
    }

    //! スキルの発動率を取得します.
    protected override int _activeRatio
    {
        get
        {
            return 10000;
        }	// とりあえず必ず発動させてます.
    }

    //! アイコンのプレハブ名を取得します.
    public string musicPrefabName
    {
        get
        {
            // D4 pads to at least four digits: itemId 7 gives "assitItemIcon_0007", and 12345
            // gives "assitItemIcon_12345".
            return string.Format("assitItemIcon_{0:D4}", itemId);
        }
    }

    //! 割引中かを取得します.
    public bool isHoldingDiscount
    {
        get
        {
            // Both dates are re-read from appData on each call before being passed to
            // AppDateTime.IsWithIn.
            return AppDateTime.IsWithIn(discoutOpenDate, discoutCloseDate);
        }
    }
}
