/*
 * Panel display option for the gallery movie panel, with fixed panel id GALLERY_MOVIE, a fixed
 * title and no back button; one constructor forwards AppData to the base.
 */
using UnityEngine;

public class GalleryMoviePanelDisplayOption : PanelDisplayOption {
	//--- パネルID -------------------------------------
	public override APP_DEFINE.PANEL_ID PanelId {
		get { return APP_DEFINE.PANEL_ID.GALLERY_MOVIE; }
	}
	//--- タイトル -------------------------------------
	public override string Title {
		get { return "movie"; }
	}
	//--- 戻る -----------------------------------------
	public override bool ActiveBackButton {
		get { return false; }
	}
	public GalleryMoviePanelDisplayOption(){

	}
	public GalleryMoviePanelDisplayOption(AppData param) : base(param){

	}
}
