/*
 * Builds one selectable character entry from an AppData record: two integer ids read directly,
 * plus two text lists that stay empty when their keys are missing.
 */
using System.Collections.Generic;

/// <summary>
/// イベントマスター
/// </summary>
public class EventSelectCharaData : MstCatalogItemData
{
	public EventSelectCharaData(AppData appData)
		: base(appData)
	{
		this.selectId = (int)appData["select_id"];
		this.itemId = (int)appData["item_id"];

		// Both lists are created before the optional key checks, so selectText and speechText are
		// never null even when the record omits them.
		this.selectText = new List<string>();

		if (appData.ContainsKey("select_text"))
		{
			// The collection is enumerated as key/value pairs, and each value is converted to a
			// string and appended in enumeration order.
			foreach (KeyValuePair<object, object> pair in appData["select_text"])
			{
				AppData data = pair.Value as AppData;
				this.selectText.Add((string)data);
			}
		}

		this.speechText = new List<string>();

		if (appData.ContainsKey("speech_text"))
		{
			foreach (KeyValuePair<object, object> pair in appData["speech_text"])
			{
				AppData data = pair.Value as AppData;
				this.speechText.Add((string)data);
			}
		}
	}

	/// <summary> 管理ID </summary>
	public int selectId { get; private set; }
	/// <summary> 排出アイテムid </summary>
	public int itemId { get; private set; }
	/// <summary> 選択肢テキスト</summary>
	public List<string> selectText { get; private set; }
	/// <summary> セリフ </summary>
	public List<string> speechText { get; private set; }
}
