/// <summary>
/// Note events that add a lane number, flick flag and item fields to OtoEvent's span; isSustained
/// is true only when the span's To exceeds its From.
/// </summary>
public abstract class OtoNoteEvent : OtoEvent
{
	public int lineNumber;//何レーン目に出現するか
	public bool isFlick;
	public OtoEvent.EVENT_ITEM_TYPE eventItemType;
	public int itemIndex;
	public int itemId;

	public OtoNoteEvent(OtoTimeSpan span)
		: base(span)
	{

	}

	public OtoNoteEvent(int startsAt, int endsAt)
		: base(startsAt, endsAt)
	{

	}

	public OtoNoteEvent(int at)
		: this(at, at)
	{

	}

	/// <summary>
	///長押しノーツかどうか
	/// </summary>
	public bool isSustained
	{
		get
		{
			return Spans.To > Spans.From;
		}
	}


}
