/*
 * Pause dialog for the running mini-game. Start parses the "score", "item_count" and
 * "sub_item_count" options as strings into ints, shows them with group separators such as 12345 as
 * 12,345, then calls base.ViewActionPrep. OnExit opens a confirm modal on top: its done button
 * returns to the run-game title panel, and its cancel button only releases the lock.
 */
using UnityEngine;

public class RunGamePauseModal : ModalController {

	private const string COUNT_FORMAT = "{0:#,0}";

	//ベストスコア
	public UILabel lblBestScore;
	//収集アイテム数
	public UILabel lblItemCount;
	//収集衣装数
	public UILabel lblSubItemCount;

	public void Start () {
		// The option values must be numeric strings, since int.Parse throws on null or non-numeric
		// text.
		UtilComponent.SetLabel (lblBestScore, string.Format (COUNT_FORMAT, int.Parse (((string)modalDispOpt.option ["score"]))));
		UtilComponent.SetLabel (lblItemCount, string.Format (COUNT_FORMAT, int.Parse (((string)modalDispOpt.option ["item_count"]))) + "個");
		UtilComponent.SetLabel (lblSubItemCount, string.Format (COUNT_FORMAT, int.Parse (((string)modalDispOpt.option ["sub_item_count"]))) + "個");
		base.ViewActionPrep ();
	}

	public void OnExit(){
		// The isProcess guard and ProcessIncrement block repeated taps. Only the cancel callback's
		// ProcessDecrement unlocks it, while done leaves the scene.
		if (isProcess) return;
		ProcessIncrement ();
		ModalDisplayOption modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.RUN_GAME_MESSAGE, false);
		modalDispOpt.option["message"] = "諦めてTAMAKI THE RUNの\nタイトルに戻りますか？\n\n[F995B9FF]※諦めた場合、スコア・獲得アイテム\nプレイ回数は反映されません。";
		modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(
			MESSAGE_DEFINE.BUTTON.DONE,
			APP_DEFINE.SE_ID.DONE,
			(ModalDisplayOption _modalDispOpt) => {
				AppMgrs.scene.Next(new RunGameDisplayOption(), new RunGameTitlePanelDisplayOption(), true);
			}
		);
		modalDispOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(
			MESSAGE_DEFINE.BUTTON.CANCEL,
			APP_DEFINE.SE_ID.CANCEL,
			(ModalDisplayOption _modalDispOpt) => {
				//戻る
				ProcessDecrement ();
			}
		);
		AppMgrs.scene.ShowModal(modalDispOpt, true, true);
		return;
	}
}
