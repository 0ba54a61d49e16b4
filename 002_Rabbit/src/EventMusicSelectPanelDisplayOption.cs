/*
 * Describes how an event's music select panel is shown. The panel ID is chosen from the event's
 * type in the master data, and the title is looked up in the panel name table by that ID. The
 * panel has an active back button with a back action and no BGM. When built from an AppData map,
 * it can also carry a selected stage taken from a non-empty "mst_event_stage" map.
 */
using static APP_DEFINE;

public class EventMusicSelectPanelDisplayOption : EventPanelDisplayOptionBase
{
    private PANEL_ID _panelId;

    public EventMusicSelectPanelDisplayOption(int event_id) : base(event_id)
    {
        // Passes the inherited eventId field rather than the event_id parameter.
        SetPanelId(eventId);
    }

    public EventMusicSelectPanelDisplayOption(AppData param) : base(param)
    {
        SetPanelId(eventId);
        if (param.ContainsKey("mst_event_stage"))
        {
            var data = param["mst_event_stage"];
            // Only a non-empty map builds selectStageData; otherwise it stays unset.
            if (data.IsMap && data.Count > 0)
            {
                selectStageData = new MstEventStageData(param["mst_event_stage"]);
            }
        }
    }

    public override PANEL_ID PanelId
    {
        get
        {
            return _panelId;
        }
    }

    public override string Title
    {
        get
        {
            // The title depends on the ID that SetPanelId chose.
            return MST_MESSAGE.PANEL_NAME_DICT[PanelId];
        }
    }

    public override bool ActiveBackButton
    {
        get
        {
            return true;
        }
    }

    public override bool HasBackAction
    {
        get
        {
            return true;
        }
    }

    public override BGM_ID BgmId
    {
        get
        {
            return BGM_ID.NONE;
        }
    }

    public MstEventStageData selectStageData { get; protected set; }

    public override bool CanBackFromFileDownload
    {
        get { return true; }
    }

    /// <summary>
    /// Covers only the listed event types. For any other type, _panelId keeps its default
    /// value. An event ID missing from mstEventData throws at the dictionary lookup.
    /// </summary>
    private void SetPanelId(int eventId)
    {
        switch (Cache.mst.mstEventData[eventId].eventType)
        {
            case EVENT.EVENT_TYPE.COLLECTION:
                _panelId = PANEL_ID.EVENT_COLLECT_MUSIC_SELECT;
                break;
            case EVENT.EVENT_TYPE.COLLECT_HIGHSCORE:
                _panelId = PANEL_ID.EVENT_CLCT_HS_MUSIC_SELECT;
                break;
            case EVENT.EVENT_TYPE.BINGO:
                _panelId = PANEL_ID.EVENT_BINGO_MUSIC_SELECT;
                break;
            case EVENT.EVENT_TYPE.BINGO_STORY:
                _panelId = PANEL_ID.EVENT_BINGO_STORY_MUSIC_SELECT;
                break;
            case EVENT.EVENT_TYPE.MISSION:
                _panelId = PANEL_ID.EVENT_MISSION_MUSIC_SELECT;
                break;
            case EVENT.EVENT_TYPE.AREA_MISSION:
                _panelId = PANEL_ID.EVENT_AREA_MISSION_MUSIC_SELECT;
                break;
        }
    }
}
