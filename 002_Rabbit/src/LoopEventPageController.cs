/*
 * When the loop event page is instantiated, initialises its EventStamina and replaces the header's
 * user parameter view with a loop event header bound to that stamina; when the page disappears it
 * restores the default header view.
 */
using UnityEngine;

public class LoopEventPageController : EventPageController
{
    [SerializeField] private EventStamina eventStamina;


    protected override void ViewActionInstantiate()
    {
        // 体力初期化
        LoopEventTopPanelController topPanel = AppMgrs.page.CurrentPanel as LoopEventTopPanelController;

        // Without a LoopEventTopPanelController as the current panel, the event id, stamina and
        // update time come from MusicInterface instead of the panel's API data.
        if (topPanel == null)
        {
            eventStamina.Init(MusicInterface.Instance.playEventId, MusicInterface.Instance.eventStamina, MusicInterface.Instance.eventStaminaUpdateDate);
        }
        else
        {
            eventStamina.Init(topPanel.GetUserData().ApiData.EventId, topPanel.GetUserData().ApiData.EventStamina, topPanel.GetUserData().ApiData.UpdateStaminaTime);
        }

        // 体力表示初期化
        LoopEventHeaderView eventHeader = (LoopEventHeaderView)AppMgrs.scene.headerCtrl.LoadUserParamView(PREFAB_PATH.PARTS.EVENT.LOOP_EVENT_HEADER_VIEW);
        eventHeader.InitEventHeader(eventStamina);

        base.ViewActionInstantiate();
    }

    protected override void ViewActionWillDisappear() 
    {
        AppMgrs.scene.headerCtrl.SetDefaultUserParamView();
        base.ViewActionWillDisappear();
    }

    public EventStamina GetEventStamina() { return eventStamina; }
}
