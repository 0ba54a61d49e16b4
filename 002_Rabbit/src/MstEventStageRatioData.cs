/*
 * Wraps one row of an event stage's drop table. The event and stage ids are read from the row each
 * time they are accessed. The constructor builds dropItemDataList once from four numbered pairs of
 * item-id and ratio columns, adding each pair in slot order 1 to 4 only when its id is above zero.
 */
using System.Collections.Generic;

/// <summary>
/// マスタデータのイベントステージドロップ確率テーブル.
/// event_stage_ratio_master
/// </summary>
public class MstEventStageRatioData
{
	/// <summary>
	/// APIレスポンスデータ
	/// </summary>
	public AppData appData;

	/********************************************************
	 * パラメータ
	 *******************************************************/

	public int eventId 					{ get{ return (int)appData["event_id"]; } }
	public int stageId 					{ get{ return (int)appData["stage_id"]; } }

	/// <summary>
	/// ドロップ情報
	/// </summary>
	/// <value>The drop item data list.</value>
	public List<EventDropItemData> dropItemDataList { get; private set; }
	
	/// <summary>
	/// Each id getter pairs by number with a ratio getter below. Slot N's ratio is used only when
	/// slot N's id is greater than zero.
	/// </summary>
	private int _dropItemId1 			{ get{ return (int)appData["drop_item_id_1"]; } }
	private int _dropItemId2 			{ get{ return (int)appData["drop_item_id_2"]; } }
	private int _dropItemId3 			{ get{ return (int)appData["drop_item_id_3"]; } }
	private int _dropItemId4 			{ get{ return (int)appData["drop_item_id_4"]; } }

	private int _dropItemRatio1 			{ get{ return (int)appData["drop_item_ratio_1"]; } }
	private int _dropItemRatio2 			{ get{ return (int)appData["drop_item_ratio_2"]; } }
	private int _dropItemRatio3 			{ get{ return (int)appData["drop_item_ratio_3"]; } }
	private int _dropItemRatio4 			{ get{ return (int)appData["drop_item_ratio_4"]; } }
	
	public MstEventStageRatioData(AppData appData)
	{
		this.appData = appData;

		// ドロップ情報を作る
		dropItemDataList = new List<EventDropItemData>();
		// Each slot is checked on its own, so a zero slot does not stop later slots. Example: ids
		// 10, 0, 12, 0 give two entries, (10, ratio1) and (12, ratio3).
		if(_dropItemId1 > 0)
			dropItemDataList.Add(new EventDropItemData(_dropItemId1, _dropItemRatio1));
		if(_dropItemId2 > 0)
			dropItemDataList.Add(new EventDropItemData(_dropItemId2, _dropItemRatio2));
		if(_dropItemId3 > 0)
			dropItemDataList.Add(new EventDropItemData(_dropItemId3, _dropItemRatio3));
		if(_dropItemId4 > 0)
			dropItemDataList.Add(new EventDropItemData(_dropItemId4, _dropItemRatio4));
	}
}
