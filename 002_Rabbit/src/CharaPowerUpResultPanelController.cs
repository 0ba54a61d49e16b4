/*
 * Shows the result of a character power-up from the "action" entry of the result data. It
 * refreshes the cached base character and fills in the before, added and total red, green and blue
 * values. It then picks a success sprite and starts the experience gauge. The added and total
 * labels start transparent. The gauge's completion callback, EndExpRate, reveals them and enables
 * the OK collider, so those values and the OK button appear only after the gauge finishes.
 */
using UnityEngine;

public class CharaPowerUpResultPanelController : BaseSynthesisResultController
{
	public CharaExpGauge charaExpGauge;

	public UILabel lblMaxLevel;

	[Header("強化前ステータス")]
	public UILabel lblBeforeRed;

	public UILabel lblBeforeGreen;

	public UILabel lblBeforeBlue;

	[Header("追加ステータス")]
	public UILabel lblAddRed;

	public UILabel lblAddGreen;

	public UILabel lblAddBlue;

	[Header("合計ステータス")]
	public UILabel lblSuccessRed;

	public UILabel lblSuccessGreen;

	public UILabel lblSuccessBlue;

	public UISprite spriteSuccess;

	public BoxCollider boxColliderOK;

	protected override void ResultProcess(AppData appData)
	{
		// The pre-power-up record is kept before the cache entry is replaced, because the gauge
		// below must start from the character as it was, not from the updated copy.
		UserCharaData selectedBaseChara = Cache.charaSynthesisData.selectedBaseChara;
		// Swaps the cached selection for the user's entry with the same unique id, so the image,
		// name and max level below come from the updated character.
		Cache.charaSynthesisData.selectedBaseChara = Cache.user.chara[Cache.charaSynthesisData.selectedBaseChara.charaUniqueId];
		AppData actionData = appData["action"];
		if (resultCharaImage != null)
		{
			resultCharaImage.LoadCharaImage(Cache.charaSynthesisData.selectedBaseChara.charaId, Cache.charaSynthesisData.selectedBaseChara.isSecret);
		}
		// Alpha 0 keeps each label's RGB but hides the six added and total values until EndExpRate
		// sets alpha back to 1.
		this.lblAddRed.color = new Color(this.lblAddRed.color.r, this.lblAddRed.color.g, this.lblAddRed.color.b, 0f);
		this.lblAddGreen.color = new Color(this.lblAddGreen.color.r, this.lblAddGreen.color.g, this.lblAddGreen.color.b, 0f);
		this.lblAddBlue.color = new Color(this.lblAddBlue.color.r, this.lblAddBlue.color.g, this.lblAddBlue.color.b, 0f);
		this.lblSuccessRed.color = new Color(this.lblSuccessRed.color.r, this.lblSuccessRed.color.g, this.lblSuccessRed.color.b, 0f);
		this.lblSuccessGreen.color = new Color(this.lblSuccessGreen.color.r, this.lblSuccessGreen.color.g, this.lblSuccessGreen.color.b, 0f);
		this.lblSuccessBlue.color = new Color(this.lblSuccessBlue.color.r, this.lblSuccessBlue.color.g, this.lblSuccessBlue.color.b, 0f);
		UtilComponent.SetLabel(lblName, Cache.charaSynthesisData.selectedBaseChara.mstChara.name);
		UtilComponent.SetLabel(lblMaxLevel, string.Format("/{0}", Cache.charaSynthesisData.selectedBaseChara.mstChara.maxLv));
		UtilComponent.SetLabel(lblBeforeRed, (int)actionData["before_red_value"]);
		UtilComponent.SetLabel(lblBeforeGreen, (int)actionData["before_green_value"]);
		UtilComponent.SetLabel(lblBeforeBlue, (int)actionData["before_blue_value"]);
		// Each added label shows what GetAddValue derives from a before/after pair, while the
		// totals show the after value directly.
		UtilComponent.SetLabel(lblAddRed, GetAddValue((int)actionData["before_red_value"], (int)actionData["after_red_value"]));
		UtilComponent.SetLabel(lblAddGreen, GetAddValue((int)actionData["before_green_value"], (int)actionData["after_green_value"]));
		UtilComponent.SetLabel(lblAddBlue, GetAddValue((int)actionData["before_blue_value"], (int)actionData["after_blue_value"]));
		UtilComponent.SetLabel(lblSuccessRed, (int)actionData["after_red_value"]);
		UtilComponent.SetLabel(lblSuccessGreen, (int)actionData["after_green_value"]);
		UtilComponent.SetLabel(lblSuccessBlue, (int)actionData["after_blue_value"]);
		// Bonus codes 1, 2 and 3 each select a sprite; any other code leaves spriteSuccess with
		// whatever sprite it already had.
		switch ((int)actionData["success_bonus"])
		{
		case 1:
			spriteSuccess.spriteName = "success_n";
			break;
		case 2:
			spriteSuccess.spriteName = "success_g";
			break;
		case 3:
			spriteSuccess.spriteName = "success_b";
			break;
		}
		int beforeExp = (int)actionData["before_exp"];
		// The gauge target is the starting experience plus the gain, e.g. before_exp 120 with
		// add_exp 80 gives endExp 200.
		int endExp = beforeExp + (int)actionData["add_exp"];
		this.charaExpGauge.InitExpRate(selectedBaseChara, beforeExp, endExp, EndExpRate);
	}

	/// <summary>
	/// Passed to the gauge as its completion callback; restores full opacity on the six hidden
	/// labels without changing their colours.
	/// </summary>
	public void EndExpRate()
	{
		boxColliderOK.enabled = true;
		this.lblAddRed.color = new Color(this.lblAddRed.color.r, this.lblAddRed.color.g, this.lblAddRed.color.b, 1f);
		this.lblAddGreen.color = new Color(this.lblAddGreen.color.r, this.lblAddGreen.color.g, this.lblAddGreen.color.b, 1f);
		this.lblAddBlue.color = new Color(this.lblAddBlue.color.r, this.lblAddBlue.color.g, this.lblAddBlue.color.b, 1f);
		this.lblSuccessRed.color = new Color(this.lblSuccessRed.color.r, this.lblSuccessRed.color.g, this.lblSuccessRed.color.b, 1f);
		this.lblSuccessGreen.color = new Color(this.lblSuccessGreen.color.r, this.lblSuccessGreen.color.g, this.lblSuccessGreen.color.b, 1f);
		this.lblSuccessBlue.color = new Color(this.lblSuccessBlue.color.r, this.lblSuccessBlue.color.g, this.lblSuccessBlue.color.b, 1f);
	}
}
