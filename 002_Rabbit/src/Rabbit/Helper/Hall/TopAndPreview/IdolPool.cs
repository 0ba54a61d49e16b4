/*
 * Reuses idol display Transforms through a UniRx ObjectPool. Rent gives each instance the model,
 * the shared skeleton and motion-effect generators and the avatar area, all taken from this
 * component's serialized references. Return unsubscribes the presenter, parks the object under
 * _root and hands it back. Init creates the pool and must run before Rent or Return.
 */
using UnityEngine;
using UniRx.Toolkit;
using Rabbit.Model.Hall.TopAndPreview;
using Rabbit.Presenter.Hall.TopAndPreview;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    /// <summary>
    /// アイドル表示用のプール
    /// </summary>
    public class IdolPool : MonoBehaviour
    {
        #region data member
        /// <summary> プレファブ </summary>
        [SerializeField]
        private GameObject _prefab = null;
        /// <summary> ルートトランスフォーム </summary>
        [SerializeField]
        private Transform _root = null;
        /// <summary> SkeletonDataAsset生成コンポーネント </summary>
        [SerializeField]
        private SkeletonDataAssetGenerator _skeletonDataAssetGenerator = null;
        /// <summary> MotionEffect生成クラス </summary>
        [SerializeField]
        private MotionEffectGenerator _motionEffectGenerator = null;
        /// <summary> アバター用の演出コンポーネント </summary>
        [SerializeField]
        private AvatarArea _avatarArea = null;
        /// <summary> 声援の数値画像を生成するクラス参照 </summary>
        [SerializeField]
        private AvatarYellEffectSpriteGenerator _avatarYellEffectSpriteGenerator = null;
        /// <summary> プール </summary>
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
        public Transform Rent(IdolModel idolModel)
        {
            // Every rent reinitialises IdolPresenter and SpineAnimator, because a pooled instance
            // still carries the previous model's state.
            var transform = _pool.Rent();
            var idolPresenter = transform.GetComponent<IdolPresenter>();
            idolPresenter.Init(idolModel, _skeletonDataAssetGenerator, _motionEffectGenerator);
            var spineAnimator = transform.GetComponent<SpineAnimator>();
            // Every rented idol receives the same AvatarArea reference held by this pool.
            spineAnimator.SetAvatarArea(_avatarArea);
            return transform;
        }

        /// <summary>
        /// TransformをPoolに返す
        /// </summary>
        public void Return(Transform tr)
        {
            var idolPresenter = tr.GetComponent<IdolPresenter>();
            // Unsubscribing before reparenting stops the presenter reacting to its old model while
            // it moves back under _root.
            idolPresenter.Unsubscribe();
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
            private readonly IdolPool _parent;

            public Pool(IdolPool parent)
            {
                _parent = parent;
            }

            protected override Transform CreateInstance()
            {
                // Runs only when the pool has no free instance; the prefab must carry both
                // IdolPresenter and SpineAnimator.
                return Instantiate(_parent._prefab).transform;
            }
        }
        #endregion
    }
}
