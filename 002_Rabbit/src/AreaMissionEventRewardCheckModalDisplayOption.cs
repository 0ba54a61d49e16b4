/*
 * Carries the event id, the area to open on, the boss flag and the top-screen API data into the
 * reward check modal, and passes an empty prefab path to the base option.
 */
using UnityEngine;


public class AreaMissionEventRewardCheckModalDisplayOption : ModalDisplayOption
{
	public AreaMissionEventRewardCheckModalDisplayOption( int eventId, int stayAreaId, bool isBoss, AreaMissionEventTopApiData apiData) : base(string.Empty, false)
	{
		this.eventId = eventId;
		this.stayAreaId = stayAreaId;
		this.isBoss = isBoss;
		this.apiData = apiData;
	}

	public int eventId{ get; private set; }
	public int stayAreaId{ get; private set; }
	public bool isBoss{ get; private set; }
	public AreaMissionEventTopApiData apiData{ get; private set; }
}
