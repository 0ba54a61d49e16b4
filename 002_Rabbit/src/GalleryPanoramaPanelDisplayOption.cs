/*
 * Options for the panorama panel. The back button is shown, and unlike the other gallery panel
 * options CanBackFromFileDownload is not overridden, so the base value applies.
 */
using System;

/// <summary>
/// パノラマ版イメージ見やる
/// </summary>
public class GalleryPanoramaPanelDisplayOption : PanelDisplayOption
{
	public Action<BaseDataView> cbTapChara;
	public string charaId;

	public GalleryPanoramaPanelDisplayOption ()
	{
	}

	public GalleryPanoramaPanelDisplayOption (AppData param)
		:base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get{return APP_DEFINE.PANEL_ID.GALLERY_PANORAMA;}
	}	
	
	public override string Title
	{
		get {return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId];}
	}

	public override bool ActiveBackButton
	{
		get {return true;}
	}
}
