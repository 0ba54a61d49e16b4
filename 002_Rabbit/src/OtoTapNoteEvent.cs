/// <summary>
/// タップ音符（From == To）と長押し音符（From &lt; To）のイベント.
/// </summary>
public class OtoTapNoteEvent : OtoNoteEvent
{
	public OtoTapNoteEvent(int startsAt, int endsAt)
		: base(startsAt, endsAt)
	{
	}

	public OtoTapNoteEvent(int at)
		: base(at)
	{
	}
}
