/*
 * Display option for the character delivery debug panel, giving its panel id, no BGM, its title,
 * and that header and footer are both shown.
 */
using UnityEngine;


public class DebugCharaDeliverPanelDisplayOption : PanelDisplayOption {

	public override APP_DEFINE.PANEL_ID PanelId 
	{
		get
		{
			return APP_DEFINE.PANEL_ID.DEBUG_CHARA_DELIVER;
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
			return "キャラ配布";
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
