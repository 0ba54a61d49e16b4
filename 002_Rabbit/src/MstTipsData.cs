/*
 * Copies a tip row's id and text into read-only properties at construction.
 */
using UnityEngine;

public class MstTipsData
{

	public MstTipsData(AppData appData)
    {
		tipsId = (int)appData[ "tips_id" ];
		text = (string)appData[ "text" ];
	}

	public int tipsId { get; private set; }
	public string text { get; private set; }
}
