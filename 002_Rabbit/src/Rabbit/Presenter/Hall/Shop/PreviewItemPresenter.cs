/*
 * Previews an avatar item by copying its cached GameObject under this object and preparing its
 * animator with the system inactive. The model's play and stop motion events turn that system on
 * and off. The copy is kept so Clean can destroy it, while the subscriptions end only with this
 * component.
 */
using Rabbit.Hall;
using Rabbit.Helper.Hall.Shop;
using Rabbit.Model.Hall.Shop;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class PreviewItemPresenter : MonoBehaviour
    {
        #region 非公開
        [SerializeField] private Transform _previewRoot;
        [SerializeField] private UIWidget _widget;
        #endregion
        
        #region プライベート
        private GameObject _objAssetBundle;
        #endregion

        /// <summary>
        /// 初期化
        /// <param name="previewItemModel">プレビューアイテムModel</param>
        /// </summary>
        public ICleaner Init(IPreviewItemModel previewItemModel)
        {
            ItemData data = previewItemModel.ItemData;
            GameObject itemObj = AvatarCache.GetInstance().GetAvatar<GameObject>(data.AvatarItemId);
            GameObject objAssetBundle = GameObject.Instantiate(itemObj);
            // Kept for Clean; before Init it is null and Clean does nothing.
            _objAssetBundle = objAssetBundle;
            objAssetBundle.transform.SetParent(this.transform, false);

            AvatarItemAnimator animator = objAssetBundle.GetComponent<AvatarItemAnimator>();
            animator.ResetShader();
            // Particles follow the preview root's X scale so they match the preview size.
            animator.SetParticleScale(_previewRoot.localScale.x);
            animator.SetActiveSystem(false);
            animator.SetAnhor(_widget);
            // The widget takes the texture's size: a 256 by 512 texture gives a 256 by 512 widget,
            // with anchors reset to match.
            if (animator.Texture != null)
            {
                _widget.width = animator.Texture.width;
                _widget.height = animator.Texture.height;
                _widget.ResetAnchors();
            }
            
            objAssetBundle.SetActive(true);

            previewItemModel.OnPlayMotion.Subscribe(_ =>
            {
                // After Clean destroys the copy, the animator compares equal to null under Unity's
                // rules, so later play or stop events do nothing.
                if (animator != null)
                {
                    animator.SetActiveSystem(true);
                }
            }).AddTo(this);

            previewItemModel.OnStopMotion.Subscribe(_ =>
            {
                if (animator != null)
                {
                    animator.SetActiveSystem(false);
                }
            }).AddTo(this);
            
            return null;
        }

        public void Clean()
        {
            if (_objAssetBundle != null)
            {
                Destroy(_objAssetBundle);
            }
        }
    }
}
