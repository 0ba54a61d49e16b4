/*
 * Panel option for the user terms top panel. Its title comes from the panel-name message table,
 * the back button is hidden, and going back from file download is allowed.
 */
using UnityEngine;

public class UserTermTopPanelDisplayOption : PanelDisplayOption {
    
    public UserTermTopPanelDisplayOption () {}
    /// <summary>
    /// Unlike the page option, the AppData form passes its parameters to the base option.
    /// </summary>
    public UserTermTopPanelDisplayOption (AppData param):base(param){}

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get{ return APP_DEFINE.PANEL_ID.USER_TERM_TOP;}
    }

    public override string Title
    {
        get {return MST_MESSAGE.PANEL_NAME_DICT[APP_DEFINE.PANEL_ID.USER_TERM_TOP];}
    }

    public override bool ActiveBackButton
    {
        get{ return false;}
    }

	public override bool CanBackFromFileDownload {
		get {
			return true;
		}
	}


}
