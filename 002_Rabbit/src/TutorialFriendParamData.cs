/*
 * Builds a fake friend for the tutorial: it is always a friend with status 2 and a last login of
 * now. Its data map is built from one of the player's own characters.
 */
using System;

public class TutorialFriendParamData : FriendParamData
{
	public override bool isFriend => true;

	public override int friendStatus => 2;

	public override DateTime lastLoginDate => DateTime.Now;

	public TutorialFriendParamData(UserCharaData userCharaData)
		: base(null)
	{
		// Filling the map field by field gives the friend the same character, level, colour values
		// and skills; the secret flag is 0, and a missing skill is stored as id 0.
		AppData appData = TreeData.Map;
		appData["main_center_chara_unique_id"] = new TreeData(userCharaData.charaUniqueId);
		appData["main_center_chara_id"] = new TreeData(userCharaData.mstChara.charaId);
		appData["main_center_chara_lv"] = new TreeData(userCharaData.lv);
		appData["main_center_chara_red_value"] = new TreeData(userCharaData.redValue);
		appData["main_center_chara_green_value"] = new TreeData(userCharaData.greenValue);
		appData["main_center_chara_blue_value"] = new TreeData(userCharaData.blueValue);
		appData["main_center_chara_secret_flg"] = new TreeData(0);
		int value = (userCharaData.centerSkill == null) ? 0 : userCharaData.centerSkill.skillId;
		int value2 = (userCharaData.appealSkill == null) ? 0 : userCharaData.appealSkill.skillId;
		appData["main_center_chara_center_skill_id"] = new TreeData(value);
		appData["main_center_chara_apeal_skill_id"] = new TreeData(value2);
		// The map is set after base(null), so the base constructor took its early return and set
		// no flags; the overrides above supply them instead.
		this.appData = appData;
	}

	public TutorialFriendParamData(AppData appData)
		: base(appData)
	{
	}
}
