/*
 * Carries one mission's user data, its event id, the area chip whose spTargetList the detail modal
 * reuses, and the select and release callbacks, which both default to null.
 */
using System;
using UnityEngine;


/// <summary>
/// ミッション詳細モーダルのsender&receiver
/// </summary>
public class MissionEventMissionDetailCheckModalDislpayOption : ModalDisplayOption 
{
	public MissionEventMissionDetailCheckModalDislpayOption(UserEventMissionContentData uContentData, int eventId, MissionEventAreaChipDataView areaChip, Action<int> addEndAction = null, Action releaseEndAction = null) : base(string.Empty, false)
	{
		this.uContentData = uContentData;
		this.eventId = eventId;
		this.areaChip = areaChip;

		this.addEndAction = addEndAction;
		this.releaseEndAction = releaseEndAction;
	}

	/// <summary> user報酬データ </summary>
	public UserEventMissionContentData uContentData{ get; private set; }

	public int eventId{ get; private set; }

	public MissionEventAreaChipDataView areaChip{ get; private set; }

	/// <summary>
	/// Receives the mission id chosen from the detail modal.
	/// </summary>
	public Action<int> addEndAction{ get; private set; }
	public Action releaseEndAction{ get; private set; }
}
