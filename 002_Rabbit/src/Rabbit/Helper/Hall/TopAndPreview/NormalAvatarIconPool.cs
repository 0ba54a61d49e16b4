/*
 * Pools avatar icon transforms made from a serialized prefab, using UniRx's ObjectPool. Init must
 * run first: it stores the RarePool that every rented icon's presenter receives and creates the
 * inner pool. Rent reuses an idle icon or instantiates a new one, then initializes its presenter
 * with the model. Return parks the icon under _root and unsubscribes its presenter before pooling
 * it again.
 */
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Presenter.Hall.TopAndPreview;
using UniRx.Toolkit;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview {
    public class NormalAvatarIconPool : MonoBehaviour {

        [SerializeField]
        private GameObject _prefab;

        [SerializeField]
        private Transform _root;

        private RarePool _rarePool;
        private Pool _pool;

        public void Init(RarePool rarePool)
        {
            _rarePool = rarePool;
            _pool = new Pool(this);
        }

        public Transform Rent(NormalAvatarIconModel normalAvatarIconModel)
        {
            var ins = _pool.Rent();
            var presenter = ins.GetComponent<NormalAvatarIconPresenter>();
            presenter.Init(normalAvatarIconModel, _rarePool);
            return ins;
        }

        public void Return(Transform tr)
        {
            tr.SetParent(_root);
            var view = tr.GetComponent<NormalAvatarIconPresenter>();
            view.Unsubscribe();
            _pool.Return(tr);
        }

        private class Pool : ObjectPool<Transform> {

            private readonly NormalAvatarIconPool _parent;

            public Pool(NormalAvatarIconPool parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// ObjectPool calls this only when it has no idle instance to reuse. The nested class
            /// reads the outer class's private prefab field.
            /// </summary>
            protected override Transform CreateInstance()
            {
                return Instantiate(_parent._prefab).transform;
            }
        }
    }
}
