/*
 * Copies a mail content row's id and text once at construction, so reads use those stored values
 * rather than the row.
 */
using UnityEngine;

public class MstMailContentData
{
	public MstMailContentData(AppData appData)
	{
		this.contentId = (int)appData["content_id"];
		this.content = (string)appData["content"];
	}

	public AppData appData { get; protected set; }

	public int contentId { get; private set; }

	public string content { get; private set; }
}
