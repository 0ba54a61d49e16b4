/*
 * Gallery top menu: prepares and appears at once, and its two buttons open the character list or
 * the panorama list panel.
 */
using UnityEngine;
public class GalleryTopPanelController : PanelController {

	protected override void ViewActionPrep () {
		ViewPreped ();
	}

	protected override void ViewActionWillApper () {
		ViewDidApper ();
	}

	public void OnGalleryCharaList()
	{
		AppMgrs.scene.Next(new GalleryCharaPanelDisplayOption());
	}

	public void OnGalleryPanoramaList()
	{
		AppMgrs.scene.Next(new GalleryPanoramaPanelDisplayOption());
	}
}
