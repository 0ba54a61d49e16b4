/*
 * Base for timed chart events; each holds an OtoTimeSpan, and events sort by their spans alone,
 * whatever their subtype.
 */
using System;

public abstract class OtoEvent : System.IComparable<OtoEvent>
{
	public OtoTimeSpan Spans;
	public bool isDouble;
	public enum EVENT_ITEM_TYPE
	{
		NONE,
		COLOR_ITEM,
		ID_ITEM,
	}
	public OtoEvent(OtoTimeSpan span)
	{
		this.Spans = span;
	}

	public OtoEvent(int startsAt, int endsAt)
		: this(new OtoTimeSpan(startsAt, endsAt))
	{
	}

	/// <summary>
	/// A single time becomes a span that starts and ends there.
	/// </summary>
	public OtoEvent(int at)
		: this(at, at)
	{
	}

	public int CompareTo(OtoEvent other)
	{
		return Spans.CompareTo(other.Spans);
	}

	public override String ToString()
	{
		return "{Type = " + GetType() + ", Spans = " + Spans + "}";
	}
}
