/*
 * Previews an animated avatar item. It loads the item's prefab from an asset bundle, places a copy
 * under this object, and sets up its animator with flip, particle scale and widget anchor, with
 * its system inactive. The model's play and stop motion events then turn that system on and off.
 * InitCoroutine waits until the load callback has finished, then reports itself to the observer
 * and completes. SetFlip returns this for chaining, and its value only applies if set before the
 * load callback runs.
 */
using System.Collections;
using Rabbit.Helper.Hall;
using Rabbit.Helper.Hall.Shop;
using Rabbit.Model.Hall.Shop;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class PreviewAnimationPresenter : MonoBehaviour, IPreviewItemPresenter, ICleaner
    {
        #region 非公開
        [SerializeField] private Transform _previewRoot;
        [SerializeField] private UIWidget _widget;
        #endregion

        #region プライベート
        private bool _isFlip;
        #endregion

        public PreviewAnimationPresenter SetFlip(bool isFlip)
        {
            _isFlip = isFlip;

            return this;
        }
    
        /// <summary>
        /// 初期化
        /// <param name="observer">初期化完了通知</param>
        /// <param name="previewItemModel">プレビューアイテムModel</param>
        /// </summary>
        public IEnumerator InitCoroutine(IObserver<ICleaner> observer, IPreviewItemModel previewItemModel)
        {
            ItemData itemData = previewItemModel.ItemData;
            // Set at the end of the load callback, and the loop below polls it every frame; if the
            // callback never runs, the observer is never notified.
            bool instanted = false;
            AppMgrs.assettBndle.LoadPrefab(
                itemData.AssetBundlePath,
                itemData.AssetBundleName,
                getObject =>
                {
                    GameObject obj = Instantiate(getObject);
                    obj.transform.SetParent(this.transform, false);

                    AvatarItemAnimator animator = obj.GetComponent<AvatarItemAnimator>();
                    animator.SetTextureFlipX(_isFlip);
                    animator.SetParticleFlipX(_isFlip);
                    animator.ResetShader();
                    // Particles are scaled by the preview root's X scale so they match the size of
                    // the preview.
                    animator.SetParticleScale(_previewRoot.localScale.x);
                    animator.SetActiveSystem(false);
                    animator.SetAnhor(_widget);
                    // When a texture exists, the widget takes its width and height and its anchors
                    // are reset, so the preview area fits the item image.
                    if (animator.Texture != null)
                    {
                        _widget.width = animator.Texture.width;
                        _widget.height = animator.Texture.height;
                        _widget.ResetAnchors();
                    }
                    
                    obj.SetActive(true);

                    previewItemModel.OnPlayMotion.Subscribe(_ =>
                    {
                        AppDebug.LogError("animator != null : " + (animator != null));
                        // A destroyed Unity object compares equal to null, so events after the
                        // copy is gone do nothing.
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

                    instanted = true;
                }, 
                true, 
                APP_DEFINE.ACCESS.LOADER_TYPE.WALL);

            // Yields one frame at a time until the load callback has set instanted.
            while (!instanted)
            {
                yield return null;
            }
            
            observer.OnNext(this);
            observer.OnCompleted();
        }

        public void Clean(){}
    }
}
