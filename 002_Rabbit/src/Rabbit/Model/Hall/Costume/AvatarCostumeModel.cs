/*
 * Holds the view state of one costume entry: a texture plus worn, selected and owned flags,
 * exposed read-only so that only this class changes them. The setters update the flags silently,
 * except SetWeared(true), which also emits the item id on OnWeared. NotifySelected handles a user
 * tap. It does nothing while the change-in-progress delegate returns true; otherwise it emits a
 * select sound id, marks the entry selected and emits its item id on OnSelected.
 */
using System;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.Costume
{
    /// <summary>
    /// 提供用アバターモデル
    /// </summary>
    public class AvatarCostumeModel : IAvatarCostumeModel
    {
        // 表示物のため、外部からは IRxProp のように見せます
        private readonly ReactiveProperty<Texture2D> _costumeTexture;
        private readonly ReactiveProperty<bool> _weared;
        private readonly ReactiveProperty<bool> _selected;
        private readonly ReactiveProperty<bool> _own;

        private readonly Subject<int> _wearedSubject = new Subject<int>();
        private readonly Subject<int> _selectSubject = new Subject<int>();
        private readonly Subject<APP_DEFINE.SE_ID> _seSubject = new Subject<APP_DEFINE.SE_ID>();

        private readonly int _avatarItemId;
        private readonly int _charaProfileId;
        //アバター変更中かどうか
        private Func<bool> IsChangingFunc;

        public AvatarCostumeModel(int avatarItemId, int charaProfileId, Texture2D texture, bool weared, bool selected, bool own, Func<bool> isChangingFunc)
        {
            _avatarItemId = avatarItemId;
            _charaProfileId = charaProfileId;

            // ReactiveProperty に値を詰めます
            _costumeTexture = new ReactiveProperty<Texture2D>(texture);
            _weared = new ReactiveProperty<bool>(weared);
            _selected = new ReactiveProperty<bool>(selected);
            _own = new ReactiveProperty<bool>(own);
            IsChangingFunc = isChangingFunc;
        }

        public IReadOnlyReactiveProperty<Texture2D> CostumeTexture
        {
            get { return _costumeTexture; }
        }

        public IReadOnlyReactiveProperty<bool> Weared
        {
            get { return _weared; }
        }

        public IReadOnlyReactiveProperty<bool> Selected
        {
            get { return _selected; }
        }

        public IReadOnlyReactiveProperty<bool> Own
        {
            get { return _own; }
        }

        public int AvatarItemId
        {
            get { return _avatarItemId; }
        }

        public int CharaProfileId
        {
            get { return _charaProfileId; }
        }

        public void SetSelected(bool selected)
        {
            _selected.Value = selected;
        }

        public void SetWeared(bool weared)
        {
            _weared.Value = weared;

            // Only a true value notifies, so clearing the worn mark never re-triggers listeners.
            if (weared) _wearedSubject.OnNext(_avatarItemId);
        }


        public IObservable<int> OnWeared
        {
            get { return _wearedSubject; }
        }

        public IObservable<int> OnSelected
        {
            get { return _selectSubject; }
        }

        public IObservable<APP_DEFINE.SE_ID> Se
        {
            get { return _seSubject; }
        }

        public void NotifySelected()
        {
            // The delegate is called on every tap and must not be null by then.
            if (IsChangingFunc())
            {
                return;
            }

            _seSubject.OnNext(APP_DEFINE.SE_ID.SELECT);

            // Selected is set before OnSelected fires, so listeners already see this entry marked
            // selected.
            _selected.Value = true;
            _selectSubject.OnNext(_avatarItemId);
        }
    }
}
