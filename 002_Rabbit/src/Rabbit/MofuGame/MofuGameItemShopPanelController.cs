/*
 * Runs the event exchange shop panel. ViewActionPrep asks the server for coins, exchange counts
 * and held items, fills the two dictionaries, queues image preloads, and calls ViewPreped only
 * once the response arrives. ViewActionWillApper then builds one EventMofuExchangeItemDataView row
 * per master exchange item, with sold-out items placed last. When a row reports an exchange,
 * ChangeUserItemCount updates the cached coins and both dictionaries, re-sorts the list and
 * redraws the existing rows in their new order.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rabbit.MofuGame
{
    public class MofuGameItemShopPanelController : PanelController
    {
        [SerializeField]
        private UIGrid gridExchangeItem;
        [SerializeField]
        private UIScrollView scrollView;

        [SerializeField]
        private GameImageView backGroundImage;

        [SerializeField]
        private UICenterOnChild uiCenterOnChild;

        [SerializeField]
        private UILabel helpLabel;

        [SerializeField]
        private EventMofuExchangeItemDataView exchangeItemDataViewPrefab;

        [SerializeField]
        private GameImageView coinImageView;
        [SerializeField]
        private UILabel coinCount;

        /// <summary>
        /// Sorted master rows. After CreateList, index i matches the row at index i of
        /// dispViewList.
        /// </summary>
        List<MstEventMofuExchangeItem> dispList;

        /// <summary>
        /// Exchange id mapped to the times already exchanged.
        /// </summary>
        IDictionary<int, int> dicExchangeCount = new Dictionary<int, int>();

        List<EventMofuExchangeItemDataView> dispViewList = new List<EventMofuExchangeItemDataView>();

        /// <summary>
        /// Held amount of the received item, looked up by exchange id.
        /// </summary>
        Dictionary<int, int> dicUserHaveItem = new Dictionary<int, int>();

        /// <summary>
        /// Ids with no entry count as 0.
        /// </summary>
        private int GetExchangeCount(int id)
        {
            return !dicExchangeCount.ContainsKey(id) ? 0 : dicExchangeCount[id];
        }

        public int GetUserHaveItem(int exchangeItemId)
        {
            return !dicUserHaveItem.ContainsKey(exchangeItemId) ? 0 : dicUserHaveItem[exchangeItemId];
        }

        protected override void ViewActionPrep()
        {
            UILabelExtension.SetLabel(helpLabel, MST_MESSAGE.PANEL_NAME_DICT[APP_DEFINE.PANEL_ID.EVENT_EXCHANGE]);

            // スクロールビューのセンター位置調整.
            var screenRate = AppMgrs.screen.ManualSize.x / AppMgrs.screen.ManualSize.y;
            var panelRate = APP_DEFINE.SCREEN.CONTENT_MIN.x / APP_DEFINE.SCREEN.CONTENT_MIN.y;
            var rate = screenRate / panelRate;
            var centerValue = uiCenterOnChild.centerValue / rate;
            if (uiCenterOnChild.centerValue > centerValue)
            {
                centerValue = Mathf.FloorToInt(centerValue * 100) / 100F;
                uiCenterOnChild.centerValue = centerValue;
            }

            Action<ServerAccess, AppData> onLoad = delegate (ServerAccess _, AppData response)
            {
                var action = response["action"];
                // The status is refreshed before the server's coin value is written over it.
                Cache.user.SetUserEventMofuStatus();

                if (action.ContainsKey("user_coin"))
                {
                    Cache.user.EventMofuStatus.Coin = (int)action["user_coin"];
                }

                if (action.ContainsKey("user_exchange_data"))
                {
                    // Keys arrive as strings. Non-numeric ones are skipped, and an id already
                    // present keeps its earlier value.
                    foreach (KeyValuePair<object, object> anSet in action["user_exchange_data"])
                    {
                        int id;
                        if (int.TryParse((string)anSet.Key, out id))
                        {
                            var value = (int)(AppData)anSet.Value;
                            if (!dicExchangeCount.ContainsKey(id))
                            {
                                dicExchangeCount.Add(id, value);
                            }
                        }
                    }
                }

                if (action.ContainsKey("user_all_item"))
                {
                    var anAppData = action["user_all_item"];
                    foreach (KeyValuePair<object, object> anSet in anAppData)
                    {
                        int key;
                        if (int.TryParse((string)anSet.Key, out key))
                        {
                            var anValue = (AppData)anSet.Value;
                            int value;
                            // Held amounts also arrive as strings, and entries that don't parse
                            // are skipped.
                            if (int.TryParse((string)anValue, out value))
                            {
                                dicUserHaveItem.Add(key, value);
                            }
                        }
                    }
                }

                // PreLoad呼ぶ.
                PreDownloader.AddImage(GetExchangeBgImageName());
                foreach (var an in Cache.mst.EventMofuExchangeItem)
                {
                    string exchangeItemBackGroundImageName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_ITEM_ICON], an.Value.GetItemId);
                    PreDownloader.AddImage(exchangeItemBackGroundImageName);
                }

                ViewPreped();
            };

            IDictionary<object, object> requestData = new Dictionary<object, object>();
            ApiAccess apiAccess = new ApiAccess("event/minigame/mofu/exchange/list", requestData, onLoad, ApiErrorViewApper);
            AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
        }

        protected override void SetSubTutorialList()
        {
            subTutorialList = Cache.mst.GetSubTutorial(panelDispOpt.PanelId);
        }

        protected override void ViewActionWillApper()
        {
            if (backGroundImage != null)
            {
                backGroundImage.LoadImageName(GetExchangeBgImageName());
            }

            UpdateUserCoin();
            CreateList();
            ViewDidApper();
        }

        public void OnHelpButton()
        {
            ViewSubTutorial();
        }

        /// <summary>
        /// 表示リスト作成.
        /// </summary>
        private void CreateList()
        {
            // Old rows are destroyed so repeated appearances don't stack duplicates.
            UtilComponent.DestroyChildren(this.gridExchangeItem.transform);
            dispViewList.Clear();

            dispList = new List<MstEventMofuExchangeItem>(Cache.mst.EventMofuExchangeItem.Values);
            dispList.Sort(ExchangeItemComparison);

            foreach (var data in dispList)
            {
                EventMofuExchangeItemDataView item = Instantiate(exchangeItemDataViewPrefab, this.gridExchangeItem.transform);
                var count = GetExchangeCount(data.ExchangeId);
                // Each row reports completed exchanges back to ChangeUserItemCount.
                item.Init(data, count, GetUserHaveItem(data.ExchangeId), ChangeUserItemCount);
                dispViewList.Add(item);
            }

            // Asks the grid to lay out the new children.
            gridExchangeItem.repositionNow = true;
        }

        /// <summary>
        /// 交換済みのアイテムを下に持ってきて表示しやすいように.
        /// </summary>
        private int ExchangeItemComparison(MstEventMofuExchangeItem a, MstEventMofuExchangeItem b)
        {
            // Sorts by remaining exchanges: a row with 0 left goes after one with some left, and
            // otherwise rows go by ascending ExchangeId. Example: id 2 with 0 left and id 5 with 1
            // left puts id 5 first.
            var countA = a.MaxExchangeCount - GetExchangeCount(a.ExchangeId);
            var countB = b.MaxExchangeCount - GetExchangeCount(b.ExchangeId);

            if (countA == 0 && countB != 0)
            {
                return 1;
            }

            if (countA != 0 && countB == 0)
            {
                return -1;
            }

            return a.ExchangeId - b.ExchangeId;
        }

        private void UpdateUserCoin()
        {
            var imageName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.MOFU_GAME_ITEM_ICON], 1);
            coinImageView.LoadImageName(imageName);
            UILabelExtension.SetLabel(coinCount, Cache.user.EventMofuStatus.Coin.ToString());
        }

        /// <summary>
        /// 「アイテム交換」成功時に必要アイテムの所持数とアイテム交換を受けたアイテムの所持数を更新.
        /// </summary>
        /// <param name="exchangeItemData">交換したアイテムのMst.</param>
        /// <param name="count">交換数.</param>
        private void ChangeUserItemCount(MstEventMofuExchangeItem exchangeItemData, int count)
        {
            // Ignored while another update is running; ProcessDecrement at the end releases the
            // guard.
            if (isProcess) { return; }
            ProcessIncrement();

            // Coins never go below zero. For example, 100 coins minus 3 × 30 leaves 10.
            Cache.user.EventMofuStatus.Coin = Mathf.Max(Cache.user.EventMofuStatus.Coin - (count * exchangeItemData.NeedCoin), 0);

            // 交換したアイテムの所持数.
            foreach (var item in Cache.mst.EventMofuExchangeItem)
            {
                // Every exchange entry that gives the same item has its held amount raised, since
                // several exchanges can give one item.
                if (item.Value.GetItemId == exchangeItemData.GetItemId)
                {
                    if (dicUserHaveItem.ContainsKey(item.Key))
                    {
                        dicUserHaveItem[item.Key] += count;
                    }
                    else
                    {
                        dicUserHaveItem[item.Key] = count;
                    }
                }
            }

            // 交換回数.
            if (dicExchangeCount.ContainsKey(exchangeItemData.ExchangeId))
            {
                dicExchangeCount[exchangeItemData.ExchangeId] += count;
            }
            else
            {
                dicExchangeCount.Add(exchangeItemData.ExchangeId, count);
            }

            UpdateUserCoin();

            // The rows are not recreated. After re-sorting, each row object may be redrawn with a
            // different item so the display follows the new order.
            dispList.Sort(ExchangeItemComparison);
            for (var i = 0; i < dispList.Count; i++)
            {
                MstEventMofuExchangeItem newData = dispList[i];
                dispViewList[i ].ViewUpdate(newData, GetExchangeCount(newData.ExchangeId), GetUserHaveItem(newData.ExchangeId));
            }

            ProcessDecrement();
        }

        /// <summary>
        /// 背景画像を取得.
        /// </summary>
        /// <returns>The exchange bg image name.</returns>
        private string GetExchangeBgImageName()
        {
            return string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.EXCHANGE_CUSTOM_BG], 1);
        }

        protected void ViewSubTutorial()
        {
            // Does nothing when the panel has no sub-tutorial, and otherwise starts from the first
            // page.
            if (this.subTutorialList.Count == 0) { return; }
            subTutorialIndex = 0;
            LoadSubTutorialItem();
        }
    }
}
