/*
 * Slide note whose path is a lazily built list of timed positions, each the previous position plus
 * a relative move.
 */
using System.Collections.Generic;

public class OtoSlideNoteEvent : OtoNoteEvent
{
	public int prevMoveNum;//スライドノーツの移動先

	public List<OtoSlideEventItem> slideItems
	{
		get; private set;
	}

	public OtoSlideNoteEvent(OtoTimeSpan span) : base(span)
	{
		this.prevMoveNum = lineNumber;

	}

	public OtoSlideNoteEvent(int startsAt, int endsAt) : base(startsAt, endsAt)
	{
		this.prevMoveNum = lineNumber;
	}

	public void AddSlideEvent(int time, int moveNum)
	{
		// Moves are relative: from 2, moves of 1 then -2 give 3 then 1.
		prevMoveNum += moveNum;
		OtoSlideEventItem slideItem = new OtoSlideEventItem(time, prevMoveNum);
		if (slideItems == null)
			slideItems = new List<OtoSlideEventItem>();
		slideItems.Add(slideItem);
	}
}
