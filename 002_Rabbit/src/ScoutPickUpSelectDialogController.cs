/*
 * SetData copies the offered pick-ups and keeps the current selection. On appearance the grid is
 * rebuilt with one combined button holding every offer, followed by one button per offer, and the
 * button matching the selection is coloured. A tap while the dialog is showing passes that
 * button's list to decideAction and hides the dialog.
 */
using System.Collections.Generic;

/// <summary>
/// スカウトのピックアップ選択ダイアログ: SetData(開催中のピックアップ, 選択中のピックアップ). The
/// first button holds every offer, then one button per offer; the decide action gets the chosen
/// button's list (args[0]).
/// </summary>
public class ScoutPickUpSelectDialogController : BaseDialogController
{
	public UIGrid gridPickUpButton;

	private List<PickUpButtonDataView> pickUpButtonDataViewList = new List<PickUpButtonDataView>();
	private List<MstScoutPickUpData> pickUpList = new List<MstScoutPickUpData>();
	private List<MstScoutPickUpData> selectPickUpList = new List<MstScoutPickUpData>();

	public override string Path
	{
		get { return "Prefabs/Dialog/ScoutPickUpSelectDialog"; }
	}

	public override DialogController SetData(params object[] args)
	{
		var pickUps = GetArgs<IEnumerable<MstScoutPickUpData>>(0, args);
		// Copied into a new list, so later changes to the caller's sequence do not change the
		// buttons; null becomes an empty list.
		pickUpList = pickUps != null ? new List<MstScoutPickUpData>(pickUps) : new List<MstScoutPickUpData>();
		selectPickUpList = GetArgs<List<MstScoutPickUpData>>(1, args) ?? new List<MstScoutPickUpData>();
		return this;
	}

	protected override void ViewActionWillApper()
	{
		UtilComponent.DestroyChildren(gridPickUpButton.gameObject);
		// Only the per-offer buttons are kept here; the combined button lives in the local add.
		pickUpButtonDataViewList.Clear();

		var add = PrefabBehaviour.Load<PickUpButtonDataView>(PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_CATALOG_SELECT_PICKUP_VIEW, gridPickUpButton.transform);
		add.Init(pickUpList);
		add.InitBtn(add.buttonComponent, SelectedPickUp);
		add.ViewWillApper();

		foreach (var pickUp in pickUpList) {
			var pickUps = new List<MstScoutPickUpData>();
			pickUps.Add(pickUp);

			var addData = PrefabBehaviour.Load<PickUpButtonDataView>(PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_CATALOG_SELECT_PICKUP_VIEW, gridPickUpButton.transform);
			pickUpButtonDataViewList.Add(addData);
			addData.Init(pickUps);
			addData.InitBtn(addData.buttonComponent, SelectedPickUp);
			addData.ViewWillApper();
		}

		// More than one selected offer means the combined choice is active.
		if (selectPickUpList.Count > 1) {
			add.SetSelectedColor(true);
		} else if (selectPickUpList.Count == 1) {
			// With exactly one selected, the per-offer button whose single pick-up id matches is
			// coloured; with none selected, no button is.
			foreach (var p in pickUpButtonDataViewList) {
				if (p.pickUpData[0].scoutPickUpId == selectPickUpList[0].scoutPickUpId) {
					p.SetSelectedColor(true);
				}
			}
		}

		gridPickUpButton.Reposition();
		base.ViewActionWillApper();
	}

	private void SelectedPickUp(BaseDataView baseDataView)
	{
		PickUpButtonDataView pickUp = baseDataView as PickUpButtonDataView;
		// Taps arriving after the dialog stops showing, such as a second tap after Hide, are
		// ignored.
		if (!IsShowing) return;
		if (null != decideAction)
		{
			// The argument is the whole list the button holds: every offer for the combined
			// button, a single entry otherwise.
			decideAction(pickUp.pickUpData);
		}
		Hide();
	}
}
