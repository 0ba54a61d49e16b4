/*
 * Drives the detail panel for one selected ornament. Init copies an item's data into observable
 * properties. The count methods keep the chosen sell quantity between 1 and the owned count and
 * recompute the total price. CheckSell either asks for confirmation or emits a SellItem at once.
 * Out-of-range warnings go out as message strings on SelectCheckSubject, and sell requests go out
 * on SellCheckSubject, which AvatarItemListModel listens to. SellItem is the plain record passed
 * along that path, and the list model attaches the user data later.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UniRx;

namespace Rabbit.Model.Hall.Ornament
{
    /// <summary>
    /// Carries an item ID and the quantity to sell; UserItemData stays null until SetUserData is
    /// called, which AvatarItemListModel does before forwarding the request.
    /// </summary>
    public class SellItem
    {
        private readonly int _avatarItemId;
        private readonly int _sellCount;
        private UserAvatarItemData _userItemData;

        public int AvatarItemId
        {
            get { return _avatarItemId; }
        }
        public int SellCount
        {
            get { return _sellCount; }
        }
        public UserAvatarItemData UserItemData
        {
            get { return _userItemData; }
        }

        public SellItem(int id, int count)
        {
            _avatarItemId = id;
            _sellCount = count;
        }

        public void SetUserData(UserAvatarItemData userItemData)
        {
            _userItemData = userItemData;
        }
    }

    // コントローラから詳細部分の制御情報を置き換える関数を呼び出す。
    // 詳細部分が引数に持つ、AvatarItemIconModelを変える。
    // AvatarItemIconModelを変えると、Viewが更新される。
    public class AvatarItemDetailModel : IAvatarItemDetailModel 
    {
        private readonly InputGuardModel _inputGuardModel;
        /// <summary>
        /// Exposes the guard flag of the InputGuardModel passed in, so setting it here changes it
        /// for every other holder of that model.
        /// </summary>
        public IReactiveProperty<bool> Repositioning
        {
            get { return _inputGuardModel.Guard; }
        }

        /// <summary>
        /// Number of this item held by sets, filled by Init; CheckSellSetItem treats the owned
        /// count minus this as the quantity that can be sold without confirmation.
        /// </summary>
        private int _setMaxCount = 0;
        /// <summary>
        /// Lowest selectable sell count, and the count every item starts at after Init or
        /// UpdateUserItemCount.
        /// </summary>
        private readonly int DEFAULT_SELL_COUNT = 1;

        /// <summary>
        /// Unit price of the current item; every total is this price times the selected count.
        /// </summary>
        private int _sellPrice = 0;

        private readonly ReactiveProperty<int> _avatarItemId;
        public IReadOnlyReactiveProperty<int> AvatarItemId { get { return _avatarItemId; } }

        private readonly ReactiveProperty<string> _name;
        public IReadOnlyReactiveProperty<string> Name { get { return _name; } }
        
        private readonly ReactiveProperty<string> _description;
        public IReadOnlyReactiveProperty<string> Description { get { return _description; } }

        private readonly ReactiveProperty<int> _rare;
        public IReadOnlyReactiveProperty<int> Rare { get { return _rare; } }

        private readonly ReactiveProperty<int> _ownCount;
        public IReadOnlyReactiveProperty<int> OwnCount { get { return _ownCount; } }

        private readonly ReactiveProperty<int> _itemCount;
        public IReadOnlyReactiveProperty<int> ItemCount { get { return _itemCount; } }

        private readonly ReactiveProperty<int> _totalsellPrice;
        public IReadOnlyReactiveProperty<int> TotalSellPrice { get { return _totalsellPrice; } }
        
        private readonly ReactiveProperty<bool> _isAvailableForSell;
        public IReadOnlyReactiveProperty<bool> IsAvailableForSell { get { return _isAvailableForSell; } }
        
        private readonly ReactiveProperty<List<AttributeIconModel>> _viewAttributeModels;
        public IReadOnlyReactiveProperty<List<AttributeIconModel>> ViewAttributeModels { get { return _viewAttributeModels; } }

        private UniRx.Subject<string> _selectCheckSubject = new UniRx.Subject<string>();
        public IObservable<string> SelectCheckSubject { get { return _selectCheckSubject; } }
        private UniRx.Subject<SellItem> _sellCheckSubject = new UniRx.Subject<SellItem>();
        public IObservable<SellItem> SellCheckSubject { get { return _sellCheckSubject; } }

        /// <summary>
        /// Plain settable flag; Init sets it to true, and this class never sets it back to false.
        /// </summary>
        public bool IsChanging { get; set; }

        private readonly List<AttributeIconModel> _attributeIconModels;
               
        /// <summary>
        /// Keeps the attribute icon list by reference and filters it again on each Init; the
        /// sell-availability flag starts true until the first item is loaded.
        /// </summary>
        public AvatarItemDetailModel(InputGuardModel inputGuardModel, List<AttributeIconModel> attributeIconModels)
        {
            _inputGuardModel = inputGuardModel;

            _attributeIconModels = attributeIconModels;

            _sellPrice = 0;

            _avatarItemId = new ReactiveProperty<int>();
            _name = new ReactiveProperty<string>(string.Empty);
            _description = new ReactiveProperty<string>(string.Empty);
            _rare = new ReactiveProperty<int>();
            _ownCount = new ReactiveProperty<int>();
            _itemCount = new ReactiveProperty<int>();
            _totalsellPrice = new ReactiveProperty<int>(_sellPrice);
            _isAvailableForSell = new ReactiveProperty<bool>(true);
            _viewAttributeModels = new ReactiveProperty<List<AttributeIconModel>>();
        }

        // 値を初期化する
        public void Init(UserAvatarItemData userItemData)
        {
            // Loads every display field from the user item, then resets the counts through
            // UpdateUserItemCount, so each newly selected item starts with a sell count of 1.
            IsChanging = true;
            _avatarItemId.Value = userItemData.AvatarItemID;
            // The price must be stored before UpdateUserItemCount runs, because that method
            // multiplies it into the total.
            _sellPrice = userItemData.SellPrice;
            _name.Value = userItemData.Name;
            _description.Value = userItemData.Description;
            _rare.Value = userItemData.Rare;
            _setMaxCount = userItemData.SetMaxCount;
            // Always notifies subscribers with the newly filtered attribute icons.
            _viewAttributeModels.SetValueAndForceNotify(CreateViewIconModel(userItemData.AttributeDict));
            UpdateUserItemCount(userItemData);
        }

        // 個数情報をアップデートする
        public void UpdateUserItemCount(UserAvatarItemData userItemData)
        {
            // Resets the selection to 1 and the total to one unit price, e.g. a price of 50 gives
            // a total of 50.
            _itemCount.Value = DEFAULT_SELL_COUNT;
            _ownCount.Value = userItemData.Count;
            _totalsellPrice.Value = _sellPrice * _itemCount.Value;
            // IsShadow is true only when the current item ID is 0 or less.
            _isAvailableForSell.Value = IsShadow();
        }

        // 表示属性をセットする
        private List<AttributeIconModel> CreateViewIconModel(
            Dictionary<int, string> attributeDict
        )
        {
            // Keeps the master icons whose attribute ID is a key in the item's dictionary, in
            // master order; the dictionary's string values are not read.
            return _attributeIconModels
                .Where(e => attributeDict.ContainsKey(e.AttributeId.Value))
                .ToList();
        }


        // 売却数を変える
        public void ChangeSelectCount(bool isUp)
        {
            // Steps the count by one and applies the new count only if it stays between 1 and the
            // owned count; otherwise the count stays as it is and a warning message is emitted.
            var sellCount = _itemCount.Value;
            if (isUp)
            {
                sellCount += 1;
            }
            else
            {
                sellCount -= 1;
            }

            bool lessThanZero = CheckLessThanZero(sellCount);
            bool moreThanSelectCount = CheckMoreThanSelectCount(sellCount);
            if (!lessThanZero && !moreThanSelectCount)
            {
                _itemCount.Value = sellCount;
                _isAvailableForSell.Value = IsShadow();
                _totalsellPrice.Value = sellCount * _sellPrice;
            }
            else
            {
                // Example: owning 3 with 3 selected, a step up gives 4, which is above the owned
                // count, so the SELECT_UP message is sent; a step down from 1 gives 0, which is
                // below 1, so SELECT_DOWN is sent.
                string message = string.Empty;
                if (moreThanSelectCount)
                {
                    message = MST_MESSAGE.HALL.HALL_ORNAMENT_SELECT_UP;
                }
                else
                {
                    message = MST_MESSAGE.HALL.HALL_ORNAMENT_SELECT_DOWN;
                }
                _selectCheckSubject.OnNext(message);
            }
        }

        // 数量をINPUT FIELDで入力する
        public void SetSelectCount(int count)
        {
            // Clamps typed input: a value above the owned count becomes the owned count, and a
            // value below 1 becomes 1; e.g. owning 5, typing 8 gives 5 and typing 0 gives 1.
            if (count > _ownCount.Value)
            {
                count = _ownCount.Value;
            }

            if (CheckMoreThanSelectCount(count))
            {
                count = _ownCount.Value;
            }
            // This check comes last, so even an owned count of 0 ends with a count of 1.
            if (CheckLessThanZero(count))
            {
                count = DEFAULT_SELL_COUNT;
            }

            // Forced so subscribers receive the clamped value even when it equals the current
            // count, e.g. typing 8 while 5 is already selected.
            _itemCount.SetValueAndForceNotify(count);
            _isAvailableForSell.Value = IsShadow();
            _totalsellPrice.Value = count * _sellPrice;
        }

        /// <summary>
        /// Compares against DEFAULT_SELL_COUNT, so any count of 0 or less counts as too low.
        /// </summary>
        private bool CheckLessThanZero(int count)
        {
            return count < DEFAULT_SELL_COUNT;
        }

        private bool CheckMoreThanSelectCount(int count)
        {
            return count > this._ownCount.Value;
        }

        /// <summary>
        /// True when the sold quantity would use units held by sets; e.g. owning 5 with 2 in sets,
        /// selling 4 exceeds 3 and is true, while selling 3 is false.
        /// </summary>
        private bool CheckSellSetItem(int count)
        {
            return count > _ownCount.Value - _setMaxCount;
        }

        // 売却できるかどうか
        private bool IsShadow()
        {
            return _avatarItemId.Value <= 0;
        }

        // 売却する
        public void CheckSell(int avatarItemId, int sellCount)
        {
            // A sale that reaches into set items waits for the YES button of a confirmation
            // dialog, and nothing is emitted unless that button is pressed; any other sale is
            // emitted at once.
            if (CheckSellSetItem(sellCount))
            {
                DialogManager.Show<ButtonStandardDialogController>(false)
                    .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM)
                    .SetMessage(MST_MESSAGE.HALL.HALL_ORNAMENT_SET_SELL_CHECK)
                    .SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (args) =>
                    {
                        OnSell(avatarItemId, sellCount);
                    });
            }
            else
            {
                OnSell(avatarItemId, sellCount);
            }
        }


        private void OnSell(int avatarItemId, int sellCount)
        {
            // Emits the request without user data; AvatarItemListModel attaches the data before
            // passing the request on.
            _sellCheckSubject.OnNext(new SellItem(avatarItemId, sellCount));
        }
    }
}
