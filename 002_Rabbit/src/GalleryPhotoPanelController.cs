/*
 * Shows the user's photo gallery: paged grids of photos, grouped into sections the user picks with
 * a row of group buttons, plus a full-size viewer for one photo. The flow starts with a server
 * request for the user's owned photos. Init merges that reply with the master photo data to build
 * the group and page data and signals that preparation is done. On appear, the default group's
 * pages and the group buttons are built. Page changes, group switches and opening or closing a
 * photo all work on that shared state. The ProcessIncrement/ProcessDecrement pairs and isPhotoView
 * keep only one open or close animation running at a time.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using UniRx;

public class GalleryPhotoPanelController : PanelController
{
	public GameImageView photoImageView;
	public TweenAlpha twFadeTex;
	public UIGrid gridList;
	public UIScrollView scrollView;
	public ScrollPointComponent scrollPoint;
	public GameObject objScrollPointer;
	public UIGrid gridScrollPoint;
	public UIGrid gridButton;
	public UIScrollView buttonScrollView;
	public GameObject objCopyButton;

	private GameObject activePage;
	/// <summary>
	/// True from the moment a photo is opened until the close fade finishes; while it is set, photo
	/// taps are ignored.
	/// </summary>
	private bool isPhotoView = false;

	/// <summary>
	/// Owned photos keyed by photo id; each inner map goes from a photo_unique_id to its new flag.
	/// This same instance is handed to every page view's Init and updated in SelectPhotoBtn.
	/// </summary>
	private IDictionary<int, Dictionary<string, bool>> userPhotoData;

	/// <summary>
	/// Keyed by display group: the story part id for photos taken through a story, otherwise the
	/// photo's own photoGroupId.
	/// </summary>
	private IDictionary<int, List<MstPhotoData>> mPhotoDataDic;
	private IDictionary<int, MstPhotoGroupData> mPhotoGroupData;
	private int currentGroupId;
	private int currentPageNo;
	private IDictionary<int, ActiveCheckComponent> buttonDic;


	/// <summary>
	/// Group opened first on appear. CreatePhotoList reads mPhotoDataDic[groupId] directly, so this
	/// id has to be one of the keys Init builds.
	/// </summary>
	private const int DEFALUT_VIEW_PART_ID = 101;
	private const int START_PAGE_NO = 1;
	/// <summary>
	/// Photos per page; CreatePhotoList derives the page count from it.
	/// </summary>
	private const int MAX_PAGE_ITEM_COUNT = 8;

	protected override void ViewActionPrep()
	{
		ApiGetUserPhotoData();
	}

	protected override void ViewActionWillApper()
	{
		this.CreatePhotoList(DEFALUT_VIEW_PART_ID);
		this.CreateButton();
		ViewDidApper();
	}

	void Update()
	{
		// Polls the centred page every frame. When it changes, the page indicator moves to that
		// page's index.
		var activeChild = gridList.GetComponent<UICenterOnChild>().centeredObject;
		if (activeChild != activePage) {
			activePage = activeChild;
			GalleryPhotoListView script = activePage.GetComponent<GalleryPhotoListView>();
			scrollPoint.SwitchingPoint(script.index);
		}
	}

	private void ApiGetUserPhotoData()
	{
		IDictionary<object, object> param = new Dictionary<object, object>();
		var api = new ApiAccess("user/gallery/photo/index", param, ApiSuccessGetUserPhotoData, ApiErrorViewApper);
		AppMgrs.access.AccessSet(api, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void ApiSuccessGetUserPhotoData(Access access, AppData resultData)
	{
		// Only the action.photo_data branch of the reply is used; its keys are photo ids.
		this.Init(resultData["action"]["photo_data"]);
	}

	private void Init(AppData appData)
	{
		currentGroupId = DEFALUT_VIEW_PART_ID;

		mPhotoDataDic = new Dictionary<int, List<MstPhotoData>>();
		mPhotoGroupData = new Dictionary<int, MstPhotoGroupData>();

		userPhotoData = new Dictionary<int, Dictionary<string, bool>>();
		foreach (KeyValuePair<object, object> kvp in appData) {
			// Keys come back as strings, so they are parsed to int. Several unique ids can share
			// one photo id, which is why the inner map is created only once per id.
			int photoId = int.Parse((string)kvp.Key);
			AppData optionData = (AppData)kvp.Value;
			if (!userPhotoData.ContainsKey(photoId)) {
				userPhotoData.Add(photoId, new Dictionary<string, bool>());
			}
			userPhotoData[photoId].Add((string)optionData["photo_unique_id"], ((int)optionData["new_flg"] != 0));
		}


		foreach (KeyValuePair<int, MstPhotoData> kvp in Cache.mst.photo) {
			int partPhotoGroupId = kvp.Value.photoGroupId;

			// Story photos are regrouped under their part. Photos from stories whose open date is
			// still in the future are skipped entirely.
			if (Cache.mst.scenarioStory.ContainsKey(kvp.Value.storyId)) {
				MstScenarioStoryData scenarioData = Cache.mst.scenarioStory[kvp.Value.storyId];
				//撮ったのがストーリー経由の場合はパート編でまとめる
				partPhotoGroupId = scenarioData.partData.partId;

				//公開されていないデータは除外する
				if(AppDateTime.IsFuture(scenarioData.openDate)){
					continue;
				}
			}

			// Visibility is decided by the type of the photo's own group, even when it is filed
			// under a part. ALLWAYS types are always listed. OWNED is listed only if the user
			// holds that photo id. Any other type falls out of the switch and is listed.
			switch (Cache.mst.photoGroup[kvp.Value.photoGroupId].photoType) {
				case APP_DEFINE.PHOTO_GALLERY.DISPLAY_TYPE.ALLWAYS:
				case APP_DEFINE.PHOTO_GALLERY.DISPLAY_TYPE.ALLWAYS_NOT_NEW:
					break;
				case APP_DEFINE.PHOTO_GALLERY.DISPLAY_TYPE.OWNED:
					if(!userPhotoData.ContainsKey(kvp.Value.photoId)){ continue; }
					break;
			}

			if (!mPhotoDataDic.ContainsKey(partPhotoGroupId)) {
				mPhotoDataDic.Add(partPhotoGroupId, new List<MstPhotoData>());
                // The group data for a key comes from the first photo added under it. For a story
                // part, that is the photo group of the first photo filed there.
                mPhotoGroupData.Add(partPhotoGroupId, Cache.mst.photoGroup[kvp.Value.photoGroupId]);
			}
			mPhotoDataDic[partPhotoGroupId].Add(kvp.Value);
		}

		// ソートする
		foreach (KeyValuePair<int, List<MstPhotoData>> kvp in mPhotoDataDic) {
			// Each group's photos are ordered by ascending sortId.
			mPhotoDataDic[kvp.Key].Sort((MstPhotoData a, MstPhotoData b) => { return a.sortId - b.sortId; });
		}

		{
			// The group map is rebuilt in ascending sortId order. CreateButton enumerates it to
			// lay out the buttons.
			var temp = new Dictionary<int, MstPhotoGroupData>();
			foreach (KeyValuePair<int, MstPhotoGroupData> kvp in mPhotoGroupData.OrderBy(k => k.Value.sortId)) {
				temp.Add(kvp.Key, kvp.Value);
			}
			mPhotoGroupData = temp;
		}

		this.ViewPreped();
	}


	private void CreatePhotoList(int groupId)
	{
		currentGroupId = groupId;

		// For example, 17 photos give 17/8 = 2.125, which rounds up to 3 pages. An empty group
		// gives 0 pages.
		int pageCount = (int)System.Math.Ceiling(mPhotoDataDic[groupId].Count/(float)MAX_PAGE_ITEM_COUNT);
		scrollPoint.points = new SpriteSwitchingComponent[pageCount];
		Transform parent = gridList.transform;
		// Pages are numbered from 1 and each prefab instance is named after its page number. Each
		// page also gets one indicator dot, stored at index i - 1.
		for (int i = START_PAGE_NO; i <= pageCount; i++) {
			var script = PrefabBehaviour.Load<GalleryPhotoListView>(PREFAB_PATH.PARTS.GALLERY.PHOTO_DATA_VIEW_PANEL, parent, i.ToString());
			script.Init(groupId, i, userPhotoData, SelectPhotoBtn, mPhotoDataDic[groupId]);
			script.ViewWillApper(null);

			GameObject scrgo = UtilComponent.CopyGameObject(objScrollPointer, scrollPoint.transform);
			scrollPoint.points[i - 1] = scrgo.GetComponent<SpriteSwitchingComponent>();
		}
		gridList.Reposition();
		gridScrollPoint.Reposition();
		// Highlights the first page's dot, matching the reset scroll position.
		scrollPoint.SwitchingPoint(0);
	}

	private void CreateButton()
	{
		Transform parent = gridButton.transform;
		buttonDic = new Dictionary<int, ActiveCheckComponent>();

		foreach (KeyValuePair<int, MstPhotoGroupData> kvp in mPhotoGroupData) {
			var item = UtilComponent.CopyGameObject(objCopyButton, parent);
			var script = item.GetComponent<GalleryPhotoGroupDataView>();
			script.Init(kvp.Value, kvp.Key);
			var btnScript = item.GetComponent<ActiveCheckComponent>();

			btnScript.OnButton(kvp.Key == currentGroupId);
			buttonDic.Add(kvp.Key, btnScript);
		}
		gridButton.Reposition();

		// ボタン表示前にスクロールビューが移動してしまうため、
		// 1 フレーム待機してからスクロールを初期位置に戻す
		Observable.NextFrame()
			.Subscribe((_) => {
				buttonScrollView.ResetPosition();
				// If the buttons overflow horizontally, the pivot is set to Left and the position
				// reset again, so the row starts at its left edge.
				if (buttonScrollView.shouldMoveHorizontally) {
					buttonScrollView.contentPivot = UIWidget.Pivot.Left;
					buttonScrollView.ResetPosition();
				}
			});
	}

	public void OnUpdatePhotoList(GameObject obj)
	{
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.SELECT);
		GalleryPhotoGroupDataView script = obj.GetComponent<GalleryPhotoGroupDataView>();
		// Tapping the group already shown only plays the sound.
		if (script.groupId == currentGroupId) {
			return;
		}

		UtilComponent.DestroyChildren(gridList.transform);
		UtilComponent.DestroyChildren(scrollPoint.transform);
		// Resets the scroll view before the rebuild, so the new group starts on its first page.
		scrollView.transform.localPosition = Vector3.zero;
		scrollView.panel.clipOffset = Vector2.zero;
		scrollView.ResetPosition();

		this.CreatePhotoList(script.groupId);

		// Re-highlights only the button of the group just built.
		foreach (KeyValuePair<int, ActiveCheckComponent> kvp in buttonDic) {
			kvp.Value.OnButton(kvp.Key == currentGroupId);
		}
	}

	public void SelectPhotoBtn(MstPhotoData photoData, string photoUuid)
	{
		// Ignores taps while a photo is open or an open/close animation is running.
		if (isPhotoView || isProcess) {
			return;
		}
		this.ProcessIncrement();

		// Clears the new flag for this copy in the shared map.
		userPhotoData[photoData.photoId][photoUuid] = false;
		AppMgrs.scene.SwitchHeaderFooter(true, true);
		this.OpnePhotoView(photoData);
	}

	private void OpnePhotoView(MstPhotoData photoData)
	{
		isPhotoView = true;
		photoImageView.LoadImageName(photoData.photoImageNameFull);
		// The coroutine only waits for the image load and does nothing afterwards.
		StartCoroutine(this.CheckLoadImage());

		// When the fade-in ends, the photo and list are made active and the lock taken in
		// SelectPhotoBtn is released.
		twFadeTex.SetOnFinished(() =>{
			UtilComponent.SetActive(photoImageView.gameObject, true);
			UtilComponent.SetActive(gridList.gameObject, true);
			this.ProcessDecrement();
		});
		twFadeTex.PlayForward();

		AppMgrs.scene.HideHeaderFooter(true, true);
	}

	private IEnumerator CheckLoadImage()
	{
		List<ImageComponent> imgComps = new List<ImageComponent>();
		imgComps.Add(photoImageView);
		yield return ImageComponent.WaitForImageLoading(imgComps.ToArray());
	}

	public void ClosePhotoView()
	{
		if(isProcess){ return; }

		this.ProcessIncrement();

		// Drops the opening callback so it does not run again when the tween plays in reverse.
		twFadeTex.onFinished.Clear();
		// The photo is hidden immediately. The header and footer return only after the reverse
		// fade ends.
		UtilComponent.SetActive(photoImageView.gameObject, false);
		twFadeTex.SetOnFinished(() =>{
			isPhotoView = false;
			this.ProcessDecrement();
			AppMgrs.scene.ApearHeaderFooter(true, true);
		});
		twFadeTex.PlayReverse();
	}
}
