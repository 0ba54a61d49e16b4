/*
 * Shows a modal with one event mission's name, text, rewards and action buttons. It lets the
 * player set, change or release that mission. The display option carries the mission content,
 * event id, mission index and an end action. The buttons follow the mission status and the event's
 * open date. Rewards are laid out over a few frames before the modal animation starts. Set and
 * release requests hide the modal right away. Their success replies update the shared
 * MissionEventData, and then they call the end action with true after a release and false after a
 * set or change.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class MissionEventTargetCheckModalDislpayOption : ModalDisplayOption
{
	public UserEventMissionContentData userContentData { get; private set; }
	public int eventId { get; private set; }
	public int missionIndex { get; private set; }

	/// <summary>
	/// Receives true after a release and false after a set or change. When it is null, the success
	/// replies leave the shared mission data untouched.
	/// </summary>
	public System.Action<bool> endAction { get; private set; }

	public MissionEventTargetCheckModalDislpayOption(UserEventMissionContentData userContentData, int eventId, int missionIndex, System.Action<bool> endAction = null) : base(string.Empty, false) {
		this.userContentData = userContentData;
		this.eventId = eventId;
		this.missionIndex = missionIndex;
		this.endAction = endAction;
	}
}
public class MissionEventTargetCheckModalController : ModalController {
	public UITable tblList;
	public UIScrollView scrollView;
	public UITable tbReward;
	public UIGrid gridRewardItem;

	public UILabel lblMissionName;
	public UILabel lblMissionContent;
	public MissionEventTargetDataView targetDataView;
	public UIGrid GridButton;

	public GameObject objMusicButton;
	public GameObject objSetMissionButton;
	public GameObject objReleaceMissionButton;

	UserEventMissionContentData userContentData;
	int eventId;

	MissionEventTargetCheckModalDislpayOption rewardDispOpt;

	// Use this for initialization
	protected override void ViewActionPrep () {
		// Prep reads the option before building buttons and content, since both depend on its
		// mission data and event id.
		rewardDispOpt = this.modalDispOpt as MissionEventTargetCheckModalDislpayOption;
		userContentData = rewardDispOpt.userContentData;
		eventId = rewardDispOpt.eventId;

		targetDataView.Init(userContentData, rewardDispOpt.missionIndex);
		CheckActiveButton ();
		CreateMissionContent ();
		ViewPreped ();
	}
	protected override void ViewActionWillApper(){
		base.ViewActionWillApper ();
		StartCoroutine(this.SetMissionContent ());
	}

	/// <summary>
	/// Left empty so the modal animation runs only at the end of SetMissionContent, after the
	/// layout is done.
	/// </summary>
	public override void ViewModalAnimation() {
	}

	/// <summary>
	/// Waits one frame, then repositions the reward grid. It waits 0.1 seconds before each table
	/// reposition, so each container is laid out after the one inside it.
	/// </summary>
	IEnumerator SetMissionContent(){
		yield return null;
		gridRewardItem.Reposition ();
		yield return new WaitForSeconds(0.1f);
		tbReward.Reposition ();
		yield return new WaitForSeconds(0.1f);
		tblList.Reposition();
		base.ViewModalAnimation ();
	}

	/// <summary>
	/// Active missions show the play and release buttons, unset or interrupted missions show only
	/// the set button, and cleared missions show none.
	/// </summary>
	void CheckActiveButton(){
		switch(userContentData.missionStatus){
		case APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE:
			UtilComponent.SetActive(objMusicButton, true);
			UtilComponent.SetActive(objSetMissionButton, false);
			UtilComponent.SetActive(objReleaceMissionButton, true);
			break;
		case APP_DEFINE.EVENT.MISSION_STATUS.NONE:
		case APP_DEFINE.EVENT.MISSION_STATUS.INTERRUPT:
			UtilComponent.SetActive(objMusicButton, false);
			UtilComponent.SetActive(objSetMissionButton, true);
			UtilComponent.SetActive(objReleaceMissionButton, false);
			break;
		case APP_DEFINE.EVENT.MISSION_STATUS.CLEAR:
			UtilComponent.SetActive(objMusicButton, false);
			UtilComponent.SetActive(objSetMissionButton, false);
			UtilComponent.SetActive(objReleaceMissionButton, false);
			break;
		}
		// Outside the event's open date the play and set buttons are hidden whatever the status,
		// and only release can stay visible.
		if(!Cache.mst.mstEventData[eventId].isOpenDate){
			UtilComponent.SetActive(objMusicButton, false);
			UtilComponent.SetActive(objSetMissionButton, false);
		}
		GridButton.Reposition();
	}

	void CreateMissionContent(){
		MissionEventTargetCheckModalDislpayOption dispOpt = this.modalDispOpt as MissionEventTargetCheckModalDislpayOption;
		UtilComponent.SetLabel(lblMissionName, userContentData.mContentData.missionName);
		UtilComponent.SetLabel(lblMissionContent, userContentData.mContentData.missionText);
		foreach(ItemApiData itemData in userContentData.mContentData.reward){
			MissionEventGiftDataView giftDataView = PrefabBehaviour.Load<MissionEventGiftDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_MISSION_GIFT_DATA_VIEW,  gridRewardItem.transform, "item");
			giftDataView.InitEventGift(userContentData.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR, itemData);
			giftDataView.ViewWillApper();
		}
	}

	/// <summary>
	/// Unset missions send a plain add request with their own id. Interrupted missions send a
	/// change request with every id in their group. The set button is shown only for these two
	/// statuses.
	/// </summary>
	public void OnSetMission(){
		string subUrl = string.Empty;

		IDictionary<object, object> requestParams = new Dictionary<object, object>();
		requestParams.Add("event_id", eventId);

		switch(userContentData.missionStatus){
		case APP_DEFINE.EVENT.MISSION_STATUS.NONE:
			subUrl = string.Format("event/{0}/mission/addmission/index", eventId);
			requestParams.Add("mission_id", userContentData.missionId);
			break;
		case APP_DEFINE.EVENT.MISSION_STATUS.INTERRUPT:
			subUrl = string.Format("event/{0}/mission/change/index", eventId);
			IDictionary<string, int> changeMissionIds = MakeMissionGroipDict();
			requestParams.Add("change_mission_ids", changeMissionIds);
			break;
		}
		ApiChangeMission (subUrl, requestParams);
	}

	void ApiChangeMission(string url, IDictionary<object, object > requestParams){
		ApiAccess apiControll = new ApiAccess(url, requestParams, ApiChangeSuccessMission);
		AppMgrs.access.AccessSet(apiControll, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

		// The modal closes as soon as the request is queued, without waiting for the reply.
		HideModal ();
	}
	void ApiChangeSuccessMission(ServerAccess serverAccess, AppData resultData){
		if(rewardDispOpt.endAction != null){
			// The selected map becomes the active map before SetMissionSelect marks the chosen
			// mission and its group mates active.
			MissionEventData.instance.activeMapData = MissionEventData.instance.selectMapData;
			MissionEventData.instance.SetMissionSelect(userContentData.missionId, resultData);
			// Raises the process counter only if it is not already raised, so repeated replies
			// don't stack it.
			if(!this.isProcess){
				this.ProcessIncrement();
			}
			rewardDispOpt.endAction(false);
		}
	}

	public void OnReleaceMission(){
		string url = string.Format("event/{0}/mission/release/index", eventId);


		IDictionary<object, object> requestParams = new Dictionary<object, object>();
		requestParams.Add("event_id", eventId);

		IDictionary<string, int> changeMissionIds = MakeMissionGroipDict();
		requestParams.Add("release_mission_ids", changeMissionIds);

		ApiAccess apiControll = new ApiAccess(url, requestParams, ApiReleaceSuccessMission);
		AppMgrs.access.AccessSet(apiControll, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

		HideModal ();
	}
	void ApiReleaceSuccessMission(ServerAccess serverAccess, AppData resultData){
		if(rewardDispOpt.endAction != null){
			MissionEventData.instance.ReleaseMissions();
			if(!this.isProcess){
				this.ProcessIncrement();
			}
			rewardDispOpt.endAction(true);
		}
	}
	/// <summary>
	/// Maps each mission's unique id to its mission id. A lone mission gives a single entry, while
	/// a grouped mission gives every mission on the selected map in that group, cleared ones
	/// included. Unique ids in a group must differ, since Add throws on a repeated key.
	/// </summary>
	Dictionary<string, int> MakeMissionGroipDict(){
		Dictionary<string, int> changeMissionIds = new Dictionary<string, int>();
		changeMissionIds.Add(userContentData.missionUniqueId, userContentData.missionId);
		int cMissionGroup = userContentData.mContentData.missionGroup;
		if(cMissionGroup != -1){
			changeMissionIds = new Dictionary<string, int>();
			foreach(KeyValuePair<int, UserEventMissionContentData> content in MissionEventData.instance.selectMapData.userMissionContentData){
				if(content.Value.mContentData.missionGroup == userContentData.mContentData.missionGroup){
					changeMissionIds.Add(content.Value.missionUniqueId, content.Value.missionId);
				}
			}
		}
		return changeMissionIds;
	}
}
