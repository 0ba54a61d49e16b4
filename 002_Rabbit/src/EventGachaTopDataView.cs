/*
 * Exposes, on a BaseDataView, an initializer that receives gacha master data keyed by int, and two
 * push handlers for the gacha and close buttons.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class EventGachaTopDataView : BaseDataView 
{
	// -------------------------------------------------- define	
	
	
	// -------------------------------------------------- variable
	
	
	// -------------------------------------------------- method
	
	public void InitGachaTop(IDictionary<int, MstEventBingoGachaData> gachaDataDict)
	{
	}
	
	public void OnPushGachaButton()
	{
		
	}
	
	public void OnPushCloseButton()
	{
		
	}
}
