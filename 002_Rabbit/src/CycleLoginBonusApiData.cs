/*
 * Holds one day of a cycle login bonus: its day number, how its cell is shown and the first item
 * of its item list. Every field is readonly and set only in the constructor. A null record leaves
 * every field at its default.
 */
using UnityEngine;

/// <summary>
/// 周期ログインのレスポンスData
/// </summary>
public class CycleLoginBonusApiData {

    public enum ViewType {
        /// <summary>
        /// 獲得済み
        /// </summary>
        Got,
        /// <summary>
        /// 獲得アニメーション
        /// </summary>
        GetAnimation,
        /// <summary>
        /// そのまま表示
        /// </summary>
        None,
        /// <summary>
        /// 次の配布を待っている
        /// </summary>
        Disabled,
        /// <summary>
        /// 次に獲得できる
        /// </summary>
        Next
    }
    public readonly int day;
    public readonly ViewType viewType;
    public readonly AppData appData;
    public readonly ItemApiData itemData;

    public CycleLoginBonusApiData(AppData appData) {
        // With null input, day is 0, viewType is Got (the enum's zero value) and itemData is null,
        // so CanRecieve is false.
        if(appData == null) {
            return;
        }
        this.appData = appData;

        if(appData.ContainsKey("day")) {
            day = (int)appData["day"];
        }
        // Unlike day, view_type is read without a key check, so a non-null record must contain it.
        viewType = IntExtension.ToEnum<ViewType>((int)appData["view_type"]);

        // Only the first element of item_data is used. A missing or empty list leaves itemData
        // null.
        if(appData.ContainsKey("item_data") && appData["item_data"].Count != null && appData["item_data"].Count > 0) {
            itemData = new ItemApiData(appData["item_data"][0]);
        }
    }

    /// <summary>
    /// アイテムがあり、獲得可能かどうか
    /// </summary>
    public bool CanRecieve {
        // This depends only on whether an item was parsed; viewType is not consulted, so a Got or
        // Disabled cell with an item still reports true.
        get { return !(itemData == null); }
    }
}
