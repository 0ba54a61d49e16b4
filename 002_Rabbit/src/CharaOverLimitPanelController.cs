/*
 * Runs the panel where the player picks one duplicate card as material to push a base card past
 * its limit. ViewActionPrep shows the cost, records whether coins fall short and asks the server
 * whether the resulting card is new. Only the success reply fills the base info, hands
 * OverLimitMaterialComponent its tap and run callbacks, and marks the view prepped. The chosen
 * material lives in Cache.charaSynthesisData as a single-entry list plus a count, which
 * ChangeCharaImage reads to preview the resulting card's attributes and skill. ApiSynthesis is the
 * run callback: it posts the synthesis request to an endpoint chosen by rarity.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using DG.Tweening;
using APP = APP_DEFINE;

public class CharaOverLimitPanelController : BaseSynthesisTopController
{

	[Header("overlimit")]
	public OverLimitMaterialComponent overlimitMatComponent;

	[SerializeField] private UILabel lblTargetCharaTitle;
	[SerializeField] private UILabel lblNormalSkillLvTitle;
	[SerializeField] private UILabel lblNoKinako;
	[SerializeField] private UILabel lblNoKinakoShadow;

	[SerializeField] private GameImageView kinakoImageView;

	private CharaDataView selectMatCharaDataView = null;
	/// <summary>
	/// Set from the server's new_flg; the card shadow on the preview is shown only when this is
	/// true and a material is selected.
	/// </summary>
	private bool isNewFlg = false;
	/// <summary>
	/// Computed once here; ChangeCharaImage only ever turns the cost label red, it never restores
	/// the colour.
	/// </summary>
	private bool isShortGold;

	protected override void ViewActionPrep ()
	{
		SetLabels ();
		UtilComponent.SetLabel (lblNeedGold, string.Format(MST_MESSAGE.ITEM.NEED_GOLD_FORMAT, Cache.charaSynthesisData.selectedBaseChara.mstCharaRare.overLimitPrice));
		// For example, 900 coins against an overLimitPrice of 1000 makes this true.
		isShortGold = Cache.user.param.gameCoin < Cache.charaSynthesisData.selectedBaseChara.mstCharaRare.overLimitPrice;

		PreDownloader.AddImage (APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.CHARA_KINAKO]);

		// ViewPreped is called only from the success callback, so the panel stays unprepared until
		// this request answers.
		ApiGetIsNewChara ();
	}

	private void SetLabels()
	{
		UtilComponent.SetLabel (lblTargetCharaTitle, MST_MESSAGE.CHARA.OVER_LIMIT_TARGET_CHARA_TITLE);
		UtilComponent.SetLabel (lblNormalSkillLvTitle, MST_MESSAGE.CHARA.CHARA_NO_SKILL_NAME_NORMAL);
		UtilComponent.SetLabel (lblNoKinako, MST_MESSAGE.CHARA.SORTAGE_OVERLIMIT);
		UtilComponent.SetLabel (lblNoKinakoShadow, MST_MESSAGE.CHARA.SORTAGE_OVERLIMIT);
	}


	protected override void ViewActionWillApper ()
	{
		UtilComponent.SetLabel (lblAddRed, string.Empty);
		UtilComponent.SetLabel (lblAddGreen, string.Empty);
		UtilComponent.SetLabel (lblAddBlue, string.Empty);

		UtilComponent.SetLabel (lblWarning, MST_MESSAGE.CHARA.NO_SELECT_PARTNER);
		kinakoImageView.LoadImageName (APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.CHARA_KINAKO], false);
		SetAppealSkillInfo (Cache.charaSynthesisData.selectedBaseChara);

		// The scroll position is reset before the coroutine waits a frame and decides whether the
		// list may scroll at all.
		overlimitMatComponent.ResetPosition ();
		StartCoroutine (overlimitMatComponent.SetScrollableCoroutine ());

		ViewDidApper ();
	}

	public override void OnBack()
	{
		// While the component shows the item step, back returns to the card list instead of
		// leaving the panel.
		if (overlimitMatComponent.overlimitStatus == OverLimitMaterialComponent.OVERLIMIT_STATUS.ITEM) {
			overlimitMatComponent.OnBack ();
		} else {
			base.OnBack ();
		}
	}

	private void ApiGetIsNewChara()
	{
		// Sends the id of the card the base turns into after overlimit, not the base card's own
		// id.
		IDictionary<object, object> api = new Dictionary<object, object>
		{
			{ "chara_id", Cache.charaSynthesisData.selectedBaseChara.mstChara.overlimitCharaId },
		};

		var ApiAccess = new ApiAccess ("card/isnew/index", api,
			ApiSuccessGetIsNewChara, ApiErrorViewApper);
		AppMgrs.access.AccessSet (ApiAccess);
	}

	private void ApiSuccessGetIsNewChara(Access access, AppData resultData)
	{
		// Only exactly 1 counts as new; any other value leaves the flag false.
		isNewFlg = (int)resultData ["action"] ["new_flg"] == 1;

		SetBaseCharaInfo ();

		// SelectMark becomes the tap handler for list entries and ApiSynthesis the callback that
		// OnRun fires.
		overlimitMatComponent.Init (Cache.charaSynthesisData.selectedBaseChara, SelectMark, ApiSynthesis);
		ViewPreped ();
	}

	private void SelectMark(BaseDataView _baseDataView)
	{
		CharaDataView _charaDataView = _baseDataView as CharaDataView;

		// The previous mark is cleared first, so at most one list entry shows a mark.
		if (selectMatCharaDataView != null) {
			selectMatCharaDataView.CheckSelectMark (false, true);
		}

		UserCharaData _selectData = _charaDataView.userCharaData;
		bool isSelected = false;
		List<SelectCharaData> selectList = Cache.charaSynthesisData.selectionMatChara;
		// Matches by charaUniqueId, so tapping the already-selected card deselects it.
		for(int i=0; i<selectList.Count; i++) {
			if (_selectData.charaUniqueId == selectList [i].UserCharaData.charaUniqueId) {
				isSelected = true;
				break;
			}
		}

		// Both branches clear the list, which keeps it at zero or one material.
		if (isSelected) {
			selectMatCharaDataView = null;
			Cache.charaSynthesisData.selectionMatChara.Clear ();
			Cache.charaSynthesisData.selectionMatCharaCount = 0;
		} else {
			Cache.charaSynthesisData.selectionMatChara.Clear ();
			Cache.charaSynthesisData.selectionMatCharaCount = 0;
			Cache.charaSynthesisData.selectionMatChara.Add (new SelectCharaData (_selectData));
			Cache.charaSynthesisData.selectionMatCharaCount++;

			selectMatCharaDataView = _charaDataView;
			selectMatCharaDataView.CheckSelectMark (true, true);
		}
		ChangeCharaImage ();		

	}

	private void ChangeCharaImage()
	{
		UserCharaData baseCharaData = Cache.charaSynthesisData.selectedBaseChara;

		MstCharaData baseMstChara = Cache.charaSynthesisData.selectedBaseChara.mstChara;
		int red = Cache.charaSynthesisData.selectedBaseChara.redValue;
		int green = Cache.charaSynthesisData.selectedBaseChara.greenValue;
		int blue = Cache.charaSynthesisData.selectedBaseChara.blueValue;
		// The preview switches to the resulting card only when a material is selected.
		bool isSelect = Cache.charaSynthesisData.selectionMatCharaCount > 0;
		bool isAppealSkillBeforeSynth = baseCharaData.mstChara.isAppealSkill;

		bool isAppealSkillAfterSynth = false;

		UtilComponent.SetActive (charaCardDataView.shadow, false);
		UtilComponent.SetActive (objSkillInfo, isAppealSkillBeforeSynth);

		// Warnings are rechecked here because the selection count has just changed.
		overlimitMatComponent.CheckOverlimit ();

		if (isShortGold) {
			lblNeedGold.color = Util.ConvertColor (255, 0, 0, 255);
		}

		if (isSelect) {
			// With a material chosen, the preview shows the master data of overlimitCharaId and
			// its starting attribute values instead of the base card's current ones; a base with
			// red 120 would show that card's startAttributeRedValue.
			baseMstChara = Cache.mst.chara [Cache.charaSynthesisData.selectedBaseChara.mstChara.overlimitCharaId];
			UtilComponent.SetActive (charaCardDataView.shadow, isNewFlg);

			red = baseMstChara.startAttributeRedValue;
			green = baseMstChara.startAttributeGreenValue;
			blue = baseMstChara.startAttributeBlueValue;
			isAppealSkillAfterSynth = baseMstChara.isAppealSkill;

			UtilComponent.SetActive (objSkillInfo, isAppealSkillAfterSynth);
			// Passes both the before and after appeal-skill flags so the skill display can reflect
			// the change.
			SetAppealSkillInfo (baseCharaData, baseMstChara, isAppealSkillBeforeSynth, isAppealSkillAfterSynth);
		} else {
			SetAppealSkillInfo (baseCharaData);
		}

		charaCardDataView.InitMaster (new ViewCharaData (baseMstChara, false));

		UtilComponent.SetLabel (lblBaseRed, string.Format (formatValue, red));
		UtilComponent.SetLabel (lblBaseGreen, string.Format (formatValue, green));
		UtilComponent.SetLabel (lblBaseBlue, string.Format (formatValue, blue));
	}

	public override void ApiSynthesis ()
	{
		AppMgrs.scene.LockHeaderFooter (true);

		string API_URL = "card/overlimit/result/index";
		// Bases with rareId 4 or above use a separate endpoint; the same threshold gives them an
		// item step in OverLimitMaterialComponent.
		if (Cache.charaSynthesisData.selectedBaseChara.mstChara.rareId >= 4) {
			API_URL = "card/overlimit/ur/result";
		}

		// Reads index 0, so a material must already be in the selection list when this runs.
		SelectCharaData scd = Cache.charaSynthesisData.selectionMatChara [0];
		IDictionary<object, object> api = new Dictionary<object, object>
		{
			{ "base_unique_id", Cache.charaSynthesisData.selectedBaseChara.charaUniqueId },
			{ "material_unique_id", scd.UserCharaData.charaUniqueId },
		};
		// On error the header and footer locked above are released and the status is set to ITEM,
		// so OnBack routes to the component and the next OnRun sends again.
		var ApiAccess = new ApiAccess (API_URL, api, ApiSynthesisSuccess, false, _ 
			=> {
				AppMgrs.scene.LockHeaderFooter (false);
				overlimitMatComponent.overlimitStatus = OverLimitMaterialComponent.OVERLIMIT_STATUS.ITEM;
			});
		AppMgrs.access.AccessSet (ApiAccess);
	}

}
