/*
 * Lists the upcoming scout pick-ups named by pick-ups that are being held now. Start gathers the
 * next IDs of every held pick-up and then either shows the empty state or loads one view per entry
 * under tblGroup. The modal's animator stays frozen until the layout steps scheduled for later
 * frames have run.
 */
using System.Collections.Generic;
using UnityEngine;

public class PickUpAnnounceModalController : ModalController
{
		public GameObject objShadow;
		public UITable tblParent;
		public UITable tblGroup;
		public UIScrollView scrollView;
		public GameObject objAttention;
		public UILabel lblAttention;
		private IDictionary<int, MstScoutPickUpData> nextPickUpDatas = new Dictionary<int, MstScoutPickUpData> ();

		public void Start ()
		{
				// The animation is paused so the modal does not play while the tables are still
				// unpositioned; it resumes four frames later.
				animatorModal.speed = 0f;

				UtilComponent.SetLabel (lblAttention, MST_MESSAGE.SCOUT_PICKUP_ATTENTION);

				// 配信中か配信予定のピックアップの next のみの表示
				foreach (var msts in Cache.mst.scoutPickUpData) {
						if (msts.Value.isHoldingPickUp ()) {
								foreach (var scoutPickUpIds in msts.Value.nextScoutPickUpIdsList) {
										// An ID listed as next by two held pick-ups is added only
										// once, and IDs missing from the master cache are skipped.
										if (!nextPickUpDatas.ContainsKey (scoutPickUpIds) && Cache.mst.scoutPickUpData.ContainsKey (scoutPickUpIds)) {
												nextPickUpDatas.Add (scoutPickUpIds, Cache.mst.scoutPickUpData [scoutPickUpIds]);
										}
								}
						}
				}

				// With no upcoming pick-ups, the shadow is shown and the attention notice is
				// hidden instead of building views.
				if (nextPickUpDatas.Count == 0) {
						UtilComponent.SetActive (objShadow, true);
						UtilComponent.SetActive (objAttention, false);
				} else {
						CreateNextPickUpData ();
				}

				// The table group, the parent table and the scroll reset are each delayed two
				// frames so the views loaded in Start exist before layout runs.
				CallbackWaitForFrame (() => {
						tblGroup.Reposition ();
				}, 2);

				CallbackWaitForFrame (() => {
						tblParent.Reposition ();
				}, 2);


				CallbackWaitForFrame (() => {
						scrollView.ResetPosition ();
				}, 2);

				// Resuming at frame four comes after the layout work scheduled at frame two.
				CallbackWaitForFrame (() => {
						animatorModal.speed = 1f;
				}, 4);
	
		}

		private void CreateNextPickUpData ()
		{
				foreach (var t in nextPickUpDatas.Values) {
							var dataView = PrefabBehaviour.Load<PickUpAnnounceDataView> (PREFAB_PATH.PARTS.SCOUT_CATALOG.SCOUT_NEXT_PICKUP_VIEW, tblGroup.transform);
							dataView.Init (t);
							dataView.ViewWillApper (null);
				}
		}
}
