/*
 * Display option for the ID image search debug panel, giving its panel id, no BGM, its title, no
 * header but a footer.
 */
using UnityEngine;

public class DebugIDCharaPictDisplayOption : PanelDisplayOption 
{
	public override APP_DEFINE.PANEL_ID PanelId 
	{
		get
		{
			return APP_DEFINE.PANEL_ID.DEBUG_CHARA_PICT;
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
			return "IDキャラ画像サーチ";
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
			return true;
		}
	}

}
