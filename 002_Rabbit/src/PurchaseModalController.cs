
/// <summary>
/// Shows the shop list passed in the shopList option and handles purchases. Each entry looks up its
/// master shop record by shop_id and marks it locked when lock_flg equals 1, changing that cached
/// record. It then loads a view named by the record's priority and wires it to OnPurchase. Tapping
/// a locked entry does nothing; otherwise the list is destroyed, the modal hidden and a transaction
/// prepare request sent. OnSettlement hides this modal, shows the settlement text, and starts the
/// purchase flow when that text is closed.
/// </summary>
public class PurchaseModalController : ModalController
{
		public UIGrid list;

		protected override void ViewActionPrep ()
		{
				var response = (AppData)modalDispOpt.option ["shopList"];
				InstantiateList (response);
		}

		/// ショップ一覧
		private void InstantiateList (AppData shopList)
		{
				UtilComponent.DestroyChildren (list.gameObject);
		
				foreach (AppData shopData in shopList) {
						var data = Cache.mst.shop [(int)shopData ["shop_id"]];
						data.isLock = (int)shopData ["lock_flg"] == 1;
						var itemView = PrefabBehaviour.Load<ShopDataView> (PREFAB_PATH.PARTS.SHOP.SHOP_DATA_VIEW, list.gameObject.transform, data.priority.ToString ());
				
						itemView.SetItemLabel (data);
						itemView.InitBtn (itemView.btn, OnPurchase);
		
						itemView.ViewWillApper ();
				}
				
				list.Reposition ();
				ViewPreped ();
		}

		// 購入
		private void OnPurchase (BaseDataView data)
		{
				var shopData = data as ShopDataView;
				if (shopData.shopData.isLock)
						return;
		
				ShopListDestroy ();
				AppMgrs.purchase.RequestShopTransactionPrepareIndex (shopData.shopData); 
		}

		/// 決済方法の記載の表示
		public void OnSettlement ()
		{
				AppMgrs.scene.HideModal (modalDispOpt.IsSystemModal, () => {
						var option = new ModalDisplayOption (PREFAB_PATH.MODAL.SCROLL_TEXT_MODAL);
						option.option ["message"] = MST_CONFING.SETTLEMENT_ANDROID;
						option.action [BTN_TYPE.CANCEL] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.DONE, (modalDispOpt) => {
								AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);
								AppMgrs.purchase.PurchaseStart ();
						});
												
						// UX/SE有り
						AppMgrs.scene.ShowModal (option, false, true);
				});
				AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);
	
		}

		// ショップリストの破棄
		public void ShopListDestroy ()
		{
				UtilComponent.DestroyChildren (list.gameObject);
				HideModal ();
	
		}
}
