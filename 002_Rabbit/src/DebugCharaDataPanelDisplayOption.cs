using UnityEngine;

/// <summary>
/// Menu panel without BGM; isBack true enables back navigation.
/// </summary>
public class DebugCharaDataPanelDisplayOption : PanelDisplayOption 
{
	public override APP_DEFINE.PANEL_ID panelId 
	{
		get
		{
			return APP_DEFINE.PANEL_ID.DEBUG_CHARA_DATA;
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
			return "キャラデータ確認";
		}
	}

	public override bool isBack
	{
		get 
		{
			return true;
		}
	}

}
