/*
 * Abstract base for local notification schedulers. Subclasses implement scheduling and clearing,
 * while the static helpers turn a target time into whole seconds from now, into a fire date, or
 * into a check that it is still in the future.
 */
using System;

using UnityEngine;

/// <summary>ﾛｰｶﾙ通知の自動処理をするﾍﾟｱﾝﾝﾄを作成する基底となる定義が書かれています。</summary>
public abstract class LocalNotificationBase {
	public abstract void SetLocalNotification(int priority = 0, int secondsForAndroid = 0);
	public abstract void AllResetLocalNotification();

	/// <summary>通知のﾃﾞﾌｫﾙﾄの文面を取得・設定します。</summary>
	public virtual string alertBody { get; set; }

	/// <summary>指定された時刻まで何秒かを返す</summary>
	/// <para>time.TotalSeconds</para>
	/// <returns>指定された時刻まで何秒か</returns>
	protected static int GetRequiredSeconds(DateTime purposeDate)
	{
		DateTime now = DateTime.Now;
		// Rounds half away from zero, so 10.5 s ahead becomes 11; past times give negative counts.
		return (int)Math.Round((purposeDate - now).TotalSeconds, MidpointRounding.AwayFromZero);
	}

	public static DateTime GetFireDate(DateTime scheduleDate)
	{
		return DateTime.Now.AddSeconds(GetRequiredSeconds(scheduleDate));
	}

	public static bool isNotification(DateTime noticeScheduleTime,bool isUtc = true)
	{
		// With isUtc, the time is shifted by the local UTC offset before it is compared with local
		// now; a time exactly equal to now still counts as due.
		if (isUtc)
		{
			TimeZone current = System.TimeZone.CurrentTimeZone;
			TimeSpan utcOffset = current.GetUtcOffset(System.DateTime.Now);
			noticeScheduleTime = noticeScheduleTime + utcOffset;
		}
		if (noticeScheduleTime < System.DateTime.Now) return false;
		return true;
	}
}
