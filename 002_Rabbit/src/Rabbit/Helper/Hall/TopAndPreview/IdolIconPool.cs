/*
 * Reuses idol icon Transforms through a UniRx ObjectPool. Rent takes an instance and binds it to a
 * model through its IdolIconPresenter, and Return parks it under _root and unsubscribes. Init
 * creates the pool, so it must run before either method.
 */
using UnityEngine;
using UniRx.Toolkit;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Presenter.Hall.TopAndPreview;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    /// <summary>
    /// アイドルアイコンのプール
    /// </summary>
    public class IdolIconPool : MonoBehaviour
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

        #region public method

        /// <summary>
        /// 初期化メソッド
        /// </summary>
        public void Init()
        {
            _pool = new Pool(this);
        }

        /// <summary>
        /// モデルからTransformを取得
        /// </summary>
        public Transform Rent(IdolIconModel idolIconModel)
        {
            // Instances are reused, so Init runs on every rent to replace data left from the
            // previous model.
            var transform = _pool.Rent();
            var idolIconPresenter = transform.GetComponent<IdolIconPresenter>();
            idolIconPresenter.Init(idolIconModel);
            return transform;
        }

        /// <summary>
        /// TransformをPoolに返す
        /// </summary>
        public void Return(Transform tr)
        {
            // Returned icons are gathered under _root, and unsubscribing stops the presenter
            // reacting to its old model while pooled.
            tr.SetParent(_root);
            var idolIconPresenter = tr.GetComponent<IdolIconPresenter>();
            idolIconPresenter.Unsubscribe();
            _pool.Return(tr);
        }
        #endregion

        #region inner class

        /// <summary>
        /// マネージド側でリソースを管理するためのプール
        /// </summary>
        private class Pool : ObjectPool<Transform>
        {
            private readonly IdolIconPool _parent;

            public Pool(IdolIconPool parent)
            {
                _parent = parent;
            }
            //新規Instanceを生成する際に呼ばれる
            protected override Transform CreateInstance()
            {
                // Called by the pool only when no returned instance is free; the prefab must carry
                // an IdolIconPresenter.
                return Instantiate(_parent._prefab).transform;
            }
        }
        #endregion
    }
}
