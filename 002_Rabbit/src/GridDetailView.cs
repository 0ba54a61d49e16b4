/*
 * A detail popup for one grid cell of a growth-board map. When it appears it builds a presenter
 * for each required item, an extra entry for SP when the grid costs SP, and the reward display. It
 * then picks between a single open button and an item-or-stone pair, based on use_item_type and
 * the grid's status. Every open path ends in CallAPIOpenGrid. On success, Success marks the items
 * opened, swaps the buttons for the opened icon, records the grid id, asks the current map panel
 * to play the opening, and closes the popup. isAccess and isOpenModal block handlers while a
 * request or dialog is pending.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using UniRx;

using Rabbit.Data.RabbitNote;
using Rabbit.Generator.RabbitNote.Map;
using Rabbit.Presenter.RabbitNote.Map;
using Rabbit.Model.RabbitNote.Map;

using GridStatus = Rabbit.Data.RabbitNote.Defines.GridStatus;
using UseItemType = Rabbit.Data.RabbitNote.Defines.UseItemType;

public class GridDetailView : PrefabBehaviour
{
	#region Serialize
	[SerializeField] private Transform trItemParent;

	[SerializeField] private GridRewardPresenter gridRewardPresenter;
	[SerializeField] private ItemGenerator itemGenerator;

	/// <summary>表示調整用のアンカー</summary>
	[SerializeField] private UIWidget[] arrAnchor;

	/// <summary>開放済みアイコン</summary>
	[SerializeField] GameObject objOpenedIcon;

	[Header("開放ボタン:1ボタン")]

	/// <summary>開放ボタン</summary>
	[SerializeField] GameObject objOpenButton;

	/// <summary>開放ボタンの影</summary>
	[SerializeField] GameObject objOpenButtonShadow;

	[Header("開放ボタン:2ボタン(use_item_type=4)")]

	/// <summary>「アイテムで開放する」ボタン</summary>
	[SerializeField] GameObject objOpenItemButton;

	/// <summary>「石で開放する」ボタン</summary>
	[SerializeField] GameObject objOpenStoneButton;

	/// <summary>開放に必要なアイテムが揃っている時、cover型開放ボタンの下に出る影  これ以外では非表示にする</summary>
	[SerializeField] GameObject objOpenItemButtonShadow;

	/// <summary>「アイテムで開放」ボタンが無効化された時（アイテム不足等）のCover style開放ボタンに出る影  有効化された時は非表示にする</summary>
	[SerializeField] GameObject objOpenStoneButtonShadow;

	[SerializeField] UILabel lblNeedStone;


	[Header("ボタン上テキスト")]
	[SerializeField] UILabel[] lblOpenItemButtonArray;
	[SerializeField] UILabel lblOpenStoneButton;
	[SerializeField] UILabel lblOpenIcon;

	[Header("表示調整用")]
	[SerializeField] UIWidget root;
	[SerializeField] UIPanel child;

	#endregion

	/// <summary>
	/// Each UI handler returns early while this is true. isAccess covers an in-flight open request,
	/// and isOpenModal covers an open dialog. Both are cleared only in the matching callbacks.
	/// </summary>
	public override bool isProcess
	{
		get { return base.isProcess || this.isAccess || this.isOpenModal; }
	}
	private bool isAccess;

	private IGridRewardModel rewardModel;
	private IMapModel mapModel;
	private IGridModel gridModel;

	private int totalStatusUpValue;
	/// <summary>
	/// Holds one model per required item, plus SP, in creation order. It is used to clear a
	/// selection after the item dialog closes and to mark every entry opened on success.
	/// </summary>
	private List<IItemModel> itemModelList = new List<IItemModel>();

	private bool isOpenModal;

	public Action closeAction;

	public override void Initialize()
	{
		this.despleyed = false;
		this.isReady = false;
		this.isDestory = false;
		this.isAutoInActive = true;
	}

	/// <summary>
	/// Must be called before the view appears, because InitializePresenter and InitializeButton
	/// read both models, and value is passed on to the reward model.
	/// </summary>
	public void SetData(IMapModel mapModel, IGridModel gridModel, int value)
	{
		this.mapModel = mapModel;
		this.gridModel = gridModel;
		this.totalStatusUpValue = value;
	}

	protected override void ViewActionPrep()
	{
		base.ViewActionPrep();
	}

	protected override void ViewActionWillApper()
	{
		// Presenters and buttons are set up before the anchors are refreshed, so anchor layout
		// runs after the item presenters have been parented under trItemParent.
		InitializePresenter();
		InitializeButton();

		// 表示調整 ------

		for (int i = 0; i < this.arrAnchor.Length; i++)
		{
			this.arrAnchor[i].UpdateAnchors();
		}

		// --------------


		base.ViewActionWillApper();

	}

	private void InitializePresenter()
	{

		var mstModel = this.gridModel.GetMstGrid();

		// The reward presenter is only initialized when the grid's reward id exists in the cached
		// reward master; otherwise it is left as it was.
		if (Cache.mst.growthBoardGridRewardData.ContainsKey(mstModel.grid_reward_id))
		{

			this.rewardModel = new GridRewardModel(mstModel, this.gridModel.GetGridStatus().Equals(GridStatus.Open), this.totalStatusUpValue);


			this.gridRewardPresenter.Initialize(this.rewardModel);
		}


		Dictionary<int, int> userItemDictionary = this.mapModel.GetUserItemDictionary();

		foreach (var item in mstModel.need_item)
		{

			// An item the user does not own counts as 0 held.
			int userItemCnt = 0;

			if (userItemDictionary.ContainsKey(item.Key))
			{
				userItemCnt = userItemDictionary[item.Key];

			}

			ItemData itemData = new ItemData(item.Key, userItemCnt, item.Value);

			ItemPresenter presenter;
			IItemModel model;

			this.itemGenerator.Generate(out presenter, out model, itemData, this.gridModel.GetGridStatus());

			// Null selections are filtered out, and the subscription is tied to this GameObject's
			// lifetime through AddTo.
			model.OnSelectItem.Where(data => data != null).Subscribe(data => OnSelectItem(data)).AddTo(this.gameObject);

            presenter.Initialize(model);


            presenter.transform.SetParent(this.trItemParent, false);

			//必要なアイテムの数分loop回す
			this.itemModelList.Add(model);

		}


		// SPを使用する場合はSPも表示する
		if (mstModel.use_item_type.Equals((int)UseItemType.Both) || mstModel.use_item_type.Equals((int)UseItemType.OnlySp))
		{
			// SP appears as one more entry after the need_item entries, but only for the Both and
			// OnlySp types.
			int userSp = Cache.user.param.sp;
			int needSp = mstModel.need_sp;

			ItemData spData = new ItemData(userSp, needSp);

			ItemPresenter spPresenter;
			IItemModel spModel;

			this.itemGenerator.Generate(out spPresenter, out spModel, spData, this.gridModel.GetGridStatus());

			spModel.OnSelectItem.Where(val => val != null).Subscribe(val => OnSelectItem(val)).AddTo(this.gameObject);

			spPresenter.Initialize(spModel);

			spPresenter.transform.SetParent(this.trItemParent, false);

			this.itemModelList.Add(spModel);
		}
	}

	private void InitializeButton()
	{

		UseItemType useItemType = (UseItemType)gridModel.GetMstGrid().use_item_type;

		bool isOpenGrid = gridModel.GetGridStatus().Equals(GridStatus.Open);

		bool isOpenItemOrStone = useItemType.Equals(UseItemType.OpenItemOrStone);

		// The open action counts as unavailable when the grid is locked, the previous grid is not
		// yet open, or the owned items do not cover need_item.
		bool isDisableButton = gridModel.GetGridStatus().Equals(GridStatus.Lock) ||
							   !gridModel.IsOpenPrevGrid() ||
							   !Defines.IsEnoughItem(gridModel.GetMstGrid(), mapModel.GetUserItemDictionary());


		// The item-or-stone pair only shows for an unopened OpenItemOrStone grid. The stone shadow
		// depends only on the previous grid, so a shortage of items alone does not shade the stone
		// button.
		this.objOpenItemButton.SetActive(isOpenGrid == false && isOpenItemOrStone == true);
		this.objOpenStoneButton.SetActive(isOpenGrid == false && isOpenItemOrStone == true);

		this.objOpenItemButtonShadow.SetActive(isOpenGrid == false && isOpenItemOrStone == true && isDisableButton == true);
		this.objOpenStoneButtonShadow.SetActive(isOpenGrid == false && isOpenItemOrStone == true && gridModel.IsOpenPrevGrid() == false);

		this.lblNeedStone.text = string.Format(MST_MESSAGE.RABBIT_NOTE.UNIT_STONE, gridModel.GetMstGrid().need_paid_coin);

		// The single open button covers every other unopened type, and the opened icon replaces
		// both layouts once the grid is open.
		this.objOpenButton.SetActive(isOpenGrid == false && isOpenItemOrStone == false);
		this.objOpenButtonShadow.SetActive(isOpenGrid == false && isOpenItemOrStone == false && isDisableButton == true);

		this.objOpenedIcon.SetActive(isOpenGrid == true);

		if (this.lblOpenItemButtonArray.Length > 0)
		{
			for (int i = 0; i < lblOpenItemButtonArray.Length; i++)
			{
				this.lblOpenItemButtonArray[i].text = MST_MESSAGE.RABBIT_NOTE.OPEN_ITEM;
			}
		}

		this.lblOpenStoneButton.text = MST_MESSAGE.RABBIT_NOTE.OPEN_STONE;
		this.lblOpenIcon.text = MST_MESSAGE.RABBIT_NOTE.OPENED;
	}

	#region UiEvents

	/// <summary>
	/// Opens the item detail dialog. On cancel, only the first model reporting IsSelect is reset.
	/// </summary>
	public void OnSelectItem(ItemData data)
	{
		if (this.isProcess) return;

		this.isOpenModal = true;

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);


		DialogManager.Show<ItemDetailDialogController>(false).

			SetData(new object[] { data }).

			SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.DONE,

							openModalData =>
							{
								this.isOpenModal = false;

								foreach (IItemModel item in this.itemModelList)
								{
									if (item.IsSelect())
									{
										item.SelectReset();
										break;
									}
								}
							}
			);

	}

	/// <summary>「アイテムで開放する」ボタン</summary>
	public void OnOpenItemButton()
	{
		if (this.isProcess) return;

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);

		OnSubmit(false);
	}

	/// <summary>「石で開放する」ボタン</summary>
	public void OnOpenStoneButton()
	{
		if (this.isProcess) return;

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);

		OnOpenStone();
	}



	/// <summary>
	/// Handles the single open button. Both and OnlySp show a confirmation built from needSp,
	/// userSp and their difference, so needing 30 with 100 held shows 30, 100 and 70. OnlyItem
	/// skips the dialog and calls the API directly. Any other type returns after the sound with no
	/// further action.
	/// </summary>
	public void OnOpenGrid()
	{
		if (this.isProcess) return;

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);



		var mstModel = this.gridModel.GetMstGrid();

		int userSp = Cache.user.param.sp;
		int needSp = mstModel.need_sp;

		bool isMissingMeterial = false;
		bool isMissingSp = false;

		string strMessage = string.Empty;

		switch ((UseItemType)mstModel.use_item_type)
		{
			case UseItemType.Both:   // アイテムとSP

				strMessage = MST_MESSAGE.RABBIT_NOTE_OPEN_GRID_SP_AND_ITEM;
				strMessage += MST_MESSAGE.RABBIT_NOTE.FORMAT_USE_SP;

				strMessage = string.Format(strMessage, needSp, userSp, (userSp - needSp));

				break;

			case UseItemType.OnlyItem: // アイテムのみ

				isMissingMeterial = true;

				break;

			case UseItemType.OnlySp: // SPのみ

				strMessage = MST_MESSAGE.RABBIT_NOTE_OPEN_GRID_SP;
				strMessage += MST_MESSAGE.RABBIT_NOTE.FORMAT_USE_SP;

				strMessage = string.Format(strMessage, needSp, userSp, (userSp - needSp));

				break;

			default:
				isMissingSp = true;
				break;
		}

		if (isMissingMeterial) // アイテムのみ :「アイテムで開放する」ボタンを押したとき
		{
			isAccess = true;
			// isAccess is raised before the request so that further taps are ignored until Success
			// or Failed runs.
			CallAPIOpenGrid(false);
			return;
		}
		else if (isMissingSp)
        {
			return;
        }

		this.isOpenModal = true;


		DialogManager.Show<ButtonStandardDialogController>(false).

		SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO).

		SetMessage(strMessage).

		SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE,

						 openModalData =>
						 {
							 this.isOpenModal = false;

							 this.isAccess = true;

							 CallAPIOpenGrid(false);
						 }
		).

		SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.DONE,

						 openModalData =>
						 {
							 this.isOpenModal = false;
						 }

		);


	}

	private void CallAPIOpenGrid(bool isUseStone = false)
	{
		// use_paid_coin_flg is 1 only for the stone path, and only that path asks the access to
		// save the response token.
		int itemFlg = isUseStone ? 1 : 0;


		IDictionary<object, object> postData = new Dictionary<object, object>()
			{
				{"grid_unique_id", gridModel.GetMstGrid().grid_unique_id},
				{"use_paid_coin_flg", itemFlg}
			};


		// API送信
		ApiAccess access = new ApiAccess("user/growthboard/grid/open", postData, this.Success, this.Failed);


		// 石で開放した場合はApiResponseTokenを保存
		if (isUseStone)
		{
			access.AddSaveResponseToken();
		}


		// The request is queued with the normal loader, and its result arrives in Success or
		// Failed.
		AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void Success(ServerAccess serverAccess, AppData result)
	{
		RabbitNoteTopApiData apiData = new RabbitNoteTopApiData(result);

		for (int i = 0; i < itemModelList.Count; i++)
		{
			itemModelList[i].SetGridOpen();
		}

		objOpenItemButton.SetActive(false);
		objOpenStoneButton.SetActive(false);
		objOpenItemButtonShadow.SetActive(false);
		objOpenStoneButtonShadow.SetActive(false);
		objOpenButton.SetActive(false);
		objOpenButtonShadow.SetActive(false);
		objOpenedIcon.SetActive(true);


		// 開いた場所を記録　一時APIを叩いて返ってきたときに開いたマスへ強制スクロールする処理がある
		Cache.kvsLocal.lastOpenGridUniqueId = gridModel.GetMstGrid().grid_unique_id;

		// Assumes the current panel is a RabbitNoteMapPanelController; the as cast yields null for
		// any other panel.
		var page = AppMgrs.scene.pageMgr.CurrentPanel as RabbitNoteMapPanelController;

		//グリッドの解放演出
		page.OpenGrid(gridModel,apiData);

		this.isAccess = false;

		if (closeAction != null) 
			closeAction();

		// The close callback runs before the view is destroyed.
		this.ViewWillDestroy();
	}

	/// <summary>
	/// Only the pending flag is cleared, so the popup stays open with its buttons unchanged and the
	/// user can try again.
	/// </summary>
	private void Failed(Access access)
	{
		this.isAccess = false;
	}

	public void OnCloseModal()
	{
		if (this.isProcess) return;

		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL, null);

		if (closeAction != null)
			closeAction();
		
		this.ViewWillDestroy();
	}

	/// <summary>
	/// Clears isOpenModal because it is also reached from the stone confirmation's decide button,
	/// then marks a request as in flight.
	/// </summary>
	private void OnSubmit(bool isUseStone)
	{
		this.isOpenModal = false;

		this.isAccess = true;

		CallAPIOpenGrid(isUseStone);
	}

	private void OnOpenStone()
	{
		var mstModel = this.gridModel.GetMstGrid();
		// Holding exactly need_paid_coin counts as enough.
		if (Cache.user.param.paidCoinSum >= mstModel.need_paid_coin)
		{
			CreateCheckConsumeModal();
		}
		else
		{
			CreateShortagePaidCoinNoticeModal();
		}
	}

	private void CreateCheckConsumeModal()
	{
		if (this.isProcess) return;

		this.isOpenModal = true;

		var mstModel = this.gridModel.GetMstGrid();

		// The decide button goes through OnSubmit(true), which both closes the modal state and
		// sends the stone-paid request.
		DialogManager.Show<RabbitNoteMessageDialogController>(false)
			.SetData(new object[] { mstModel.need_paid_coin })
			.SetMessage(MST_MESSAGE.RABBIT_NOTE_OPEN_GRID_COVER_STONE)
			.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, _modalDispOpt =>
			{
				OnSubmit(true);
			}
			)
			.SetCancelButton(MESSAGE_DEFINE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, _modalDispOpt =>
			{
				this.isOpenModal = false;
			});
	}

	private void CreateShortagePaidCoinNoticeModal()
	{
		if (this.isProcess) return;

		this.isOpenModal = true;

		// The message shows the shortfall, need_paid_coin minus paidCoinSum: for example, 50
		// needed with 20 held shows 30. Yes starts the purchase flow after clearing the modal
		// flag.
		DialogManager.Show<ButtonStandardDialogController>(false).

		SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO).

		SetMessage(string.Format(MST_MESSAGE.GACHA.SHORT_STELLA_MESSAGE, gridModel.GetMstGrid().need_paid_coin - Cache.user.param.paidCoinSum)).

		SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE,

						 openModalData =>
						 {
							 this.isOpenModal = false;

							 AppMgrs.purchase.PurchaseStart();

						 }
		).

		SetCancelButton(MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL,

						 openModalData =>
						 {
							 this.isOpenModal = false;
						 }

		);
	}

	#endregion
}
