/*
 * Represents one owned item as a selectable icon. It mirrors the owned count, tracks a selected
 * flag, and reports selection on TapSubject, which AvatarItemListModel routes into
 * UpdateSelectItem. Taps are ignored while the optional callback returns true, but selection made
 * from the list skips that check.
 */
using System;

using UniRx;

namespace Rabbit.Model.Hall.Ornament
{
    public class AvatarItemIconModel : IAvatarItemIconModel
    {
        private readonly ReactiveProperty<int> _count;
        public IReadOnlyReactiveProperty<int> Count
        {
            get { return _count; }
        }

        private readonly ReactiveProperty<UserAvatarItemData> _userItemData;
        public IReadOnlyReactiveProperty<UserAvatarItemData> UserItemData
        {
            get { return _userItemData; }
        }

        private readonly ReactiveProperty<bool> _isSelect;
        public IReadOnlyReactiveProperty<bool> IsSelect
        {
            get { return _isSelect; }
        }

        /// <summary>
        /// Optional; when it is null, taps are never blocked.
        /// </summary>
        public Func<bool> IsChangingFunc;

        private Subject<AvatarItemIconModel> _tapSubject = new Subject<AvatarItemIconModel>();
        public IObservable<AvatarItemIconModel> TapSubject { get { return _tapSubject; } }

        public AvatarItemIconModel(UserAvatarItemData userAvatarItemData, Func<bool> isChangingFunc = null)
        {
            _userItemData = new ReactiveProperty<UserAvatarItemData>(userAvatarItemData);
            _count = new ReactiveProperty<int>(_userItemData.Value.Count);
            _isSelect = new ReactiveProperty<bool>(false);
            IsChangingFunc = isChangingFunc;
        }

        /// <summary>
        /// Passes the sold quantity to the item data, then copies the data's Count into the
        /// observable so views update.
        /// </summary>
        public void UpdateCount(int sellCount)
        {
            _userItemData.Value.UpdateCount(sellCount);
            _count.Value = _userItemData.Value.Count;
        }


        // アイコンがタップされた時に呼ぶもの。アイコンの選択を解除するフラグを送る
        public void ChangeSelectForTap()
        {
            // Returns before selecting while a change is in progress, so no tap event is emitted.
            if(IsChangingFunc != null && IsChangingFunc()) return;
            _isSelect.Value = true;
            _tapSubject.OnNext(this);
        }

        public void ChangeSelectForList(bool isSelect)
        {
            _isSelect.Value = isSelect;
            // Only selection is announced; deselecting stays silent, which lets UpdateSelectItem
            // deselect the previous icon without calling itself again.
            if (isSelect)
            {
                _tapSubject.OnNext(this);
            }
        }
    }
}
