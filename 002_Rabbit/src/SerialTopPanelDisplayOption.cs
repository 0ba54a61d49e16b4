/*
 * Describes the serial top panel: its id, a title looked up by that id, no active back button, and
 * going back from file downloads allowed. The AppData constructor passes its argument to the base.
 */
using UnityEngine;

public class SerialTopPanelDisplayOption : PanelDisplayOption
{
    public SerialTopPanelDisplayOption()
    {
    }

    public SerialTopPanelDisplayOption(AppData param) : base(param)
    {
    }

    override public APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.SERIAL_TOP; }
    }
    
    override public string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; }
    }

    override public bool ActiveBackButton
    {
        get { return false; }
    }

    public override bool CanBackFromFileDownload
    {
        get { return true; }
    }
}
