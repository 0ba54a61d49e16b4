/*
 * Builds the hall shop panel. It fetches the shop index, and if the shop is open it downloads that
 * response's resources, then builds models, and presenters bind to them when the panel appears. If
 * the shop is closed, it shows a message dialog and marks the page as errored instead, and no
 * models are built. The models share one input guard model and one sort model. The purchase model
 * holds the header model and the exchange repository. Leaving the panel clears the per-panel
 * avatar cache, and disabling it destroys the sub-tutorial objects.
 */
using Rabbit.Generator.Hall.Shop;
using Rabbit.Helper.Hall;
using Rabbit.Helper.Hall.Shop;
using Rabbit.Hall;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.Common;
using Rabbit.Model.Hall.Shop;
using Rabbit.Presenter.Hall;
using Rabbit.Presenter.Hall.Shop;
using UniRx;
using UnityEngine;

public class HallShopPanelController : PanelController
{
    [SerializeField]
    private Transform _previewPanel;

    [Header("Presenters")]
    [SerializeField]
    private HeaderMenuPresenter _headerMenuPresenter;

    [SerializeField]
    private DeviceStatusPresenter _deviceStatusPresenter;

    [SerializeField]
    private FooterMenuPresenter _footerMenuPresenter;

    [SerializeField]
    private SideMenuPresenter _sideMenuPresenter;

    [SerializeField]
    private ItemDetailPresenter _itemDetailPresenter;

    [SerializeField]
    private ItemListPresenter _itemListPresenter;

    [SerializeField]
    private PreviewPresenter _previewPresenter;

    [SerializeField]
    private InputGuardPresenter _inputGuardPresenter;

    [SerializeField]
    private PurchasePresenter _purchasePresenter;

    [Header("Pool")] [SerializeField]
    private ItemPool _itemPool;

    private HeaderMenuModel _headerMenuModel;
    private DeviceStatusModel _deviceStatusModel;
    private FooterMenuModel _footerMenuModel;
    private SideMenuModel _sideMenuModel;
    private ItemDetailModel _itemDetailModel;
    private ItemListModel _itemListModel;
    private PreviewModel _previewModel;
    private InputGuardModel _inputGuardModel;
    private PurchaseModel _purchaseModel;
    private SortModel _sortModel;

    private readonly IItemFactory _itemFactory = new ItemFactory();

    private IHallShopRepository _repository = new HallShopRepository();
    private IExchangeRepository _exchangeRepository = new ExchangeRepository();
    private UserShopIndexResponse _response;
    private SubTutorialLoadPagePrefab _subTutorialItem;

    protected override void ViewActionPrep()
    {
        // A server error shows the API error view and then still calls ViewPreped. Any other
        // failure throws FE31101 without keeping the original exception, so ViewPreped is not
        // reached.
        void HandleException(System.Exception e)
        {
            if (e is ServerAccessException exception)
            {
                var access = exception.GetAccess();
                ApiErrorViewApper(access);
            }
            else
            {
                throw new AppException(APP_DEFINE.ERROR.FE31101);
            }

            ViewPreped();
        }

        Observable.FromCoroutine<UserShopIndexResponse>(_repository.GetResponseCoroutine)
            .Subscribe(OnSuccessApi, HandleException).AddTo(this);

        // Enlarges the preview by full screen height over safe-area height. For example, 2400 over
        // 2200 gives about 1.09. This runs right away, before the response arrives.
        _previewPanel.localScale *= NGUITools.screenSize.y / AppScreenManager.safeAreaSize.y;
    }

    public override void ViewActionWillTransition()
    {
        base.ViewActionWillTransition();
        // Per-panel avatar cache entries are dropped after the base transition work.
        AvatarCache.GetInstance().ClearPerPanel();
    }

    private void OnSuccessApi(UserShopIndexResponse response)
    {
        // The response is stored before branching, so Init and the resource download can both read
        // it.
        _response = response;

        if (response.IsOpen)
        {
            // Init and ViewPreped run only after the resource download for this response succeeds.
            Observable.FromMicroCoroutine<Unit>((observer, cancellationToken) =>
                _repository.GetResourceCoroutine(observer, cancellationToken, _response)).Subscribe(
                e =>
                {
                    Init();
                    ViewPreped();
                },
                ex =>
                {
                    // A download failure marks the page as errored but still calls ViewPreped.
                    // Other failures are wrapped as FE31001 and rethrown.
                    if (ex is ResourceDownloadException)
                    {
                        AppMgrs.page.SetError();
                        ViewPreped();
                    }
                    else
                    {
                        throw new AppException(APP_DEFINE.ERROR.FE31001, ex);
                    }
                }
            ).AddTo(this);
        }
        else
        {
            // When the shop is closed, Init is skipped and the models stay null. The page is
            // flagged as errored and a one-button message dialog is shown.
            AppMgrs.page.SetError();

            DialogManager
                .Show<MessageDialogController>()
                .SetMessage(MST_MESSAGE.HALL_AVATAR_ZERO, 0)
                .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE);
            ViewPreped();
            return;
        }
    }

    private void Init()
    {
        // The header starts with the user's current game coin and sp values from the cached user
        // data.
        var gameCoin = UserDataPack.instance.param.gameCoin;
        var gem = UserDataPack.instance.param.sp;

        _headerMenuModel = new HeaderMenuModel(gameCoin, gem);
        // The input guard model is created first because the sort, preview and side menu models
        // all take this same instance.
        _inputGuardModel = new InputGuardModel();
        _sortModel = new SortModel(_inputGuardModel);
        // The purchase model gets the ornament count and the maximum from the response, together
        // with the header model and the exchange repository.
        _purchaseModel = new PurchaseModel(_exchangeRepository, _headerMenuModel, _response.OrnamentCount,
            _response.OrnamenMax);

        var itemModels = _itemFactory.Create(_response);
        _itemListModel = new ItemListModel(itemModels, _purchaseModel, _sortModel);
        // The preview and detail models take the list model's OnChangeItem, so the list model has
        // to be constructed before them.
        _previewModel = new PreviewModel(_itemListModel.OnChangeItem, _inputGuardModel);
        _itemDetailModel = new ItemDetailModel(_itemListModel.OnChangeItem);
        _deviceStatusModel = new DeviceStatusModel();
        _footerMenuModel = new FooterMenuModel(_sortModel);
        _sideMenuModel = new SideMenuModel(_inputGuardModel, _sortModel);

        _previewModel.Init();
        _itemDetailModel.Init();
        _purchaseModel.Init();
        _itemListModel.Init();
    }

    protected override void ViewActionWillApper()
    {
        // The item pool is set up before the list presenter binds to the list model.
        _itemPool.Init();
        _itemListPresenter.Init(_itemListModel);
        _inputGuardPresenter.Init(_inputGuardModel);
        _headerMenuPresenter.Init(_headerMenuModel);
        _deviceStatusPresenter.Init(_deviceStatusModel);
        _footerMenuPresenter.Init(_footerMenuModel);
        _sideMenuPresenter.Init(_sideMenuModel);
        _itemDetailPresenter.Init(_itemDetailModel);
        _purchasePresenter.Init(_purchaseModel);
        _previewPresenter.Init(_previewModel);
        // The sort model is initialized only after every presenter has been bound.
        _sortModel.Init();

        ViewDidApper();
    }
    
    protected override void InitSubTutorialPagePrefab(SubTutorialLoadPagePrefab subTutorialItem)
    {
        // The sub-tutorial is attached only if this panel has already been viewed; otherwise
        // _subTutorialItem stays null.
        if (!Cache.kvsUser.IsLookedPanel(panelDispOpt.PanelId))
        {
            return;
        }

        _subTutorialItem = subTutorialItem;
        _subTutorialItem.InitLoadPagePrefab(gameObject, null);
    }

    public override void OnDisable()
    {
        // With no sub-tutorial objects there is nothing to destroy; otherwise each one is
        // destroyed when the panel is disabled.
        if (subTutorialObjects == null)
        {
            return;
        }

        foreach (var obj in subTutorialObjects)
        {
            Destroy(obj);
        }
    }
}
