/*
 * Pick-up selector for scouting. It builds one combined button holding every pick-up from
 * "pickUpDatas", then one button per pick-up, all under the grid. The current choice in
 * "selectPickUp" is highlighted: the combined button when that list has more than one entry,
 * otherwise the single button with the matching scoutPickUpId. Tapping any button passes that
 * button's pick-up list to pickUpDataCallback and closes the modal.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScoutPickUpSelectModalController : ModalController {
	public UIGrid gridPickUpButton;

	private List<PickUpButtonDataView> pickUpButtonDataViewList = new List<PickUpButtonDataView>();

	public ScoutPickUpSelectModalDisplayOption scoutModalDispOpt {
		get { return prefabDispOpt as ScoutPickUpSelectModalDisplayOption; }
	}

	protected override void ViewActionPrep(){

		var arrayList = (ICollection<MstScoutPickUpData>) scoutModalDispOpt.option ["pickUpDatas"];
		var pickUpList = new List<MstScoutPickUpData> ( arrayList );
		var selectPickUpList = (List<MstScoutPickUpData>) scoutModalDispOpt.option["selectPickUp"];

		var add = PrefabBehaviour.Load<PickUpButtonDataView> (PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_CATALOG_SELECT_PICKUP_VIEW, gridPickUpButton.transform);
		add.Init (pickUpList);
		add.InitBtn (add.buttonComponent, SelectedPickUp);
		add.ViewWillApper ();

		foreach (var pickUp in arrayList) {

			var pickUps = new List<MstScoutPickUpData> ();
			pickUps.Add (pickUp);

			var addData = PrefabBehaviour.Load<PickUpButtonDataView> (PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_CATALOG_SELECT_PICKUP_VIEW, gridPickUpButton.transform);
			// Only single-pick-up buttons go into this list, so the id match below never looks at
			// the combined button.
			pickUpButtonDataViewList.Add (addData);
			addData.Init (pickUps);
			addData.InitBtn (addData.buttonComponent, SelectedPickUp);
			addData.ViewWillApper ();
		}

		if( selectPickUpList.Count > 1){
			add.SetSelectedColor(true);
		}else{
			foreach(var p in pickUpButtonDataViewList){
				if(p.pickUpData[0].scoutPickUpId == selectPickUpList[0].scoutPickUpId){
					p.SetSelectedColor(true);
				}
			}
		}

		gridPickUpButton.Reposition ();
		ViewPreped ();
	}

	private void SelectedPickUp( BaseDataView baseDataView ){
		PickUpButtonDataView pickUp = baseDataView as PickUpButtonDataView;
		scoutModalDispOpt.pickUpDataCallback (pickUp.pickUpData);
		HideModal ();
	}
}
