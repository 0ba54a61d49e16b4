/*
 * Previews an item as a still image loaded from its thumbnail path, then reports itself to the
 * observer and completes after one frame. Only stage items and stage roofs are resized to their
 * texture's native size with anchors refreshed. Backgrounds, stage walls, frames and unlisted
 * categories keep the widget's existing layout. Clean clears the texture.
 */
using System.Collections;
using Rabbit.Helper.Hall.Shop;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.Shop;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class PreviewImagePresenter : MonoBehaviour, IPreviewItemPresenter, ICleaner
    {
        #region 非公開
        [SerializeField] private GameImageView _gameImageView;
        #endregion
        
        /// <summary>
        /// 初期化
        /// <param name="observer">初期化完了通知</param>
        /// <param name="previewItemModel">プレビューアイテムModel</param>
        /// </summary>
        public IEnumerator InitCoroutine(IObserver<ICleaner> observer, IPreviewItemModel previewItemModel)
        {
            _gameImageView.LoadImageName(previewItemModel.ItemData.ThumbnailPath, false);
            
            ItemData data = previewItemModel.ItemData;
            switch ((CATEGORY)data.Category)
            {
                case CATEGORY.Background:
                case CATEGORY.StageWall:
                case CATEGORY.Frame:
                    break;
                case CATEGORY.StageItem:
                case CATEGORY.StageRoof:
                    _gameImageView.texture.MakePixelPerfect();
                    _gameImageView.texture.ResetAndUpdateAnchors();
                    break;
            }
            
            // Waits one frame before notifying, so the observer hears of this presenter only after
            // the image has been set up.
            yield return null;
            observer.OnNext(this);
            observer.OnCompleted();
        }

        public void Clean()
        {
            _gameImageView.texture = null;
        }
    }
}
