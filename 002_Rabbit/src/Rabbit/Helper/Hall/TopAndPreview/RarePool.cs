/*
 * Pools transforms made from a serialized prefab, using UniRx's ObjectPool, and Init must run
 * before Rent or Return. Rent reuses an idle instance or instantiates a new one, and Return
 * reparents the instance under _root before pooling it again.
 */
using UniRx.Toolkit;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview {
    public class RarePool : MonoBehaviour {

        [SerializeField]
        private GameObject _prefab;

        [SerializeField]
        private Transform _root;

        private Pool _pool;

        public void Init()
        {
            _pool = new Pool(this);
        }

        public Transform Rent()
        {
            var ins = _pool.Rent();
            return ins;
        }

        public void Return(Transform tr)
        {
            tr.SetParent(_root);
            _pool.Return(tr);
        }

        private class Pool : ObjectPool<Transform> {

            private readonly RarePool _parent;

            public Pool(RarePool parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// This runs only when the pool has no idle instance to hand out.
            /// </summary>
            protected override Transform CreateInstance()
            {
                return Instantiate(_parent._prefab).transform;
            }
        }
    }
}
