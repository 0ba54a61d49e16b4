using System;

/// <summary>
/// アプリ内時刻.
/// サーバー時刻(common.server_date_time)を受け取ると端末時刻との差を保持し、以降はその差を足した時刻を返す.
/// 受け取るまでは端末時刻を返す.
/// </summary>
public static class AppDateTime
{
	/// <summary>
	/// サーバー時刻と端末時刻の差.
	/// </summary>
	private static TimeSpan offset = TimeSpan.Zero;

	/// <summary>
	/// サーバー時刻を受け取ったか.
	/// </summary>
	public static bool isAppDateTimeSetted { get; private set; }

	/// <summary>
	/// 現在時刻(サーバー時刻基準).
	/// </summary>
	public static DateTime Now
	{
		get { return DateTime.Now + offset; }
	}

	/// <summary>
	/// 現在時刻(サーバー時刻基準).
	/// </summary>
	public static DateTime GetDateTime()
	{
		return Now;
	}

	/// <summary>
	/// サーバー時刻で時刻を合わせる.
	/// </summary>
	/// <param name="serverDateTime">サーバー時刻.</param>
	public static void ResetAppDateTime(DateTime serverDateTime)
	{
		offset = serverDateTime - DateTime.Now;
		isAppDateTimeSetted = true;
	}

	/// <summary>
	/// 現在時刻が期間内か(開始・終了を含む).
	/// </summary>
	public static bool IsWithIn(DateTime openDate, DateTime closeDate)
	{
		DateTime now = Now;
		return openDate <= now && now <= closeDate;
	}

	/// <summary>
	/// 対象時刻が現在より未来か.
	/// </summary>
	public static bool IsFuture(DateTime target)
	{
		return IsFuture(Now, target);
	}

	/// <summary>
	/// 対象時刻が基準時刻より未来か.
	/// </summary>
	public static bool IsFuture(DateTime baseDate, DateTime target)
	{
		return baseDate < target;
	}

	/// <summary>
	/// 対象時刻が現在以前か.
	/// </summary>
	public static bool IsPast(DateTime target)
	{
		return IsPast(Now, target);
	}

	/// <summary>
	/// 対象時刻が基準時刻以前か.
	/// </summary>
	public static bool IsPast(DateTime baseDate, DateTime target)
	{
		return target <= baseDate;
	}

	/// <summary>
	/// 対象時刻までの残り時間.
	/// </summary>
	public static TimeSpan LimitTime(DateTime target)
	{
		return target - Now;
	}

	/// <summary>
	/// 外側の期間が内側の期間を内包しているか.
	/// </summary>
	/// <param name="outerStart">外側の開始.</param>
	/// <param name="innerStart">内側の開始.</param>
	/// <param name="outerEnd">外側の終了.</param>
	/// <param name="innerEnd">内側の終了.</param>
	public static bool IsInclude(DateTime outerStart, DateTime innerStart, DateTime outerEnd, DateTime innerEnd)
	{
		return outerStart <= innerStart && innerEnd <= outerEnd;
	}
}
