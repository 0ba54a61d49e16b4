/*
 * Pairs a drop item ID with a ratio value, both set together by the constructor.
 */
using UnityEngine;

/// <summary>
/// 自力ドロップ報酬獲得数増加用のクラス
/// </summary>
public struct EventDropItemData
{
    public int dropItemId;
    public int dropItemRatio;

    public EventDropItemData(int itemId, int ratio)
    {
        dropItemId = itemId;
        dropItemRatio = ratio;
    }
}
