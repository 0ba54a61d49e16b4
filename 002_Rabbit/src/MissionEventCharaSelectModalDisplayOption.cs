/*
 * Carries an event id and an optional int callback for a character select modal, passing an empty
 * string and false to the base.
 */
using System;
public class MissionEventCharaSelectModalDisplayOption : ModalDisplayOption
{
    public int eventId{ get; private set; }
    public Action<int> charaSelectBack{ get; private set; }

    public MissionEventCharaSelectModalDisplayOption(int eventId, Action<int> charaSelectBack = null) : base(string.Empty, false)
    {
        this.eventId = eventId;
        this.charaSelectBack = charaSelectBack;
    }
}
