/*
 * Carries the tapped character to the gallery detail panel. SelectDataView in the list controller
 * sets viewCharaData, userCharaData and charaList before navigating, and charaList holds only
 * DISPLAY entries. The back button is shown.
 */
using System.Collections.Generic;

/// <summary>
/// カード詳細
/// </summary>
public class GalleryCharaDetailPanelDisplayOption : PanelDisplayOption
{
	public ViewCharaData viewCharaData;

	public UserCharaData userCharaData;
	public List<ViewCharaData> charaList = new List<ViewCharaData>();

	public GalleryCharaDetailPanelDisplayOption ()
	{
	}

	public GalleryCharaDetailPanelDisplayOption (AppData param)
		:base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get{return APP_DEFINE.PANEL_ID.GALLERY_CHARA_DETAIL;}
	}

	public override string Title
	{
		get {return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId];}
	}
	public override bool ActiveBackButton
	{
		get { return true; }
	}
	public override bool CanBackFromFileDownload
	{
		get { return true; }
	}
}
