/*
 * Shows one bingo grid cell in a modal. The option opens the grid prefab with the cell data and
 * the random and effect selection flags. The controller draws the cell in its inactive status with
 * those flags before running the base appearance step.
 */
using UnityEngine;

public class EventBingoGridModalDisplayOption : ModalDisplayOption {

	public MstEventBingoGridData gridData { get; private set; }

	public bool isRandomSelect;
	public bool isEffectSelect;

	public EventBingoGridModalDisplayOption(MstEventBingoGridData gridData, bool isRandomSelect, bool isEffectSelect) : base(PREFAB_PATH.MODAL.EVENT_BINGO_GRID_MODAL) {
		this.gridData = gridData;
		this.isRandomSelect = isRandomSelect;
		this.isEffectSelect = isEffectSelect;
	}
}

public class EventBingoGridModalController : ModalController {
	public EventBingoGridDataView gridDataView;

	protected override void ViewActionWillApper() {
		EventBingoGridModalDisplayOption modalOpt = modalDispOpt as EventBingoGridModalDisplayOption;

		if(gridDataView != null) {
			gridDataView.InitBingoList(modalOpt.gridData, APP_DEFINE.EVENT.BINGO_GRID_STATUS.UNACTIVE, modalOpt.isRandomSelect, modalOpt.isEffectSelect);
		}

		//アクションの指定が済んで表示されてからボタン無効処理を行わないとあらぬ挙動を示す
		base.ViewActionWillApper();
	}
}
