/*
 * Gathers the next pick-ups of every cached pick-up that isHoldingPickUp reports as held, and
 * lists each one once as a PickUpAnnounceDataView row under tblGroup. When nothing is found it
 * shows the shadow and hides the attention object instead of building rows. Either way, the tables
 * and scroll view are laid out again two frames later.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 次回ピックアップ予告ダイアログ: the "next" pick-ups of every pick-up now being held.
/// </summary>
public class PickUpAnnounceDialogController : BaseDialogController
{
	public GameObject objShadow;
	public UITable tblParent;
	public UITable tblGroup;
	public UIScrollView scrollView;
	public GameObject objAttention;
	public UILabel lblAttention;
	/// <summary>
	/// Keyed by pick-up id, so an id named by several held pick-ups is added only once; emptied at
	/// the start of each appearance.
	/// </summary>
	private IDictionary<int, MstScoutPickUpData> nextPickUpDatas = new Dictionary<int, MstScoutPickUpData>();

	public override string Path
	{
		get { return "Prefabs/Dialog/PickUpAnnounceDialog"; }
	}

	protected override void ViewActionWillApper()
	{
		UtilComponent.SetLabel(lblAttention, MST_MESSAGE.SCOUT_PICKUP_ATTENTION);

		// 配信中か配信予定のピックアップの next のみの表示
		nextPickUpDatas.Clear();
		foreach (var msts in Cache.mst.scoutPickUpData) {
			if (msts.Value.isHoldingPickUp()) {
				foreach (var scoutPickUpIds in msts.Value.nextScoutPickUpIdsList) {
					// Skips ids already collected and ids missing from the master, so a next id
					// with no master entry adds no row.
					if (!nextPickUpDatas.ContainsKey(scoutPickUpIds) && Cache.mst.scoutPickUpData.ContainsKey(scoutPickUpIds)) {
						nextPickUpDatas.Add(scoutPickUpIds, Cache.mst.scoutPickUpData[scoutPickUpIds]);
					}
				}
			}
		}

		if (nextPickUpDatas.Count == 0) {
			UtilComponent.SetActive(objShadow, true);
			UtilComponent.SetActive(objAttention, false);
		} else {
			CreateNextPickUpData();
		}

		// Rows exist after two frames; lay them out before the dialog opens.
		CallbackWaitForFrame(() => {
			tblGroup.Reposition();
			tblParent.Reposition();
			scrollView.ResetPosition();
		}, 2);

		base.ViewActionWillApper();
	}

	private void CreateNextPickUpData()
	{
		// Rows are added in the dictionary's enumeration order, and this method does not remove
		// rows already under tblGroup.
		foreach (var t in nextPickUpDatas.Values) {
			var dataView = PrefabBehaviour.Load<PickUpAnnounceDataView>(PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_NEXT_PICKUP_VIEW, tblGroup.transform);
			dataView.Init(t);
			dataView.ViewWillApper(null);
		}
	}
}
