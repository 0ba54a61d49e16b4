/*
 * Previews an avatar item as an idol. Init shows the background, then builds an idol model from
 * the cached Spine resource for the item's avatar item id and the preview model's play and stop
 * motion streams. It rents an idol from the pool for that model. Clean hides the background and
 * clears the pool.
 */
using Rabbit.Hall;
using Rabbit.Helper.Hall.Shop;
using Rabbit.Model.Hall.Shop;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class PreviewIdolPresenter : MonoBehaviour
    {
        #region 非公開
        [SerializeField] private IdolPool _idolPool;
        [SerializeField] private GameObject _objBackground;
        #endregion

        /// <summary>
        /// 初期化
        /// <param name="previewItemModel">プレビューアイテムModel</param>
        /// </summary>
        public GameObject Init(IPreviewItemModel previewItemModel)
        {
            _objBackground.SetActive(true);
            ItemData data = previewItemModel.ItemData;
            SpineResource spineResource = AvatarCache.GetInstance().GetAvatar<SpineResource>(data.AvatarItemId);
            IdolModel idolModel = new IdolModel(spineResource, previewItemModel.OnPlayMotion, previewItemModel.OnStopMotion);
            
            _idolPool.Rent(idolModel);
            return null;
        }

        public void Clean()
        {
            _objBackground.SetActive(false);
            _idolPool.Clear();
        }
    }
}
