/*
 * Options for the gallery character list panel, which is the first panel of the gallery page. The
 * list controller assigns cbTapChara as each item is set up. No back button is shown.
 */
using System;

/// <summary>
/// カード版をやる
/// </summary>
public class GalleryCharaPanelDisplayOption : PanelDisplayOption
{
	public Action<BaseDataView> cbTapChara;
	public string charaId;

	public GalleryCharaPanelDisplayOption ()
	{
	}

	public GalleryCharaPanelDisplayOption (AppData param)
		:base(param)
	{
	}

	public override APP_DEFINE.PANEL_ID PanelId
	{
		get{return APP_DEFINE.PANEL_ID.GALLERY_CHARA;}
	}	
	
	public override string Title
	{
		get {return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId];}
	}
	public override bool ActiveBackButton
	{
		get { return false; }
	}
	public override bool CanBackFromFileDownload
	{
		get { return true; }
	}
}
