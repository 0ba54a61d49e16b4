/// <summary>
/// テンポ緩急などのタイミングイベント（共通トラックの期間イベント以外）.
/// </summary>
public class OtoTimingEvent : OtoEvent
{
	/// <summary>
	/// Passes the span straight to OtoEvent and adds no state of its own.
	/// </summary>
	public OtoTimingEvent(int startsAt, int endsAt)
		: base(startsAt, endsAt)
	{
	}
}
