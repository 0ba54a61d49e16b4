/*
 * Panel option for the loop event set list, carrying the event id, round and stage number it was
 * created with. It fixes the panel id and the CONTINUE BGM, takes its title from the panel-name
 * table for that id, and is closable and can go back from file download.
 */
using UnityEngine;

public class LoopEventSetListPanelDisplayOption : PanelDisplayOption
{
    public int EventId { get; private set; }
    public int Round { get; private set; }
    public int StageNumber { get; private set; }

    public LoopEventSetListPanelDisplayOption(int _eventId, int _round, int _stageNumber)
    {
        EventId = _eventId;
        Round = _round;
        StageNumber = _stageNumber;
    }

    public override APP_DEFINE.PANEL_ID PanelId { get { return APP_DEFINE.PANEL_ID.EVENT_LOOP_SET_LIST; } }
    public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.CONTINUE; } }
    public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[PanelId]; } }
    public override bool CanBackFromFileDownload { get { return true; } }
    public override bool IsClosable { get { return true; } }
}
