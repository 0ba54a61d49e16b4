/*
 * Works out the current event stamina and the seconds until the next point from a stamina value
 * and the time it was set, using the event's master maximum and recovery interval. Init or
 * UpdateStamina stores that base value and timestamp. Update then recomputes the result every
 * frame through SetStamina.
 */
using System;
using UnityEngine;

public class EventStamina :ContentsBehaviour {

	public int stamina{get; private set;}
	public int lastRecoveryTime{get; private set;}
	public bool isEndInit{get ; private set;}
	public int maxStamina{get; private set;}

	public DateTime changeStaminaDate = DateTime.MinValue;
	int recoverSecond;
	int apiStamina;
	public int eventId {get; private set;}

	public void Update(){
		SetStamina();
	}
	
	public void Init(int eventId, int eventStamina, DateTime changeStaminaDate) {

		isEndInit = true;
		

		MstEventData mst = Cache.mst.mstEventData[eventId];
		maxStamina = mst.maxStamina;
		recoverSecond = mst.recoverSecond;
		this.changeStaminaDate = changeStaminaDate;
		apiStamina = eventStamina;
		stamina = apiStamina;
		this.eventId = eventId;
		
		SetStamina();
		
	}

	public void UpdateStamina(int _eventStamina, DateTime _changeStaminaDate) {
		changeStaminaDate = _changeStaminaDate;
		apiStamina = _eventStamina;
		stamina = apiStamina;
		SetStamina();
	}

	private void SetStamina() {
		// Once stamina reaches maxStamina, this branch keeps it fixed, even above the maximum,
		// until UpdateStamina stores a new base.
		if( stamina >= maxStamina)
		{
			// 最大の時は回復時間を設定しない.
			lastRecoveryTime = 0;
		}
		else
		{
			DateTime now = AppDateTime.Now;
			var gap = now - changeStaminaDate;
			int gapSec = (int)gap.TotalSeconds;
			
			// Stamina is always rebuilt from the stored base plus whole intervals elapsed. For
			// example, base 3, recoverSecond 300 and 650 s elapsed give 5, and lastRecoveryTime is
			// 300 - 50 = 250.
			int newStamina = apiStamina + gapSec/recoverSecond;

			if( newStamina < maxStamina)
			{
				stamina = newStamina;
				
				lastRecoveryTime = recoverSecond - gapSec%recoverSecond;
				// An exact multiple of the interval gives a full interval here, which is reported
				// as 0.
				if(lastRecoveryTime == recoverSecond)
				{
					lastRecoveryTime = 0;
				}
			}
			else
			{
				stamina = maxStamina;
				lastRecoveryTime = 0;
			}
		}
	}
}
