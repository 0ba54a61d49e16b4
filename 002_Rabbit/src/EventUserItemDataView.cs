/*
 * Shows one exchange item with a count. InitUserItem shows how many the user holds, read from the
 * user cache unless a count is given, and InitNeedItem shows the required quantity on a backing.
 * SetAfterCountLabel previews the holdings minus a multiple of the item quantity, and ViewUpdate
 * re-reads the cache.
 */
using UnityEngine;


    public class EventUserItemDataView : BaseDataView
    {
        public GameImageView imageView;
        public UILabel lblCount;
        public GameObject objBack;
        public UILabel lblAfterCount;
        public EventItemDataView itemDataView;

        int haveCount = 0;
        int itemQuantity = 0;

        ItemApiData item;

        private int GetCount(APP_DEFINE.DROP_TYPE dropType, int itemId)
        {
            // Unknown drop types and items missing from the user's holdings give 0.
            int count = 0;

            switch (dropType)
            {
                case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
                    if (Cache.user.eventItemHaving.ContainsKey(itemId)){
                        count = Cache.user.eventItemHaving[itemId].itemCount;
                    }
                    break;
                case APP_DEFINE.DROP_TYPE.ITEM:
                    if (Cache.user.useItemHaving.ContainsKey(itemId))
                    {
                        count = Cache.user.useItemHaving[itemId].itemCount;
                    }
                    break;
                case APP_DEFINE.DROP_TYPE.HALL_COIN:
                    count = Cache.user.stockHallCoin;
                    break;
            }

            return count;
        }

        public void InitUserItem(APP_DEFINE.DROP_TYPE dropType, int itemId)
        {
            InitUserItem(new ItemApiData(dropType, itemId), GetCount(dropType, itemId));
        }
        public void InitUserItem(ItemApiData data)
        {
            InitUserItem(data, GetCount(data.dropType, data.itemId));
        }

        public void InitUserItem(APP_DEFINE.DROP_TYPE dropType, int itemId, int count)
        {
            InitUserItem(new ItemApiData(dropType, itemId), count);
        }
        public void InitUserItem(ItemApiData data, int count)
        {
            if (data == null) return;

            // The image reloads only when the drop type or item ID differs from the previous item.
            if(item == null || (item != null && (item.dropType != data.dropType || item.itemId != data.itemId))) imageView.LoadExchangeItem(data.dropType, data.itemId);
            item = data;

            haveCount = count;

            itemQuantity = item.itemQuantity;
            UtilComponent.SetLabel(lblCount, haveCount, false);
            UtilComponent.SetActive(objBack, false);
        }

        public void InitNeedItem(ItemApiData data)
        {
            if (data == null) return;

            // haveCount is not touched here, so it keeps its value from the last InitUserItem
            // call.
            item = data;
            itemQuantity = item.itemQuantity;
            imageView.LoadExchangeItem(item.dropType, item.itemId);
            UtilComponent.SetLabel(lblCount, itemQuantity, false);
            UtilComponent.SetActive(objBack, true);
        }

        public void SetAfterCountLabel(int count)
        {
            if (item != null)
            {
                // For example, holding 10 with quantity 3 and count 2 shows 4; the result can go
                // negative.
                UtilComponent.SetLabel(lblAfterCount, haveCount - (count * itemQuantity), false);
            }
        }
        public  void ViewUpdate() {
            // Re-reads the holdings for the current item; the image is not reloaded because the
            // item is unchanged.
            if(item != null) InitUserItem(item,GetCount(item.dropType, item.itemId));
        }
    }
