/*
 * Carries one map's user data into the mission-check modal and relays the chosen mission id to
 * subscribers of _addMissionEventHandler.
 */
using System;

public class AppealEventContentCheckModalDisplayOption : ModalDisplayOption
{
	public event Action<int> _addMissionEventHandler;

	/// <summary>
	/// マップ用のデータ
	/// </summary>
	public UserEventAppealMapData _userMapData { get; private set; }

	public AppealEventContentCheckModalDisplayOption(UserEventAppealMapData userMapData) : base(string.Empty, false) {
		_userMapData   = userMapData;
	}
	public void CallEventHandler(int missionId) {
		_addMissionEventHandler(missionId);
	}
}
