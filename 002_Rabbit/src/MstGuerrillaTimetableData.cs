/*
 * Models one row of a weekly timetable of guerrilla events, keyed by day of week, and finds which
 * future event comes next. SetDate moves a row's start and end onto a given calendar day and keeps
 * their clock times. The private scan calls SetDate on every row it visits in the shared
 * Cache.mst.guerrillaTimetable, so those cached rows keep the dates of the latest scan. The three
 * public queries each run that scan anew and read nothing from the instance they are called on,
 * which is why a parameterless constructor exists.
 */
using System;
using System.Collections.Generic;

public class MstGuerrillaTimetableData
{
    /// <summary>
    /// Leaves appData null and every field at its default, which is enough for calling the
    /// next-event queries.
    /// </summary>
    public MstGuerrillaTimetableData()
    {
    }
    
	public MstGuerrillaTimetableData(AppData appData)
    {
        this.appData = appData;
        this.guerrillaId = (int)this.appData["guerrilla_id"];
        this.dayId = (int)this.appData["day_id"];
        this.comment = (string)this.appData["comment"];
        this.startTime = (DateTime)this.appData["start_time"];
        this.endTime = (DateTime)this.appData["end_time"];
    }
    
	public AppData appData { get; private set; }
    
	public int guerrillaId { get; private set; }
    
	public string comment { get; private set; }

	public int dayId { get; private set; }
    
	public DateTime startTime { get; private set; }

	public DateTime endTime { get; private set; }

    /// <summary>
    /// Keeps hour, minute and second but drops milliseconds. For example, a start of 21:30:00 with
    /// a target on the 14th becomes 21:30:00 on the 14th. It returns this so calls can chain.
    /// </summary>
    public MstGuerrillaTimetableData SetDate(DateTime target)
    {
        this.startTime = new DateTime(
            target.Year,
            target.Month,
            target.Day,
            this.startTime.Hour,
            this.startTime.Minute,
            this.startTime.Second);
        this.endTime = new DateTime(
            target.Year,
            target.Month,
            target.Day,
            this.endTime.Hour,
            this.endTime.Minute,
            this.endTime.Second);

        return this;
    }
    
	public bool IsNextGuerrillaSchedule()
	{
		MstGuerrillaTimetableData data = this.GetNextGuerrillaSchedule();
		return data != null;
	}

	public DateTime GetNextGuerrillaStartTime()
	{
		MstGuerrillaTimetableData mstGuerrillaTimetableData = this.GetNextGuerrillaSchedule();
		bool isMissing = mstGuerrillaTimetableData == null;
		DateTime result;
		if (isMissing)
		{
			// DateTime.MinValue stands for no upcoming event, because a DateTime cannot be null.
			result = DateTime.MinValue;
		}
		else
		{
			result = mstGuerrillaTimetableData.startTime;
		}
		return result;
	}

	public string GetNextGuerrillaComment()
	{
		MstGuerrillaTimetableData mstGuerrillaTimetableData = this.GetNextGuerrillaSchedule();
		bool isMissing = mstGuerrillaTimetableData == null;
		string result;
		if (isMissing)
		{
			result = null;
		}
		else
		{
			result = mstGuerrillaTimetableData.comment;
		}
		return result;
	}

	/// <summary>
	/// Walks the week from today, day keys 0 to 6 as DayOfWeek (Sunday is 0), wrapping after 6, and
	/// stops at the first day holding a future event that passes the config flag; today is scanned
	/// again last as next week's day.
	/// </summary>
	private MstGuerrillaTimetableData GetNextGuerrillaSchedule()
	{
		DateTime now = AppDateTime.Now;
		int today = (int)now.DayOfWeek;
		int day = today;
		IDictionary<int, Dictionary<int, MstGuerrillaTimetableData>> dictionary = Cache.mst.guerrillaTimetable;
		MstGuerrillaTimetableData mstGuerrillaTimetableData = null;
		int firstDay = 0;
		int lastDay = 6;
		int offset = 0;
		while (mstGuerrillaTimetableData == null)
		{
			// The day indexer expects an entry for each day key from 0 to 6, since the IDictionary
			// indexer throws KeyNotFoundException for an absent key.
			foreach (KeyValuePair<int, MstGuerrillaTimetableData> keyValuePair in dictionary[day])
			{
				// Rows are dated today plus the number of days walked so far, e.g. today Friday (5)
				// and day Sunday (0) gives +2 days, so a wrapped day lands in the coming week.
				DateTime target = AppDateTime.Now.AddDays((double)offset);
				keyValuePair.Value.SetDate(target);
				// Rows whose start is already at or before now, and rows the config check rejects
				// for their start time, are never taken as the candidate.
				bool isSkipped = keyValuePair.Value.startTime <= AppDateTime.Now || !MST_CONFING.CheckGuerrillaFlg(keyValuePair.Value.startTime);
				if (!isSkipped)
				{
					// Keeps the earliest qualifying start within the day being scanned. Once any
					// candidate exists, the while loop ends after this day.
					bool isEarlier = mstGuerrillaTimetableData == null || mstGuerrillaTimetableData.startTime > keyValuePair.Value.startTime;
					if (isEarlier)
					{
						mstGuerrillaTimetableData = keyValuePair.Value;
					}
				}
			}
			day++;
			offset++;
			bool isPastLastDay = day > lastDay;
			if (isPastLastDay)
			{
				day = firstDay;
			}
			// Allows eight passes, offsets 0 to 7, and returns null if none of them produced a
			// candidate.
			bool isBackToToday = offset > 7;
			if (isBackToToday)
			{
				break;
			}
		}
		return mstGuerrillaTimetableData;
	}
}
