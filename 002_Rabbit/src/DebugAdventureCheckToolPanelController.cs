/*
 * Lists every scenario story in the master cache as a copied row labelled by part, chapter and
 * story number, and plays the chosen story in an adventure viewer. Tapping a row stores the story
 * in Cache.storySelectData, hides the header and footer and loads the viewer; EndStory, given to
 * the viewer as its end callback, destroys it and shows them again. isAdvViewer is true while a
 * viewer is open, and row taps and the actor check button do nothing during that time.
 */
using UnityEngine;
using System.Collections.Generic;

public class DebugAdventureCheckToolPanelController : PanelController
{
	public GameObject objCopyStoryDataView;

	public UIGrid gridStoryList;

	public Transform trAdvViewerParent;

	public bool isAdvViewer = false;

	protected override void ViewActionWillApper()
	{
		CreateStoryList();
		// Called after the list is built, so the rows exist when the panel reports it has
		// appeared.
		ViewDidApper();
	}

	void CreateStoryList()
	{
		Transform trGrid = gridStoryList.transform;

		foreach (KeyValuePair<int, MstScenarioStoryData> item in Cache.mst.scenarioStory)
		{
			MstScenarioStoryData mobj = item.Value;

			// For part 1, chapter 2, story 3 this gives 第1部2章3話, used as the copied object's name.
			string stageName = string.Format("第{0}部{1}章{2}話", mobj.partData.partNo, mobj.chapterData.chapterNo, mobj.storyNo);

			GameObject stageObj = UtilComponent.CopyGameObject(objCopyStoryDataView,trGrid,true,stageName);

			StoryDataView sDataView = stageObj.GetComponent<StoryDataView>();

			SetStoryInfo(sDataView, mobj);
		}
		// Done once after all rows are copied so the grid lays them out in one pass.
		gridStoryList.Reposition();
	}


	void SetStoryInfo(StoryDataView storyDataView,MstScenarioStoryData mStory)
	{
		storyDataView.mStoryData = mStory;

		// ストーリー名
		UtilComponent.SetLabel(storyDataView.lblTitle,mStory.storyName);

		// ストーリー名(部・章・話)
		UtilComponent.SetLabel(storyDataView.lblStoryNo,string.Format("第{0}部{1}章{2}話", mStory.partData.partNo, mStory.chapterData.chapterNo, mStory.storyNo));

		// 選択ボタンセット
		storyDataView.InitBtn(storyDataView.selectButtonComponent,delegate(BaseDataView baseDataView) {
			if(isAdvViewer)return;

			StoryDataView sDataView = (StoryDataView)baseDataView;

			// Set before the viewer is created, since CreateAdventurViewr reads mChapter and mPart
			// from this cache.
			Cache.storySelectData.SetScenarioData(sDataView.mStoryData.storyId);

			CreateAdventurViewr(sDataView.mStoryData);

			
		});
	}

	void CreateAdventurViewr(MstScenarioStoryData mstStoryData)
	{
		// ヘッダー、フッター非表示
		AppMgrs.scene.HideHeaderFooter ();

		isAdvViewer = true;

		MstScenarioChapterData mstChapterData = Cache.storySelectData.mChapter;
		MstScenarioPartData mstPartData = Cache.storySelectData.mPart;

		// アドベンチャービューア読み込み
		AdventureViewer advViewer = PrefabBehaviour.Load<AdventureViewer>(PREFAB_PATH.PARTS.ADV.ADVENTURE_VIEWER,trAdvViewerParent);
			
		advViewer.ViewWillApper();

		// sceneId picks the scene to play, and EndStory is passed as the callback for its end.
		advViewer.Init(mstStoryData.sceneId, EndStory);
	}

	public virtual void EndStory()
	{
		UtilComponent.DestroyChildren(trAdvViewerParent.gameObject);

		AppMgrs.scene.ApearHeaderFooter ();

		// Clears the flag so rows and the actor check button respond again.
		isAdvViewer = false;
	}

	public void OnActorCheckPanel()
	{
		if(isAdvViewer)return;

		AppMgrs.scene.Next(new DebugActorCheckPanelDisplayOption());
	}
}
