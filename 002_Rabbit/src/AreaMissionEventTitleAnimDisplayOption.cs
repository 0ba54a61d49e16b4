/*
 * Modal display option that carries an event id and the callback to run when the title animation
 * finishes.
 */
using System;
using UnityEngine;

public class AreaMissionEventTitleAnimDisplayOption : ModalDisplayOption {
	public int eventId;
	public Action endCallback;

	public AreaMissionEventTitleAnimDisplayOption(int eventId, Action endCallback) : base("", false) {
		this.eventId = eventId;
		this.endCallback = endCallback;
	}
}
