/*
 * For a bingo grid cell whose achievement is collecting an item, shows how many of the item are
 * needed and how many the user holds. Other achievement types leave both labels as they are.
 */
using UnityEngine;

public class EventBingoGridConfilmModalDisplayOption : ModalDisplayOption {
	public MstEventBingoGridData gridData { get; private set; }

	public EventBingoGridConfilmModalDisplayOption(MstEventBingoGridData gridData) : base(string.Empty) {
		this.gridData = gridData;
	}
}

public class EventBingoGridConfilmModalController : ModalController {
	public UILabel lblNeedValue;
	public UILabel lblUseValue;

	protected override void ViewActionPrep() {
		base.ViewActionPrep();

		Init();
	}

	public void Init() {
		EventBingoGridConfilmModalDisplayOption modalOpt = modalDispOpt as EventBingoGridConfilmModalDisplayOption;
		MstEventBingoGridData gridData = modalOpt.gridData;
		if(gridData.achievementType == APP_DEFINE.EVENT.BINGO_ARCHIVEMENT_TYPE.COLLECT_ITEM) {
			// achievementId is a key into the event item master. The resulting itemId is a key
			// into the user holdings, which must contain an entry for it.
			MstEventItemData eventItemData = Cache.mst.eventItem[gridData.achievementId];
			UtilComponent.SetLabel(lblNeedValue, string.Format("{0}個", gridData.achievementQuantity));
			UtilComponent.SetLabel(lblUseValue, string.Format("{0}個", BingoEventData.instance.userItemHaving[eventItemData.itemId].itemCount));
		}
	}
	
}
