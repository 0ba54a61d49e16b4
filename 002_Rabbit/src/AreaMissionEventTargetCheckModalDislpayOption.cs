/*
 * Carries a map's master data, the top API data and an optional callback into the target check
 * modal; unlike the story play option, it passes a fixed prefab path to the base.
 */
using System;
using UnityEngine;


/// <summary>
/// ミッションエリアStoryButtonのsender&receiver
/// </summary>
public class AreaMissionEventTargetCheckModalDislpayOption : ModalDisplayOption 
{
	public AreaMissionEventTargetCheckModalDislpayOption(MstEventMissionMapData mMapData, AreaMissionEventTopApiData apiData, Action endAction = null) : base("Prefabs/Modal/AreaMissionEventTargetCheckModal", false)
	{
		this.mMapData = mMapData;
		this.apiData = apiData;
		this.endAction = endAction;
	}

	/// <summary>マップ情報クラス</summary>
	public MstEventMissionMapData mMapData{ get; private set; }

	/// <summary>APIデータ</summary>
	public AreaMissionEventTopApiData apiData{ get; private set; }

	/// <summary>詳細画面呼びもとの処理 (Nullの際は何もしない)</summary>
	public Action endAction{ get; private set; }
}
