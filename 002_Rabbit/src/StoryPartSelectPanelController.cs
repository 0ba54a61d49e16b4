/*
 * Part-select panel of the story page, showing one horizontally centered card per part.
 * Preparation picks the starting part from the last viewed part, then requests scenario/list/. The
 * reply fills partDataList, skipping type 2 parts, and queues background and text images before
 * ViewPreped. Instantiation sizes the grid to the visible width, creates the cards, and tracks the
 * centered card to update currentPartId, the arrows and the header. Choosing a part opens chapter
 * select, or, when only the part's sub step is open, offers to start reading from the part's first
 * story.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UniRx;

public class StoryPartSelectPanelController : PanelController
{
	[SerializeField] private UIPanel scrollPanel;
	[SerializeField] private UIGrid grid;
	[SerializeField] private UIWidget gridWidget;
	[SerializeField] private UICenterOnChild centerOnChild;
	[SerializeField] private GameObject leftArrow;
	[SerializeField] private GameObject rightArrow;


	// ==============================
	private AppData apiResult;

	private AppData partListApp;
	/// <summary>
	/// Part id and new flag pairs in the order the API list is enumerated; each card's sibling
	/// index is its position here.
	/// </summary>
	private List<Tuple<int, bool>> partDataList = new List<Tuple<int, bool>>();

	/// <summary>
	/// Stays 101 when there is no usable last viewed part.
	/// </summary>
	private int currentPartId = 101;
	private StoryPageController storyPage { get { return AppMgrs.page.CurrentPageInfo.Page as StoryPageController; } }

	// ==============================

	protected override void ViewActionPrep()
	{
		// 最後に見てたページがあれば
		var lastViewPartId = Cache.kvsUser.lastViewPartId;
		// Special and event ids are never restored here; for example, a saved 10001 keeps the
		// start at 101.
		var firstCheck = lastViewPartId != 10001 && lastViewPartId != 10002;
		if (firstCheck && Cache.mst.scenarioPart.ContainsKey(lastViewPartId))
		{
			currentPartId = lastViewPartId;
		}

		ApiGetPartList();
	}

	protected override void ViewActionWillApper()
	{
		base.ViewActionWillApper();
		storyPage.ActiveHeaderFooter(true, true);
	}

	protected override void InitSubTutorialPagePrefab(SubTutorialLoadPagePrefab subTutorialItem)
	{
		subTutorialItem.InitLoadPagePrefab(null, null);
	}

	// パート情報取得
	private void ApiGetPartList()
	{
		const string API_NAME = "scenario/list/";
		var loadSuccess = new ApiAccess(API_NAME, null, ApiSuccessGetPartList);
		AppMgrs.access.AccessSet(loadSuccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

	}

	// パート情報取得成功
	// apiリザルトから必要な情報を取り出す
	private void ApiSuccessGetPartList(Access access, AppData resultData)
	{
		apiResult = resultData;

		// Kept whole, including the parts skipped below, for the header and footer dictionaries.
		partListApp = resultData["action"]["part_list"];

		// パートリストからパートが可視かどうか、NewかBadgeかを取得する
		foreach (KeyValuePair<object, object> item in partListApp)
		{
			// パートを取得
			var partId = int.Parse(item.Key.ToString());
			var masterPartData = Cache.mst.scenarioPart[partId];

			// イベントパートなら無視
			if (masterPartData.partType == 2)
			{
				continue;
			}

			var part = (AppData)item.Value;
			var isNew = ((int)part["is_new"]) > 0;

			partDataList.Add(new Tuple<int, bool>(partId, isNew));

			// 背景をダウンロードリストに追加
			PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.STORY_PART_BACK, partId);

			PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.STORY_PART_TEXT, partId);
		}

		ViewPreped();
	}

	protected override void ViewActionInstantiate()
	{
		// 他ページの生成
		storyPage.UpdateFooter(101, partListApp);

		// APIで得た情報を保存しておく
		storyPage.SetApiResult(apiResult);

		// パートの表示系の処理
		var sides = NGUITools.GetSides(AppMgrs.page.MainCamera, gridWidget.transform.parent);
		// The anchored left and right edges are rebuilt from the parent's side positions, and the
		// width is rounded to the nearest integer; for example, edges at -300.4 and 300.2 give
		// 600.6 + 0.5, floored to 601.
		var leftX = (float)NGUIMath.Lerp(sides[0].x, sides[2].x, gridWidget.leftAnchor.relative) + gridWidget.leftAnchor.absolute;
		var rightX = (float)NGUIMath.Lerp(sides[0].x, sides[2].x, gridWidget.rightAnchor.relative) + gridWidget.rightAnchor.absolute;
		var width = Mathf.FloorToInt(rightX - leftX + 0.5f);

		// 横幅設定
		var clipOffset = scrollPanel.baseClipRegion;
		// Clip width and cell width both equal that width, so exactly one card fills the view.
		clipOffset.z = width;
		scrollPanel.baseClipRegion = clipOffset;

		grid.cellWidth = width;

		// パート生成
		partDataList.Select(e => e.Item1).Foreach(partId =>
		{
			var view = PartDataView.Load<PartDataView>(PREFAB_PATH.PARTS.STORY.PART_DATA_VIEW, grid.transform, null);
			view.Init(partId, width, OnMoveChapter);
			view.ViewWillApper(null);
		});

		grid.Reposition();

		// Wraps UICenterOnChild.onCenter as an observable; AddTo removes the handler when this
		// panel is destroyed.
		var onCenterObservable = Observable.FromEvent<UICenterOnChild.OnCenterCallback, GameObject>(
			action => new UICenterOnChild.OnCenterCallback(centerObject =>
			{
				action(centerObject);
			}),
			e => centerOnChild.onCenter += e,
			e => centerOnChild.onCenter -= e
		);

		onCenterObservable.Subscribe(centerObject =>
		{
			// The sibling index is used as the partDataList index; an out-of-range index leaves
			// currentPartId unchanged, but the arrows still update.
			var i = centerObject.transform.GetSiblingIndex();

			if (0 <= i && i < partDataList.Count)
			{
				currentPartId = partDataList[i].Item1;
			}

			leftArrow.SafeActive(i != 0);
			rightArrow.SafeActive(i < grid.GetChildList().Count - 1);

			if (storyPage != null)
			{
				storyPage.UpdateHeader(currentPartId, partListApp);
			}
		}).AddTo(this);

		// 前回表示パートを中央に持っていく
		var partIndex = GetPartIndex(currentPartId);
		// Centers the restored part: for example, index 2 with width 600 sets clip offset x to
		// 1200 and the panel x to -1200.
		scrollPanel.clipOffset = new Vector2(partIndex * width, scrollPanel.clipOffset.y);
		scrollPanel.transform.SetLocalPositionX(-partIndex * width);

		ViewInstantiated();
	}

	private int GetPartIndex(int partId)
	{
		// First throws when partId has no entry in partDataList.
		return partDataList.Select((e, i) => new Tuple<int, int>(e.Item1, i)).First(e => e.Item1 == partId).Item2;
	}

	public void OnLeft()
	{
		if (IsProcess(true, true, true, true) || centerOnChild.centeredObject == null)
		{
			return;
		}

		// The card one sibling to the left is centered; the left arrow is shown only when the
		// centered index is not 0.
		var centerIndex = centerOnChild.centeredObject.transform.GetSiblingIndex();

		var leftIndex = --centerIndex;

		var leftObject = grid.GetChild(leftIndex);

		centerOnChild.CenterOn(leftObject);
	}

	public void OnRight()
	{
		if (IsProcess(true, true, true, true) || centerOnChild.centeredObject == null)
		{
			return;
		}

		// The card one sibling to the right is centered; the right arrow is shown only while the
		// index is below the last child.
		var centerIndex = centerOnChild.centeredObject.transform.GetSiblingIndex();

		var rightIndex = ++centerIndex;

		var rightObject = grid.GetChild(rightIndex);

		centerOnChild.CenterOn(rightObject);
	}

	public void OnMoveChapter()
	{
		if (IsProcess(true, true, true, true))
		{
			return;
		}

		// ステップのデータを取る
		var stepMainData = Cache.mst.userStep.Select(e => e.Value).SingleOrDefault(e => e.partId == currentPartId && e.storyFunctions == 2);
		var stepSubData = Cache.mst.userStep.Select(e => e.Value).SingleOrDefault(e => e.partId == currentPartId && e.storyFunctions == 1);
		// step未達成 サブ達成 なら

		if (stepMainData != null && stepSubData != null && !Cache.user.IsOpenedStep(stepMainData.stepId) && Cache.user.IsOpenedStep(stepSubData.stepId))
		{
			// ダイアログを表示
			var partNo = GetPartIndex(currentPartId) + 1;

			DialogManager.Show<ButtonStandardDialogController>(false).SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
				.SetMessage(string.Format(MST_MESSAGE.STORY.START_READ, partNo))
				.SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ => OnReadStart())
				.SetCancelButton(MESSAGE_DEFINE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL);
		}
		else
		{
			Cache.kvsUser.lastViewPartId = currentPartId;

			// ページを開く
			var nextPanelTreeData = TreeData.Map;
			nextPanelTreeData[("part_id")] = (TreeData)currentPartId;
			nextPanelTreeData[("api_result")] = apiResult;
			var nextPanelData = new ChapterSelectPanelDisplayOption(nextPanelTreeData);
			AppMgrs.scene.Next(nextPanelData, false);
		}
	}

	public void OnReadStart()
	{
		var param = new Dictionary<object, object>(1);
		param.Add("part_id", currentPartId);

		// The part id is sent to change_part_status, and navigation continues only in the success
		// callback.
		var successAccess = new ApiAccess("scenario/list/change_part_status", param, ApiSuccessChangePartList);

		AppMgrs.access.AccessSet(successAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
	}

	private void ApiSuccessChangePartList(Access access, AppData resultData)
	{
		Cache.kvsUser.lastViewPartId = currentPartId;

		var masterChapter = Cache.mst.GetScenarioChapterData(currentPartId, 1);

		// パートの1章1話のデータを取得する
		var masterScenarioStory = Cache.mst.scenarioStory.Single(e => e.Value.chapterId == masterChapter.chapterId && e.Value.storyNo == 1).Value;

		Cache.storySelectData.SetScenarioData(masterScenarioStory);

		// 遷移
		{
			var nextPanelData = new AdventurePanelDisplayOption(false);
			// The adventure panel opened here cannot be returned to from the file download screen.
			nextPanelData.SetBackFromFileDownload(false);
			AppMgrs.scene.Next(new AdventurePageDsiplayOption(), nextPanelData, false);
		}
	}
}
