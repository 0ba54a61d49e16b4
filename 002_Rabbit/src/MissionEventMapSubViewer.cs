/*
 * Shows an event's map inside a sub-viewer. Init passes the event id and a new API data object to
 * the base class, then SetMapInfo rebuilds the map under mapGroupParent and sets up the buttons.
 * isProcess reports busy while the base class, the access or asset-bundle managers, or the map
 * view are working. Each button handler returns early while busy, so taps made during loading are
 * dropped.
 */
using UnityEngine;

public class MissionEventMapSubViewer : MissionEventSubViewerBase
{
    public Transform mapGroupParent;
    public MissionEventMapDataView missionEventMapDataView;

    override public bool isProcess
    {
        get
        {
            if (base.isProcess || AppMgrs.access.isProcess || AppMgrs.assettBndle.isProcess) return true;

            //各DataView
            if (missionEventMapDataView.isProcess) return true;
            return false;
        }
    }

    public void Init(int eventId, AppData appData = null)
    {
        // This runs before SetMapInfo, which reads eventId from the base class.
        base.Init(eventId, new MissionEventTopApiData(appData, eventId));

        SetMapInfo();
    }

    /// <summary>
    /// Clears mapGroupParent before loading, so only a view kept outside it survives; a
    /// fresh one is loaded when the field is null or the view was under mapGroupParent.
    /// </summary>
    protected void SetMapInfo()
    {
        if (missionEventMapDataView != null && missionEventMapDataView.transform.parent == mapGroupParent) missionEventMapDataView = null;
        UtilComponent.DestroyChildren(mapGroupParent);
        if (missionEventMapDataView == null)
        {
            // The view is loaded as a child of mapGroupParent, so the next SetMapInfo call drops
            // and destroys it.
            missionEventMapDataView = PrefabBehaviour.Load<MissionEventMapDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_BINGO_POST_GRUOP_DATA_VIEW, mapGroupParent);
        }
        missionEventMapDataView.Init(eventId);

        InitButtons();
    }

    public void OnPushEventLive()
    {
        if (isProcess) return;

        OnPushEventLiveBase();
    }

    public void OnPushEventDetail()
    {
        //過剰なぷちゅぷちゅを防ぐ
        if (isProcess) return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);

        eventDetailButtonCb(1);
    }

    public void OnExchange()
    {
        if (isProcess) return;

        base.OnExchange();
    }
}
