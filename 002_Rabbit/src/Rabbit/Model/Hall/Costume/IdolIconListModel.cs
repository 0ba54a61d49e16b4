/*
 * Tracks whether the idol icon list is open, paired with a character profile id, along with an
 * animating flag; both are reactive properties. Init closes the list at a given id, and SwitchOpen
 * flips the open state while recording the newly selected id.
 */
using System;
using DG.Tweening;
using UniRx;

namespace Rabbit.Model.Hall.Costume
{
    public class IdolIconListModel : IIdolIconListModel
    {
        private readonly ReactiveProperty<Tuple<bool, int>> _open = new ReactiveProperty<Tuple<bool, int>>();

        public IReadOnlyReactiveProperty<Tuple<bool, int>> Open
        {
            get { return _open; }
        }

        private readonly ReactiveProperty<bool> _animating = new ReactiveProperty<bool>();

        public IReadOnlyReactiveProperty<bool> Animating
        {
            get { return _animating; }
        }

        public void Init(int savedCharaProfiledId)
        {
            _open.Value = Tuple.Create(false, savedCharaProfiledId);
        }

        public void SwitchOpen(int selectedCharaProfileId)
        {
            // Reads the current tuple, so Init must have run first. Until then _open.Value is its
            // default null. For example, (false, 2) followed by selecting 5 gives (true, 5).
            var openNotNotify = !_open.Value.Item1;
            _open.Value = Tuple.Create(openNotNotify, selectedCharaProfileId);
        }

        public void SetAnimating(bool animating)
        {
            _animating.Value = animating;
        }
    }
}
