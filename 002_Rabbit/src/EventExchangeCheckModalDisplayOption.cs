/*
 * Extends the base modal options with one exchange callback taking an MstEventExchangeItemData and
 * an int; the constructor passes the prefab path and continuity flag straight to the base.
 */
using System;
using UnityEngine;

public class EventExchangeCheckModalDisplayOption : ModalDisplayOption
{
	// ***************************************************
	// public method
	// ***************************************************

	public EventExchangeCheckModalDisplayOption(string prefabPath, bool isContinuityModal = false) : base( prefabPath, isContinuityModal )
	{}


	
	// ***************************************************
	// public method for set
	// ***************************************************

	// 交換アイテム
	public Action<MstEventExchangeItemData, int> exchangeCallback { get; private set; }
	
	/// <summary>
	/// Replaces any earlier callback; until this is called, exchangeCallback stays null.
	/// </summary>
	public void SetExchangeItem( Action<MstEventExchangeItemData, int> exchangeCallback )
	{
		this.exchangeCallback = exchangeCallback;
	}
}
