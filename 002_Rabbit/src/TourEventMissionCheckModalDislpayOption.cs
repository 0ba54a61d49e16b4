/*
 * Carries a tour area's master data, the user's tour missions, the id of the selected mission and
 * an optional callback that takes a mission id into a tour mission check modal; the base option
 * gets an empty prefab path.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/// <summary>
/// イベントのツアーエリア情報表示モーダル　sender&receiver
/// </summary>
public class TourEventMissionCheckModalDislpayOption : ModalDisplayOption 
{
	public TourEventMissionCheckModalDislpayOption(MstEventTourArea mAreaData, IDictionary<int, UserEventTourMissionData> uMissionData, int selectMissionId, Action<int> endAction = null) : base(string.Empty, false)
	{
		this.mAreaData = mAreaData;
		// User tour mission data, keyed by an int.
		this.uMissionData = uMissionData;
		this.selectMissionId = selectMissionId;
		this.endAction = endAction;
	}

	/// <summary>MST エリア情報</summary>
	public MstEventTourArea mAreaData{ get; private set; }

	/// <summary>USER ミッション情報</summary>
	public IDictionary<int, UserEventTourMissionData> uMissionData{ get; private set; }

	/// <summary> 選択したミッションID </summary>
	public int selectMissionId{ get; private set; }

	/// <summary>詳細画面呼びもとの処理 (Nullの際は何もしない)</summary>
	public Action<int> endAction{ get; private set; }
}
