/*
 * Loads the hall top and preview panel and then runs its sub-tutorials. ViewActionPrep turns
 * multi-touch off and fetches the hall top response. If the hall is open, OnSuccessApi downloads
 * resources and caches avatar items and effects before calling ViewPreped. ViewActionInstantiate
 * then builds every model from the stored _response through Init, and ViewActionWillApper hands
 * each model to its serialized presenter. ViewActionDidApper pushes the panel id into
 * _onTutorialPanelIdChanged, which starts a sub-tutorial chain in which each shown step's
 * finishing callback calls LoadHallSubTutorialItem again until the list runs out. The saved
 * multi-touch setting is put back on transition and on destroy.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using Rabbit.Model.Hall.Common;
using Rabbit.Hall;
using Rabbit.Hall.Friend;
using Rabbit.Presenter.Hall;
using Rabbit.Presenter.Hall.TopAndPreview;

/// <summary>
/// HALLトップの親ビュー
/// </summary>
public class HallTopAndPreviewController : PanelController
{
    /// <summary>
    /// HALLトップパネルのModel層
    /// </summary>
    private IHallTopRepository _topRepository;
    /// <summary>
    /// Created when the field is set up and passed to every idol model built in Init.
    /// </summary>
    private IUserHallTopYellRepository _yellRepository = new UserHallTopYellRepository();
    /// <summary>
    /// Assigned in ViewActionPrep and later handed to MenuModel together with _editGetRepository.
    /// </summary>
    private IUserHallEditRepository _editRepository;
    private IUserHallEditGetRepository _editGetRepository = new UserHallEditGetRepository();
    [Header("Presenters")]
    [SerializeField] private InputGuardPresenter _inputGuardPresenter;
    [SerializeField] private MenuPresenter _menuPresenter;
    [SerializeField] private PanoramaNoticePresenter _panoramaNoticePresenter;
    [SerializeField] private CategoryPresenter _categoryPresenter;
    [SerializeField] private AvatarIconListPresenter _avatarIconListPresenter;
    [SerializeField] private NormalAvatarPresenter _backgroudPresenter;
    [SerializeField] private NormalAvatarPresenter _stageWallPresenter;
    [SerializeField] private NormalAvatarPresenter _stageRoofPresenter;
    [SerializeField] private NormalAvatarPresenter _framePresenter;
    [SerializeField] private EffectPresenter _effectPresenter;
    [SerializeField] private NormalAvatarPresenter _stageStickerPresenter;
    [SerializeField] private AvatarDetailPresenter _avatarDetailPresenter;
    [SerializeField] private IdolDetailPresenter _idolDetailPresenter;
    [SerializeField] private NormalAvatarDetailPresenter _normalAvatarDetailPresenter;
    [SerializeField] private StageAvatarMenuPresenter _stageAvatarMenuPresenter;
    [SerializeField] private StagePresenter _stagePresenter;
    [SerializeField] private HallLivePresenter _hallLivePresenter;
    [SerializeField] private MusicListPresenter _musicItemListPresenter;
    [SerializeField] private SelectedMusicItemPresenter _selectedMusicItemPresenter;
    [SerializeField] private DeviceStatusPresenter _deviceStatusPresenter;
    [SerializeField] private AvatarLvUpPresenter _avatarLvUpPresenter;
    [SerializeField] private FriendListController _friendListController;
    [SerializeField] private FriendListPresenter _friendListPresenter;
    [SerializeField] private FriendFactory _friendFactory;

    /// <summary>
    /// Both factories are created at the start of Init, because every idol, stage item and icon
    /// model is built through them.
    /// </summary>
    private IAvatarIconModelFactory _avatarIconModelFactory;
    private IAvatarModelFactory _avatarModelFactory;

    private List<IdolModel> _idolModels;
    /// <summary>
    /// Each value is a list of stage item models, and Init flattens all of the lists into the
    /// avatar serializer.
    /// </summary>
    private Dictionary<int, List<StageItemModel>> _stageItemModels;
    private List<IdolIconModel> _idolIconModels;
    private List<StageItemIconModel> _stageItemIconModels;
    private List<NormalAvatarIconModel> _normalAvatarIconModels;

    private InputGuardModel _inputGuardModel;
    private MenuModel _menuModel;
    private CategoryModel _categoryModel;
    private AvatarIconListModel _avatarIconListModel;
    private NormalAvatarModel _backgroundModel;
    private StageWallModel _stageWallModel;
    private StageRoofModel _stageRoofModel;
    private NormalAvatarModel _frameModel;
    private EffectModel _effectModel;
    private NormalAvatarModel _stageStickerModel;
    private AvatarDetailModel _avatarDetailModel;
    private IdolDetailModel _idolDetailModel;
    private NormalAvatarDetailMdoel _normalAvatarDetailModel;
    private StageAvatarMenuModel _stageAvatarMenuModel;
    private StageModel _stageModel;
    private HallLiveModel _hallLiveModel;
    private SelectedMusicItemModel _selectedMusicItemModel;
    private MusicListModel _musicListModel;
    private DeviceStatusModel _deviceStatusModel;
    private AvatarLvUp _avatarLvUpModel;

    private FriendListUseCase _friendListUseCase;
    /// <summary>
    /// Copied from the response in Init; ViewActionWillApper shows the liked dialog only when this
    /// is greater than zero.
    /// </summary>
    private int _likedCount;
    /// <summary>
    /// Holds the Input.multiTouchEnabled value from before the panel opened, so
    /// ViewActionWillTransition and OnDestroy can put it back.
    /// </summary>
    private bool _multiTouchEnabled;

    /// <summary>
    /// Each entry gets ResetAnchors at the end of the frame that follows ViewActionDidApper.
    /// </summary>
    [SerializeField] private UIRect[] _resetAnchorArray;


    /// <summary>
    /// Every panel id pushed here resets subTutorialIndex to 0 and runs CallHallSubTutorial. The
    /// subscription is only made in ViewActionInstantiate, and a UniRx Subject does not replay, so
    /// ids pushed before then are lost.
    /// </summary>
    private readonly Subject<APP_DEFINE.PANEL_ID> _onTutorialPanelIdChanged = new Subject<APP_DEFINE.PANEL_ID>();
    /// <summary>
    /// Only this observer side is handed to MenuModel.
    /// </summary>
    private IObserver<APP_DEFINE.PANEL_ID> OnTutorialPanelIdChangedObserver { get { return _onTutorialPanelIdChanged; } }

    /// <summary>
    /// Set by the Do step in ViewActionPrep before OnSuccessApi runs; Init reads it, so Init must
    /// not run before the fetch succeeds.
    /// </summary>
    UserHallTopIndexResponse _response;

    /// <summary>
    /// 表示前に呼ばれる
    /// </summary>
    protected override void ViewActionPrep()
    {
        // The current value has to be saved before it is overwritten, or it could not be restored
        // later.
        _multiTouchEnabled = Input.multiTouchEnabled;
        Input.multiTouchEnabled = false;
        var panelDisplayOption = (HallTopAndPreviewPanelOption)panelDispOpt;

        _topRepository = new HallTopRepository();
        _editRepository = new UserHallEditRepository();
        
        // First() takes the single response, and the Do step stores it in _response for Init.
        Observable.FromCoroutine<UserHallTopIndexResponse>(_topRepository.GetResponseCoroutine)
            .First()
            .Do(e =>
            {
                _response = e;
            })
            .Subscribe(OnSuccessApi, exception =>
            {
                // A ServerAccessException shows the API error view and still reaches ViewPreped.
                // Any other error throws FE31101 before that call.
                var ex = exception as ServerAccessException;
                if (ex != null)
                {
                    var access = ex.GetAccess();
                    ApiErrorViewApper(access);
                }
                else
                {
                    throw new AppException(APP_DEFINE.ERROR.FE31101);
                }
                ViewPreped();
            }).AddTo(this);
    }

    private void OnSuccessApi(UserHallTopIndexResponse response)
    {
        // A closed hall sets a page error, shows the no-avatar message and finishes preparation
        // without downloading anything.
        if (!response.IsOpen)
        {
            AppMgrs.page.SetError();
            DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.HALL_AVATAR_ZERO).SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE);
            ViewPreped();
            return;
        }

        // Lets the error handler hide the loader only if the loader was actually shown.
        var isShowLoader = false;
        // The repository's resource coroutine runs first; its value shows the loader, then avatar
        // items and then avatar effects are cached in turn. The result selectors keep the
        // repository's value, and the loader is hidden after the effect cache completes.
        Observable.FromMicroCoroutine<Unit>((observer, cancellationToken) => _topRepository.GetResourceCoroutine(observer, cancellationToken, response))
            .Do(_ => { AvatarCache.GetInstance().ShowLoader(); isShowLoader = true; }).SelectMany(e => AvatarCache.GetInstance().CacheAvatarAsObservable(response.GetAvatarItemIdList()), (r, unit) => r)
            .SelectMany(e => AvatarCache.GetInstance().CacheAvatarEffectAsObservable(response.GetAvatarEffectResourceIdList()), (r, unit) => r).Do(_ => AvatarCache.GetInstance().HideLoader())
            .First()
            .Subscribe(e =>
        {
            ViewPreped();
        },
        exception =>
        {
            // The loader is hidden before the error is handled, so the loader is hidden on both
            // failure paths.
            if (isShowLoader) AvatarCache.GetInstance().HideLoader();
            // A resource download failure sets a page error and still completes preparation, while
            // any other error is rethrown wrapped in FE31101.
            var e = exception as ResourceDownloadException;
            if (e != null)
            {
                AppMgrs.page.SetError();
                ViewPreped();
            }else{
                throw new AppException(APP_DEFINE.ERROR.FE31101, exception);
            }
        }).AddTo(this);
    }

    /// <summary> 表示前に呼ばれる </summary>
    protected override void ViewActionInstantiate()
    {

        // Each pushed id restarts the sub-tutorial from its first entry.
        _onTutorialPanelIdChanged.Subscribe(e =>
        {
            subTutorialIndex = 0;
            CallHallSubTutorial(e);
        }).AddTo(this);

        // Init needs _response, which ViewActionPrep has already stored by this point.
        Init();
        ViewInstantiated();
    }
    /// <summary>消える前に呼ばれる</summary>
    public override void ViewActionWillTransition()
    {
        // Clears preloaded asset bundles and restores multi-touch as the panel transitions away.
        Cache.RemoveAllPreLoadAssetBundle();
        Input.multiTouchEnabled = _multiTouchEnabled;

    }

    private void Init()
    {
        _avatarIconModelFactory = new AvatarIconModelFactory();
        _avatarModelFactory = new AvatarModelFactory();

        _inputGuardModel = new InputGuardModel();
        _deviceStatusModel = new DeviceStatusModel();

        _idolDetailModel = new IdolDetailModel();
        _normalAvatarDetailModel = new NormalAvatarDetailMdoel();
        // The detail model wraps the idol and normal detail models, so those two must exist first.
        _avatarDetailModel = new AvatarDetailModel(_idolDetailModel, _normalAvatarDetailModel);
        _avatarLvUpModel = new AvatarLvUp();

        // Idol models share the input guard, the level-up model and the yell repository.
        _idolModels = _avatarModelFactory.CreateIdols(_response, _inputGuardModel,_avatarLvUpModel,_yellRepository);
        _stageItemModels = _avatarModelFactory.CreateStageItemLists(_response);
        // Background, frame and sticker are three separate NormalAvatarModel instances made by the
        // same factory call.
        _backgroundModel = _avatarModelFactory.CreateNormalAvatar();
        _stageWallModel = _avatarModelFactory.CreateStageWall();
        _stageRoofModel = _avatarModelFactory.CreateStageRoof();
        _frameModel = _avatarModelFactory.CreateNormalAvatar();
        _effectModel = _avatarModelFactory.CreateEffect();
        _stageStickerModel = _avatarModelFactory.CreateNormalAvatar();

        _stageAvatarMenuModel = new StageAvatarMenuModel();
        // The stage model needs the stage avatar menu model and the effect model, so both are
        // created above.
        _stageModel = new StageModel(_stageAvatarMenuModel, _effectModel);

        // Collects the six normal models, every idol model and every stage item from all
        // dictionary lists, and is then passed to MenuModel.
        var avatarSerializer = new AvatarSetSerializer();
        avatarSerializer.Add(_backgroundModel);
        avatarSerializer.Add(_stageWallModel);
        avatarSerializer.Add(_stageRoofModel);
        avatarSerializer.Add(_frameModel);
        avatarSerializer.Add(_effectModel);
        avatarSerializer.Add(_stageStickerModel);
        _idolModels.ForEach(avatarSerializer.Add);
        _stageItemModels.SelectMany(e => e.Value).Foreach(avatarSerializer.Add);

        // Icon models take the avatar models built above, so they have to be created after them.
        _idolIconModels = _avatarIconModelFactory.CreateIdolIconModels(_response, _avatarDetailModel, _stageModel, _idolModels);
        _stageItemIconModels = _avatarIconModelFactory.CreateStageItemIconModels(_response, _avatarDetailModel, _stageModel, _stageItemModels);
        _normalAvatarIconModels = _avatarIconModelFactory.CreateNormalAvatarIconModels(_response, _backgroundModel, _stageWallModel, _stageRoofModel, _frameModel, _effectModel,
            _stageStickerModel, _avatarDetailModel);

        _selectedMusicItemModel = new SelectedMusicItemModel();
        _musicListModel = new MusicListModel(_response.MusicList, _selectedMusicItemModel);
        // Hall live receives wall, background, frame and sticker in this array; roof and effect
        // are passed to it as separate arguments.
        NormalAvatarModel[] hallLiveModels = new NormalAvatarModel[] { _stageWallModel, _backgroundModel, _frameModel, _stageStickerModel };
        _hallLiveModel = new HallLiveModel(_musicListModel, _stageModel, _stageRoofModel, hallLiveModels, _effectModel,_inputGuardModel);


        _avatarIconListModel = new AvatarIconListModel();

        // The category model connects the input guard, the icon list model and all three icon
        // model lists.
        _categoryModel = new CategoryModel(_inputGuardModel, _avatarIconListModel, _normalAvatarIconModels, _stageItemIconModels, _idolIconModels);
        // Holds all six normal avatar models for MenuModel.
        NormalAvatarModel[] menuPresenter = new NormalAvatarModel[] { _backgroundModel, _stageWallModel, _stageRoofModel, _frameModel, _effectModel, _stageStickerModel };
        // MenuModel gets the tutorial observer, so pushes from it also run CallHallSubTutorial.
        _menuModel = new MenuModel(_response, _inputGuardModel, _deviceStatusModel, _categoryModel, _stageModel, menuPresenter, _hallLiveModel, avatarSerializer, OnTutorialPanelIdChangedObserver, _editRepository, _editGetRepository);

        _friendListUseCase = new FriendListUseCase(_friendListController, _friendFactory, _response.FriendListResponse, null);
        _likedCount = _response.LikeCountResponse;
    }

    protected override void ViewActionWillApper()
    {
        // 入力ガード維持のため「WillApper」より先に、Presenterの初期化をする必要がある
        _inputGuardPresenter.Init(_inputGuardModel);
        // Every presenter gets the same model instance that Init built, so each model and its
        // presenter stay paired.
        _deviceStatusPresenter.Init(_deviceStatusModel);

        _idolDetailPresenter.Init(_idolDetailModel);
        _normalAvatarDetailPresenter.Init(_normalAvatarDetailModel);
        _avatarDetailPresenter.Init(_avatarDetailModel);
        _avatarLvUpPresenter.Init(_avatarLvUpModel);

        _backgroudPresenter.Init(_backgroundModel);
        _stageWallPresenter.Init(_stageWallModel);
        _stageRoofPresenter.Init(_stageRoofModel);
        _framePresenter.Init(_frameModel);
        _effectPresenter.Init(_effectModel);
        _stageStickerPresenter.Init(_stageStickerModel);

        _avatarIconListPresenter.Init(_avatarIconListModel);

        _stagePresenter.Init(_stageModel);
        _stageAvatarMenuPresenter.Init(_stageAvatarMenuModel);

        _categoryPresenter.Init(_categoryModel);
        // The menu presenter also takes the icon list model shared with the category model.
        _menuPresenter.Init(_menuModel, _avatarIconListModel);

        _hallLivePresenter.Init(_hallLiveModel);
        _musicItemListPresenter.Init(_musicListModel);

        _selectedMusicItemPresenter.Init(_selectedMusicItemModel);

        // The panorama notice presenter is driven by the same MenuModel as the menu presenter.
        _panoramaNoticePresenter.Init(_menuModel);

        _friendListPresenter.Init(_friendListUseCase, _friendFactory);

        // With a count of 3, for example, the dialog shows the liked-count message with 3 filled
        // in; with 0 nothing is shown.
        if (0 < _likedCount)
        {
            OnLikedModal();
        }

        ViewDidApper();
    }

    private void OnLikedModal()
    {
        // The liked count is inserted into the master message through string.Format.
        DialogManager.Show<MessageDialogController>().SetMessage(string.Format(MST_MESSAGE.HALL.HALL_SHOW_LIKED_COUNT, _likedCount));
    }

    protected override void ViewActionDidApper()
    {
        // Pushing this panel's id runs the subscription from ViewActionInstantiate, which starts
        // the sub-tutorial check.
        _onTutorialPanelIdChanged.OnNext(panelDispOpt.PanelId);
        // Anchors are reset at the end of the next frame, once the presenters have laid out their
        // content.
        Observable.NextFrame(FrameCountType.EndOfFrame).Subscribe(_ => _resetAnchorArray.Foreach(e => e.ResetAnchors())).AddTo(this);
    }

    /// <summary>
    /// Checks run in this order: the skip option, an already-seen panel (which goes straight to
    /// EndSubTutorial), the tutorial top id while the current panel is still unseen, and then an
    /// empty list.
    /// </summary>
    private void CallHallSubTutorial(APP_DEFINE.PANEL_ID panelId)
    {
        if ((panelDispOpt as HallTopAndPreviewPanelOption).SkipSubTutorial)
        {
            return;
        }

        if (Cache.kvsUser.IsLookedPanel(panelId))
        {
            EndSubTutorial(panelId);
            return;
        }

        //初回起動の場合はUnityで制御 [UnityController.cs]
        //DoFirstTimeAppRes があったか
        if (panelId == APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_TOP && !Cache.kvsUser.IsLookedPanel(panelDispOpt.PanelId))
        {
            return;
        }

        //CSVから該当するSubTutorialをPanelIdから取得
        subTutorialList = Cache.mst.GetSubTutorial(panelId);
        //取得できない場合はサブチュートリアル表示なし
        if (subTutorialList.Count == 0)
        {
            return;
        }

        //SubTutorialの長さ分追加
        DownloadHallSubTutorialItem(panelId);
    }

    /// <summary>
    /// Queues downloads for the entries that need them, then continues into
    /// LoadHallSubTutorialItem. For the list [IMAGE_MODAL, MESSAGE_MODAL], itemCount is 1, so the
    /// image is downloaded first and the keeper's callback then starts loading.
    /// </summary>
    private void DownloadHallSubTutorialItem(APP_DEFINE.PANEL_ID panelId)
    {
        ResourceDownLoad accessKeeper = new ResourceDownLoad((keeper) => { LoadHallSubTutorialItem(panelId); });

        int itemCount = 0;

        //ダウンロード必要なSubTutorialをリストに入れる
        foreach (MstSubTutorialData subTutorialData in subTutorialList)
        {
            //ダウンロードアイテムの追加
            switch (subTutorialData.subTutorialType)
            {
                case APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_PAGE_LAYER:
                case APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_MODAL_LAYER:
                case APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_MODAL:
                    accessKeeper.AddImage(subTutorialData.filePath);
                    itemCount++;
                    break;
                case APP_DEFINE.SUB_TUTORIAL.TYPE.TALK_MODAL:
                    // Talk modals need the actor's data, which is looked up in charaActor by the
                    // entry's actorId.
                    accessKeeper.AddAdvCpk(Cache.mst.charaActor[subTutorialData.actorId]);
                    itemCount++;
                    break;
                default:
                    break;
            }
        }

        // With nothing to download, loading starts straight away without an access keeper.
        if (itemCount > 0)
        {
            //accessKeeperを立てる ※一括ダウンロードの場合はAllモード
            AppMgrs.access.AccessKeeperSet(accessKeeper, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
        }
        else
        {
            LoadHallSubTutorialItem(panelId);
        }
    }

    /// <summary>
    /// Shows one entry per call. Each shown item's completion callback calls back in here, and once
    /// subTutorialIndex reaches the list count, EndSubTutorial runs.
    /// </summary>
    private void LoadHallSubTutorialItem(APP_DEFINE.PANEL_ID panelId)
    {
        // Created on first use so that page prefabs can be recorded for OnDisable.
        if (null == subTutorialObjects)
        {
            subTutorialObjects = new List<GameObject>();
        }

        AppDebug.Log("======================CallSubTutorial:" + subTutorialIndex + "/" + subTutorialList.Count);

        if (subTutorialIndex >= subTutorialList.Count)
        {
            //全部projectへの登録が終わったら終了へ
            EndSubTutorial(panelId);
            return;
        }

        MstSubTutorialData subTutorialData = subTutorialList[subTutorialIndex];
        //ここではじめてIndexカウント
        subTutorialIndex++;

        //projectに登録する処理
        if (subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_MODAL)
        {
            InitSubTutorialImageModal(subTutorialData, panelId);
            return;
        }
        if (subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_TEXT_MODAL)
        {
            ShowSubTutorialImageTextModal(subTutorialData);
            return;
        }
        if (subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_PAGE_LAYER ||
            subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_MODAL_LAYER)
        {
            // Defaults to this panel's transform and is replaced by the page layer or the dialog
            // camera according to the entry type.
            Transform t = transform;
            if (subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_PAGE_LAYER)
            {
                t = AppMgrs.scene.pageMgr.transform;
            }
            else if (subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.LOAD_IMAGE_MODAL_LAYER)
            {
                t = DialogManager.DisplayCamera.transform;
            }


            var ltItem = PrefabBehaviour.Load<SubTutorialLoadImagePage>(PREFAB_PATH.SUB_TUTORIAL.LOAD_IMAGE, t);
            ltItem.InitLoadImage(subTutorialData, () =>
            {
                LoadHallSubTutorialItem(panelId);
            });
            ltItem.ViewWillApper();
        }
        else if (subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.PAGE_PREFAB)
        {
            // The prefab path is built from the numeric panel id.
            string panelPath = string.Format(PREFAB_PATH.SUB_TUTORIAL.PANEL_FORMAT, (int)panelId);
            var ltItem = PrefabBehaviour.Load<SubTutorialLoadPagePrefab>(panelPath, AppMgrs.scene.frontCamera.transform);
            ltItem.ViewWillApper();
            InitSubTutorialPagePrefab(ltItem);
            ltItem.InitPage(() =>
            {
                LoadHallSubTutorialItem(panelId);
            });
            // Only page prefabs are recorded, so OnDisable destroys these objects.
            subTutorialObjects.Add(ltItem.gameObject);
        }
        else if (subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.MESSAGE_MODAL ||
                 subTutorialData.subTutorialType == APP_DEFINE.SUB_TUTORIAL.TYPE.TALK_MODAL)
        {
            ShowSubTutorialMessageModal(subTutorialData);
        }
    }

    /// <summary>
    /// Groups consecutive IMAGE_MODAL entries into one dialog. For [A, B, C, MESSAGE] starting at
    /// 0, the caller has already moved the index to 1, and the loop adds B and C, leaving the index
    /// at 3. The three paths then go to ImageListDialogController, and either button resumes at
    /// MESSAGE.
    /// </summary>
    protected void InitSubTutorialImageModal(MstSubTutorialData subTutorialData, APP_DEFINE.PANEL_ID panelId)
    {
        List<string> imagePathList = new List<string>();
        imagePathList.Add(subTutorialData.filePath);

        //連続で表示するImageModalがあったら合わせて追加
        for (int i = subTutorialIndex; i < subTutorialList.Count; i++)
        {
            var item = subTutorialList[i];
            if (item.subTutorialType != APP_DEFINE.SUB_TUTORIAL.TYPE.IMAGE_MODAL)
            {
                break;
            }
            imagePathList.Add(item.filePath);
            subTutorialIndex++;
        }

        DialogController contorller = null;
        // A single image uses the plain image dialog, while two or more use the list dialog.
        if (imagePathList.Count == 1)
        {
            contorller = DialogManager.Show<ImageDialogController>().SetData(imagePathList[0]);
        }
        else
        {
            contorller = DialogManager.Show<ImageListDialogController>().SetData(imagePathList);
        }

        // Both decide and cancel continue the chain, so closing the dialog either way moves to the
        // next entry.
        contorller.SetDecideButton(string.Empty, APP_DEFINE.SE_ID.DONE, (_) =>
        {
            LoadHallSubTutorialItem(panelId);
        }).SetCancelButton(string.Empty, APP_DEFINE.SE_ID.CANCEL, (_) =>
        {
            LoadHallSubTutorialItem(panelId);
        });
    }

    /// <summary>
    /// Hands this panel's GameObject to the loaded page prefab.
    /// </summary>
    protected override void InitSubTutorialPagePrefab(SubTutorialLoadPagePrefab subTutorialItem)
    {
        subTutorialItem.InitLoadPagePrefab(gameObject);
    }

    /// <summary>
    /// Marks the panel as seen, so later calls with the same id skip straight to here. On the hall
    /// top, the set button gets focus while the set tutorial is still unseen.
    /// </summary>
    protected void EndSubTutorial(APP_DEFINE.PANEL_ID panelId)
    {
        //チュートリアル終わったので画面のパネルが見られたかを保存
        Cache.kvsUser.SetPanelLooked(panelId);

        if (panelId == APP_DEFINE.PANEL_ID.HALL_TOP_AND_PREVIEW &&
            !Cache.kvsUser.IsLookedPanel(APP_DEFINE.PANEL_ID.TUTORIAL_HALL_TOP_AND_PREVIEW_SET))
        {
            _menuPresenter.FocusSetButtonMask();
        }
    }

    /// <summary>
    /// Destroys every page prefab object created during the sub-tutorial when the panel is
    /// disabled.
    /// </summary>
    public override void OnDisable()
    {
        if (null == subTutorialObjects)
        {
            return;
        }
        // サブチュートリアルの情報を破棄
        foreach (GameObject s in subTutorialObjects)
        {
            Destroy(s);
        }
    }

    /// <summary>
    /// Restores the saved multi-touch setting here as well, in case the panel is destroyed without
    /// a transition.
    /// </summary>
    public override void OnDestroy()
    {
        Input.multiTouchEnabled = _multiTouchEnabled;
    }
}
