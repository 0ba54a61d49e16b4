/*
 * Shows the lineup of an event box gacha. SetData takes the gacha master record, and preparation
 * fills the title and description labels and builds the list. ChangeStep picks which step records
 * to show, then CreateList rebuilds the grid from them. The Next and Back buttons move the stored
 * step number by one and rebuild.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EventBoxGachaLineupDialogController : BaseDialogController
{
	/*定数宣言、フィールド定義---------------------------------------------------------*/
	[SerializeField] private DataViewListComponent dataListView;
	[SerializeField] private UIGrid grid;
	[SerializeField] private UIScrollView scrollView;
	[SerializeField, DisplayName("BOX名")] private UILabel boxNameLabel;
	[SerializeField, DisplayName("説明")] private UILabel descriptionLabel;

	private List<MstEventBoxGachaStepData> dispItemList;
	private MstEventBoxGachaData gachaData;
	private int _stepId;

	/*初期化処理-------------------------------------------------------*/
	/// <summary>URLパス</summary>
	public override string Path { get { return "Prefabs/Dialog/Event/EventBoxGachaLineupDialog"; }}

	public override DialogController SetData(params object[] args) {
		this.gachaData = this.GetArgs<MstEventBoxGachaData>(0, args);
		return this;
	}

	override protected void ViewActionPrep() {

		// Only the title formatting is wrapped, so a failure while formatting the title is logged
		// instead of stopping preparation.
		try {
			UtilComponent.SetLabel(this.boxNameLabel, string.Format(MST_MESSAGE.BOX_GACHA.LINEUP_MODAL_TITLE, this.gachaData.name));
		} catch (System.Exception e) {
			AppDebug.LogError(e.Message);
		}
		UtilComponent.SetLabel(this.descriptionLabel, this.gachaData.description);

		this.ChangeStep();
		this.ViewPreped();
	}
	
	// 表示時
	override protected void ViewActionWillApper() {
		base.ViewActionWillApper();
	}
	
	/// <summary>リスト生成.</summary>
	private void CreateList() {

		// Returns when ChangeStep has not yet built a list, leaving the grid as it is.
		if (this.dispItemList == null) {
			return;
		}
		var prefab = UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.EVENT.EVENT_BOX_GACHA_LINUP_DATA_VIEW);
		// 前のリストを消してから作る
		UtilComponent.DestroyChildren(this.grid.gameObject);
		foreach (var stepInfo in this.dispItemList) {

			// リスト生成
			var go = Syrobex.ObjectManager.Instantiate(prefab, this.grid.transform);

			var view = go.GetComponent<EventBoxGachaLineupDataView>();
			view.SetData(stepInfo);
			view.ViewWillApper();
		}
	}

	/// <summary>
	/// A step record is kept when any item in the item dictionary keyed by its eventBoxGachaDataId
	/// has isReset set; records with no such item are left out. The stepId argument is stored in
	/// _stepId but takes no part in this filter.
	/// </summary>
	private void ChangeStep(int stepId = 1)
	{
		this._stepId = stepId;
		if (this.gachaData == null){return;}
		
		this.dispItemList = new List<MstEventBoxGachaStepData>();
		var _stepData = Cache.mst.GetEventBoxGachaStepDictionary(this.gachaData.id);
		foreach (var stepInfo in _stepData)
		{
			var isPickup = false;
			var _itemData = Cache.mst.GetEventBoxGachaItemDictionary(stepInfo.Value.eventBoxGachaDataId);
			foreach (var itemInfo in _itemData)
			{
				if (itemInfo.Value.isReset)
				{
					isPickup = true;
				}
			}

			if (isPickup)
			{
				this.dispItemList.Add(stepInfo.Value);
			}
		}
		
		this.CreateList();
	}

	public void OnNextButton()
	{	
		ChangeStep(++_stepId);
	}

	public void OnBackButton()
	{
		ChangeStep(--_stepId);
	}

}
