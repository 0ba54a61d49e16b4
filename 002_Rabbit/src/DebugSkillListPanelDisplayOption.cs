/*
 * Display option for the skill list debug panel, giving its panel id, no BGM, its title, and that
 * header and footer are both shown.
 */
using UnityEngine;


public class DebugSkillListPanelDisplayOption : PanelDisplayOption {

	public override APP_DEFINE.PANEL_ID PanelId 
	{
		get
		{
			return APP_DEFINE.PANEL_ID.DEBUG_SKILLLIST;
		}
	}

	public override APP_DEFINE.BGM_ID BgmId
	{
		get 
		{
			return APP_DEFINE.BGM_ID.NONE;
		}
	}

	public override string Title
	{
		get
		{
			return "スキル確認";
		}
	}

	public override bool HasHeader
	{
		get
		{
			return true;
		}
	}

	public override bool HasFooter
	{
		get
		{
			return true;
		}
	}
	

}
