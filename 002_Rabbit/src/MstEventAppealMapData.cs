/*
 * Holds one master map row of an appeal event and answers availability questions about it. These
 * are whether the current time falls in its open window, whether opening needs items and whether a
 * story is attached. The required items are decoded from JSON text into a table from item id to
 * count.
 */
using System;
using System.Collections.Generic;
using Rabbit.Data;

/// <summary>
/// エモイベントマップデータマスター.
/// </summary>
public class MstEventAppealMapData
{
	public MstEventAppealMapData( AppData appData )
	{
		this.appData = appData;	

		mapId = (int)appData["map_id"];
		eventId = (int)appData["event_id"];
		mapNo = (int)appData["map_no"];
		mapName = (string)appData["map_name"];
		sceneId = (int)appData["scene_id"];
		mapOpenText = (string)appData["map_open_text"];
		imageUrl = (string)appData["img_url"];
		openDate = (DateTime)appData["open_date"];
		needAppealPt = (int)appData["need_appeal_pt"];

		// need_item_data is iterated as a list of objects with item_id and item_count, and a
		// repeated item id makes Add throw. Null or empty text means no items, so isReleaseUseItem
		// is false.
		string jsonText = (string)appData["need_item_data"];
		needItemData = new Dictionary<int, int>();
		if( !string.IsNullOrEmpty( jsonText ) )
		{
			AppData needItemDataData = MiniJsonData.Deserialize( jsonText );				
			foreach( AppData needItemData in needItemDataData )
			{
				int itemId = (int)needItemData["item_id"];
				int itemCount = (int)needItemData["item_count"];
				this.needItemData.Add( itemId, itemCount );
			}
		}
	}

	#region Property
	public AppData appData { get; protected set; }					    //!< JSONデータ
	public int mapId { get; private set; }							    //!< マップID
	public int eventId { get; private set; }						    //!< イベントID
	public int mapNo { get; private set; }							    //!< マップNo.
	public string mapName { get; private set; }						    //!< マップ名
	public int sceneId { get; private set; }						    //!< シーンID
	public string mapOpenText { get; private set; }					    //!< マップ開門時のテキスト
	public string imageUrl { get; private set; }					    //!< ベースイメージURL
	public DateTime openDate { get; private set; }					    //!< 開門日
	public int needAppealPt { get; private set; }					    //!< 必要アピールポイント
	public IDictionary<int, int> needItemData { get; private set; }	    //!< 必要アイテムデータ
	
	/// <summary>
	/// マップ名.
	/// </summary>
	/// <returns>The map name.</returns>
	public string GetMapName( string strFormatMapName = "" )
	{
		// A null or empty name falls back to the map number in a format string, using the caller's
		// format when it is non-empty.
		if( string.IsNullOrEmpty( mapName ) )
		{
			if( strFormatMapName.Length == 0 )
			{
				strFormatMapName = MESSAGE_DEFINE.EVENT.MISSION_MAP_NAME;
			}
			return string.Format( strFormatMapName, mapNo );
		}
		return mapName;
	}

	/// <summary>
	/// 公開期間中か?.
	/// </summary>
	/// <value><c>true</c> if is open date; otherwise, <c>false</c>.</value>
	public bool isDateRelease
	{
		get
		{
			// The window runs from this map's own openDate to the whole event's closeDate, both
			// ends inclusive. It is checked against the app clock on every access.
			DateTime csnow = AppDateTime.Now;
			MstEventData mstEventData = Cache.mst.mstEventData[eventId];
			return ( openDate <= csnow && csnow <= mstEventData.closeDate );
		}
	}

	/// <summary>
	/// アイテム使用開門か?.
	/// </summary>
	/// <value><c>true</c> if is release use item; otherwise, <c>false</c>.</value>
	public bool isReleaseUseItem
	{
		get
		{
			return ( needItemData.Count > 0 );
		}
	}

	/// <summary>
	/// ストーリーシーンが設定されているか?
	/// </summary>
	/// <value><c>true</c> if is add story; otherwise, <c>false</c>.</value>
	public bool isSetStory
	{
		get
		{
			// -1 means no story scene is set.
			return ( sceneId != -1 );
		}
	}
	#endregion
}
