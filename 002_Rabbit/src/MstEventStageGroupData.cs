/*
 * Extends the stage group master with an optional holding period parsed from "start_date" and
 * "end_date"; IsOpen checks AppDateTime.Now against whichever bounds are present. The marker rate
 * overrides return the base values unchanged.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MstEventStageGroupData : MstStageGroupData
{
    /// <summary>
    /// 渡されたAppDataを格納し、開催期間を読み込んだクラスを作る
    /// </summary>
    /// <param name="appData">格納する値</param>
    public MstEventStageGroupData(AppData appData) :
        base(appData)
    {
        if (!string.IsNullOrEmpty((string)appData["start_date"]))
        {
            DateTime temp;
            // TryParse uses the current culture; if parsing fails, temp is DateTime.MinValue and
            // is still stored, so the start bound then never blocks.
            DateTime.TryParse((string)appData["start_date"], out temp);
            startDate = temp;
        }

        if (!string.IsNullOrEmpty((string)appData["end_date"]))
        {
            DateTime temp;
            // Same fallback here: an unparsable end_date is stored as DateTime.MinValue, which
            // makes IsOpen false for any later time.
            DateTime.TryParse((string)appData["end_date"], out temp);
            endDate = temp;
        }
    }

    /// <summary>
    /// 開催期間の開始時刻
    /// </summary>
    private readonly DateTime? startDate;
    /// <summary>
    /// 開催期間の終了時刻
    /// </summary>
    private readonly DateTime? endDate;

    /// <summary>
    /// イベントID
    /// </summary>
    public int eventId
    {
        get
        {
            return (int)appData["event_id"];
        }
    }

    public override int redMarkerRate
    {
        get { return base.redMarkerRate; }
    }

    public override int greenMarkerRate
    {
        get { return base.greenMarkerRate; }
    }

    public override int blueMarkerRate
    {
        get { return base.blueMarkerRate; }
    }

    /// <summary>
    /// 開催期間内であるかの判定を行います
    /// </summary>
    /// <returns>開催日時内ならtrue</returns>
    public bool IsOpen()
    {
        // Starts open and only a present bound can close it; a null startDate or endDate means no
        // limit on that side.
        bool result = true;
        var now = AppDateTime.Now;

        var startDateTemp = startDate;
        if (startDateTemp.HasValue == true)
        {
            var temp = startDate;
            if (temp.HasValue == true)
            {
                // Both bounds are inclusive: with start 10:00 and end 12:00, now at 10:00 or 12:00
                // gives true and 12:01 gives false.
                if (now < temp.GetValueOrDefault())
                {
                    result = false;
                }
            }
        }

        var endDateTemp = endDate;
        if (endDateTemp.HasValue == true)
        {
            var temp = endDate;
            if (temp.HasValue == true)
            {
                if (now > temp.GetValueOrDefault())
                {
                    result = false;
                }
            }
        }

        return result;
    }
}
