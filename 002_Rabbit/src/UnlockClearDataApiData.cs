/*
 * Reads one unlock condition's progress from an AppData record; every property reads the record on
 * each access, and conditionType converts the int type through UtilComponent.ConvertEnumVaule.
 */
using UnityEngine;

public class UnlockClearDataApiData
{
    public AppData appData { get; protected set; }

    public UnlockClearDataApiData(AppData appData)
    {
        this.appData = appData;
    }

    public APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE conditionType
    {
        get
        {
            return UtilComponent.ConvertEnumVaule<APP_DEFINE.MST_UNLOCK.CONDITIONS_TYPE>((int)appData["type"]);
        }
    }

    public int count
    {
        get
        {
            return (int)appData["count"];
        }
    }

    /// <summary>
    /// A nonzero clear_flg is true, while isClearStatus below accepts status 1 only, so status 2
    /// reads as not clear there.
    /// </summary>
    public bool isClear
    {
        get
        {
            return ((int)appData["clear_flg"] == 0) ? false : true;
        }
    }
    public bool isNew
    {
        get
        {
            return ((int)appData["is_new"] == 0) ? false : true;
        }
    }

    public int status
    {
        get
        {
            return (int)appData["status"];
        }
    }

    public bool isClearStatus
    {
        get
        {
            return status == 1;
        }
    }

}
