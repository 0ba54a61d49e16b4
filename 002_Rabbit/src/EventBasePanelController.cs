/*
 * Sets up an event panel and handles its first appearance. Instantiation may first load a
 * title-animation prefab from the event's bundle. It then loads the background according to the
 * model's load type, and only after that reports ViewInstantiated. On appearing, the panel plays
 * BGM and closes an opened page transition. It then either shows the title dialog, whose decision
 * may start a special story, or goes straight to the sub-tutorial. The button handlers forward to
 * the event model.
 */
using Rabbit.Data;
using Rabbit.Model;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class EventBasePanelController : PanelController
{
	protected int eventId;			// イベントID
	protected IEventPanelModel eventModel;
	protected IEventSubTutorialModel eventSubTutorialModel;

	private EventTitleAnimController _titleEffectViewer;
	private EventStoryAnimViewer _eventTitleAnimViewer;

	private EventPageController eventPageController
	{
		// The as-cast gives null when the current page is not an EventPageController, and the
		// ASSET and PICT background cases call through it.
		get { return AppMgrs.page.CurrentPageInfo.Page as EventPageController; }
	}

	protected override void SetSubTutorialList()
	{
		subTutorialList = eventSubTutorialModel.GetSubTutorialList( 1 );
	}

	protected override void ViewActionInstantiate()
	{
		// The title prefab is loaded before the background, so _titleEffectViewer is set by the
		// time LookedEventTitleEffect shows it.
		if ( eventModel.IsPlayTitleEffect() )
		{
			string bundlePath = string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, eventId );
			string bundleName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_TITLE_ANIM;
			AppMgrs.assettBndle.LoadPrefab(
				bundlePath,
				bundleName,
				( GameObject prefab ) =>
				{
					_titleEffectViewer = prefab.GetComponent<EventTitleAnimController>();
					LoadBackgroundAsset();
				},
				true,
				APP_DEFINE.ACCESS.LOADER_TYPE.None );
		}
		else
		{
			LoadBackgroundAsset();
		}
	}

	private void LoadBackgroundAsset()
	{
		EVENT_BG_LOAD_TYPE loadBgType = eventModel.GetEventBgLoadType();
		// Each listed case ends in ViewInstantiated; for ASSET this happens only when the page's
		// load callback runs. A load type outside these three cases never reports instantiation.
		switch ( loadBgType )
		{
			case EVENT_BG_LOAD_TYPE.NONE:
				ViewInstantiated();
				break;

			case EVENT_BG_LOAD_TYPE.ASSET:
				string bundleName = eventModel.GetAssetBandleFileName( EVENT_BUNDLE_TYPE.BG );
				eventPageController.LoadBackGroundAsset(
					bundleName,
					APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BG_ITEM,
					() => { ViewInstantiated(); }
				);
				break;

			case EVENT_BG_LOAD_TYPE.PICT:
				eventPageController.LoadBackGroundImage( eventId );
				ViewInstantiated();
				break;
		}
	}

	protected override void ViewActionWillApper()
	{
		eventModel.PlayEventBgm();
		// The transition is closed only when its status is OPENED.
		if ( AppMgrs.page.Transitioner.status == TransitionComponent.Status.OPENED ) { AppMgrs.page.Transitioner.Close(); }
		LookedEventTitleEffect();
		ViewDidApper();
	}

	protected override void ViewActionDidApper()
	{
		ViewDidAppeared();
	}

	protected void LookedEventTitleEffect()
	{
		var eventData = Cache.mst.mstEventData[ eventId ];
		if ( eventModel.IsPlayTitleEffect() )
		{
			// The decide action receives an id in args[0]. When special story data holds that id
			// the story plays; otherwise the dialog is hidden and the sub-tutorial follows.
			DialogManager.Show<EventTitleAnimController>( _titleEffectViewer.gameObject, false ).SetData( eventId ).SetDecideAction(
				( object[] args ) =>
				{
					if ( Cache.mst.eventSpecialStoryData.ContainsKey( ( int )args[ 0 ] ) )
					{
						PlayStory();
					}
					else
					{
						DialogManager.Hide();
						CallSubTutorial();
					}
				}
			);
			// The effect is recorded as looked right after the dialog is shown, before the player
			// decides.
			Cache.kvsUser.SetEventTitleEffectLooked( eventId, eventData.eventType );
		}
		else
		{
			CallSubTutorial();
		}
	}

	protected void PlayStory()
	{
		// Only the first key of the event's special story data is used.
		int storyKey = Cache.mst.eventSpecialStoryData[ eventId ].Keys.First();
		// A story scene for this event and key plays inside the panel with header and footer
		// hidden. The process count taken here is released only in the animation's end callback,
		// after the sub-tutorial call.
		if ( Cache.mst.eventStoryScene.ContainsKey( eventId ) && Cache.mst.eventStoryScene[ eventId ].ContainsKey( storyKey ) )
		{
			AppMgrs.scene.HideModal();
			ProcessIncrement();
			AppMgrs.scene.HideHeaderFooter( true );
			InstantiateAssetBundle( string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_STORY, eventId ), string.Format( APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_STORY_ANIM_CHIP, storyKey ), tr, ( GameObject instance ) =>
			{
				_eventTitleAnimViewer = instance.GetComponent<EventStoryAnimViewer>();
				_eventTitleAnimViewer.InitAnim( eventId, storyKey, () =>
				{
					AppMgrs.scene.ApearHeaderFooter( true );
					UtilComponent.DestroyChildren( _eventTitleAnimViewer.transform );
					CallSubTutorial();
					ProcessDecrement();
				} );
			} );
			return;
		}

		// Otherwise the scenario story of the first entry is used: a page transition opens and
		// then the adventure panel follows. Without a matching scenario nothing happens.
		int scenarioId = Cache.mst.eventSpecialStoryData[ eventId ].First().Value.scenarioStoryId;
		if ( Cache.mst.scenarioStory.ContainsKey( scenarioId ) )
		{
			Cache.storySelectData.SetScenarioData( scenarioId );
			AppMgrs.page.Transitioner.Open( () =>
			{
				AppMgrs.scene.Next( new EventStoryAdventurePanelDisplayOption( eventId ) );
			} );
		}
	}

	protected override void CallSubTutorial()
	{
		// The data is saved before the list is shown. OnPushSubTutorial calls ViewSubTutorial
		// directly and so skips this looked check.
		if ( eventSubTutorialModel.IsLookedTargetEvent() ) { return; }
		subTutorialObjects = new List<GameObject>();
		eventSubTutorialModel.SaveSubTutorialData();
		ViewSubTutorial();
	}

	private void ViewSubTutorial()
	{
		SetSubTutorialList();
		// An empty list shows nothing; otherwise the display restarts from the first item.
		if ( subTutorialList.Count == 0 ) { return; }
		subTutorialIndex = 0;
		LoadSubTutorialItem();
	}

	//=========================================

	public void OnPushNextEvent()
	{
		eventModel.OnPushEventButton();
	}

	public void OnPushExchange()
	{
		eventModel.OnPushExchange();
	}

	public void OnPushSubTutorial()
	{
		ViewSubTutorial();
	}

	public void OnPushSpecialStory()
	{
		eventModel.OnPushSpecialStory();
	}

	public void OnPushBoxGacha()
	{
		eventModel.OnPushBoxGacha();
	}
}
