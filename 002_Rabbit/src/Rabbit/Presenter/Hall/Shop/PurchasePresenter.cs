/*
 * Binds the shop purchase panel to a PurchaseModel and turns button clicks into model calls and
 * dialogs. Init must run before any click handler; it subscribes to the model's sold-out,
 * multiple, count, item, result and alert streams so the UI stays in step with them. The count
 * buttons and input change the model's reservation, and the new value flows back through
 * ReservedCount to update the count label and price. A purchase click checks the model's
 * verification and shows a confirmation with the balance before and after. Only on confirm does it
 * ask the model to send the exchange request, whose outcome comes back through OnPurchaseResult.
 */
using System.Collections.Generic;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.Shop;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class PurchasePresenter : MonoBehaviour
    {
        private const string BUTTON_ICON_SPRITE_NAME_GOLD = "hedda-coin";
        private const string BUTTON_ICON_SPRITE_NAME_SP = "hedda-point";

        [SerializeField] UIButton _purchaseButton = null;

        [SerializeField] GameObject _objReservedCount = null;
        [SerializeField] UILabel _itemReservedCount = null;
        [SerializeField] UIInput _reservedCountInput = null;

        [SerializeField] UILabel _buttonLabel = null;
        [SerializeField] UISprite _buttonIconSprite = null;

        [SerializeField] GameObject _objShadow = null;
        [SerializeField] UILabel _buttonShadowLabel = null;

        private PurchaseModel _purchaseModel = null;

        public void Init(PurchaseModel purchaseModel){
            _purchaseModel = purchaseModel;
            
            // The shadow label text is fixed; only its visibility changes, through IsSoldOut
            // below.
            _buttonShadowLabel.text = MST_MESSAGE.HALL.SHOP_NOT_PURCHASE;

            _purchaseModel.IsSoldOut
                .Subscribe(e =>
                {
                    // When sold out, the shadow overlay replaces the price label; otherwise the
                    // price label shows and the shadow hides.
                    _objShadow.SetActive(e);
                    _buttonLabel.gameObject.SetActive(!e);
                }).AddTo(this);

            _purchaseModel.CanMultiple
                .Subscribe(e => _objReservedCount.SetActive(e))
                .AddTo(this);

            // CombineLatest emits only after both streams have produced a value, then again
            // whenever either changes, so the price follows both a count change and an item
            // change.
            _purchaseModel.ReservedCount
                .CombineLatest
                (
                    _purchaseModel.ItemData,
                    (reservedCount, itemData) => new { reservedCount, itemData }
                )
                .Subscribe(e =>
                {
                    _itemReservedCount.text = e.reservedCount.ToString();
                    // Total cost is unit price times count, e.g. Price 150 with count 3 gives 450.
                    // The "#,0" format adds group separators, e.g. 12345 becomes "12,345" in a
                    // culture that groups with commas.
                    var price = e.itemData.Price * e.reservedCount;
                    var priceType = (PriceItemType)e.itemData.PriceItemType;
                    
                    // Price types other than GOLD and SP leave the icon and label as they were.
                    switch (priceType)
                    {
                        case PriceItemType.GOLD:
                            _buttonIconSprite.spriteName = BUTTON_ICON_SPRITE_NAME_GOLD;
                            _buttonLabel.text = string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[APP_DEFINE.DROP_TYPE.GAME_COIN], price.ToString("#,0"));
                            break;
                        
                        case PriceItemType.SP:
                            _buttonIconSprite.spriteName = BUTTON_ICON_SPRITE_NAME_SP;
                            _buttonLabel.text = string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[APP_DEFINE.DROP_TYPE.SCOUT_POINT], price.ToString("#,0"));
                            break;
                    }
                    
                })
                .AddTo(this);
            
            _purchaseModel.OnPurchaseResult
                .Subscribe(e =>
                {
                    // Only the status codes listed here map to an error message. Any other code
                    // leaves the string empty and falls through to the success dialog.
                    var errorMessage = string.Empty;
                    switch (e.Access.Response.Code)
                    {
                        case STS_CD.HALL.YELL_POINT_UPDATE_FAILED:
                            errorMessage = MST_MESSAGE.HALL.HALL_YELL_POINT_UPDATE_FAILED;
                            break;
                        case STS_CD.HALL.AVATAR_SHOP_ZERO_BUY_REQUEST:
                            errorMessage = MST_MESSAGE.HALL.HALL_AVATAR_SHOP_ZERO_BUY_REQUEST;
                            break;
                        case STS_CD.HALL.AVATAR_SHOP_NOT_FOUND:
                            errorMessage = MST_MESSAGE.HALL.HALL_AVATAR_SHOP_NOT_FOUND;
                            break;
                        case STS_CD.HALL.AVATAR_SHOP_LINEUP_CHANGED:
                            errorMessage = MST_MESSAGE.HALL.HALL_AVATAR_SHOP_LINEUP_CHANGED;
                            break;
                        case STS_CD.HALL.AVATAR_SHOP_INVALID_COST_TYPE:
                            errorMessage = MST_MESSAGE.HALL.HALL_AVATAR_SHOP_INVALID_COST_TYPE;
                            break;
                        case STS_CD.HALL.AVATAR_SHOP_SHORTAGE_GOLD:
                            errorMessage = MST_MESSAGE.HALL.HALL_AVATAR_SHOP_SHORTAGE_GOLD;
                            break;
                        case STS_CD.HALL.AVATAR_SHOP_UPDATE_FAILED:
                            errorMessage = MST_MESSAGE.HALL.HALL_AVATAR_SHOP_UPDATE_FAILED;
                            break;
                        case STS_CD.HALL.TALK_NOT_FOUND:
                            errorMessage = MST_MESSAGE.HALL.HALL_TALK_NOT_FOUND;
                            break;
                    }

                    if (errorMessage.Length > 0)
                    {
                        DialogManager.Show<AppErrorDialogController>(false).SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                            .SetMessage(errorMessage)
                            .SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, null);
                    }
                    else
                    {
                        DialogManager.Show<ButtonStandardDialogController>(false).SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                            .SetMessage(MST_MESSAGE.HALL.HALL_SUCCSESS_TRANSACTION)
                            .SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, null);
                    }
                })
            .AddTo(this);

            // Alerts raised by the model are shown as they are, in a one-button dialog with no
            // action on close.
            _purchaseModel.OnAlert
                .Subscribe(e =>
                {
                    DialogManager.Show<ButtonStandardDialogController>(false).SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                        .SetMessage(e)
                        .SetDecideButton(MST_MESSAGE.COMMON.DONE, APP_DEFINE.SE_ID.DONE, null);
                })
            .AddTo(this);
        }

        /// <summary>
        /// Receives the typed text. TryParse sets reserve to 0 when the text is not a valid
        /// integer, so bad input reaches the model as a count of 0.
        /// </summary>
        public void OnSubmitReserveCount(string txt)
        {
            int reserve;
            int.TryParse(txt, out reserve);
            _purchaseModel.SetReservation(reserve);
        }

        /// <summary>
        /// The model changes the count, and the label and price then refresh through the
        /// ReservedCount subscription in Init; decrement works the same way.
        /// </summary>
        public void OnClickImcrement()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
            _purchaseModel.IncrementReservation();
        }

        public void OnClickDecrement()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
            _purchaseModel.DecrementReservation();
        }

        public void OnClickPurchaseButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

            // Item and count are read once here, so the verification, the confirmation text and
            // the request all use the values from this click.
            var itemData = _purchaseModel.ItemData.Value;
            var reservedCount = _purchaseModel.ReservedCount.Value;
            var canBuyAlert = _purchaseModel.VerifyPurchase();

            // A non-empty message from VerifyPurchase blocks the purchase and is shown instead of
            // the confirmation.
            if (!string.IsNullOrEmpty(canBuyAlert))
            {
                DialogManager.Show<ButtonStandardDialogController>(false).SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                    .SetMessage(canBuyAlert)
                    .SetDecideButton(MST_MESSAGE.COMMON.DONE, APP_DEFINE.SE_ID.DONE, null);

                return;
            }

            // The request holds one entry mapping the item's exchange id to the count, e.g.
            // ExchangeId → 3 for three copies.
            var data = new Dictionary<int, int>();
            data.Add(itemData.ExchangeId, reservedCount);

            var priceType = (PriceItemType)itemData.PriceItemType;
            var message = string.Empty;

            switch (priceType){
                case PriceItemType.GOLD:
                    var gameCoin = UserDataPack.instance.param.gameCoin;
                    // The confirmation shows the balance before and after, e.g. 1000 coins with
                    // Price 150 and count 3 gives 1000 and 550.
                    message = string.Format(MST_MESSAGE.HALL.HALL_CHECK_GOLD_PURCHASE_MESSAGE, gameCoin, gameCoin - (itemData.Price * reservedCount));
                    break;

                case PriceItemType.SP:
                    var sp = UserDataPack.instance.param.sp;
                    message = string.Format(MST_MESSAGE.HALL.HALL_CHECK_SP_PURCHASE_MESSAGE, sp, sp - (itemData.Price * reservedCount));
                    break;

                default:
                    // An unknown price type still opens the confirmation, with the shop-not-found
                    // message as its text.
                    message = MST_MESSAGE.HALL.HALL_AVATAR_SHOP_NOT_FOUND;
                    break;
            }
            
            // Nothing is sent until the decide button is pressed. The lambda captures data and
            // itemData from this click, so count changes made later do not alter the pending
            // request. Cancel has no callback.
            DialogManager.Show<HallShopPurchaseDialogController>(false)
                .SetData(itemData.PriceItemType)
                .SetMessage(message)
                .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (object[] args) => { _purchaseModel.RequestExchangeBuy(data, itemData.Category); })
                .SetCancelButton(MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, null);
        }

        void OnDestory()
        {
            // Releases the model's subscriptions; there is no null check here, so Init must have
            // set _purchaseModel first.
            _purchaseModel.UnSubscribe();
        }
    }
}
