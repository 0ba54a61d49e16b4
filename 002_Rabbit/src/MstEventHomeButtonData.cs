/*
 * Holds one home-screen button master row, copying its page, panel, parameter, image and
 * open/close date columns into read-only properties at construction.
 */
using UnityEngine;

public class MstEventHomeButtonData
{
    /// <summary>
    /// Reads every column eagerly; OpenDate and CloseDate are only stored, and nothing here
    /// compares them with the current time.
    /// </summary>
    public MstEventHomeButtonData (AppData appData)
    {
        Id = (int)appData ["id"];
        PageId = (int)appData ["page_id"];
        PanelId = (int)appData ["panel_id"];
        PanelParams = (string)appData ["panel_params"];
        ImageName = (string)appData ["image_name"];
        OpenDate = (System.DateTime)appData ["open_date"];
        CloseDate = (System.DateTime)appData ["close_date"];
    }

    public int Id {
        get;
        private set;
    }

    public int PageId {
        get;
        private set;
    }

    public int PanelId {
        get;
        private set;
    }

    public string PanelParams {
        get;
        private set;
    }

    public string ImageName {
        get;
        private set;
    }

    public System.DateTime OpenDate {
        get;
        private set;
    }

    public System.DateTime CloseDate {
        get;
        private set;
    }
}
