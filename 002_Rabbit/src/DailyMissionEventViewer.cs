/*
 * Shows a daily mission board as sticky notes over a graffiti picture that changes with the
 * complete count. CreateDataViews loads one sticky for each mission into the matching parent slot,
 * then downloads the graffiti images. After the download it fills the notice text, background and
 * current graffiti. A tap raises the process counter and calls the count-up API. Its reply stores
 * the next count, then taps every sticky and animates the swap between the current and next
 * graffiti. ChangeGraffitiFinished commits the new count and lowers the counter.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyMissionEventViewer : DailyMissionBaseViewer {

	public GameImageView backImage;
	public GameImageView currentGraffitiImage;
	public GameImageView nextGraffitiImage;

	private readonly string strChangeTrigger                   = "ChangeGraffiti";

	public GameObject frontCollider;

	public GameObject objNoneText;
	public UILabel noticeText;

	public List<Transform> parentStickies;

	List<StickyDataView> stickies;

	public Animator animator;

	protected override void CreateDataViews() {

		stickies = new List<StickyDataView>();

		{
			// count picks both the parent slot and the sticky's index, so parentStickies needs at
			// least one slot for each mission.
			int count = 0;
			foreach(UserDailyMissionData missionDataList in missionApiData.missionDataList) {
				StickyDataView dataView = PrefabBehaviour.Load<StickyDataView>(
				PREFAB_PATH.PARTS.DAILY_MISSION.STICKY_DATA_VIEW, 
				parentStickies[count], 
				count.ToString());

				dataView.InitSticky(missionDataList, count);
				// Each sticky can call ShowFront, which turns on the front collider until
				// StartClearAnimation turns it off again.
				dataView.SetPauseCallback(this.ShowFront);

				stickies.Add(dataView);

				dataView.ViewWillApper();

				count++;
			}
		}

		ResourseDownLoad();
	}

	void ApiCountUpUserRank() {
		IDictionary<object, object> requestParams = new Dictionary<object, object>() {
			{ "mission_id"	, missionApiData.missionId },
		};

		ApiAccess apiAccess = new ApiAccess("user/mission/countup/index", requestParams, ApiSuccessCountUpUserRank);
		AppMgrs.access.AccessSet(apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall);
	}

	void ApiSuccessCountUpUserRank(Access access, AppData resultData) {

		this.nextCompleteCount = resultData["action"]["complete_count"];

		StartClearAnimation();
	}
		
	void ResourseDownLoad(){

		ResourceDownLoad resource = new ResourceDownLoad(AfterResourceDownload);
		// The loop runs from 0 through parentStickies.Count inclusive, so three slots request four
		// images, numbered 0 to 3.
		for(int title = 0; title <= parentStickies.Count; title++){
			
			resource.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.DAILY_MISSION_GRAFFITI], title));
		}

		AppMgrs.access.AccessKeeperSet(resource, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
	}

	void AfterResourceDownload(AccessKeeper accessKeeper = null){

		noticeText.text = missionApiData.mstMissionData.noticeText;

		backImage.LoadImageName(missionApiData.mstMissionData.bgImageUrl);
		currentGraffitiImage.LoadGraffitlImage(currentCompleteCount);

		// With no missions, a placeholder text is shown in place of the empty board.
		if (stickies.Count == 0) {
			UtilComponent.SetActive(objNoneText, true);
		}

		ViewDidApper();
	}


	void ShowFront() {
		UtilComponent.SetActive(frontCollider, true);
	}

	public void OnTapScreen(){
		// The process counter blocks further taps until ChangeGraffitiFinished lowers it.
		if(this.isProcess){
			return;
		}
		ProcessIncrement();
		ApiCountUpUserRank();
	}

	void StartClearAnimation(){
		foreach(var sticky in stickies){
			sticky.OnTapScreen();
		}

		UtilComponent.SetActive(frontCollider, false);
		ChangeGraffitiImage();
	}

	private void ChangeGraffitiImage(){

		// Both images are loaded before the trigger fires, so the change animation goes from the
		// old count to the new one.
		currentGraffitiImage.LoadGraffitlImage(currentCompleteCount);
		nextGraffitiImage.LoadGraffitlImage(nextCompleteCount);

		animator.SetTrigger(strChangeTrigger);
	}

	public void ChangeGraffitiFinished(){

		// Once the change is committed, the current image shows the new count for the next round.
		currentCompleteCount = nextCompleteCount;
		currentGraffitiImage.LoadGraffitlImage(currentCompleteCount);

		ProcessDecrement();
	}
}
