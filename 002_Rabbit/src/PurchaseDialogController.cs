/// <summary>
/// 購入ダイアログコントローラー: the shop list from open_shop_data (SetData), one row per shop
/// entry; a row that is not locked starts the purchase.
/// </summary>
public class PurchaseDialogController : BaseDialogController
{
	#region SerializeField
	public UIGrid list;
	#endregion

	#region プロパティ
	public override string Path
	{
		get { return "Prefabs/Dialog/PurchaseDialog"; }
	}
	#endregion

	#region インスタンス変数
	private AppData shopList;	// open_shop_data
	#endregion

	#region メソッド
	/// <summary>
	/// Takes args[0] as the shop list; it must be set before the dialog appears, because
	/// ViewActionWillApper builds the rows from it.
	/// </summary>
	public override DialogController SetData(params object[] args)
	{
		shopList = GetArgs<AppData>(0, args);
		return this;
	}

	protected override void ViewActionWillApper()
	{
		InstantiateList(shopList);
		base.ViewActionWillApper();
	}

	/// ショップ一覧
	private void InstantiateList(AppData shopList)
	{
		// The old rows are cleared even when the list is null, so a missing list leaves an empty
		// grid.
		UtilComponent.DestroyChildren(list.gameObject);
		if (shopList == null) return;

		foreach (AppData shopData in shopList) {
			// Every shop_id must exist in Cache.mst.shop; lock_flg equal to 1 sets isLock on the
			// master entry taken from the cache.
			var data = Cache.mst.shop[(int)shopData["shop_id"]];
			data.isLock = (int)shopData["lock_flg"] == 1;
			// The priority becomes the name suffix of the row object.
			var itemView = PrefabBehaviour.Load<ShopDataView>(PREFAB_PATH.PARTS.SHOP.SHOP_DATA_VIEW, list.gameObject.transform, data.priority.ToString());

			itemView.SetItemLabel(data);
			itemView.InitBtn(itemView.btn, OnPurchase);

			itemView.ViewWillApper();
		}

		list.Reposition();
	}

	// 購入
	private void OnPurchase(BaseDataView data)
	{
		var shopData = data as ShopDataView;
		// A locked row does nothing; otherwise the rows are destroyed and the dialog hidden before
		// the purchase request starts.
		if (shopData.shopData.isLock)
			return;

		ShopListDestroy();
		AppMgrs.purchase.RequestShopTransactionPrepareIndex(shopData.shopData);
	}

	/// 決済方法の記載の表示
	public void OnSettlement()
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		// This dialog hides before the settlement text opens; closing that text calls
		// PurchaseStart.
		Hide();
		DialogManager.Show<ScrollTextDialogController>(false)
			.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
			.SetData(ScrollTextDialogController.DisplayType.Type1)
			.SetMessage(MST_MESSAGE.USER_TERM.SETTLEMENT_ANDROID_TEXT)
			.SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.DONE, (object[] _) => {
				AppMgrs.purchase.PurchaseStart();
			});
	}

	// ショップリストの破棄
	public void ShopListDestroy()
	{
		UtilComponent.DestroyChildren(list.gameObject);
		Hide();
	}
	#endregion
}
