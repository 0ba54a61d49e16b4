/*
 * Carries an event id and an end callback into the bingo story title animation modal, whose prefab
 * path is fixed in the constructor.
 */
using System;
using UnityEngine;

/// <summary>
/// eventTitleAnimationのパネルオプション
/// </summary>
public class EventBingoStoryTitleAnimDisplayOption : ModalDisplayOption
{
    public int eventId;
    public Action endCallback;

    public EventBingoStoryTitleAnimDisplayOption(int eventId, Action endCallback)
        : base(PREFAB_PATH.MODAL.EVENT_BINGO_STORY_TITLE_ANIM, false)
    {
        this.eventId = eventId;
        this.endCallback = endCallback;
    }
}
