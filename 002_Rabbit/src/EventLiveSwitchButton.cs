/*
 * Switches between events that are open at the same time. InitSwitch hides the button when at most
 * one event is open. Otherwise it prepares a callback that moves to the event after the current
 * one, wrapping back to the first. OnPushButton blocks repeated presses, may play a switch
 * animation under a shadow and wait waitCallBackTime seconds, then runs the callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EventLiveSwitchButton : ContentsBehaviour
{
	// -------------------------------------------------- define
	
	
	// -------------------------------------------------- variable

	
	public	float		waitCallBackTime		= 0.3f;
	
	public	string		animTriggerButtonPushed	= "switch";

	public UISprite rotateSprite;

	public Animator switchAnimator = null;

	private Action callback;
	
	// -------------------------------------------------- method

	public void SetCallback( Action callback )
	{
		this.callback = callback;
	}
	
	public void InitSwitch(int eventId)
	{
		List<MstEventData> openingEventList = Cache.mst.GetOpeningEventData();
		if(openingEventList.Count > 1)
		{
			UtilComponent.SetActive(this, true);
			
			// 切り替え先を調べる
			int eventIndex = 0;
			// The loop does not break, so the last match wins. If eventId is not open, the index
			// stays 0 and the first event is chosen. For example, with 3 events and the current
			// one at index 2, the index becomes 3 and then wraps to 0.
			for(int idx = 0; idx < openingEventList.Count; ++idx)
			{
				if(openingEventList[idx].eventId == eventId)
				{
					eventIndex = idx + 1;
				}
			}
			
			// 最後まで行ったら戻す
			if(eventIndex >= openingEventList.Count)
			{
				eventIndex = 0;
			}
			
			// This replaces any callback set through SetCallback.
			this.callback = () => { this.MoveEvent(openingEventList[eventIndex].eventId); };
		}
		else
		{
			UtilComponent.SetActive(this, false);
		}
	}

	private void MoveEvent( int eventId )
	{
		// Used as the default. Only LOOP events get a LoopEventDisplayOption, while BINGO,
		// GIFT_SCHEDULED and other types keep this option.
		PageDisplayOption displayOption = new EventDisplayOption(eventId);
		
		MstEventData eventData = Cache.mst.mstEventData[eventId];
		
		switch ( eventData.eventType )
		{
		case APP_DEFINE.EVENT.EVENT_TYPE.BINGO:
			break;
		case APP_DEFINE.EVENT.EVENT_TYPE.GIFT_SCHEDULED:
			break;
		case APP_DEFINE.EVENT.EVENT_TYPE.LOOP:
			displayOption = new LoopEventDisplayOption(eventId);
			break;
		}
		
		AppMgrs.scene.Next(displayOption);
	}
	
	public void OnPushButton()
	{	
		if( IsProcess() ) return;
		
		ProcessIncrement();
		
		if (switchAnimator != null){
			DialogManager.DisplayShadow(true);
			switchAnimator.SetTrigger(this.animTriggerButtonPushed);
			CallbackWaitForSeconds(()=>{
				PushAnimEnd();
				DialogManager.DisplayShadow(false);
			}, this.waitCallBackTime);
		}else{
			PushAnimEnd();
		}
	}

	private void PushAnimEnd()
	{
		// The process counter is released before the callback runs.
		ProcessDecrement();
		
		if (this.callback != null)
		{
			this.callback();
		}
	}
}
