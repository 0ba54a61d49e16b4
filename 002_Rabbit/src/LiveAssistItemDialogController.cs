/*
 * Lets the player choose assist items for a live. On appearing, the dialog syncs its toggle from
 * the user's stored flag and shows the current coin count. It then builds one grid row per item
 * type found in the master assist item table, with a view per item plus blank filler views. Item
 * views get CheckAssistItemUseable and OnTapedAssistItem as callbacks: the first checks coins and
 * the second keeps one active item per type and animates the projected coin total. OnDecideButton
 * passes the master data of active items to decideAction.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LiveAssistItemDialogController : BaseDialogController
{
	[SerializeField] GameImageView imageViewAssistTitle;
	public UIToggle toggleNotAlwaysCheck;
	// 大枠
	public UIGrid gridRoot;
	// 子
	public UIGrid gridBase;

	/// <summary>
	/// Filler views pad each row until it has makeTypeCount + 1 children, which is 4 with the
	/// default of 3.
	/// </summary>
	public int makeTypeCount = 3;

	public CountUpLabel cntLblNowUseCoin;
	public UILabel lblSelectItemDescription;

	public GameImageView helpImageView;
	public OtoAlphaTo alphaTo;

	//! エラー表示
	public OtoAlphaTo errorAlphaTo;
	public UILabel lblError;
	//! エブリビュー
	public UILabel lblEveryView;


	private Dictionary<int, UIGrid> itemTypeGrid;
	/// <summary>
	/// Holds only real item views, not fillers, so the coin checks and the decide list ignore
	/// fillers.
	/// </summary>
	private List<AssistItemDataView> makedDataViewList;

	/// <summary>
	/// Last coin total shown on the counter, used as the start of the next count-up.
	/// </summary>
	private int preCoinCount;

	public override string Path { get { return "Prefabs/Dialog/Live/LiveAssistItemDialog"; } }

	protected override void ViewActionPrep()
	{
		lblEveryView.SetLabel(MST_MESSAGE.LIVE.ASSIST_EVERY_VIEW);

		helpImageView.SetActive(false);
		lblSelectItemDescription.SetLabel(MST_MESSAGE.LIVE.DEFAULT_ASSIST_DESCRIPTION);
		imageViewAssistTitle.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.LIVE_ASSIST_TITLE], false);

		base.ViewActionPrep();
	}

	protected override void ViewActionWillApper()
	{
		if (toggleNotAlwaysCheck)
		{
			// The toggle means "don't always check", so it shows the inverse of the stored flag;
			// ChangeToggleValue writes it back inverted.
			toggleNotAlwaysCheck.value = !Cache.kvsUser.isAlwaysCheckAssistItem;
		}

		if (cntLblNowUseCoin != null)
		{
			preCoinCount = Cache.user.param.gameCoin;
			// Counting from and to the same value, then skipping, shows the current coins without
			// animation.
			cntLblNowUseCoin.InitCountUp(preCoinCount, preCoinCount);
			cntLblNowUseCoin.SkipCountUp();
		}

		MakeAssistDataViews();

		base.ViewActionWillApper();
	}

	// 許容数分のViewを作成して配置する
	void MakeAssistDataViews()
	{
		// Both collections are reset before the null check, so the coin callbacks iterate an empty
		// list when the grids are missing.
		itemTypeGrid = new Dictionary<int, UIGrid>();
		makedDataViewList = new List<AssistItemDataView>();
		var stageKind = MusicInterface.Instance.stageKind;

		if (gridRoot == null || gridBase == null)
		{
			return;
		}
		// 必要な数分のItemの1列を作成
		gridBase.gameObject.SetActive(false);
		foreach (var item in Cache.mst.assistItem)
		{
			// 列を作成してなかったら列を作る
			if (!itemTypeGrid.ContainsKey(item.Value.itemType))
			{
				// The first item of each type clones the hidden template row, parents it under
				// gridRoot and names it the template name plus the type number.
				var t_grid = UnityEngine.Object.Instantiate<UIGrid>(gridBase);
				t_grid.transform.ReParentTransform(gridRoot.transform);
				t_grid.name = gridBase.name + item.Value.itemType;
				t_grid.gameObject.SetActive(true);
				itemTypeGrid.Add(item.Value.itemType, t_grid);
				var imageView = t_grid.GetComponent<GameImageView>();
				if (imageView != null)
				{
					imageView.LoadItemImage(item.Value.itemType);
				}
			}
			var grid = itemTypeGrid[item.Value.itemType];
			var view = PrefabBehaviour.Load<AssistItemDataView>(PREFAB_PATH.PARTS.LIVE.ASSIST_ITEM_DATA_VIEW, grid.transform);

			view.InitAssistItem(item.Value, Cache.user.GetAssistItem(item.Key), CheckAssistItemUseable, OnTapedAssistItem, stageKind);
			view.ViewWillApper();
			makedDataViewList.Add(view);
		}
		gridRoot.Reposition();

		//! gridの数あわせ
		foreach (var grid in itemTypeGrid)
		{
			// The child count already includes the real items, so a row with 2 items gets 2
			// fillers to reach 4; a row already at 4 or more gets none.
			for (int i = grid.Value.transform.childCount; i < makeTypeCount + 1; i++)
			{
				var view = PrefabBehaviour.Load<AssistItemDataView>(PREFAB_PATH.PARTS.LIVE.ASSIST_ITEM_DATA_VIEW, grid.Value.transform);
				view.InitAssistItem(null, null, null, null, APP_DEFINE.LIVE.STAGE_KIND.NORMAL);
				view.ViewWillApper();
			}
			grid.Value.Reposition();
		}
	}



	/// <summary>
	/// Works out the coins left if this item were toggled. It starts from current coins and
	/// subtracts the cost of every active unowned item of another type, since same-type ones get
	/// switched off. It then subtracts this item's own cost only if it is inactive. Example: 100
	/// coins, an active other-type item costing 30, this item costing 80 gives 100 - 30 - 80 = -10,
	/// so the result is false and the error shows.
	/// </summary>
	bool CheckAssistItemUseable(AssistItemDataView itemDataView)
	{
		// アイテム持ってたらコインかからないので即return
		if (itemDataView.userItemCount > 0)
		{
			return true;
		}

		int nextNowCoinCount = Cache.user.param.gameCoin;

		// 持ってなかったらそれぞれのアイテム分のかかるコインを計算
		for (int i = 0; i < makedDataViewList.Count; i++)
		{
			var dataView = makedDataViewList[i];
			if (dataView.isActive && dataView.userItemCount == 0 &&
				itemDataView.assistData.itemType != dataView.assistData.itemType)
			{
				nextNowCoinCount -= dataView.lostCoin;
			}
		}

		if (!itemDataView.isActive)
		{
			nextNowCoinCount -= itemDataView.lostCoin;
		}


		var ret = nextNowCoinCount >= 0;
		if (!ret && errorAlphaTo != null)
		{
			lblError.SetLabel(MST_MESSAGE.LIVE.ASSIST_ERROR);
			errorAlphaTo.SetActive(true);
			errorAlphaTo.SetAlphaTo(1f);
		}

		return ret;
	}

	public void OnPushError()
	{
		errorAlphaTo.SetAlphaTo(0f, _ => errorAlphaTo.SetActive(false));
	}

	/// <summary>
	/// 使用切り替えの時の処理
	/// </summary>
	/// <param name="itemDataView">Item data view.</param>
	void OnTapedAssistItem(AssistItemDataView itemDataView)
	{
		var assistData = itemDataView.assistData;

		// Activating an item deactivates every other item of the same type, so at most one per
		// type stays active.
		if (itemDataView.isActive)
		{
			foreach (var dataView in makedDataViewList)
			{
				if (assistData.itemId != dataView.assistData.itemId
					&& assistData.itemType == dataView.assistData.itemType)
				{
					dataView.SetItemActive(false);
				}
			}
			lblSelectItemDescription.SetLabel(assistData.comment);
		}
		else
		{
			lblSelectItemDescription.SetLabel(MST_MESSAGE.LIVE.DEFAULT_ASSIST_DESCRIPTION);
		}

		// カウントアップ
		int nowUseCoin = Cache.user.param.gameCoin;

		foreach (var dataView in makedDataViewList)
		{
			if (dataView.isActive && dataView.userItemCount <= 0)
			{
				nowUseCoin -= dataView.lostCoin;
			}
		}

		// Example: with 100 shown, activating a 20-coin item counts from 100 to 80, and 80 becomes
		// the next starting point.
		cntLblNowUseCoin.InitCountUp(preCoinCount, nowUseCoin);
		preCoinCount = nowUseCoin;
	}

	public void ChangeToggleValue()
	{
		if (toggleNotAlwaysCheck)
		{
			Cache.kvsUser.isAlwaysCheckAssistItem = !toggleNotAlwaysCheck.value;
		}
	}

	public void OnPushHelp()
	{
		helpImageView.SetActive(true);
		if (helpImageView != null)
		{
			helpImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ASSIST_ITEM_HELP], false);
		}
		if (alphaTo != null)
		{
			alphaTo.ForceAlpha(0);
			alphaTo.SetAlphaTo(1);
		}
	}

	public void OnPushHelpEnd()
	{
		if (alphaTo != null)
		{
			alphaTo.ForceAlpha(1);
			alphaTo.SetAlphaTo(0, _alp => helpImageView.SetActive(false));
		}
		else
		{
			helpImageView.SetActive(false);
		}
	}

	public void OnTweenEnd()
	{
		helpImageView.SetActive(false);
	}

	/// <summary>
	/// Ignored unless the dialog is showing; owned and paid active items both go into the list.
	/// </summary>
	public override void OnDecideButton()
	{
		if (!IsShowing)
		{
			return;
		}

		var list = new List<MstAssistItemData>();

		foreach (var dataView in makedDataViewList)
		{
			if (dataView.isActive)
			{
				list.Add(dataView.assistData);
			}
		}

		if (decideAction != null)
		{
			decideAction.Invoke(list);
		}
	}
}
