/*
 * Copies one medley-group master row from AppData into read-only properties: its id, owning event
 * id, group name and sort number, with no parsing beyond the casts.
 */
using UnityEngine;

public class MstEventMedleyGroupData
{
    public AppData appData { get; private set; }
    public int medleyGroupId { get; private set; }
    public int eventId { get; private set; }
    public string groupName { get; private set; }
    public int sortNo { get; private set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MstEventMedleyGroupData(AppData appData)
    {
        this.appData = appData;
        medleyGroupId = (int)appData["medley_group_id"];
        eventId = (int)appData["event_id"];
        groupName = (string)appData["group_name"];
        sortNo = (int)appData["sort_no"];
    }
}
