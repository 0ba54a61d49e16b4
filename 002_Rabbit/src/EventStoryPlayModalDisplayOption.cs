/*
 * Modal option built with an empty string and false, carrying its own end action event.
 */
using UnityEngine;
using System;

public class EventStoryPlayModalDisplayOption : ModalDisplayOption
{
	public new event Action _endActionHandler;

	public EventStoryPlayModalDisplayOption()
		: base(string.Empty, false)
	{
	}

	/// <summary>
	/// Declared new, so a caller holding a ModalDisplayOption reference reaches the base method
	/// instead.
	/// </summary>
	public new void CallEventHandler()
	{
		_endActionHandler.Invoke();
	}
}
