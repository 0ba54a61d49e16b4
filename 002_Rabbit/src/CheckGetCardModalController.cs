/// <summary>
/// Confirms spending scout points on one character, then either opens the card-get panel or
/// refuses. The scout data, point cost and character come in through the display option and are
/// read once when the modal prepares. Init then fills in the confirmation text and the point
/// balances before and after. OnScout checks the cached pickup master data against the pickups
/// recorded in the scout data before moving on.
/// </summary>
public class CheckGetCardModalController : ModalController {
	public UILabel lblConfirmation;
	public UILabel lblHaveSP;
	public UILabel lblRemainSP;

	private ScoutDetailData scoutData;
	private int useSP;
	private MstScoutCharaData scoutCharaData;

	protected override void ViewActionPrep() {
		this.scoutData = (ScoutDetailData)this.modalDispOpt.option["scoutData"];
		this.useSP = (int)this.modalDispOpt.option["useSP"];
		this.scoutCharaData = (MstScoutCharaData)this.modalDispOpt.option["scoutCharaData"];
		this.Init();
		this.ViewPreped();
	}

	/// <summary>
	/// 初期化処理
	/// </summary>
	private void Init() {

		UtilComponent.SetLabel(this.lblConfirmation,
			string.Format(MESSAGE_DEFINE.SCOUT_CATALOG.CHECK_MODAL_ATTENTION_TEXT, this.useSP, this.scoutCharaData.mChara.mstCharaRare.name, this.scoutCharaData.mChara.name));
		UtilComponent.SetLabel(this.lblHaveSP,
			string.Format(MESSAGE_DEFINE.SCOUT_CATALOG.SCOUT_WHITE_SP, this.scoutData.haveSP));
		UtilComponent.SetLabel(this.lblRemainSP,
			string.Format(MESSAGE_DEFINE.SCOUT_CATALOG.SCOUT_PINK_SP, this.scoutData.haveSP - this.useSP));
	}

	public void OnScout() {

		// スカウトできるかの確認処理

		// 指定されたキャラクターがピックアップにいて指定されたピックアップを引いていない場合
		bool isSuccessScout = true;
		foreach (var item in Cache.mst.scoutPickUpData) {
			// Scouting is refused when a pickup currently being held lists this character but is
			// absent from the scout data's held pickups.
			if (item.Value.isHoldingPickUp() && !this.scoutData.holdingPickUpDatas.ContainsKey(item.Value.scoutPickUpId) && item.Value.scoutPickUpCharaIdsDict.ContainsKey(this.scoutCharaData.charaId)) {
				isSuccessScout = false;
				break;
			}
		}
		if (isSuccessScout) {
			// どのスカウトで当たったピックアップなのか判定するためにベースIDを取得
			int baseScoutPickUpId = 0;
			foreach (var item in this.scoutData.holdingPickUpDatas.Values) {
				// If several held pickups list the character, the last one visited wins; if none
				// do, the id stays 0.
				if (item.scoutPickUpCharaIdsDict.ContainsKey(this.scoutCharaData.mChara.charaId)) {
					baseScoutPickUpId = item.scoutPickUpId;
				}
			}

			PanelDisplayOption panelDispOpt = new ScoutCatalogGetCardPanelDisplayOption(baseScoutPickUpId, scoutCharaData);
			AppMgrs.scene.Next(panelDispOpt);
		} else {
			ModalDisplayOption modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.BUTTON_STANDARD);
			modalDispOpt.option["message"] = MESSAGE_DEFINE.MODAL.CAN_NOT_SCOUT_CHARA;
			modalDispOpt.option[APP_DEFINE.MODAL.BUTTON_TYPE_FORMAT] = APP_DEFINE.MODAL.BUTTON_TYPE.ONE;
			// The single Yes button sends the user back to the scout catalog page.
			modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, delegate(ModalDisplayOption _goTopPage) {
				PageDisplayOption dispOpt = new ScoutCatalogPageDisplayOption();
				AppMgrs.scene.Next(dispOpt, true);
			});
			AppMgrs.scene.ShowModal(modalDispOpt);
		}
	}
}
