/*
 * Reuses level icon Transforms through a UniRx ObjectPool created in Start, so Rent and Return
 * work only after this component's Start has run. Rent passes the active flag to
 * LvIconPresenter.Init, and Return reparents the object under _root and hands it back without
 * other cleanup.
 */
using UnityEngine;
using UniRx.Toolkit;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Presenter.Hall.TopAndPreview;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    /// <summary>
    /// アイキャッチLvICONのプール
    /// </summary>
    public class LvIconPool : MonoBehaviour
    {
        #region data member
        /// <summary> プレハブ </summary>
        [SerializeField]
        private GameObject _prefab = null;
        /// <summary> ルートTransform </summary>
        [SerializeField]
        private Transform _root = null;
        /// <summary> 内部プール </summary>
        private Pool _pool;
        #endregion

        #region Unity method

        public void Start()
        {
            _pool = new Pool(this);
        }
        #endregion

        #region public method
        /// <summary>
        /// モデルからTransformを取得
        /// </summary>
        public Transform Rent(bool active)
        {
            var transform = _pool.Rent();
            var model = transform.GetComponent<LvIconPresenter>();
            // Init runs on every rent, so a reused icon takes the new active flag rather than
            // keeping its old one.
            model.Init(active);
            return transform;
        }

        /// <summary>
        /// TransformをPoolに返す
        /// </summary>
        public void Return(Transform tr)
        {
            tr.SetParent(_root);
            _pool.Return(tr);
        }
        #endregion

        #region inner class

        /// <summary>
        /// マネージド側でリソースを管理するためのプール
        /// </summary>
        private class Pool : ObjectPool<Transform>
        {
            private readonly LvIconPool _parent;

            public Pool(LvIconPool parent)
            {
                _parent = parent;
            }

            //新規Instanceを生成する際に呼ばれる
            protected override Transform CreateInstance()
            {
                // Runs only when the pool has no free instance; the prefab must carry an
                // LvIconPresenter.
                return Instantiate(_parent._prefab).transform;
            }
        }
        #endregion
    }
}
