/*
 * Plays the result sequence after an overlimit synthesis. ResultProcess finds the new card in
 * Cache.user.chara by the unique id in the server reply, fills the level, experience, attribute
 * and skill labels, picks the rarity sprite, and for bases with rareId 4 or above loads the
 * required item icons and the UR images. Update turns each tap into an animator action chosen by
 * the current state on layer 0. FinishAnimation sets the flag OnFinish requires before it shows
 * the notice, turns off the animation camera and calls OnOK.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using APP = APP_DEFINE;


public class CharaOverLimitResultPanelController : BaseSynthesisResultController
{
	/// <summary>
	/// Turned off just before OnOK closes the result.
	/// </summary>
	public Camera animationCamere;

	public CharaCardDataView baseCharaImage;
	public CharaCardDataView subCharaImage;

	public UISprite overlimitRareImage;
	public CharaExpGauge charaExpGauge;

	public UILabel lblNowLevel;
	public UILabel lblMaxLevel;
	public UILabel lblExp;
	public UILabel lblNextExp;

	public UILabel lblLevel;
	public UILabel lblRed;
	public UILabel lblBlue;
	public UILabel lblGreen;

	public UILabel lblCenterSkill;
	public UILabel lblNormalSkill;
	public GameObject objSkillInfo;
	public Animator animSkillNext;
	public UILabel lblAppealSkillNowLv;
	public UILabel lblAppealSkillNextLv;

	public UILabel lblCenterSkillTitle;
	public UILabel lblNormalSkillTitle;
	[SerializeField] private UILabel lblArousalTitle;

	// UR用
	[Header("UR演出用")]
	public UIGrid iHeartsGrid;
	/// <summary>
	/// Indexed in step with urEvolutionMaterial, so it needs at least as many entries as that list.
	/// </summary>
	public GameImageView[] iHeartsImageList;

	public GameImageView URChara;
	public GameImageView URBackground;
	public GameImageView URSign;

	private UserCharaData overlimitCharaData;
	/// <summary>
	/// OnFinish does nothing until FinishAnimation sets this.
	/// </summary>
	private bool isFinishAnimation = false;
	/// <summary>
	/// True when the server reports a higher appeal skill level after synthesis; it decides whether
	/// animSkillNext gets its level-up trigger.
	/// </summary>
	private bool isAppealSkillLevelUp = false;

	/// <summary>
	/// Icon counts built by CreateArousalIcon: 9 normally, 10 when the card's rarity is over UR,
	/// where cells are 44 wide.
	/// </summary>
	private const int MAX_OVER_LIMIT_COUNT = 9;
	private const int MAX_UR_OVER_LIMIT_COUNT = 10;
	private const int UR_AROUSAL_ICON_CELL_WEIGHT = 44;

	protected override void ViewActionPrep ()
	{
		// Reads overlimitCharaData, which only ResultProcess assigns, so ResultProcess has to run
		// before this.
		base.ViewActionPrep ();
		// 固定UIラベルを設定
		UtilComponent.SetLabel (lblCenterSkillTitle, MST_MESSAGE.CHARA.CENTER_SKILL_TITLE);
		UtilComponent.SetLabel (lblNormalSkillTitle, MST_MESSAGE.CHARA.NORMAL_SKILL_TITLE);
		string arousalLabel = null;
		if (overlimitCharaData.mstChara.isRarityOverUR) {
			arousalLabel = MST_MESSAGE.CHARA.CHARA_OVER_UR_AROUSAL;
		} else {
			arousalLabel = MST_MESSAGE.CHARA.CHARA_UNDER_SSR_AROUSL;
		}
		UtilComponent.SetLabel (lblArousalTitle, arousalLabel);
	}

	public override void Update ()
	{
		base.Update ();
		// A tap in standBy starts the sequence, in shineChane or shineCard tries to finish, in
		// showUR shows the result, and in any other state skips ahead and replays the skill
		// level-up trigger when it applies.
		if (Input.GetButtonDown ("Fire1")) {
			AnimatorStateInfo animState = anim.GetCurrentAnimatorStateInfo (0);
			if (animState.fullPathHash == Animator.StringToHash ("Base Layer.standBy")) {
				anim.SetBool ("start", true);
				AppMgrs.audio.PlaySe (APP.SE_ID.DONE, null);
			} else if (animState.fullPathHash == Animator.StringToHash ("Base Layer.shineChane")) {
				OnFinish ();
			} else if (animState.fullPathHash == Animator.StringToHash ("Base Layer.shineCard")) {
				OnFinish ();
			} else if (animState.fullPathHash == Animator.StringToHash ("Base Layer.showUR")) {
				anim.SetTrigger ("showResult");
			} else {
				anim.SetBool ("skip", true);
				if (isAppealSkillLevelUp) {
					animSkillNext.SetTrigger ("isLevelUp");
				}
			}
		}
	}

	protected override void ResultProcess (AppData appData)
	{
		// 完成したキャラ情報
		string overCharaId = (string)appData["action"]["chara_unique_id"];
		// The card is looked up in the user cache, so the cache must already hold the new card
		// when the reply arrives.
		overlimitCharaData = Cache.user.chara [overCharaId];
		// ベース
		UserCharaData baseCharaData = Cache.charaSynthesisData.selectedBaseChara;
		// 完成時に消費したキャラクター(サブ)
		UserCharaData subCharaData = Cache.charaSynthesisData.selectionMatChara [0].UserCharaData;


		// Values 2 to 5 pick a sprite; any other value leaves the sprite as it was.
		int rare = overlimitCharaData.mstCharaRare.rareValue;
		switch (rare) {
			case 2:
				UtilComponent.SetSprite (overlimitRareImage, "overlimit_R");
				break;
			case 3:
				UtilComponent.SetSprite (overlimitRareImage, "overlimit_SR");
				break;
			case 4:
				UtilComponent.SetSprite (overlimitRareImage, "overlimit_SSR");
				break;
			case 5:
				UtilComponent.SetSprite (overlimitRareImage, "overlimit_UR");
				break;
		}

		// ベースカードの画像
		baseCharaImage.InitUser (baseCharaData);

		// サブカードの画像
		subCharaImage.InitUser (subCharaData);

		// 進化したキャラ名
		UtilComponent.SetLabel (lblName, overlimitCharaData.mstChara.name);


		UtilComponent.SetLabel (lblNowLevel, string.Format ("Lv.{0}/", overlimitCharaData.lv));
		UtilComponent.SetLabel (lblMaxLevel, overlimitCharaData.mstChara.maxLv, false);

		// 所持経験値
		UtilComponent.SetLabel (lblExp, string.Format ("{0:#,0}", overlimitCharaData.exp));

		// NEXT 必要経験値
		var nextExp = CalculatingFormula.GetNextExp (overlimitCharaData);

		UtilComponent.SetLabel (lblNextExp, string.Format ("NEXT {0:#,0}", nextExp["exp"]));

		// ゲージ
		charaExpGauge.InitExpRate(overlimitCharaData, overlimitCharaData.exp, overlimitCharaData.exp);

		UtilComponent.SetLabel (lblRed, overlimitCharaData.redValue ,false);
		UtilComponent.SetLabel (lblBlue, overlimitCharaData.blueValue, false);
		UtilComponent.SetLabel (lblGreen, overlimitCharaData.greenValue, false);

		if (overlimitCharaData.mstChara.isCenterSkill) {
			var skillId = overlimitCharaData.mstChara.centerSkillId;
			// The center skill name is always taken from level 1 of the skill.
			var skillLv = 1;
			MstSkillData skillData = Cache.mst.skill [skillId] [skillLv];
			UtilComponent.SetLabel (lblCenterSkill, skillData.name);
		} else {
			UtilComponent.SetLabel (lblCenterSkill, "-----");
		}

		UtilComponent.SetActive (objSkillInfo, overlimitCharaData.mstChara.isAppealSkill);
		if (overlimitCharaData.mstChara.isAppealSkill) {
			var skillId = overlimitCharaData.mstChara.appealSkillId;
			// With before 2 and after 3, the labels read "Lv. 2" and 3 and isAppealSkillLevelUp
			// becomes true; equal levels leave it false.
			int beforeLevel = (int)appData ["action"] ["before_appeal_skill_lv"];
			var skillLv = (int)appData ["action"] ["after_appeal_skill_lv"];
			MstSkillData skillData = Cache.mst.skill [skillId] [skillLv];

			UtilComponent.SetLabel (lblNormalSkill, skillData.name);

			UtilComponent.SetLabel (lblAppealSkillNowLv, string.Format ("Lv. {0}", beforeLevel));
			isAppealSkillLevelUp = skillLv > beforeLevel;
			UtilComponent.SetLabel (lblAppealSkillNextLv, skillLv, false);
		} else {
			UtilComponent.SetLabel (lblNormalSkill, "-----");
		}

		if (baseCharaData.mstChara.rareId >= 4) {
			// UR演出処理
			// UR画像を貼る
			for (int i = 0; i < baseCharaData.mstCharaStyle.urEvolutionMaterial.Count; i++) {
				ItemApiData data = baseCharaData.mstCharaStyle.urEvolutionMaterial [i];
				GameImageView view = iHeartsImageList [i];
				view.LoadItemImage (data.itemId);
				UtilComponent.SetActive (view.gameObject, true);

				URBackground.LoadCharaImage (overlimitCharaData.charaId, overlimitCharaData.isSecret);
				URChara.LoadCharaImage (overlimitCharaData.charaId, overlimitCharaData.isSecret);
				URSign.LoadSingImage (overlimitCharaData.mstProfile.charaProfileId);
			}
			iHeartsGrid.Reposition ();
		}

		// 超える素材(URの場合はハート)を
		// この時点で サーバの処理を反映する
		if (Cache.charaSynthesisData.selectedBaseChara.mstCharaRare.rareId == 4) {

			MstCharaStyleData bcsd = Cache.charaSynthesisData.selectedBaseChara.mstCharaStyle;

			for (int i = 0; i < bcsd.urEvolutionMaterial.Count; i++) {
				ItemApiData data = bcsd.urEvolutionMaterial [i];

				Cache.charaSynthesisData.userItemDataDic [data.itemId] -= data.itemQuantity;
			}
		}

		ViewPreped ();
	}

	public void ChangeFrontDepth()
	{
		// Puts both card textures at depth 20.
		baseCharaImage.charaImageView.GetComponent<UITexture> ().depth = 20;
		subCharaImage.charaImageView.GetComponent<UITexture> ().depth = 20;
	}

	public void SetUnionImage()
	{
		// Replaces the base card image with the resulting card.
		baseCharaImage.InitUser (overlimitCharaData);
	}

	public void ApearHeaderFooter ()
	{
		// Releases the lock that ApiSynthesis set on the panel before showing the header and
		// footer.
		AppMgrs.scene.LockHeaderFooter (false);
		AppMgrs.scene.ApearHeaderFooter (true, true);
	}

	public void CreateArousalIcon()
	{
		// For example, with max 9, arousalCount 3 and a style maximum of 7, icons 1 to 3 are lit,
		// 4 to 7 unlit, and 8 and 9 use the third sprite form.
		int maxArousalCount = MAX_OVER_LIMIT_COUNT;
		int nowArousalCount = overlimitCharaData.arousalCount;
		int maxArousalCountStyle = overlimitCharaData.mstCharaStyle.maxArousalCount;

		if (overlimitCharaData.mstChara.isRarityOverUR) {
			maxArousalCount = MAX_UR_OVER_LIMIT_COUNT;
			trParent.cellWidth = UR_AROUSAL_ICON_CELL_WEIGHT;
			nowArousalCount = overlimitCharaData.arousalUrCount;
			maxArousalCountStyle = overlimitCharaData.mstCharaStyle.maxUrArousalCount;
		}

		// 開花数をアイコンで表示する
		UtilComponent.DestroyChildren (trParent.transform);
		Transform parent = trParent.transform;
		for (int i = 1; i <= maxArousalCount; i++) {
			ArousalIconDataView icon = PrefabBehaviour.Load<ArousalIconDataView> (PREFAB_PATH.PARTS.CHARA.AROUSAL_ICON_DATA_VIEW, parent, "icon");
			if (i <= nowArousalCount) {
				icon.SetSprite (overlimitCharaData.mstChara, true);
			} else if (maxArousalCountStyle < i) {
				icon.SetSprite (overlimitCharaData.mstChara, false, true);
			} else {
				icon.SetSprite (overlimitCharaData.mstChara, false);
			}
			icon.ViewWillApper ();
		}

		trParent.Reposition ();
	}

	/// <summary>
	/// アニメーションの最後でコールされる処理
	/// </summary>
	public void FinishAnimation ()
	{
		isFinishAnimation = true;
		AnimEventSetSkillLevel ();
	}

	/// <summary>
	/// 次へをタップした時に呼ばれる処理
	/// OKを押すと戻る
	/// </summary>
	public void OnFinish ()
	{
		// Taps that arrive before the animation ends are ignored.
		if (!isFinishAnimation) {
			return;
		}
		Cache.charaSynthesisData.serverAccess.ShowNotice(
			SetCameraActiceWithOK);
	}

	public void AnimEventSetSkillLevel()
	{
		// Also triggered from the skip branch in Update, so the trigger can be set more than once.
		if (isAppealSkillLevelUp) {
			animSkillNext.SetTrigger ("isLevelUp");
		}
	}

	private void SetCameraActiceWithOK ()
	{
		UtilComponent.SetActive (animationCamere.gameObject, false);
		OnOK ();
	}

}
