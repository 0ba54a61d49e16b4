/// <summary>
/// フリック音符のイベント.
/// </summary>
public class OtoFlickNoteEvent : OtoNoteEvent
{
	public OtoFlickNoteEvent(int startsAt, int endsAt)
		: base(startsAt, endsAt)
	{
	}

	/// <summary>
	/// Instantaneous flick, with start and end both at the same time.
	/// </summary>
	public OtoFlickNoteEvent(int at)
		: this(at, at)
	{
	}
}
