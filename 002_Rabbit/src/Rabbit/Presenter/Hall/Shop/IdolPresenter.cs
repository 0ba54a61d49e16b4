/*
 * Binds an idol model to a Spine animator. The first Spine source the model publishes is turned
 * into skeleton data that initialises the animator, and later motion changes are passed on to it.
 * UnSubscribe releases both the model's and the animator's subscriptions, and destroying the
 * component tells the model through its OnDestroy.
 */
using Rabbit.Helper.Hall;
using Rabbit.Helper.Hall.Shop;
using Rabbit.Model.Hall.Shop;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class IdolPresenter : MonoBehaviour
    {
        [SerializeField] private SpineAnimator _spineAnimator;
        private IdolModel _idolModel;

        /// <summary>
        /// 初期化
        /// <param name="idolModel">アイドルModel</param>
        /// <param name="skeletonDataAssetGenerator">SkeletonData生成</param>
        /// <param name="motionEffectGenerator">モーションエフェクト生成</param>
        /// </summary>
        public void Init(IdolModel idolModel, SkeletonDataAssetGenerator skeletonDataAssetGenerator, MotionEffectGenerator motionEffectGenerator)
        {
            _idolModel = idolModel;
            
            // First takes only one source, so later sources never rebuild the animator.
            _idolModel.SpineSource
                .First()
                .Subscribe(e =>
                {
                    _spineAnimator.Init(skeletonDataAssetGenerator.Generate(e.Texture, e.Atlas, e.Json), motionEffectGenerator);
                });
            
            _idolModel.OnMotionChanged
                .Subscribe(_spineAnimator.SetMotion)
                .AddTo(this);
        }

        /// <summary>
        /// Observerの購読解除
        /// </summary>
        public void UnSubscribe()
        {
            _idolModel.UnSubscribe();
            _spineAnimator.Unsubscribe();
        }

        private void OnDestroy()
        {
            _idolModel.OnDestroy();
        }
    }
}
