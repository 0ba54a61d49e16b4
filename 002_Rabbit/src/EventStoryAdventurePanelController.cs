using UnityEngine;

using Message = MST_MESSAGE;

//==============================================================================
/// <summary>
/// イベントストーリーの冒険パネルコントローラークラス.
/// </summary>
//==============================================================================

public class EventStoryAdventurePanelController : StoryAdventurePanelController
{
	/// <summary>
	/// Views this instance action did apper.
	/// </summary>
	protected override void ViewActionDidApper()
	{
		// The base setup runs first, then any transition still open is closed so the black band
		// does not stay over the story.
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
		// The current panel option must be an event option; otherwise dispOpt is null and this
		// throws.
		EventPanelDisplayOptionBase dispOpt = AppMgrs.page.CurrentPanelOption as EventPanelDisplayOptionBase;
		int eventId = dispOpt.eventId;
		
		// トランジション後に, ストーリー結果パネル表示.
		AppMgrs.page.Transitioner.Open(
			() =>
			{
				// The result panel is only requested once the transition has finished opening.
				AppMgrs.scene.Next(new EventStoryResultPanelDisplayOption(eventId));
			}
		);
	}

}
