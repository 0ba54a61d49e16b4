/*
 * Wraps a help category row and reads its id and title from the stored AppData on each access
 * instead of copying them.
 */
using UnityEngine;

public class MstHelpData
{
	public MstHelpData(AppData appData)
	{
		this.appData = appData;
	}

	public AppData appData { get; protected set; }

	public int helpId
	{
		get
		{
			return (int)this.appData["help_id"];
		}
	}

	public string title
	{
		get
		{
			return (string)this.appData["title"];
		}
	}
}
