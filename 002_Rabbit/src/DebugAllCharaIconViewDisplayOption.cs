using UnityEngine;

/// <summary>
/// Icon list panel, shown with both header and footer.
/// </summary>
public class DebugAllCharaIconViewDisplayOption : PanelDisplayOption {

	public override APP_DEFINE.PANEL_ID panelId 
	{
		get
		{
			return APP_DEFINE.PANEL_ID.DEBUG_CHARA_ICON;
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
			return "キャラアイコン一覧";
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
