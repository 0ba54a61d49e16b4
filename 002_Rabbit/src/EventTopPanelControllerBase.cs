/*
 * Base for event top panels. It reads the event id from the panel option, loads the event
 * background through the current event page, and plays the event BGM. Instantiate and WillApper
 * each load the background before signalling ViewInstantiated or ViewDidApper, and WillApper
 * starts BGM first. The button handlers open gift, info or sub-tutorial dialogs, or move to the
 * music panel through a transition. They use the base's isProcess state to ignore taps while busy.
 */
using UnityEngine;
using System.Collections.Generic;

using Message = MST_MESSAGE;

/// ==================================================================
/// <summary>
/// イベントトップパネルコントローラ基底クラス.
/// </summary>
/// ==================================================================
public abstract class EventTopPanelControllerBase : EventPanelControllerBase
{
	/// <summary>イベントパネルのID取得.</summary>
	protected override APP_DEFINE.EVENT.PANEL_ID eventPanelId
	{
		get{return APP_DEFINE.EVENT.PANEL_ID.TOP_PAGE;}
	}
	
	/// <summary>イベントページコントローラー.</summary>
	private EventPageController eventPageController{
		// This is null when the current page is not an EventPageController; LoadBackground then
		// just runs the callback.
		get{ return AppMgrs.page.CurrentPageInfo.Page as EventPageController; }
	}
	
	//------------------------
	/// <summary>対象イベントID.</summary>
	protected int targetEventId;
	/// <summary>ユーザーポイント.</summary>
	protected int userPoint;
	//------------------------

	/// <summary>BGMロード処理が必要かどうか.</summary>
	protected abstract bool isLoadBgm{ get; }
	
	
	//=== 基本IFメソッド.
	/// <summary>初回表示の時に行う処理.</summary>
	protected override void ViewActionInstantiate()
	{
		// LoadBackground, PlayEventBGM and the button handlers all read targetEventId, which is
		// set here.
		targetEventId = GetOption<EventPanelDisplayOptionBase>().eventId;

		LoadBackground(() =>
		               	{
			ViewInstantiated();
		});
	}
	
	/// <summary>パネル表示の前に行う処理.</summary>
	protected override void ViewActionWillApper()
	{
		PlayEventBGM();

		LoadBackground(() =>
		               	{
			ViewDidApper();
		});
	}
	//------ ※ ここまで ------//
	
	/// <summary>背景ロード.</summary>
	protected void LoadBackground(System.Action callback)
	{
		if(eventPageController != null)
		{
			var mstEvent = Cache.mst.mstEventData[targetEventId];
			
			switch(mstEvent.eventType)
			{
			// These four event types load a background prefab from a per-event asset bundle, and
			// the callback waits for that load.
			case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
			case APP_DEFINE.EVENT.EVENT_TYPE.BINGO_STORY:
			case APP_DEFINE.EVENT.EVENT_TYPE.MISSION:
			case APP_DEFINE.EVENT.EVENT_TYPE.TOUR:
				string bundlePath = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, targetEventId);
				
				eventPageController.LoadBackGroundAsset(bundlePath, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_BG_ITEM, () =>
				{
					if(callback != null){ callback(); }
				});
				break;
				
			default:
				// Other types load a background image and run the callback at once, without
				// waiting.
				eventPageController.LoadBackGroundImage(targetEventId);
				if(callback != null){ callback(); }
				break;
			}
		}
		else
		{
			if(callback != null){ callback(); }
		}
	}

	/// <summary>イベントBGM再生.</summary>
	public void PlayEventBGM()
	{
		if(isLoadBgm)
		{
			var mstEvent = Cache.mst.mstEventData[targetEventId];
			
			string bgmName = string.Format(APP_DEFINE.EVENT.BGM_NAME, mstEvent.bgmId);
			
			// A cue that is already playing is not restarted, so reappearing on the panel keeps
			// the BGM going.
			if(AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM).CurrentCueName != bgmName)
			{
				AppMgrs.audio.PlayBgm(bgmName);
			}
		}
	}
	
	/// <summary>ボタンの処理.</summary>
	public void OnPushEventButton(int eventId)
	{
		PageDisplayOption pageDispOption = new EventDisplayOption(eventId);
		// This goes straight to the event page, passing true, with no transition or busy check.
		AppMgrs.scene.Next(pageDispOption, true);
	}
	
	/// <summary>ギフトタップ.</summary>
	public virtual void OnGift()
	{
		if(isProcess){ return; }
		
		DialogManager.Show<EventGiftDialogController>().SetData(targetEventId, userPoint);
	}
	
	/// <summary>詳細ボタンタップ.</summary>
	public virtual void OnDetail()
	{
		DialogManager.Show<InfoDialogController>().SetData(Cache.mst.mstEventData[targetEventId],
		                                                   APP_DEFINE.INFO.INFO_LIST_TYPE.EVENT);
	}
	
	/// <summary>詳細(タイプ別)ボタンタップ.</summary>
	public virtual void OnDetailType(int displayTiming = 0)
	{
		if(isProcess){ return; }
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

		// A displayTiming of 0, the default, shows the general info dialog. Other values look up
		// sub-tutorial data for this event and panel.
		if(displayTiming == 0){
			OnDetail();
			return;
		}
		
		List<MstEventSubTutorialData> mstes = Cache.mst.GetEventSubTutorialData(targetEventId,
		                                                                        APP_DEFINE.EVENT.EVENT_TYPE.NONE,
		                                                                        eventPanelId,
		                                                                        displayTiming);
		
		CallSubTutorial(mstes);
	}
	
	/// <summary>BGMお気に入り選択ボタンタップ.</summary>
	public virtual void OnMusic()
	{
		if(isProcess){ return; }
		// Marks the panel busy so other buttons are ignored until the transition callback switches
		// panels and decrements.
		ProcessIncrement();
		
		var panelOption = new EventMusicSelectPanelDisplayOption(targetEventId);
		NextWithTransition(panelOption);
	}
	
	/// <summary>次のパネルへ遷移(効果音、デリゲート無し).</summary>
	protected void NextWithTransition(PanelDisplayOption dispOpt)
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		
		AppMgrs.page.Transitioner.Open(() =>
		{
			// The panel changes inside the opened transition, and the transition is closed right
			// after.
			AppMgrs.scene.Next(dispOpt);
			AppMgrs.page.Transitioner.Close();
		
			if(isProcess){
				ProcessDecrement();
			}
		});
	}
}
