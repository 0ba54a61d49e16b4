/*
 * Display option for the character data debug panel, giving its panel id, no BGM, its title and an
 * active back button.
 */
using UnityEngine;

public class DebugCharaDataPanelDisplayOption : PanelDisplayOption 
{
	public override APP_DEFINE.PANEL_ID PanelId 
	{
		get
		{
			return APP_DEFINE.PANEL_ID.DEBUG_CHARA_DATA;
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
			return "キャラデータ確認";
		}
	}

	public override bool ActiveBackButton
	{
		get 
		{
			return true;
		}
	}

}
