/*
 * Panel options for the character story viewer: it shows no header or footer, and the Android back
 * key is turned off while it is open.
 */
using UnityEngine;

public class CharaStoryAdvPanelDisplayOption : PanelDisplayOption
{
	public CharaStoryAdvPanelDisplayOption() {
	}

	public CharaStoryAdvPanelDisplayOption(AppData param) : base(param)
	{

	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get
		{
			return APP_DEFINE.PANEL_ID.CHARA_STORY;
		}
	}

	public override bool HasHeader
	{
		get
		{
			return false;
		}
	}

	public override bool HasFooter
	{
		get
		{
			return false;
		}
	}

	public override bool AndroidBackKeyEnabled
	{
		get
		{
			return false;
		}
	}
}
