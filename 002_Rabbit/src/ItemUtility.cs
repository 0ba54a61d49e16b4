/// <summary>
/// アイテム(回数券やプリズムも含む)に関する拡張メソッドを定義。
/// 本来はItemApiDataに実装したが、Tallyでも使いたい機能があったので別クラスとして分離（仮実装…）
/// </summary>
public static class ItemUtility
{
    /// <summary>
    /// 現在の所持数を返す
    /// </summary>
    /// <returns></returns>
    public static int GetHaveItemCount(ItemApiData item)
    {
        // Passes the item's own drop type and id on, so both overloads give the same count.
        return GetHaveItemCount(item.dropType, item.itemId);
    }

    /// <summary>
    /// Reads how many the user holds from Cache.user, choosing the store by drop type. Event and
    /// use items with no entry, and any drop type without a case below, give 0.
    /// </summary>
    public static int GetHaveItemCount(APP_DEFINE.DROP_TYPE dropType, int itemId)
    {
        var key = itemId;
        var itemCount = 0;

        switch (dropType)
        {
            case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
            {
                // A missing key leaves the count at 0 instead of throwing.
                if (Cache.user.eventItemHaving.ContainsKey(key))
                {
                    itemCount = Cache.user.eventItemHaving[key].itemCount;
                }
            }
                break;
            case APP_DEFINE.DROP_TYPE.ITEM:
            {
                if (Cache.user.useItemHaving.ContainsKey(key))
                {
                    itemCount = Cache.user.useItemHaving[key].itemCount;
                }
            }
                break;
            case APP_DEFINE.DROP_TYPE.HALL_COIN:
            {
                // Hall coins are a single stock, so itemId plays no part here.
                itemCount = Cache.user.stockHallCoin;
            }
                break;
            case APP_DEFINE.DROP_TYPE.PUDDING_ITEM:
            {
                itemCount = Cache.user.puddingItemCountDict[key];
            }
                break;
            default:
                break;
        }

        return itemCount;
    }
}
