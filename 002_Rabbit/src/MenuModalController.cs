/*
 * The main menu modal. Prep hides some buttons depending on FileManager.Instance.AppStatus, and
 * each button handler opens a scene through AppMgrs.scene.Next with a matching page and panel
 * display option.
 */
using UnityEngine;

public class MenuModalController : ModalController
{
	public GameObject objSerialBtn;
	public GameObject objModelChange;
	public GameObject objDebugInfo;
	public UIGrid buttonGrid;

    //----------------------------------------------------------------------
	/// <summary>
	/// ここからモーダル表示。
	/// メニューを表示する
	/// </summary>
	// ModalViewAction処理
	protected override void ViewActionPrep ()
	{
		// When AppStatus is true, the serial code and model change buttons are hidden.
		UtilComponent.SetActive (objSerialBtn, !FileManager.Instance.AppStatus);
		UtilComponent.SetActive (objModelChange, !FileManager.Instance.AppStatus);

		// The debug info button is hidden in every case.
		UtilComponent.SetActive (objDebugInfo, false);

		ViewPreped ();
	}

	protected override void ViewActionWillApper (){
		// Buttons are hidden only when AppStatus is true, so only then does the grid need to close
		// the gaps before the modal appears.
		if (FileManager.Instance.AppStatus) {
			buttonGrid.Reposition ();
		}
		base.ViewActionWillApper ();
	}

	//----------------------------------------------------------------------
	public void OnInfo(){
        // Every handler passes true as the third argument to Next.
        AppMgrs.scene.Next(new InfoDisplayOption(), new InfoTopPanelDisplayOption(), true);
	}

	public void OnHelp(){
        AppMgrs.scene.Next(new HelpDisplayOption(), new HelpTopPanelDisplayOption(), true);
	}

	public void OnUserTerms(){
        AppMgrs.scene.Next(new UserTermDisplayOption(), new UserTermTopPanelDisplayOption(), true);
	}
	public void OnPins(){
        AppMgrs.scene.Next(new PinsDisplayOption(), new PinsTopPanelDisplayOption(), true);
	}
	public void OnOption(){
        AppMgrs.scene.Next(new OptionDisplayOption(), new OptionTopPanelDisplayOption(), true);
	}
	public void OnItemList(){
        AppMgrs.scene.Next(new ItemDisplayOption(), new ItemTopPanelDisplayOption(), true);
	}
	public void OnMailBox(){
        AppMgrs.scene.Next(new MailDisplayOption(), new MailTopPanelDisplayOption(), true);
	}
	public void OnFriend(){
        AppMgrs.scene.Next(new FriendDisplayOption(), new FriendTopPanelDisplayOption(), true);
	}
    public void OnModelChange()
    {
        AppMgrs.scene.Next(new ModelChangeDisplayOption(), new ModelChangePanelDisplayOption(), true);
    }
    public void OnSerialCode()
    {
        AppMgrs.scene.Next(new SerialDisplayOption(), new SerialTopPanelDisplayOption(), true);
    }
	public void OnUserProfile(){
        // Opens the signed-in user's own profile, using the user id from the cache.
        AppMgrs.scene.Next(new ProfilePageDisplayOption(), new ProfilePanelDisplayOption(Cache.user.param.userId, false, false, false), true);
	}
	public void OnPhotoGallery(){
        // The three gallery handlers share GalleryDisplayOption and differ only in their panel.
        AppMgrs.scene.Next(new GalleryDisplayOption(), new GalleryPhotoPanelDisplayOption(), true);
	}
	public void OnProfileGallery(){
        AppMgrs.scene.Next(new GalleryDisplayOption(), new GalleryProfilePanelDisplayOption(), true);
	}
	public void OnCharaGallery(){
        AppMgrs.scene.Next(new GalleryDisplayOption(), new GalleryCharaPanelDisplayOption(), true);
	}
	public void OnUseItemList(){
        AppMgrs.scene.Next(new UseItemDisplayOption(), new UseItemTopPanelDisplayOption(), true);
	}
}
