/*
 * Event story result panel. When it appears, it closes any transition left open. On moving on, it
 * opens a transition and then returns to the event's page and its top panel.
 */
using UnityEngine;

using Message = MST_MESSAGE;

//==============================================================================
/// <summary>
/// イベントストーリーの結果パネルコントローラークラス.
/// </summary>
//==============================================================================

public class EventStoryResultPanelController : StoryResultPanelController
{
	/// <summary>
	/// Views this instance action did apper.
	/// </summary>
	protected override void ViewActionDidApper()
	{
		base.ViewActionDidApper();
		
		// イベント遷移で、黒い帯の遷移が残っている場合の処理.
		// ※ 何故かトランジションが動いているので、ここで確実に遷移終了.
		if(AppMgrs.page.Transitioner.status == TransitionComponent.Status.OPENED) {
			AppMgrs.page.Transitioner.Close(null);
		}
	}

	/// <summary>
	/// Moves the next.
	/// </summary>
	protected override void MoveNext()
	{
		// The current panel option must be an EventPanelDisplayOptionBase to supply the event id.
		EventPanelDisplayOptionBase dispOpt = AppMgrs.page.CurrentPanelOption as EventPanelDisplayOptionBase;
		int eventId = dispOpt.eventId;

		// Loop-type events get a LoopEventDisplayOption page and other types an
		// EventDisplayOption. Both open the top panel for the same event.
		EventTopPanelDisplayOption panelDispOpt = new EventTopPanelDisplayOption(eventId);
		// ループイベントは専用ページ (LiveSelectPanelController.OnPushEventButton と同じ)
		EventDisplayOption pageDispOpt = Cache.mst.mstEventData[eventId].eventType == APP_DEFINE.EVENT.EVENT_TYPE.LOOP ? new LoopEventDisplayOption(eventId) : new EventDisplayOption(eventId);
		
		// トランジション後に遷移.
		AppMgrs.page.Transitioner.Open(delegate() {
				// The scene change runs only once the transition has opened.
				AppMgrs.scene.Next(pageDispOpt, panelDispOpt);
			}
		);
	}

}
