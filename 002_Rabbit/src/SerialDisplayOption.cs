/*
 * Defines the serial page, whose first panel is a new serial top panel option; the AppData
 * constructor ignores its argument.
 */
using UnityEngine;

public class SerialDisplayOption : PageDisplayOption
{
    public SerialDisplayOption()
    { }

    public SerialDisplayOption(AppData appData)
    { }


    override public APP_DEFINE.PAGE_ID PageId
    {
        get { return APP_DEFINE.PAGE_ID.SERIAL; }
    }

    override public PanelDisplayOption FirstPanelDisplayOption
    {
        get { return new SerialTopPanelDisplayOption(); }
    }
}
