/*
 * Lists the characters whose profiles the user has unlocked, one team at a time, with arrow
 * buttons cycling through the teams. The server's per-character availability flags decide which
 * character views are shown. The teams to display are those with at least one available character
 * and a profile gallery open date in the past. Tapping a character, or releasing a drag over one,
 * opens its profile panel with that character's id.
 */
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
public class GalleryProfilePanelController : PanelController {
	[SerializeField]
	private GameImageView backgroundImage;

	[SerializeField]
	private List<GameObject> teamObjList = new List<GameObject>();
	[SerializeField]
	private List<GalleryActorCharaDataView> actorCharaDataViewList = new List<GalleryActorCharaDataView>();
	[SerializeField]
	private GameObject[] arrowButtons = new GameObject[2];

	/// <summary>
	/// Position in displayableTeamList, not a team id.
	/// </summary>
	private int currentTeamIndex = 0;
	/// <summary>
	/// Team ids in the order their first available character appears in the condition data.
	/// </summary>
	private List<int> displayableTeamList = new List<int>();
	private Dictionary<int, bool> charaConditionDictionary = new Dictionary<int, bool>();

	protected override void ViewActionPrep () {
		IDictionary<object, object> param = null;
		var api = new ApiAccess("user/gallery/profile", param, ApiSuccessGetGalleryCondition, ApiErrorViewApper);
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	void ApiSuccessGetGalleryCondition(Access access, AppData data)
	{
		AppData appData = data["action"];
		if(appData.ContainsKey("user_profile_gallery_condition")){
			AppData galleryConditionData = appData["user_profile_gallery_condition"];
			foreach(KeyValuePair<object, object> kvp in galleryConditionData){
				int charaProfileId;
				// Entries whose key is not an integer, or whose value does not parse as a bool,
				// are skipped.
				if(int.TryParse((string)kvp.Key, out charaProfileId)){
					AppData isAvailabletData = (AppData)kvp.Value;
					bool isAvailable;
					if(bool.TryParse((string)isAvailabletData, out isAvailable)){
						charaConditionDictionary.Add(charaProfileId, isAvailable);
					}
				}
			}
		}
		// A team is added at most once, and only if it has an available character and its open
		// date has passed.
		foreach(KeyValuePair<int, bool> kvp in charaConditionDictionary){
			if(!kvp.Value){
				continue;
			}
			int charaTeamId = Cache.mst.charaProfile[kvp.Key].teamId;
			if(displayableTeamList.Contains(charaTeamId)){
				continue;
			}
			if (AppDateTime.IsPast (Cache.mst.team [charaTeamId].profileGalleryOpenDate)) {
				displayableTeamList.Add (charaTeamId);
			}
		}
		PreDownloader.AddCpk(APP_DEFINE.GALLERY.read_cpk, CriFileManager.BIND_TYPE.TEMP);
		// The gallery CPK is queued before the panel reports preparation done.
		ViewPreped ();
	}

	/// <summary>シーン切り替え時にパネルを生成しているとき</summary>
	protected override void ViewActionInstantiate () {
		AppMgrs.fileCri.BindCpk(APP_DEFINE.GALLERY.read_cpk, null, null, CriFileManager.BIND_TYPE.TEMP);
		ViewInstantiated();
	}

	protected override void ViewActionWillApper () {
		foreach(KeyValuePair<int, bool> kvp in charaConditionDictionary){
			// Each condition entry is matched to the view with the same charaProfileId.
			// Unavailable characters are hidden and never load their image or name.
			GalleryActorCharaDataView targetView = actorCharaDataViewList.First(e=>e.charaProfileId == kvp.Key);
			UtilComponent.SetActive (targetView.transform.gameObject, kvp.Value);
			if(kvp.Value){
				targetView.LoadImage();
				targetView.SetName();
			}
		}

		if(displayableTeamList.Count <= 1){
			arrowButtons.Foreach((obj)=>{UtilComponent.SetActive(obj, false);});
		}
		if(displayableTeamList.Count != 0){
			DisplayTeam();
		}
		base.ViewActionWillApper ();
	}

	public void OnActorChara(GalleryActorCharaDataView dataView)
	{
		if(this.IsProcess ()){
			return;
		}
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
		var charaProfileId = dataView.charaProfileId;
		AppMgrs.scene.Next(new GalleryProfileContentPanelDisplayOption(charaProfileId));
	}

	public void OnClickLeftArrow(){
		if(displayableTeamList.Count == 0){
			return;
		}
		// Wraps around. With 3 teams, left from index 0 goes to 2, and right from index 2 goes
		// back to 0.
		currentTeamIndex --;
		if(currentTeamIndex < 0) {
			currentTeamIndex = displayableTeamList.Count - 1;
		}
		DisplayTeam();
	}

	public void OnClickRightArrow(){
		if(displayableTeamList.Count == 0){
			return;
		}
		currentTeamIndex ++;
		if(currentTeamIndex > displayableTeamList.Count - 1) {
			currentTeamIndex = 0;
		}
		DisplayTeam();
	}

	void DisplayTeam(){
		var teamId = displayableTeamList[currentTeamIndex];
		backgroundImage.LoadProfileBackImage(teamId);
		foreach(GameObject obj in teamObjList) {
			if(obj != null){
				UtilComponent.SetActive(obj, false);
			}
		}
		// teamObjList is indexed by team id, not by currentTeamIndex. Every other team object is
		// deactivated first; null slots are skipped.
		UtilComponent.SetActive (teamObjList [teamId], true);
	}

	public void DragOverAction(GalleryActorCharaDataView dataView)
	{
		dataView.GetComponent<TweenScale>().PlayForward();
	}

	public void DragOutAction(GalleryActorCharaDataView dataView)
	{
		dataView.GetComponent<TweenScale>().PlayReverse();
		// With no touch left on the screen, leaving a drag counts as a tap and opens that
		// character.
		if(Input.touchCount == 0){
			OnActorChara(dataView);
		}
	}
}
