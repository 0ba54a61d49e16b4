/*
 * Pools shop item presenters under _root. Init must run before Rent or Return. Rent rebinds a
 * pooled presenter to the given model and returns its Transform, and Return disposes the presenter
 * before pooling it.
 */
using Rabbit.Presenter.Hall.Shop;
using UnityEngine;
using UniRx;
using UniRx.Toolkit;

namespace Rabbit.Helper.Hall.Shop
{
    public class ItemPool : MonoBehaviour
    {
        [SerializeField] private GameObject _prefab;
        [SerializeField] private Transform _root;
        
        private Pool _pool;
        
        #region == Instance ==

        private class Pool : ObjectPool<ItemPresenter>
        {
            private readonly ItemPool _parent;

            public Pool(ItemPool parent)
            {
                _parent = parent;
            }

            protected override ItemPresenter CreateInstance()
            {
                // New instances are parented under _root with worldPositionStays false, so they
                // keep the prefab's local layout.
                var instance = Instantiate(_parent._prefab).transform;
                instance.SetParent(_parent._root, false);
                return instance.GetComponent<ItemPresenter>();
            }
        }

        public void Init()
        {
            _pool = new Pool(this);
        }

        public Transform Rent(Model.Hall.Shop.ItemModel itemModel)
        {
            var instance = _pool.Rent();
            instance.Init(itemModel);
            return instance.transform;
        }

        public void Return(Transform tr)
        {
            var presenter = tr.GetComponent<ItemPresenter>();
            presenter.Dispose();
            _pool.Return(presenter);
            // Reparenting happens after the pool has taken the presenter and again keeps local
            // values.
            tr.SetParent(_root, false);
        }

        #endregion
    }
}
