/*
 * Builds the backstage ornament list panel. It fetches the user's ornament data, downloads the
 * resources that data needs, and then wires models, presenters and icon pools together. Prep
 * stores the server response and builds every model from it. WillApper then binds each presenter
 * to those models, so it relies on Init having run first. The input guard and device status models
 * exist from construction, while the other models stay null until Init.
 */
using System.Collections.Generic;
using Rabbit.Helper.Hall;
using Rabbit.Helper.Hall.Ornament;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.Ornament;
using Rabbit.Presenter.Hall;
using Rabbit.Presenter.Hall.Ornament;
using UniRx;
using UnityEngine;

public class HallOrnamentListPanelController : PanelController
{
    [SerializeField]
    private Transform _previewPanel;

    [Header("Presenter")] [SerializeField]
    private HallHeaderMenuPresenter _headerMenuPresenter;

    [SerializeField]
    private InputGuardPresenter _inputGuardPresenter;

    [SerializeField]
    private OrnamentSideMenuPresenter _sideMenuPresenter;

    [SerializeField]
    private AvatarItemListPresenter _itemListPresenter;

    [SerializeField]
    private AvatarItemDetailPresenter _itemDetailPresenter;

    [SerializeField]
    private PreviewPresenter _itemPreviewPresenter;

    [SerializeField]
    private DeviceStatusPresenter _deviceStatusPresenter;

    [Header("Pool")] [SerializeField]
    private AvatarItemPool _itemPool;

    [SerializeField]
    private RareIconPool _rareIconPool;

    [SerializeField]
    private AttributeIconPool _attributeIconPool;

    [Header("Manager")] [SerializeField]
    private AvatarItemManager _avatarItemManager;

    [SerializeField]
    private GameObject _objDeviceStatus;

    private readonly InputGuardModel _inputGuardModel = new InputGuardModel();
    /// <summary>
    /// These two models are created with the controller, unlike the rest, which wait for the server
    /// response.
    /// </summary>
    private readonly DeviceStatusModel _deviceStatusModel = new DeviceStatusModel();
    private HallHeaderMenuModel _headerMenuModel;
    private OrnamentSideMenuModel _sideMenuModel;
    private AvatarItemListModel _itemListModel;
    private AvatarItemDetailModel _itemDetailModel;
    private PreviewModel _itemPreviewModel;

    private readonly IHallOrnamentRepository _repository = new HallOrnamentRepository();
    private readonly IAvatarItemIconFactory _itemFactory = new AvatarItemIconFactory();
    private readonly IAttributeIconFactory _attributeIconFactory = new AttributeIconFactory();

    private UserOrnamentIndexResponse _response;
    private SubTutorialLoadPagePrefab _subTutorialItem;

    private Dictionary<string, APP_DEFINE.FILE.RESOURCE_TYPE> _resourceList =
        new Dictionary<string, APP_DEFINE.FILE.RESOURCE_TYPE>();

    protected override void ViewActionPrep()
    {
        // Runs two steps in sequence: fetch the index response, then download resources for that
        // same response. Init runs only after both succeed, and the Do step keeps the response in
        // _response so Init can read it.
        Observable.FromCoroutine<UserOrnamentIndexResponse>(_repository.GetResponseCoroutine)
            .Do(e => _response = e)
            .SelectMany(e =>
                Observable.FromMicroCoroutine<Unit>((observer, cancellationToken) =>
                    _repository.GetResourceCoroutine(observer, cancellationToken, e)))
            .Subscribe(
                _ => Init(),
                exception =>
                {
                    // A failed download marks the page as errored but still calls ViewPreped so
                    // the panel lifecycle moves on. Any other failure is wrapped as FE31001 and
                    // rethrown.
                    if (exception is ResourceDownloadException)
                    {
                        AppMgrs.page.SetError();
                        ViewPreped();
                    }
                    else
                    {
                        throw new AppException(APP_DEFINE.ERROR.FE31001, exception);
                    }
                }
            )
            .AddTo(this);

        // Scales the preview by the ratio of full screen height to safe-area height. For example,
        // a 2400 screen with a 2200 safe area enlarges it by about 1.09. This runs at once,
        // without waiting for the response.
        _previewPanel.localScale *= NGUITools.screenSize.y / AppScreenManager.safeAreaSize.y;
    }

    private void Init()
    {
        var option = (HallOrnamentPanelOption) panelDispOpt;

        // The header shows the title of the current panel option.
        _headerMenuModel = new HallHeaderMenuModel(panelDispOpt.Title);

        var list = _attributeIconFactory.Create();
        // The detail model is built before the item factory call below, because the factory's
        // callback reads _itemDetailModel.IsChanging when it is invoked.
        _itemDetailModel = new AvatarItemDetailModel(_inputGuardModel, list);
        _itemPreviewModel = new PreviewModel();

        // The callback is a lambda that reads the field each time it runs, so every item sees the
        // detail model's current IsChanging state.
        var itemModels = _itemFactory.Create(_response, () => _itemDetailModel.IsChanging);
        // UserItemMaxCount from the response is passed in as the user's item limit.
        _itemListModel =
            new AvatarItemListModel(itemModels, _itemDetailModel, _itemPreviewModel, _inputGuardModel,
                _response.UserItemMaxCount);
        _itemListModel.Init();

        // The side menu takes the list model, so it is created after that model has been
        // initialized.
        _sideMenuModel = new OrnamentSideMenuModel(_itemListModel, _inputGuardModel);


        // The item pool is given the rare icon pool before that pool's own Init runs.
        _itemPool.Init(_rareIconPool);
        _rareIconPool.Init();
        _attributeIconPool.Init();

        // Signals that prep is done, which lets the lifecycle move on to WillApper, where the
        // presenters are bound.
        ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        // Each presenter is bound to the model instance made in Init, sharing the same input guard
        // model, so every piece reacts to the same input lock.
        _headerMenuPresenter.Init(_headerMenuModel, _objDeviceStatus);
        _inputGuardPresenter.Init(_inputGuardModel);
        _itemListPresenter.Init(_itemListModel, _itemPool, _rareIconPool);
        _itemDetailPresenter.Init(_itemDetailModel, _rareIconPool, _attributeIconPool);
        _itemPreviewPresenter.Init(_itemPreviewModel, _avatarItemManager);
        _sideMenuPresenter.Init(_sideMenuModel);
        _deviceStatusPresenter.Init(_deviceStatusModel);

        ViewDidApper();
    }
    
    protected override void InitSubTutorialPagePrefab(SubTutorialLoadPagePrefab subTutorialItem)
    {
        // The sub-tutorial prefab is kept and initialized with this panel's game object.
        _subTutorialItem = subTutorialItem;
        _subTutorialItem.InitLoadPagePrefab(gameObject, null);
    }
}
