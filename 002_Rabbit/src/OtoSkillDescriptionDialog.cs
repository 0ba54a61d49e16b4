/*
 * Skill description dialog that, when shown, puts the skill description message into its label and
 * loads the help image at imageUrl into its image view.
 */
using UnityEngine;

// スキル説明ダイアログ
public class OtoSkillDescriptionDialog : BaseDialogController 
{
	/// ダイアログプレハブのパス
	public override string Path {
		get {
			return "OtoItems/Dialog/DialogSkillIcon";
		}
	}
	// 動的テキストパネル
	public UILabel lblSkillDescription;
	// 画像を入れているパネル
	public GameImageView skillImageView;
	
	// 表示される画像のサーバー上でのパス
	public string imageUrl = "help/help_skill_info.png";
	
	
	protected override void ViewActionPrep()
	{
		// 動的テキストパネルに説明文を表示
		UtilComponent.SetLabel(lblSkillDescription, MST_MESSAGE.OtoGame.SKILL_DESCRIPTION);
		
		// 基礎プレハブのgameObjectをアクティブ化
		base.gameObject.SetActive(true);
		
		// 画像が入っていれば
		if(skillImageView != null) {
			// 事前に指定したパスから画像をロード
			skillImageView.LoadImageName(imageUrl, false);
		}
		
		// Base preparation runs only after the label and the image load have been set up.
		base.ViewActionPrep();
	}
}
