/*
 * Footer of the story page with three tabs: main story, special (part 10001) and event (part
 * 10002). UpdateData marks the tab for the current part, lights "new" badges from a part id to
 * flag dictionary, and shows the special and event buttons only for parts present in that
 * dictionary. The animator follows the scene footer's open flag, but only after UpdateData has run
 * once. The special and event buttons open chapter select for their part with the API result
 * stored by SetApiResult; the main button opens the story page, and the previous-story button
 * opens a part, chapter and story panel set.
 */
using System.Collections.Generic;
using UnityEngine;
using UniRx;

public class StoryFooter : PrefabBehaviour
{
	[SerializeField] private Animator animator;
	[SerializeField] private UILabel buttonLabelMain;
	[SerializeField] private UILabel buttonLabelSpecial;
	[SerializeField] private UILabel buttonLabelEvent;
	[SerializeField] private GameObject activeImgMain;
	[SerializeField] private GameObject activeImgSpecial;
	[SerializeField] private GameObject activeImgEvent;
	[SerializeField] private GameObject newImgMain;
	[SerializeField] private GameObject newImgSpecial;
	[SerializeField] private GameObject newImgEvent;
	[SerializeField] private GameImageView prevStoryText;
	[SerializeField] private GameObject activeRoot;
	[SerializeField] private GameObject specialButtonRoot;
	[SerializeField] private GameObject eventButtonRoot;

	// Flag
	private bool isSetData = false;

	// APIで取得した情報
	private AppData apiResult;

	// ==============================

	protected void Start()
	{
		// メニューの開始時の処理
		AppMgrs.scene.footerCtrl.IsFooterOpen.Subscribe(isActive =>
		{
			// 現在のフッター表示状態をステータスに登録する
			animator.SetBool("IsFooterActive", isSetData && !isActive);
		}
		).AddTo(this);
		prevStoryText.imageType = APP_DEFINE.FILE.IMAGE_TYPE.STORY_FOOTER_PREV;
		prevStoryText.LoadImageTypeImage();
	}

	// 表示データ更新
	public void UpdateData(int partId, Dictionary<int, bool> partDict)
	{
		// Set first so the IsFooterOpen subscription in Start can turn IsFooterActive on; before
		// any UpdateData call the animator flag stays false.
		isSetData = true;

		// 初期化
		activeImgMain.SafeActive(false);
		activeImgSpecial.SafeActive(false);
		activeImgEvent.SafeActive(false);

		newImgMain.SafeActive(false);
		newImgSpecial.SafeActive(false);
		newImgEvent.SafeActive(false);

		buttonLabelMain.SetLabel(MST_MESSAGE.STORY.MAIN);
		buttonLabelSpecial.SetLabel(MST_MESSAGE.STORY.SPECIAL);
		buttonLabelEvent.SetLabel(MST_MESSAGE.STORY.EVENT);

		// Every part id other than 10001 and 10002 counts as main story, so for example partId 101
		// marks the main tab.
		switch (partId)
		{
			case 10001:
				activeImgSpecial.SafeActive(true);
				break;

			case 10002:
				activeImgEvent.SafeActive(true);
				break;

			default:
				activeImgMain.SafeActive(true);
				break;
		}

		foreach (var item in partDict)
		{
			var partKey = item.Key;

			switch (partKey)
			{
				case 10001:
					newImgSpecial.SafeActive(item.Value);
					break;

				case 10002:
					newImgEvent.SafeActive(item.Value);
					break;

				// Any main part flagged new lights the main badge, and a later false entry does
				// not clear it; the special and event badges take their flag directly.
				default:
					if (item.Value)
					{
						newImgMain.SafeActive(true);
					}
					break;
			}
		}

		// バナー制御
		if (partDict.ContainsKey(10001))
		{
			specialButtonRoot.SafeActive(true);	
		}else
		{
			specialButtonRoot.SafeActive(false);
		}

        if (partDict.ContainsKey(10002))
        {
            eventButtonRoot.SafeActive(true);
        }
        else
        {
            eventButtonRoot.SafeActive(false);
        }
    }

	// フッター表示
	public void SetActive(bool isActive)
	{
		activeRoot.SafeActive(isActive);
	}

	// APIで得た情報を保存しておく
	public void SetApiResult(AppData result)
	{
		apiResult = result;
	}

	// 章選択に移動する
	private void MoveChapterSelect(int partId)
	{
		var nextPageData = new StoryPageDisplayOption();

		// The part-select panel skips 10001 and 10002 when it restores the last viewed part, so
		// this value only matters elsewhere.
		Cache.kvsUser.lastViewPartId = partId;

		var nextPanelTreeData = TreeData.Map;
		nextPanelTreeData[("part_id")] = (TreeData)partId;

		// "api_result" is added only after SetApiResult has stored a result; otherwise
		// ChapterSelectPanelDisplayOption.ApiResult stays null.
		if (apiResult != null)
		{
			nextPanelTreeData[("api_result")] = apiResult;
		}

		var nextPanelData = new ChapterSelectPanelDisplayOption(nextPanelTreeData);
		AppMgrs.scene.Next(nextPageData, nextPanelData, true);
	}

	// 本編ボタン
	public void OnMainStory()
	{		
		AppMgrs.scene.Next(new StoryPageDisplayOption(), true);
	}

	// 特別編ボタン
	public void OnSpecial()
	{
		MoveChapterSelect(10001);
	}

	// イベントエピソードボタン
	public void OnEvent()
	{
		MoveChapterSelect(10002);
	}

	// 前回のストーリーを見る
	public void OnPrevStory()
	{
		// Falls back to story 101 when the saved story id is not in the scenario story master.
		var storyId = 101;
		if (Cache.mst.scenarioStory.ContainsKey(Cache.kvsUser.lastViewStoryId))
		{
			storyId = Cache.kvsUser.lastViewStoryId;
		}

		Cache.storySelectData.SetScenarioData(storyId);

		var defPageData = new StoryPageDisplayOption();
		var defPartPanelData = new PartSelectPanelDisplayOption();
		var defChapterPanelData = new ChapterSelectPanelDisplayOption();
		var defStoryPanelData = new StorySelectPanelDisplayOption();

		// The part, chapter and story select panel options are passed in that order, with the
		// selected story already written to storySelectData.
		AppMgrs.scene.NextMulti(defPageData, new PanelDisplayOption[] { defPartPanelData, defChapterPanelData, defStoryPanelData }, false);
	}
}
