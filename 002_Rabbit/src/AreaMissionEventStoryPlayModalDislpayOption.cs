/*
 * Carries a map's master data, the top API data and an optional callback into the story play
 * modal; the base option gets an empty prefab path, and endAction defaults to null.
 */
using System;


/// <summary>
/// ストーリー再生モーダルのsender&receiver
/// </summary>
public class AreaMissionEventStoryPlayModalDislpayOption : ModalDisplayOption 
{
	public AreaMissionEventStoryPlayModalDislpayOption(MstEventMissionMapData mMapData, AreaMissionEventTopApiData apiData, Action endAction = null) : base(string.Empty, false)
	{
		this.mMapData = mMapData;
		this.apiData = apiData;
		this.endAction = endAction;
	}

	/// <summary>MST マップ情報</summary>
	public MstEventMissionMapData mMapData{ get; private set; }

	/// <summary>APIデータ</summary>
	public AreaMissionEventTopApiData apiData{ get; private set; }

	/// <summary>詳細画面呼びもとの処理 (Nullの際は何もしない)</summary>
	public Action endAction{ get; private set; }
}
