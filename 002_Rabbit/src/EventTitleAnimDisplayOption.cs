/*
 * Modal display options that carry an event id and a callback stored in endCallback.
 */
using System;
using UnityEngine;

public class EventTitleAnimDisplayOption : ModalDisplayOption
{
    public int eventId;

    public System.Action endCallback;

    /// <summary>
    /// Passes an empty string and false to the base constructor.
    /// </summary>
    public EventTitleAnimDisplayOption(int eventId, System.Action endCallback) : base(string.Empty, false)
    {
        this.eventId = eventId;
        this.endCallback = endCallback;
    }
}
