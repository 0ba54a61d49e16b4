/*
 * Rebuilds the shop's item grid whenever the model publishes a new item list. Old entries go back
 * to a pool, and one entry is rented per item model. A category change runs the model's own
 * category-change coroutine. After a rebuild the scroll view is reset and the model is told
 * repositioning has finished, and the model is disposed when this component is destroyed.
 */
using System.Collections;
using Rabbit.Helper.Hall.Shop;
using Rabbit.Model.Hall.Shop;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class ItemListPresenter : MonoBehaviour
    {
        #region 非公開
        [SerializeField] private ItemPool _itemPool;
        [SerializeField] private UIScrollView _scrollView;
        [SerializeField] private UIGrid _itemGrid;
        #endregion

        #region プライベート
        private ItemListModel _itemListModel;
        #endregion

        #region パブリック
        /// <summary>
        /// 初期化
        /// <param name="itemListModel">アイテムリストModel</param>
        /// </summary>
        public void Init(ItemListModel itemListModel)
        {
            _itemListModel = itemListModel;

            // The list current at subscription is skipped, so the grid is only built for lists
            // published after Init.
            _itemListModel.ItemModelList
                .SkipLatestValueOnSubscribe()
                .Subscribe(e =>
                {
                    StartCoroutine(OnListChangedCoroutine(e));
                }).AddTo(this);

            _itemListModel.OnCategoryChanged
                .Subscribe(_ =>
                {
                    StartCoroutine(itemListModel.OnCategoryChangedCoroutine());
                }).AddTo(this);
        }

        /// <summary>
        /// リストの更新
        /// <param name="itemModelList">アイテムModelリスト</param>
        /// </summary>
        private IEnumerator OnListChangedCoroutine(System.Collections.Generic.List<ItemModel> itemModelList)
        {
            // Each current child is detached from the grid and handed back to the pool, so it can
            // be rented again below.
            _itemGrid.GetChildList().ForEach(e =>
            {
                _itemGrid.RemoveChild(e);
                _itemPool.Return(e);
            });

            yield return null;
            
            itemModelList.ForEach(e =>
            {
                _itemGrid.AddChild(_itemPool.Rent(e));
            });
            
            // The grid is switched off for one frame and back on after the new children are added.
            // The scroll position is reset and the model notified only after that.
            yield return null;
            _itemGrid.gameObject.SetActive(false);
            yield return null;
            _itemGrid.gameObject.SetActive(true);

            
            _scrollView.ResetPosition();
            _itemListModel.FinishReposition();
        }

        private void OnDestroy()
        {
            // Guarded because Init may never have stored a model.
            if (_itemListModel != null)
            {
                _itemListModel.Dispose();
            }
        }
        #endregion
    }
}
