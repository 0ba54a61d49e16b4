/*
 * Pools rare-mark icons as bare Transforms for reuse; AvatarItemPool hands this pool to its icon
 * presenters. Init must be called before Rent or Return, since the pool is created there.
 */
using UnityEngine;
using UniRx;
using UniRx.Toolkit;

namespace Rabbit.Helper.Hall.Ornament
{
    public class RareIconPool : MonoBehaviour
    {
        [SerializeField] private GameObject _prefab;
        [SerializeField] private Transform _root;
        
        private Pool _pool;

        #region == Instance ==

        private class Pool : ObjectPool<Transform>
        {
            private readonly RareIconPool _parent;

            public Pool(RareIconPool parent)
            {
                _parent = parent;
            }

            protected override Transform CreateInstance()
            {
                return Instantiate(_parent._prefab).transform;
            }
        }

        public void Init()
        {
            _pool = new Pool(this);
        }

        public Transform Rent()
        {
            // The Transform comes back wherever it was last left; callers parent it themselves,
            // and Return moves it back under _root.
            var instance = _pool.Rent();
            return instance;
        }

        public void Return(Transform tr)
        {
            tr.SetParent(_root);
            _pool.Return(tr);
        }

        #endregion
    }
}
