/*
 * Modal display option carrying an event id and end callback for a story title animation.
 */
using System;

public class MissionEventStoryTitleAnimDisplayOption : ModalDisplayOption {
  public int eventId;
  public Action endCallback;

  public MissionEventStoryTitleAnimDisplayOption(int eventId, Action endCallback) : base(string.Empty, false) {
    this.eventId = eventId;
    this.endCallback = endCallback;
  }

}
