/*
 * Keeps a pool of icon objects built from a serialized prefab so they can be reused instead of
 * created each time. Init must run before Rent or Return, because it creates the inner pool and
 * stores the rare-data pool that each rented icon's presenter receives. Rent takes a Transform
 * from the pool and binds its presenter to the given model. Return puts the Transform back under
 * the root, unsubscribes its presenter and hands it back to the pool.
 */
using UniRx.Toolkit;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Presenter.Hall.TopAndPreview;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    public class StageItemIconPool : MonoBehaviour
    {
        [SerializeField]
        private GameObject _prefab;
        [SerializeField]
        private Transform _root;
        private Pool _pool;
        private RarePool _rarePool;

        /// <summary>
        /// レアデータPoolを設定する
        /// </summary>
        public void Init(RarePool rarePool)
        {
            _rarePool = rarePool;
            _pool = new Pool(this);
        }
        public Transform Rent(StageItemIconModel stageItemIconModel)
        {
            Transform tr = _pool.Rent();
            var presenter = tr.GetComponent<StageItemIconPresenter>();

            presenter.Init(stageItemIconModel, _rarePool);

            return tr;
        }

        public void Return(Transform tr)
        {
            tr.SetParent(_root);

            var presenter = tr.GetComponent<StageItemIconPresenter>();
            presenter.Unsubscribe();

            _pool.Return(tr);
        }

        private class Pool : ObjectPool<Transform>
        {
            private readonly StageItemIconPool _parent;
            public Pool(StageItemIconPool parent)
            {
                _parent = parent;
            }

            protected override Transform CreateInstance()
            {
                // The pool calls this only when it has no idle instance. The prefab must carry a
                // StageItemIconPresenter, or the GetComponent calls in Rent and Return get null.
                return Instantiate(_parent._prefab).transform;
            }
        }
    }
}
