/*
 * Pools ornament item icons so they are reused instead of created again. Init must run first,
 * because it creates the UniRx object pool and stores the RareIconPool that each rented icon
 * presenter receives along with its model. Returned icons are moved under _root and unsubscribed
 * before they go back into the pool.
 */
using UnityEngine;
using UniRx;
using UniRx.Toolkit;
using Rabbit.Model.Hall.Ornament;
using Rabbit.Presenter.Hall.Ornament;

namespace Rabbit.Helper.Hall.Ornament
{
    public class AvatarItemPool : MonoBehaviour
    {
        [SerializeField] private GameObject _prefab;
        [SerializeField] private Transform _root;
        
        private Pool _pool;
        private RareIconPool _rareIconPool;

        #region == Instance ==

        private class Pool : ObjectPool<AvatarItemIconPresenter>
        {
            private readonly AvatarItemPool _parent;

            public Pool(AvatarItemPool parent)
            {
                _parent = parent;
            }

            /// <summary>
            /// New instances are left unparented; the caller of Rent places them.
            /// </summary>
            protected override AvatarItemIconPresenter CreateInstance()
            {
                return Instantiate(_parent._prefab).GetComponent<AvatarItemIconPresenter>();
            }
        }

        public void Init(RareIconPool rareIconPool)
        {
            _pool = new Pool(this);
            _rareIconPool = rareIconPool;
        }

        public Transform Rent(AvatarItemIconModel itemModel)
        {
            var instance = _pool.Rent();
            instance.Init(itemModel, _rareIconPool);
            return instance.transform;
        }

        public void Return(Transform tr)
        {
            tr.SetParent(_root);
            var presenter = tr.GetComponent<AvatarItemIconPresenter>();
            presenter.UnSubscribe();
            _pool.Return(presenter);
        }

        #endregion
    }
}
