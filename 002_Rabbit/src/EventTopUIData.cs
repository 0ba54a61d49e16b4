/*
 * Supplies the event top screen with dates, collectible items and switch-button visibility for the
 * event in _eventId. Everything is looked up in the master and user caches at call time. Item
 * lists pair each master item with the count the user holds.
 */
using System;
using System.Collections.Generic;
using Rabbit.Data;

public class EventTopUiData{

	/// <summary>
	/// Selects the event for every lookup. The parameterless constructor leaves it at 0, and only
	/// this class or a subclass can set it.
	/// </summary>
	public int _eventId {get; protected set;}
	public EventTopUiData(){}


	#region ゲッター
	/// <summary>
	/// ゲッター：DBから日付を集める e.start
	/// </summary>
	/// =========================================================
	/// open_date
	/// =========================================================
	/// <returns>The event open date.</returns>
	public System.DateTime GetEventOpenDate(){
		MstEventData data = Cache.mst.mstEventData[_eventId];
		return data.openDate;
	}
	/// <summary>
	/// ゲッター：DBから日付を集める e.end
	/// </summary>
	/// =========================================================
	/// close_date
	/// =========================================================
	/// <returns>The event close date.</returns>
	public DateTime GetEventCloseDate(){
		MstEventData data = Cache.mst.mstEventData[_eventId];
		return data.closeDate;
	}

	/// <summary>
	/// ゲッター：DBからアイテムデータを集める e.start
	/// 
	/// 出力するデータはイベント用アイテムベースデータ
	/// </summary>
	/// =========================================================
	/// 表示：色に関するアイテムを集める
	/// ==========================================================
	/// <returns>The event text icon.</returns>
	public List<IEventItemData > GetEventRatioItem(){
		//DBからとるためにイメージ情報もいる
		List<IEventItemData> itemData = new List<IEventItemData>();
		// Exactly three entries, in the order red, blue, green. Each id is resolved from the
		// event's collect data, and its image is then taken from the item master.
		int  itemId = 0;
		{
			itemId = Cache.mst.GetEventItemIdFromColectData(_eventId, OtoAttribute.ATTRIB.RED);
			itemData.Add(new EventItemData(itemId , Cache.mst.eventItem[itemId].imageUrl, GetUserItemCount(itemId)));
		}
		{
			itemId = Cache.mst.GetEventItemIdFromColectData(_eventId, OtoAttribute.ATTRIB.BLUE);
			itemData.Add(new EventItemData(itemId , Cache.mst.eventItem[itemId].imageUrl, GetUserItemCount(itemId)));
		}
		{
			itemId = Cache.mst.GetEventItemIdFromColectData(_eventId, OtoAttribute.ATTRIB.GREEN);
			itemData.Add(new EventItemData(itemId , Cache.mst.eventItem[itemId].imageUrl, GetUserItemCount(itemId)));
		}
		return itemData;
	}
	/// <summary>
	/// ゲッター：DBからアイテムデータを集める e.start
	/// 
	/// 出力するデータはイベント用アイテムベースデータ
	/// </summary>
	/// ==========================================================
	/// 表示：イベントで使用する全てのアイテムに関するデータ（アイテム画面）
	/// ==========================================================
	/// <returns>The event item.</returns>
	public List<IEventItemData > GetEventItem(){
		//DBからとるためにイメージ情報もいる
		List<IEventItemData> itemData = new List<IEventItemData>();
		
		// One entry per master item of this event, in the order the master dictionary enumerates
		// them.
		IDictionary<int, MstEventItemData> eventItemDatas = Cache.mst.GetEventItemFromEventId(_eventId);
		foreach(KeyValuePair<int, MstEventItemData> entry in eventItemDatas) {
			int itemId = entry.Value.itemId;
			itemData.Add(new EventItemData(itemId , entry.Value.imageUrl, GetUserItemCount(itemId)));
		}

		return itemData;
	}
	/// <summary>
	/// ゲッター：ユーザーが持っているアイテムのカウントを取得する
	/// </summary>
	/// ========================================================
	/// 表示：アイテム画像の右に持数を表示するための処理
	/// ==========================================================
	/// <returns>The user item count.</returns>
	/// <param name="itemId">Item identifier.</param>
	private int GetUserItemCount(int itemId){
		// Items the user has never obtained count as 0 instead of failing the lookup.
		return Cache.user.eventItemHaving.ContainsKey(itemId) ? Cache.user.eventItemHaving[itemId].itemCount : 0;
	}

	/// <summary>
	/// ゲッター：スイッチボタンが出来るかを確認する関数
	/// </summary>
	public bool IsViewEventButton(){
		// The switch button is shown only when two or more events are open; zero or one gives
		// false.
		List<MstEventData> eventData = Cache.mst.GetOpeningEventData();
		if(eventData.Count <= 1) {
			return false;
		}
		return true;
	}
	#endregion
}
