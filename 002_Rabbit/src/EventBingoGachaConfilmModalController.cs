/*
 * Shows the confirmation step for a bingo gacha draw. The display option carries the gacha master
 * data, the user's item data and the draw count. The controller passes the first two to the gacha
 * view and shows the total item cost before the base appearance step runs.
 */
using UnityEngine;

public class EventBingoGachaConfilmModalDisplayOption : ModalDisplayOption {
	public MstEventBingoGachaData gachaData { get; private set; }
	public UserEventItemData eventItemData { get; private set; }
	public int count { get; private set; }

	public EventBingoGachaConfilmModalDisplayOption(MstEventBingoGachaData gachaData, UserEventItemData eventItemData, int count) : base(string.Empty) {
		this.gachaData = gachaData;
		this.eventItemData = eventItemData;
		this.count = count;
	}
}

public class EventBingoGachaConfilmModalController : ModalController {
	public EventGachaDataView gachaDataView;
	public UILabel lblUseItemCount;

	protected override void ViewActionWillApper() {
		EventBingoGachaConfilmModalDisplayOption modalOpt = modalDispOpt as EventBingoGachaConfilmModalDisplayOption;

		if(gachaDataView != null) {
			gachaDataView.InitGachaDataView(modalOpt.gachaData, modalOpt.eventItemData);
		}

		// The cost is the per-draw quantity times the draw count; for example, 3 items per draw
		// and 10 draws shows ×30.
		UtilComponent.SetLabel(lblUseItemCount, string.Format("×{0}", modalOpt.gachaData.useItemQuantity * modalOpt.count));

		//アクションの指定が済んで表示されてからボタン無効処理を行わないとあらぬ挙動を示す
		base.ViewActionWillApper();
	}
}
