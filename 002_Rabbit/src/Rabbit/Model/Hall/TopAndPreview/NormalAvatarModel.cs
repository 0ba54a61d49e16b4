/*
 * Keeps a reactive set of avatar selections keyed by item ID, with at most one selection per
 * position group, and turns it into placement bodies. Change toggles, replaces or adds an entry.
 * It reports count changes of -1 or +1 to a predicate that SetChangeLocatedCount must supply
 * before the first Change.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class NormalAvatarModel : IAvatarSetSerializer
    {
        protected readonly ReactiveDictionary<int, CategoryData> _avatars = new ReactiveDictionary<int, CategoryData>();
        /// <summary>
        /// Gets the change in the placed count. When asked about +1, a false return lets the
        /// addition go ahead.
        /// </summary>
        protected System.Predicate<int> _changeLocatedCount;
        private readonly Subject<bool> _activeParticle = new Subject<bool>();

        public IReadOnlyReactiveDictionary<int, CategoryData> Avatars
        {
            get { return _avatars; }
        }

        public IObservable<bool> OnActiveParticleAsObservable
        {
            get { return _activeParticle; }
        }

        public void SetChangeLocatedCount(System.Predicate<int> changeLocatedCount)
        {
            _changeLocatedCount = changeLocatedCount;
        }

        public bool PlayEffect { get; set; }

        /// <summary>
        /// For example, with {10: group A}, Change(10) removes 10 and reports -1, and Change(11,
        /// group A) swaps 10 for 11 with no count change. Change(12, group B) reports +1 and adds
        /// 12 only if the predicate returns false.
        /// </summary>
        public virtual void Change(int avatarItemID, CategoryData categoryData, bool playEffect = false)
        {
            PlayEffect = playEffect;
            // 同じを押したら消したいのくらい
            if (_avatars.Any(e => e.Key == avatarItemID))
            {
                _avatars.Remove(avatarItemID);
                _changeLocatedCount.Invoke(-1);
                return;
            }

            // 入れ替えの場合は、今あるのを置き換え
            // 入れ替えの場合は数は増やさない
            if (_avatars.Any(e => e.Value.PositionGroup == categoryData.PositionGroup))
            {
                // Single holds because every path that adds an entry first ensures that its group
                // has no other entry.
                var key = _avatars.Single(e => e.Value.PositionGroup == categoryData.PositionGroup).Key;
                _avatars.Remove(key);
                _avatars.Add(avatarItemID, categoryData);
                return;
            }

            if (!_changeLocatedCount.Invoke(1))
            {
                _avatars.Add(avatarItemID, categoryData);
                return;
            }
        }

        public void SetActiveParticle(bool active)
        {
            _activeParticle.OnNext(active);
        }

        /// <summary>
        /// Always returns a list, which is empty when nothing is selected. Each body carries only
        /// the item ID.
        /// </summary>
        public List<UserHallTopIndexResponse.AvatarSet.Body> ToBody()
        {
            var body = new List<UserHallTopIndexResponse.AvatarSet.Body>(_avatars.Count);
            _avatars.AsSafeEnumerable().Foreach(e => body.Add(new UserHallTopIndexResponse.AvatarSet.Body(e.Key)));

            return body;
        }
    }
}
