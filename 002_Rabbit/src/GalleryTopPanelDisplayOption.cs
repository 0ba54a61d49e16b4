/*
 * Panel display option for the gallery top panel, with fixed panel id GALLERY_TOP, a fixed title
 * and no back button; one constructor forwards AppData to the base.
 */
using UnityEngine;

public class GalleryTopPanelDisplayOption : PanelDisplayOption {
	//--- パネルID -------------------------------------
	public override APP_DEFINE.PANEL_ID PanelId {
		get { return APP_DEFINE.PANEL_ID.GALLERY_TOP; }
	}
	//--- タイトル -------------------------------------
	public override string Title {
		get { return "ギャラリー"; }
	}
	//--- 戻る -----------------------------------------
	public override bool ActiveBackButton {
		get { return false; }
	}
	public GalleryTopPanelDisplayOption(){

	}
	public GalleryTopPanelDisplayOption(AppData param) : base(param){
		
	}
}
