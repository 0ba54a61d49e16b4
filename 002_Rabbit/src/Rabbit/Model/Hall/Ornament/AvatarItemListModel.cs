/*
 * Keeps the full set of owned-item icons and publishes a filtered, sorted ViewItemList. It tracks
 * which icon is selected and feeds that selection to the detail and preview models. Init must run
 * first: it wires each icon's TapSubject to UpdateSelectItem, totals the owned counts, and relays
 * sell requests from the detail model with their user data attached. ApiSellItem sends a sale to
 * the repository; on the response it updates the counts, rebuilds the view when an item runs out,
 * and emits the response on SoldSubject. UpdataViewItem saves its category and sort choices to
 * AppKvsLocal, so that rebuild reuses them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UniRx;

namespace Rabbit.Model.Hall.Ornament
{
    public class AvatarItemListModel : IAvatarItemListModel
    {
        private readonly ReactiveProperty<List<AvatarItemIconModel>> _viewItemList;
        public IReadOnlyReactiveProperty<List<AvatarItemIconModel>> ViewItemList
        {
            get { return _viewItemList; }
        }

        private readonly ReactiveProperty<int> _userItemCount;
        public IReadOnlyReactiveProperty<int> UserItemCount
        {
            get { return _userItemCount; }
        }
        /// <summary>
        /// Fixed limit passed in by the caller; this class only exposes it.
        /// </summary>
        private readonly int _userItemMaxCount;
        public int UserItemMaxCount
        {
            get { return _userItemMaxCount; }
        }

        /// <summary>
        /// All icons from the factory, including ones with a count of 0; ViewItemList holds only
        /// the filtered subset.
        /// </summary>
        private readonly List<AvatarItemIconModel> _itemModels;
        private readonly AvatarItemDetailModel _itemDetailModel;
        private readonly PreviewModel _itemPreviewModel;
        private readonly InputGuardModel _inputGuardModel;
        public UniRx.IReactiveProperty<bool> Repositioning
        {
            get { return _inputGuardModel.Guard; }
        }

        private UniRx.Subject<SellItem> _sellCheckSubject = new UniRx.Subject<SellItem>();
        public IObservable<SellItem> SellCheckSubject { get { return _sellCheckSubject; }}

        private UniRx.Subject<int> _soldSubject = new UniRx.Subject<int>();
        public IObservable<int> SoldSubject { get { return _soldSubject; }}

        private readonly IOrnamentSellRepository
            _repository = new OrnamentSellRepository();

        /// <summary>
        /// Starts as a placeholder with empty item data, so the ID comparisons in UpdateSelectItem
        /// and UpdataViewItem have an item to read before any real selection exists.
        /// </summary>
        private AvatarItemIconModel _selectAvatarItemModel = new AvatarItemIconModel(new UserAvatarItemData(), null);

        private UniRx.CompositeDisposable _dispoable = new UniRx.CompositeDisposable();
        
        public AvatarItemListModel(List<AvatarItemIconModel> itemModels, AvatarItemDetailModel itemDetailModel, PreviewModel itemPreviewModel, InputGuardModel inputGuardModel, int userItemMaxCount)
        {
            _itemModels = itemModels;
            _itemDetailModel = itemDetailModel;
            _itemPreviewModel = itemPreviewModel;
            _inputGuardModel = inputGuardModel;
            _userItemMaxCount = userItemMaxCount;
            _viewItemList = new ReactiveProperty<List<AvatarItemIconModel>>(new List<AvatarItemIconModel>());
            _userItemCount = new ReactiveProperty<int>();
        }
        

        // Modelでの各イベントの購読を開始する処理を記述する。
        public void Init()
        {
            // Sums the owned counts of all icons, e.g. icons holding 2, 0 and 5 give 7;
            // ApiSellItem later subtracts each sold quantity.
            int userItemCount = 0;
            _itemModels.Foreach(e =>
            {
                e.TapSubject.Subscribe(itemModel =>
                {
                    UpdateSelectItem(itemModel);
                }).AddTo(_dispoable);
                userItemCount += e.UserItemData.Value.Count;
            });
            _userItemCount.Value = userItemCount;

            _itemDetailModel.SellCheckSubject.Subscribe(sellItem =>
            {
                // Looks up the sold item by ID in the list currently shown, not the full list, and
                // attaches the first match's data before forwarding the request.
                sellItem.SetUserData(
                    _viewItemList.Value.Where(
                        e => e.UserItemData.Value.AvatarItemID == sellItem.AvatarItemId
                    ).First().UserItemData.Value
                );
                _sellCheckSubject.OnNext(sellItem);
            }).AddTo(_dispoable);
        }

        // 選択されたアイコンとViewを更新する
        public void UpdateSelectItem(AvatarItemIconModel itemModel)
        {
            // 選択されたアイコンが現在選択されているアイコンだったら処理を止める
            if (itemModel.UserItemData.Value.AvatarItemID ==
                this._selectAvatarItemModel.UserItemData.Value.AvatarItemID)
            {
                return;
            }
            if (_selectAvatarItemModel != null)
            {
                // Deselecting raises no notification, so this method is not called again from
                // here.
                _selectAvatarItemModel.ChangeSelectForList(false);
            }
            // Stores the new icon first, then loads the detail model from its data and passes its
            // ID to the preview.
            _selectAvatarItemModel = itemModel;

            _itemDetailModel.Init(itemModel.UserItemData.Value);
            _itemPreviewModel.ChangeSelectItem(itemModel.UserItemData.Value.AvatarItemID);
        }

        // 表示するアイテムリストを更新する
        public void UpdataViewItem(CATEGORY category, SORT sort, SORT_ORDER order)
        {            
            // Both branches filter the same way: only items with a count above 0 are kept, and
            // every category is kept when category is DEFAULT. Ties are broken by category value
            // and then SlaveNum, ascending in either order.
            var viewItemList = new List<AvatarItemIconModel>(_itemModels.Count);
            // Descending puts the newest, most-owned or rarest first.
            if (order == SORT_ORDER.DESCENDTING)
            {
                _itemModels
                .Where(e => e.UserItemData.Value.Count > 0)
                .Where(e => category == CATEGORY.DEFAULT || e.UserItemData.Value.Category == category)
                .OrderByDescending(e => GetSortParam(e, sort, order))
                .ThenBy(e => (int)e.UserItemData.Value.Category)
                .ThenBy(e => e.UserItemData.Value.SlaveNum)
                .Foreach(viewItemList.Add);
            }
            else
            {
                _itemModels
                .Where(e => e.UserItemData.Value.Count > 0)
                .Where(e => category == CATEGORY.DEFAULT || e.UserItemData.Value.Category == category)
                .OrderBy(e => GetSortParam(e, sort, order))
                .ThenBy(e => (int)e.UserItemData.Value.Category)
                .ThenBy(e => e.UserItemData.Value.SlaveNum)
                .Foreach(viewItemList.Add);
            }

            // Saved so that ApiSellItem can rebuild the list with the same settings after an item
            // sells out.
            AppKvsLocal.instance.ornamentSortType = (int)sort;
            AppKvsLocal.instance.ornamentSortOrderType = (int)order;
            AppKvsLocal.instance.ornamentCategoryType = (int)category;

            // If the old selection is no longer in the list, the first visible icon is selected;
            // this fires its TapSubject and so loads the detail through UpdateSelectItem. An empty
            // list selects a fresh placeholder instead. Both happen before the new list is
            // published.
            if (!viewItemList.Any(e => e.UserItemData.Value.AvatarItemID == _selectAvatarItemModel.UserItemData.Value.AvatarItemID)
                && viewItemList.Count > 0)
            {
                viewItemList.First().ChangeSelectForList(true);
            }
            else if (viewItemList.Count <= 0)
            {
                UpdateSelectItem(new AvatarItemIconModel(new UserAvatarItemData(), null));
            }

            _viewItemList.Value = viewItemList;
        }

        // ソートするパラメータのメタデータを取得する
        private float GetSortParam(AvatarItemIconModel itemModel, SORT sort, SORT_ORDER order)
        {
            // Sort values not handled below return 0 for every item, which leaves the category and
            // SlaveNum tie-breakers to set the order.
            var param = 0f;
            switch (sort)
            {
                // 新着順(取得日が新しい順）
                case SORT.NEW_GET:
                    // Dates become seconds relative to now: an item got an hour ago gives -3600
                    // and one got a day ago gives -86400, so newer items have larger values.
                    var timeSpan = itemModel.UserItemData.Value.GetDate - AppDateTime.Now;
                    param = (float)timeSpan.TotalSeconds;
                    break;
                // 新着順（発売開始日が新しい順)
                case SORT.NEW_SALE:
                    timeSpan = itemModel.UserItemData.Value.ReleaseDate - AppDateTime.Now;
                    param = (float)timeSpan.TotalSeconds;
                    break;
                // 所持数の数が多い順
                case SORT.OWN_NUM:
                    param = itemModel.UserItemData.Value.Count;
                    break;
                // レア度が高い順
                case SORT.RARE:
                    param = itemModel.UserItemData.Value.Rare;
                    break;
                default:
                    break;
            }

            return param;
        }

        // API通信　アイテムを売却する
        public void ApiSellItem(SellItem sellItem)
        {
            // Runs when the repository responds, and applies the sold quantity to the currently
            // selected icon.
            _repository.GetResponse(sellItem).Subscribe(response =>
            {
                _selectAvatarItemModel.UpdateCount(sellItem.SellCount);
                // A count of 0 triggers a rebuild with the saved settings, which drops the icon
                // and moves the selection; otherwise only the detail counts refresh, which resets
                // the sell count to 1.
                if (_selectAvatarItemModel.UserItemData.Value.Count == 0)
                {
                    UpdataViewItem(
                        (CATEGORY)AppKvsLocal.instance.ornamentCategoryType,
                        (SORT)AppKvsLocal.instance.ornamentSortType,
                        (SORT_ORDER)AppKvsLocal.instance.ornamentSortOrderType
                    );
                }
                else
                {
                    _itemDetailModel.UpdateUserItemCount(_selectAvatarItemModel.UserItemData.Value);
                }
                // The total falls by the quantity sold, e.g. 7 owned and 2 sold leaves 5, and then
                // the response value is emitted.
                _userItemCount.Value -= sellItem.SellCount;
                _soldSubject.OnNext(response);
            });
        }
    }
}
