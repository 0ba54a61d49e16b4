/*
 * Keeps a pool of shop idol presenters and tracks which ones are rented. Rent initialises the
 * given model, binds it to a pooled presenter with the shared skeleton and motion-effect
 * generators, and records the presenter in a queue. There is no per-item return; Clear hands every
 * recorded presenter back at once. The pool is created in Awake, so no separate Init call is
 * needed.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using UniRx.Toolkit;

namespace Rabbit.Helper.Hall.Shop
{
    public class IdolPool : MonoBehaviour
    {
        [SerializeField] private Presenter.Hall.Shop.IdolPresenter _prefab;
        [SerializeField] private Transform _root;
        [SerializeField] private SkeletonDataAssetGenerator _skeletonDataAssetGenerator;
        [SerializeField] private MotionEffectGenerator _motionEffectGenerator;
        
        private Pool _pool;
        
        private readonly Queue<Presenter.Hall.Shop.IdolPresenter> _poolQueue = new Queue<Presenter.Hall.Shop.IdolPresenter>(); 

        private void Awake()
        {
            _pool = new Pool(this);
        }

        public void Rent(Model.Hall.Shop.IdolModel idolModel)
        {
            var instance = _pool.Rent();
            idolModel.Init();
            instance.Init(idolModel, _skeletonDataAssetGenerator, _motionEffectGenerator);
            _poolQueue.Enqueue(instance);
        }

        public void Clear()
        {
            foreach (var presenter in _poolQueue)
            {
                _pool.Return(presenter);
            }
            // The queue is emptied after the loop rather than during it, because a Queue cannot be
            // changed while it is being enumerated.
            _poolQueue.Clear();
        }
        
        #region == Instance ==

        private class Pool : ObjectPool<Presenter.Hall.Shop.IdolPresenter>
        {
            private readonly IdolPool _parent;

            public Pool(IdolPool parent)
            {
                _parent = parent;
            }

            protected override Presenter.Hall.Shop.IdolPresenter CreateInstance()
            {
                var instance = Instantiate(_parent._prefab);
                instance.transform.SetParent(_parent._root, false);
                return instance;
            }

            /// <summary>
            /// Presenters are unsubscribed before the base step, which deactivates the object as
            /// UniRx's ObjectPool does by default.
            /// </summary>
            protected override void OnBeforeReturn(Presenter.Hall.Shop.IdolPresenter instance)
            {
                instance.UnSubscribe();
                base.OnBeforeReturn(instance);
            }
        }

        #endregion
    }
}
