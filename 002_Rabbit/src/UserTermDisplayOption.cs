/*
 * Page option for the user terms page, whose first panel is a new UserTermTopPanelDisplayOption.
 * Its AppData constructor ignores the argument.
 */
using UnityEngine;

public class UserTermDisplayOption :PageDisplayOption
{
    public UserTermDisplayOption () {}
    public UserTermDisplayOption (AppData appData){}

    public override APP_DEFINE.PAGE_ID PageId
    {
        get{return APP_DEFINE.PAGE_ID.USER_TERM;}
    }

    public override PanelDisplayOption FirstPanelDisplayOption
    {
        get{ return new UserTermTopPanelDisplayOption ();}
    }

}
