/*
 * Copies one guerrilla-schedule master row from AppData into read-only properties. The open and
 * close values are cast straight to DateTime, so those AppData entries must already hold DateTime
 * values, not date strings.
 */
using UnityEngine;

public class MstEventGuerrillaScheduleData
{
    public AppData appData { get; private set; }
    public int scheduleId { get; private set; }
    public int eventId { get; private set; }
    public System.DateTime openDate { get; private set; }
    public System.DateTime closeDate { get; private set; }
    public string noticeMessage { get; private set; }

    /// <summary>
    /// コンストラクタ
    /// </summary>
    public MstEventGuerrillaScheduleData(AppData appData)
    {
        this.appData = appData;
        scheduleId = (int)this.appData["schedule_id"];
        eventId = (int)this.appData["event_id"];
        openDate = (System.DateTime)this.appData["open_date"];
        closeDate = (System.DateTime)this.appData["close_date"];
        noticeMessage = (string)this.appData["notice_message"];
    }
}
