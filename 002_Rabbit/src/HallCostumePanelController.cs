/*
 * Runs the costume panel. Preparation loads the backstage costume data through a scene model. On
 * appear, models, presenters and managers are created and wired together for avatar costumes, idol
 * icons, device status, input guard and menu. It also shows a notice behind an input mask when the
 * panel has been seen before, or when a sub-tutorial ends. Leaving the panel clears the per-panel
 * avatar cache. Disabling it destroys any sub-tutorial objects.
 */
using UnityEngine;
using System.Linq;
using Rabbit.Presenter.Hall.Costume;
using Rabbit.Model.Hall.Costume;
using Rabbit.Model.Hall.Common;
using Rabbit.Presenter.Hall;
using Rabbit.Model.Hall;
using Rabbit.Helper.Hall.Costume;
using UniRx;

public class HallCostumePanelController : PanelController
{
	[SerializeField]
	private AvatarCostumeDetailPresenter _avatarCostumeDetailPresenter;
	[SerializeField]
	private IdolPresenter _idolPresenter;
	[SerializeField]
	private AvatarCostumeListPresenter _avatarCostumeListPresenter;
	[SerializeField]
	private IdolIconListPresenter _idolIconListPresenter;
	[SerializeField]
	private DeviceStatusPresenter _deviceStatusPresenter;
	[SerializeField]
	private InputGuardPresenter _inputGuardPresenter;
	[SerializeField]
	private MenuPresenter _menuPresenter;
	[SerializeField]
	private Rabbit.Helper.Hall.Common.AvatarAttributePool _avatarAttributePool;
	[SerializeField]
	private AvatarMotionPool _avatarMotionPool;
	[SerializeField]
	private AvatarCostumePool _avatarCostumePool;
	[SerializeField]
	private IdolIconFactory _idolIconFactory;
	[SerializeField]
	private Transform _idolCameraTr;

	/// <summary>
	/// Reply from the scene model's OnEnter. ViewActionWillApper passes it to both managers, so it
	/// has to be set before appear.
	/// </summary>
	HallBackstageGetCostumeResponse _hallBackstageGetCostumeResponse;

	private SubTutorialLoadPagePrefab _subTutorialItem;

	private int _eventId;

	[SerializeField]
	private UITexture _mask;

	protected override void ViewActionPrep()
	{
		var option = (HallCostumePanelOption)panelDispOpt;
		_eventId = option.EventId;

		var backstageGetCostumeRepository = new HallBackstageGetCostumeRepository();
		var resourceRepository = new HallCostumeSceneResourceRepository();
		var hallCostumeSceneModel = new HallCostumeSceneModel(backstageGetCostumeRepository, resourceRepository);
		// Only the first value is taken. The subscription is tied to this component through AddTo.
		hallCostumeSceneModel.OnEnter()
			.First()
			.Subscribe(hallBackStageGetCostumeResponse => {
				OnViewPreped(hallBackStageGetCostumeResponse);
			}, error => {
				// Errors are split by type. Server errors go to the API error view and resource
				// download errors set the page error. In both cases ViewPreped still runs. Any
				// other error throws AppException, so ViewPreped is not reached.
				var serverAccessException = error as ServerAccessException;
				if (serverAccessException != null) {
					Access access = serverAccessException.GetAccess();
					ApiErrorViewApper(access);
				} else if (error is ResourceDownloadException) {
					AppMgrs.page.SetError();
				} else {
					throw new AppException(APP_DEFINE.ERROR.FE31101);
				}
				ViewPreped();
			}).AddTo(this);

		if (AppScreenManager.IsSafeArea) {
			var height = AppMgrs.screen.ManualSize.y;
			// With a safe area, the idol camera is raised by a quarter of the height outside the
			// safe-area ratio. For example, with a height of 1000 and a ratio of 0.9, that is 1000
			// × 0.1 × 0.25 = 25.
			var safeAreaHeight = height * (1f - AppScreenManager.SafeAreaHeightRatio);
			var cameraY = safeAreaHeight * 0.25f;
			_idolCameraTr.AddLocalPositionY(cameraY);
		}
	}

	void OnViewPreped(HallBackstageGetCostumeResponse hallBackStageGetCostumeResponse)
	{
		_hallBackstageGetCostumeResponse = hallBackStageGetCostumeResponse;
		ViewPreped();
	}

	protected override void ViewActionWillApper()
	{
		int selectedAvatarItemId = ((HallCostumePanelOption)panelDispOpt).AvatarItemId;
		// A positive item id comes from the display option. Single requires exactly one master
		// entry with that AvatarItemID. Its character profile id is written to costumeIdolType
		// before the models and managers are built.
		if (selectedAvatarItemId > 0) {
			AppKvsLocal kvsLocal = AppKvsLocal.instance;
			var info = Cache.mst.AvatarItem.Single(e => e.Value.AvatarItemID == selectedAvatarItemId);
			kvsLocal.costumeIdolType = info.Value.CharaProfileID;
		}

		var hallBackstageChangeCostumeRepository = new HallBackstageChangeCostumeRepository();
		var avatarCostumeDetailModel = new AvatarCostumeDetailModel();
		var idolModel = new IdolModel();
		var avatarCostumeSortModel = new AvatarCostumeSortModel();
		var idolIconListModel = new IdolIconListModel();
		var deviceStatusModel = new DeviceStatusModel();
		var inputGuardModel = new InputGuardModel();
		var idolIconManager = new IdolIconManager(_idolIconFactory, inputGuardModel, idolIconListModel);
		var avatarCostumeManager = new AvatarCostumeManager(_avatarCostumePool, _avatarMotionPool, hallBackstageChangeCostumeRepository, avatarCostumeDetailModel, avatarCostumeSortModel, idolModel, _hallBackstageGetCostumeResponse);
		
		// Presenters are bound to their models first; the managers built above hold the same model
		// instances.
		_avatarCostumeDetailPresenter.Init(avatarCostumeDetailModel, _avatarMotionPool);
		_idolPresenter.Init(idolModel);
		_avatarCostumeListPresenter.Init(avatarCostumeSortModel, _avatarCostumePool);
		_idolIconListPresenter.Init(idolIconListModel, _idolIconFactory);
		_deviceStatusPresenter.Init(deviceStatusModel);
		_inputGuardPresenter.Init(inputGuardModel);
		_menuPresenter.Init();

		// The idol icon manager is initialised before avatarCostumeManager.Init, which is given
		// it.
		idolIconManager.Init(_hallBackstageGetCostumeResponse.UserAvatarItemInfo);
		avatarCostumeManager.Init(idolIconManager);
		// The mask covers the panel while the notice is shown and is removed in the notice's close
		// callback.
		if (Cache.kvsUser.IsLookedPanel(panelDispOpt.PanelId)) {
			_mask.gameObject.SetActive(true);
			ShowNotice(() => {
				_mask.gameObject.SetActive(false);
			});
		}
		ViewDidApper();
	}

	public override void ViewActionWillTransition()
	{
		base.ViewActionWillTransition();
		// Runs after the base transition and drops avatar cache entries for this panel.
		Rabbit.Hall.AvatarCache.GetInstance().ClearPerPanel();
	}

	protected override void InitSubTutorialPagePrefab(SubTutorialLoadPagePrefab subTutorialItem)
	{
		_subTutorialItem = subTutorialItem;
		// Keeps the sub-tutorial page and initialises it with this panel's GameObject.
		_subTutorialItem.InitLoadPagePrefab(gameObject);
	}

	protected override void EndSubTutorial()
	{
		// Shows the same masked notice as a returning visit, once the sub-tutorial ends.
		_mask.gameObject.SetActive(true);
		ShowNotice(() => {
			_mask.gameObject.SetActive(false);
		});
	}

	public override void OnDisable()
	{
		// Nothing is destroyed when no sub-tutorial objects were created.
		if(subTutorialObjects == null)
		{
			return;
		}
		
		foreach(GameObject obj in subTutorialObjects){
			Destroy(obj);
		}
	}
}
