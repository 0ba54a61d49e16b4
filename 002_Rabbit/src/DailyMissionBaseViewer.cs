/*
 * Holds a mission's API data for subclasses. Init copies its complete count into both current and
 * next, and the will-appear step calls CreateDataViews, which subclasses override.
 */
using UnityEngine;

public class DailyMissionBaseViewer : BaseDataView {

	protected MissionApiData missionApiData;

	protected int currentCompleteCount;
	protected int nextCompleteCount;

	protected override void ViewActionWillApper() {

		CreateDataViews();
	}

	public virtual void Init(MissionApiData missionApiData) {

		this.missionApiData = missionApiData;
		this.currentCompleteCount = missionApiData.completeCount;
		this.nextCompleteCount = this.currentCompleteCount;
	}


	protected virtual void CreateDataViews() {
	}
}
