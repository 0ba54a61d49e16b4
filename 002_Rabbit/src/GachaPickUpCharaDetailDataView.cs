/*
 * Shows a pickup character's detail panel on top of BaseCharaDetailDataView. Init fills the max
 * status, the brooch block, the gacha comment and the extra item image, then resets the comment
 * positions and the brooch tween. The SetCharaData override shows the max level and adds the full
 * arousal bonus to the main attribute. SetBroochInfo fills the brooch skill labels and keeps
 * broochSkillViewData. ShowBroochSkillDetail later reads that field from a UI call, so it depends
 * on Init having run.
 */
using UnityEngine;

/// <summary>
/// ピックアップカードの詳細パネル用
/// </summary>
public class GachaPickUpCharaDetailDataView : BaseCharaDetailDataView
{
	[SerializeField]
	UILabel comment;

	// 追加ブローチ
	[Header("Brooch")]
		[SerializeField]
	GameObject broochObject;

	[SerializeField]
	UILabel broochSkillLvLabel;

	[SerializeField]
	UILabel broochSkillNameLabel;

	[SerializeField]
	UILabel broochSkillEffectLabel;

	[SerializeField]
	TweenPosition broochSkillEffectTweenPosition;

	/// <summary>
	/// The effect text scrolls only when its label is wider than this; for example, threshold 300
	/// and width 420 turns the tween on.
	/// </summary>
	[SerializeField]
	int broochTweenActivateThreshold;

	[SerializeField]
	GameImageView broochIconImage;

	[SerializeField]
	UIPanel broochMarqueePanel;

	/// <summary>
	/// Clip region used while the detail button is hidden; the adjust vector below replaces it
	/// while the button is shown.
	/// </summary>
	[SerializeField]
	Vector4 defaultBroochMarqueePanelVector;

	[SerializeField]
	Vector4 broochMarqueePanelAdjustVector;

	[SerializeField]
	GameObject broochSkillDetailButton;

	[SerializeField]
	int broochSkillDetailFontSize;

	/// <summary>
	/// After SetBroochInfo this holds the last brooch entry's view data, possibly null, and
	/// ShowBroochSkillDetail reads its DetailComment.
	/// </summary>
	IBroochSkillViewData broochSkillViewData;

	[SerializeField]
	protected UISprite additionalItemImage;

	public override void Init (ViewCharaData viewCharaData)
	{
		SetMaxStatus (viewCharaData);
		SetBroochInfo (viewCharaData.MCharaData);
		UtilComponent.SetLabel (comment, viewCharaData.MCharaData.gachaText);
		ResetSkillCommentPositions ();
		// The tween is restarted from its first position so an earlier scroll offset does not
		// carry over.
		broochSkillEffectTweenPosition.ResetToBeginning ();

		APP_DEFINE.CARD.SetAdditionalItemImage(ref additionalItemImage, viewCharaData.MCharaData.charaId );
	}

	protected override void SetCharaData (MstCharaData mstChara)
	{
		// HP
		base.SetCharaData (mstChara);

		// Level
		UtilComponent.SetLabel (lblLevel, string.Format (formatLevel, mstChara.maxLv));
		// Attribute
		MstCharaStyleData mstData = Cache.mst.charaStyle[mstChara.charaStyleId];
		int aRandUp = 0;
		int bRandUp = 0;
		int cRandUp = 0;
		// The full bonus is the per-step value times the max step count, using the UR fields when
		// the rarity is over UR; for example, 20 × 5 adds 100.
		int arousalUpValue = mstChara.isRarityOverUR ?
				mstData.arousalUrStatusUpValue * mstData.maxUrArousalCount :
				mstData.arousalStatusUpValue * mstData.maxArousalCount;

		// The bonus goes only to the main attribute, with 1 for red, 2 for green and 3 for blue;
		// any other id adds nothing.
		switch (mstChara.mainAttributeId) {
		case 1:
			aRandUp = arousalUpValue;
			break;
		case 2:
			bRandUp = arousalUpValue;
			break;
		case 3:
			cRandUp = arousalUpValue;
			break;
		default:
			break;
		}
		int aTotalValue = mstChara.maxAttributeRedValue + aRandUp;
		int bTotalValue = mstChara.maxAttributeGreenValue + bRandUp;
		int cTotalValue = mstChara.maxAttributeBlueValue + cRandUp;
		UtilComponent.SetLabel (lblRed, string.Format (formatAttribute, aTotalValue));
		UtilComponent.SetLabel (lblGreen, string.Format (formatAttribute, bTotalValue));
		UtilComponent.SetLabel (lblBlue, string.Format (formatAttribute, cTotalValue));

	}

	private void SetBroochInfo (MstCharaData mstChara)
	{
		// The brooch block is visible only when the list has at least one entry.
		broochObject.SafeActive (mstChara.additionalGachaBrooch != null && mstChara.additionalGachaBrooch.Count > 0);
		if (mstChara.additionalGachaBrooch == null) {
            return;
        }

        // Each entry overwrites the same labels, so the last entry with view data is the one
        // displayed; a null entry is skipped but still overwrites the field.
        foreach (var additionalGachaBrooch in mstChara.additionalGachaBrooch) {
            var mstBrooch = Cache.mst.Brooch[additionalGachaBrooch.BroochId];
            broochSkillViewData = Cache.mst.GetSkillViewData(mstBrooch);
            if (broochSkillViewData == null) continue;

            // Levels below the max show as a number, and the max level shows the fixed max text.
            broochSkillLvLabel.text = additionalGachaBrooch.BroochSkillLv < MST_CONFING.BROOCH_SKILL_MAX_LEVEL ? additionalGachaBrooch.BroochSkillLv.ToString () : MST_MESSAGE.CHARA.BROOCH_SKILL_LEVEL_MAX;
            broochSkillNameLabel.text = broochSkillViewData.Name;
            broochSkillEffectLabel.text = broochSkillViewData.Comment;
            broochIconImage.LoadImage (mstBrooch.BroochId);
            broochSkillEffectTweenPosition.enabled = broochSkillEffectLabel.width > broochTweenActivateThreshold;
        }

        // ViewDataの取得に失敗しているということは、マスタが取れてないか、指定の条件外のスキルなので表示不要。
        if (broochSkillViewData != null && MST_CONFING.BROOCH_SKILL_DETAIL_DISPLAY_FLAG) {
            broochSkillDetailButton.SafeActive ();
            broochMarqueePanel.baseClipRegion = broochMarqueePanelAdjustVector;
        } else {
            broochSkillDetailButton.SafeActive (false);
            broochMarqueePanel.baseClipRegion = defaultBroochMarqueePanelVector;
        }
	}

	/// <summary>
	/// UIから呼び出す用
	/// </summary>
	public void ShowBroochSkillDetail ()
	{
		// Ignored while a process is running or while the base checks report one.
		if (isProcess ||
			IsProcess (false, true, true, true)) {
			return;
		}
		DialogManager.Show<MessageDialogController> (false).SetMessageAlignment(NGUIText.Alignment.Left).SetMessage (broochSkillViewData.DetailComment, broochSkillDetailFontSize);
	}
}
