using System;

/// <summary>
/// ビンゴイベント マスター
/// </summary>
public class MstEventBingoStoryMapData
{
	/// <summary>
	/// コンストラクタ
	/// </summary>
	public MstEventBingoStoryMapData(AppData appData)
	{
		// Each key is read once; open_date must arrive as a parsed DateTime.
		this.appData = appData;
		this.mapId = (int)appData["map_id"];
		this.eventId = (int)appData["event_id"];
		this.mapNo = (int)appData["map_no"];
		this.sceneId = (int)appData["scene_id"];
		this.openDate = (DateTime)appData["open_date"];
	}

	/// <summary> APIレスポンスデータ </summary>
	public AppData appData { get; private set; }
	/// <summary> ビンゴマップID </summary>
	public int mapId { get; private set; }
	/// <summary> イベントID </summary>
	public int eventId { get; private set; }
	/// <summary> ビンゴマップNo </summary>
	public int mapNo { get; private set; }
	/// <summary> シーンID </summary>
	public int sceneId { get; private set; }
	/// <summary> 開催期間</summary>
	public DateTime openDate { get; private set; }
}
