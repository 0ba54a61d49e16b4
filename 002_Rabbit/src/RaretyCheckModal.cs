/*
 * Lists the rarer characters chosen for sale so the user can confirm them. The characters come
 * from the optional selectchara list, and each is shown with its level and with touches turned
 * off.
 */
using System.Collections.Generic;
using static APP_DEFINE.SORT;

public class RaretyCheckModal : ModalController
{
		public UIGrid charaGrid;
		
		protected override void ViewActionWillApper ()
		{
				UtilComponent.SetLabel (lblTitle, MESSAGE_DEFINE.CHARA.SALE_SR_MESSAGE);
		
				var selectCards = new List<UserCharaData> ();
				if (modalDispOpt.option.ContainsKey ("selectchara")) {
						selectCards = (List<UserCharaData>)modalDispOpt.option ["selectchara"];
				}
				
				// List.Sort works in place, so the list held in the option is reordered too.
				// Subtracting a from b puts higher rareId first, so 5, 3, 4 become 5, 4, 3.
				selectCards.Sort ((a, b) => {
						return b.mstChara.rareId - a.mstChara.rareId;
				});
				
				
				for (var i = 0; i < selectCards.Count; i++) {
						var userChara = selectCards [i];
						// Only rareId values above 2 are shown; entries with 1 or 2 are skipped
						// but stay in the list.
						if (userChara.mstChara.rareId > 2) {
								var charaDataView = PrefabBehaviour.Load<CharaDataView> (PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, charaGrid.transform);
								charaDataView.Init (userChara);
								UtilComponent.SetLabel (charaDataView.lblSortLv, "Lv." + SortLogic.GetSortInfoValue (CARD_SORT_TYPE.LEVEL, userChara));
								UtilComponent.SetActive (charaDataView.lblSortLv, true);
								// 売却したキャラ達は触らせないように
								UtilComponent.SetBoxCollider (charaDataView.cardBoxCollider, false);
								charaDataView.ViewWillApper ();
						}
				}
		
				charaGrid.Reposition ();
		
				base.ViewActionWillApper ();
		}
}
