/*
 * Confirms a purchase, showing the item name and a link to the Android payment terms. The label
 * defaults to the melody star name. When a cureItem option is passed, the label shows that item's
 * name and the terms link is hidden. OnASCT replaces this modal with the terms text and reopens
 * this modal when that text is closed.
 */
using UnityEngine;
public class PurhaseCheckModalController : ModalController
{
		public GameObject objASCT;
		public UILabel lblItemName;
	
		protected override void ViewActionWillApper ()
		{
				// メロディスター名称の表示
				UtilComponent.SetLabel (lblItemName, MESSAGE_DEFINE.ITEM.MELODY_STAR_NAME);

				// パラメータ有・アイテムの購入の場合は購入項目にアイテム名を表示する
				if (modalDispOpt.option.ContainsKey ("cureItem")) {
						// The cureItem option must hold a MstCureItemData; the cast fails for any
						// other type.
						var mstCureItemData = (MstCureItemData)modalDispOpt.option ["cureItem"];
						UtilComponent.SetLabel (lblItemName, mstCureItemData.itemName);
						UtilComponent.SetActive (objASCT, false);
				}

				base.ViewActionWillApper ();
		}

		/// アンドロイド決済端末での規約
		public void OnASCT ()
		{
				AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);

				AppMgrs.scene.HideModal (false, () => {
						var option = new ModalDisplayOption (PREFAB_PATH.MODAL.SCROLL_TEXT_MODAL);
						option.option ["message"] = MST_CONFING.ASCT_ANDROID;
						option.action [BTN_TYPE.CANCEL] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.DONE, (modalDispOpt) => {
								// 元のモーダルを再表示する
								AppMgrs.scene.HideModal (false, () => {
										// this.modalDispOpt is this modal's own saved option, not
										// the lambda parameter of the same name, so the
										// confirmation is restored as it was first shown.
										AppMgrs.scene.ShowModal (this.modalDispOpt, false, true);});
						});
						
						// UX/SE有り
						AppMgrs.scene.ShowModal (option, false, true);
				});

		}
}
