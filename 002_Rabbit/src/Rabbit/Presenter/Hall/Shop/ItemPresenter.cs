/*
 * Fills one shop list cell from an item model. The icon, name, recommended mark and price with its
 * currency background are set once in Init, while the sold-out and selected states follow the
 * model's observables. Clicking the cell plays a sound and tells the model it was selected.
 * Subscriptions go into a CompositeDisposable created on each Init, which Dispose releases,
 * whether it is called from outside or on destruction.
 */
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.Shop;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class ItemPresenter : MonoBehaviour
    {
        #region 非公開
        [SerializeField] private GameImageView _itemTexture;
        [SerializeField] private UILabel _itemName;
        [SerializeField] private UISprite _selectedIcon;
        [SerializeField] private UILabel _limitedTimeIcon;
        [SerializeField] private GameObject _soldOutIcon;
        [SerializeField] private UILabel _soldOutIconLabel;
        [SerializeField] private UILabel _price;
        [SerializeField] private GameObject _priceBackgroundSp;
        [SerializeField] private GameObject _priceBackgroundGold;
        #endregion

        #region プライベート
        private ItemModel _itemModel;
        /// <summary>
        /// Created anew on each Init and holds the sold-out and selected subscriptions.
        /// </summary>
        private CompositeDisposable _disposable;
        #endregion
        
        #region パブリック
        /// <summary>
        /// 初期化
        /// <param name="itemModel">アイテムModel</param>
        /// </summary>
        public void Init(ItemModel itemModel)
        {
            _disposable = new CompositeDisposable();
            _itemModel = itemModel;
        
            _limitedTimeIcon.text = MST_MESSAGE.HALL.SHOP_RECOMMEND;
            _soldOutIconLabel.text = MST_MESSAGE.HALL.SHOP_SOLD_OUT;
            // Both backgrounds are hidden first so only the one matching the price type is shown.
            // An unlisted price type leaves both hidden and the price text unchanged.
            UtilComponent.SetActive(this._priceBackgroundSp, false);
            UtilComponent.SetActive(this._priceBackgroundGold, false);
            
            ItemData data = _itemModel.ItemData;
            _itemTexture.LoadImageName(data.IconPath, false);
            _itemName.text = data.ItemName;
            _limitedTimeIcon.enabled = data.LimitedTimeFlag;
            switch ((PriceItemType) data.PriceItemType)
            {
                case PriceItemType.GOLD:
                    // Gold prices use the game-coin unit format and SP prices the scout-point
                    // format, each filled with data.Price.
                    _price.text = string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[APP_DEFINE.DROP_TYPE.GAME_COIN], data.Price);
                    UtilComponent.SetActive(this._priceBackgroundGold, true);
                    break;
                case PriceItemType.SP:
                    _price.text = string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[APP_DEFINE.DROP_TYPE.SCOUT_POINT], data.Price);
                    UtilComponent.SetActive(this._priceBackgroundSp, true);
                    break;
            }

            _itemModel.IsSoldOut
                .Subscribe(e =>
                {
                    _soldOutIcon.SetActive(e);
                    // A sold-out item shows its sold-out icon and its icon is tinted gray;
                    // otherwise white gives the normal colour.
                    _itemTexture.texture.color = !e ? Color.white : Color.gray;
                })
                .AddTo(_disposable);
            
            _itemModel.Selected
                .Subscribe(e =>
                {
                    _selectedIcon.enabled = e;
                })
                .AddTo(_disposable);
        }
        
        /// <summary>
        /// アイテム選択ボタン
        /// </summary>
        public void OnClickItem()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
            _itemModel.Select();
        }
        
        public void Dispose()
        {
            // Does nothing if Init has never run, since the disposable is only created there.
            if (_disposable != null)
            {
                _disposable.Dispose();
            }
        }

        private void OnDestroy()
        {
            Dispose();
        }
        #endregion
    }
}
