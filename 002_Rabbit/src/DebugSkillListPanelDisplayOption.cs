using UnityEngine;


/// <summary>
/// Skill check panel, shown with header and footer and no BGM.
/// </summary>
public class DebugSkillListPanelDisplayOption : PanelDisplayOption {

	public override APP_DEFINE.PANEL_ID panelId 
	{
		get
		{
			return APP_DEFINE.PANEL_ID.DEBUG_SKILLLIST;
		}
	}

	public override APP_DEFINE.BGM_ID bgmId
	{
		get 
		{
			return APP_DEFINE.BGM_ID.NONE;
		}
	}

	public override string panelTitle
	{
		get
		{
			return "スキル確認";
		}
	}

	public override bool isHeader
	{
		get
		{
			return true;
		}
	}

	public override bool isFooter
	{
		get
		{
			return true;
		}
	}
	

}
