/*
 * Keeps a UniRx ObjectPool of icon transforms copied from one prefab. Awake creates the pool, so
 * it must run before Rent or Return is called.
 */
using UnityEngine;
using UniRx.Toolkit;

namespace Rabbit.Helper.Hall.Common
{
    public class AvatarRarePool : MonoBehaviour
    {
        [SerializeField]
        private GameObject _rarePrefab;

        class Pool : ObjectPool<Transform>
        {
            private readonly AvatarRarePool _parent;

            public Pool(AvatarRarePool parent)
            {
                _parent = parent;
            }

            protected override Transform CreateInstance()
            {
                // The pool calls this when it has no free instance to hand out.
                return Instantiate(_parent._rarePrefab).transform;
            }
        }

        private Pool _pool;

        #region UnityEvents

        private void Awake()
        {
            _pool = new Pool(this);
        }

        #endregion
        #region MethodChain

        public Transform Rent()
        {
            return _pool.Rent();
        }

        public void Return(Transform rare)
        {
            // Moves the icon back under the pool's object, keeping its local values, before
            // returning it to the pool.
            rare.SetParent(transform, false);
            _pool.Return(rare);
        }

        #endregion
    }
}
