/*
 * Filters and orders shop items by a category, a sort key and a direction. All three are reactive
 * properties that start from values saved in AppKvsLocal and are written back there on every Sort
 * call. ChangeCategory, SwitchSort and SwitchSortOrder each change a property and raise the shared
 * input guard, which stays up until FinishReposition lowers it after the re-sorted list is laid
 * out. Init re-notifies the current category so subscribers can run their first sort. Items are
 * ordered by a signed number per item, then by category, then by avatar item id.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.Shop
{
    public class SortModel
    {
        /// <summary>
        /// Multiplied by the price item type so items group by currency type before price; e.g.
        /// type 1 with price 500 gives 100000500, which ranks after any type-0 price below
        /// 100000000.
        /// </summary>
        private const int PriceTypeAdjustment = 100000000;

        private readonly ReactiveProperty<SORT_SHOP> _sortCategory;
        private readonly ReactiveProperty<SORT_ORDER> _sortOrder;
        private readonly ReactiveProperty<CATEGORY> _category;

        private readonly IInputGuardModel _inputGuardModel;

        public SortModel(IInputGuardModel inputGuardModel)
        {
            _inputGuardModel = inputGuardModel;

            // A negative stored value falls back to a default: category 0, sort type 0 and sort
            // order 1.
            var category = AppKvsLocal.instance.shopCategoryType < 0 ? 0 : AppKvsLocal.instance.shopCategoryType;
            var sortType = AppKvsLocal.instance.shopSortType < 0 ? 0 : AppKvsLocal.instance.shopSortType;
            var sortOrderType = AppKvsLocal.instance.shopSortOrderType < 0 ? 1 : AppKvsLocal.instance.shopSortOrderType;
            _category = new ReactiveProperty<CATEGORY>((CATEGORY)category);
            _sortCategory = new ReactiveProperty<SORT_SHOP>((SORT_SHOP)sortType);
            _sortOrder = new ReactiveProperty<SORT_ORDER>((SORT_ORDER)sortOrderType);
        }

        public IReadOnlyReactiveProperty<SORT_SHOP> SortCategory => _sortCategory;
        public IReadOnlyReactiveProperty<SORT_ORDER> SortOrder => _sortOrder;
        public IReadOnlyReactiveProperty<CATEGORY> Category_ => _category;

        public void Init()
        {
            // Forces a notification even though the value is unchanged, since assigning the same
            // value would not notify.
            _category.SetValueAndForceNotify(_category.Value);
        }

        public List<ItemModel> Sort(List<ItemModel> list)
        {
            // Saves the current selection so the next SortModel constructed starts from it.
            AppKvsLocal.instance.shopCategoryType = (int)_category.Value;
            AppKvsLocal.instance.shopSortType = (int)_sortCategory.Value;
            AppKvsLocal.instance.shopSortOrderType = (int)_sortOrder.Value;
            return list.Where(e =>
                {
                    // ALLだったらすべて
                    if ((int)_category.Value == 0)
                    {
                        return true;
                    }

                    // おすすめだったら
                    if (_category.Value == CATEGORY.Recommend)
                    {
                        return e.ItemData.PromotionType;
                    }

                    return e.ItemData.Category == (int)_category.Value;
                })
                .OrderBy(e => (int)GetSortParam(e))
                .ThenBy(e => e.ItemData.Category)
                .ThenBy(e => e.ItemData.AvatarItemId).ToList();
        }

        public void FinishReposition()
        {
            ((ReactiveProperty<bool>)_inputGuardModel.Guard).Value = false;
        }

        private int GetSortParam(ItemModel itemModel)
        {
            // Order value 0 gives a multiplier of 1 and any other value gives -1, so descending
            // order comes from negating the key rather than from OrderByDescending.
            var sortOrder = (int)_sortOrder.Value == 0 ? 1 : -1;
            switch (_sortCategory.Value)
            {
                case SORT_SHOP.OPEN_DATE:
                    // Seconds from now until the open date; e.g. an item opening 60 s from now
                    // gives 60 ascending or -60 descending.
                    return ((int)(itemModel.ItemData.OpenDate - AppDateTime.Now).TotalSeconds) * sortOrder;
                case SORT_SHOP.PRICE:
                    var orderTypeAdjustment = itemModel.ItemData.PriceItemType * PriceTypeAdjustment;
                    return (itemModel.ItemData.Price + orderTypeAdjustment) * sortOrder;
                case SORT_SHOP.RARE:
                    return itemModel.ItemData.Rare * sortOrder;
                default:
                    // Any other sort key gives 0 for every item, leaving only the tie-breakers to
                    // set the order.
                    return 0;
            }
        }

        public void ChangeCategory(CATEGORY category)
        {
            // Choosing the category already selected does nothing and leaves the guard as it is.
            if (_category.Value == category)
            {
                return;
            }

            _category.Value = category;
            ((ReactiveProperty<bool>)_inputGuardModel.Guard).Value = true;
        }

        public void SwitchSort()
        {
            // Cycles through the first three sort keys: 0 to 1, 1 to 2, 2 back to 0.
            _sortCategory.Value = (SORT_SHOP)(((int)_sortCategory.Value + 1) % 3);
            ((ReactiveProperty<bool>)_inputGuardModel.Guard).Value = true;
        }

        public void SwitchSortOrder()
        {
            // Only ASCENDING and DESCENDING are toggled; any other value is left unchanged, but
            // the guard below is still raised.
            switch (_sortOrder.Value)
            {
                case SORT_ORDER.ASCENDING:
                    _sortOrder.Value = SORT_ORDER.DESCENDING;
                    break;
                case SORT_ORDER.DESCENDING:
                    _sortOrder.Value = SORT_ORDER.ASCENDING;
                    break;
            }

            ((ReactiveProperty<bool>)_inputGuardModel.Guard).Value = true;
        }
    }
}
