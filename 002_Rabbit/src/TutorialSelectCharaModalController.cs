/*
 * Character confirmation modal. From the required mstCharaData option it loads a card image under
 * trImageRoot and sets the name label. It fills the decide text with the profile name and
 * initializes the CharaDataView, then marks preparation done.
 */
using UnityEngine;

public class TutorialSelectCharaModalController : ModalController {
	
	public Transform trImageRoot;
	public CharaDataView charaDataView;
	public UILabel lblCharaName;
	public UILabel lblDecideCharaText;
	
	// ビュー表示前(基本実装～ボタンセット)
	protected override void ViewActionPrep() {
		MstCharaData mstCharaData = (MstCharaData)modalDispOpt.option["mstCharaData"];

		CharaCardDataView cardImage = PrefabBehaviour.Load<CharaCardDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_CARD_DATA_VIEW, trImageRoot.transform, null);
		cardImage.InitMaster(new ViewCharaData(mstCharaData));
		cardImage.ViewWillApper();
		
		UtilComponent.SetLabel(lblCharaName, mstCharaData.name);
		UtilComponent.SetLabel(lblDecideCharaText, string.Format(MESSAGE_DEFINE.MODAL.DECIDE_CHARA_TEXT,mstCharaData.mstProfile.name));
		charaDataView.Init(new ViewCharaData(mstCharaData));
		
		this.ViewPreped();
	}
}
