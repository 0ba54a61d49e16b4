/*
 * Builds one chapter page of a story binder. Init fills the chapter title, number and image.
 * CreateStoryList fills tableStoryList with story panels, side-story panels, separator lines and
 * padding spacers. DoScroll slides the page horizontally. Several steps wait one frame through
 * UniRx NextFrame, so the table repositions and the panel redraws only after the new children
 * exist. UpdateView sizes the background from the last table child's position, so its height is
 * only meaningful after the table has been repositioned; DoScroll calls it when the move
 * completes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UniRx;

public class BinderDataView : BaseDataView
{
    public UIScrollView scrollView;
    [SerializeField]
    private UIPanel panel;
    [SerializeField]
    private TweenAlpha tweenAlpha;
    [SerializeField]
    private GameObject objLine;
    [SerializeField]
    public UITable tableStoryList;
    [SerializeField]
    private UIWidget widgetBg;
    [SerializeField]
    private UILabel lblChapterName;
    [SerializeField]
    private UILabel lblChapterNo;
    [SerializeField]
    private GameImageView graffitlImageView;

    /// <summary>
    /// Minimum number of rows the story list is padded to with spacers, so the background keeps its
    /// size.
    /// </summary>
    private const int MIN_STORY_LIST_COUNT = 8;

    /// <summary>
    /// Read by other code to tell that a slide is in progress; only DoScroll and its tween's kill
    /// callback change it.
    /// </summary>
    public bool HorizontalScrolling { get; private set; }

    public void Init()
    {
        var chapterData = Cache.storySelectData.mChapter;

        var chapterNo = chapterData.chapterNo;
        var chapterId = chapterData.chapterId;
        // For a non-main chapter, the image id becomes the one GetScenarioChapterData returns for
        // the selected part and this chapter number.
        if (chapterData.chapterType != (int)APP_DEFINE.STORY.CHAPTER_TYPE.MAIN)
        {
            //メインストリーのシナリオデータを取得する
            var _chapterData = Cache.mst.GetScenarioChapterData(Cache.storySelectData.mPart.partId, chapterNo);
            chapterId = _chapterData.chapterId;
        }

        //画像の設定
        if(graffitlImageView != null)
        {
            graffitlImageView.LoadGraffitlImage(chapterId);
        }

        //サイドストーリ―の場合はメインストーリのタイトルを表示する様に
        var chapterName = chapterData.chapterName;
        if (chapterData.GetChapterType() != APP_DEFINE.STORY.CHAPTER_TYPE.MAIN)
        {
          
            // Looks for main-type chapters with the same number and part; if none match, the
            // chapter's own name is kept.
            var chapter 
                = Cache.mst.scenarioChapter.Where(data => data.Value.chapterNo == chapterData.chapterNo && data.Value.partId == chapterData.partId && data.Value.GetChapterType() == APP_DEFINE.STORY.CHAPTER_TYPE.MAIN)
                .Select(data => data.Value).ToList();

            if (chapter.Count > 0)
            {
                chapterName = chapter[0].chapterName;
            }
        }

        lblChapterName.SetLabel(chapterName);

        // Side-story parts show no chapter number; the label is cleared rather than hidden.
        if (Cache.storySelectData.mPart.partType != (int)APP_DEFINE.STORY.PART_TYPE.SIDE_STORY)
        {
            lblChapterNo.SetLabel(string.Format(MST_MESSAGE.STORY.THE_CHAPTER_NO, chapterData.chapterNo));
        }
        else
        {
            lblChapterNo.SetLabel(string.Empty);
        }
    }

    public void FadeIn()
    {
        tweenAlpha.PlayReverse();
    }

    public void FadeOut()
    {
        tweenAlpha.PlayForward();
    }

    /// <summary>
    /// from is applied at once so the tween always starts there, even if an earlier move left the
    /// view elsewhere; onFinished runs before UpdateView.
    /// </summary>
    public void DoScroll(Vector3 from, Vector3 to, float duration, Action onFinished = null)
    {
        transform.localPosition = from;
        HorizontalScrolling = true;
        transform.DOLocalMove(to, duration, false).OnComplete(() =>
        {
            if (onFinished != null)
            {
                onFinished();
            }
            UpdateView();

        }).OnKill(() =>
        {
            HorizontalScrolling = false;

        });
    }

    public void UpdateView()
    {
        // The background height is the distance of the last table child below the table origin
        // plus a 100 pixel margin; e.g. a last child at y = -820 gives 920. Last() needs at least
        // one child.
        var storyPosY = (int)Math.Abs(tableStoryList.GetChildList().Last().localPosition.y) + 100;

        widgetBg.height = storyPosY;
        // The panel is marked dirty one frame later so it redraws with the new widget height.
        Observable.NextFrame(FrameCountType.Update).Subscribe(_ => {

            panel.SetDirty();

        }).AddTo(this);
    }

    public List<StoryDataView> CreateStoryList(AppData appData, Dictionary<int, Dictionary<int, MstScenarioStoryData>> mstSideStories, Dictionary<int, Dictionary<int, AppData>> sideStoryApiData)
    {
        var parent = tableStoryList.transform;

        // A separator line copy goes under the table before any story panel is created.
        UtilComponent.CopyGameObject(objLine, parent, true);


        //ストーリのViewのリスト
        var storyDatas = new List<StoryDataView>();

        var count = 0;
        // Each entry maps a story id, parsed from the key's string form, to that story's API data;
        // the id is looked up in the master scenarioStory table.
        foreach (KeyValuePair<object, object> pair in appData)
        {
            var storyApiData = pair.Value as AppData;

            var storyId = int.Parse(pair.Key.ToString());

            var mstStory = Cache.mst.scenarioStory[storyId];

            //現在日時がオープン制限日時を超えている場合表示する
            if (!AppDateTime.IsFuture(AppDateTime.Now, mstStory.openDate))
            {
                //ストーリパネルの生成
                var storyDataViewList = CreateStoryDataView(mstStory, storyApiData, parent, mstSideStories, sideStoryApiData);
                storyDatas.AddRange(storyDataViewList);
            }

            // count also includes stories hidden because their open date is still in the future,
            // so those stories count toward MIN_STORY_LIST_COUNT.
            count++;

        }

        //ダミースペースを生成する。（背景の表示サイズを調整するため）
        if (count < MIN_STORY_LIST_COUNT)
        {
            // e.g. 5 entries give 3 spacers of 777x60, each followed by its own separator line.
            var dummyCount = MIN_STORY_LIST_COUNT - count;
            for (var i = 0; i < dummyCount; i++)
            {
                var spacer = Util.MakeSpacer(new Vector2(777.0f, 60.0f), parent, "DummyObject");
                // The spacer takes the layer of the scene's root object.
                spacer.layer = AppMgrs.scene.gameObject.layer;

                UtilComponent.CopyGameObject(objLine, parent, true);
            }
        }
        //tableをリポジションして表示した際に、リストが重なってしまうのでNextframeでリポジションしている
        Observable.NextFrame(FrameCountType.Update).Subscribe(_ =>
        {
            tableStoryList.Reposition();

        }).AddTo(this);

        // The returned list holds main and side story views only, with no lines or spacers.
        return storyDatas;

    }

    //メインストーリーとサイドストーリーベースのパネルを生成する
    private List<StoryDataView> CreateStoryDataView(
        MstScenarioStoryData mstScenarioStory, AppData mainAppData, 
        Transform parent,
        Dictionary<int, Dictionary<int, MstScenarioStoryData>> mstSideStories,
        Dictionary<int, Dictionary<int, AppData>> sideStoryApiData)
    {
        //ストーリのViewのリスト
        var storyDatas = new List<StoryDataView>();

        //メインストリーの生成
        var storyDataView = PrefabBehaviour.Load<StoryDataView>(PREFAB_PATH.PARTS.STORY.STORY_DATA_VIEW, parent, string.Format("{0:D4}", mstScenarioStory.storyId));
        storyDataView.Init(mstScenarioStory, mainAppData);

        //ストーリに紐づくサイドストーリが存在する場合はリストで返す
        if (mstSideStories.ContainsKey(mstScenarioStory.storyNo))
        {
            var sideStoryCount = 0;
            // Side stories are found by the main story's storyNo. Each key under it must also
            // exist in sideStoryApiData, or the indexer throws KeyNotFoundException.
            foreach (var key in mstSideStories[mstScenarioStory.storyNo].Select(data => data.Key))
            {
                // Incremented before use, so the first side story gets 1.
                sideStoryCount++;
                var mstStory = mstSideStories[mstScenarioStory.storyNo][key];
                var storyApiData = sideStoryApiData[mstScenarioStory.storyNo][key];
                //サイドストーリの表示処理
                var sideStoryDataView = CreateSideStory(storyDataView.trSideStory, sideStoryCount, mstStory, storyApiData);
                storyDatas.Add(sideStoryDataView);
            }
        }
        storyDataView.ViewWillApper();

        // One separator line follows each main story.
        UtilComponent.CopyGameObject(objLine, parent, true);

        //立て線を表示するリストを、リポジションする順番によって崩れない様に一番最後に追加
        storyDatas.Add(storyDataView);

        return storyDatas;


    }

    //サイドストーリパネルを生成する
    private StoryDataView CreateSideStory(Transform parent, int createCount, MstScenarioStoryData mstScenarioStory, AppData appData)
    {
        var storySideDataView = PrefabBehaviour.Load<StorySideDataView>(PREFAB_PATH.PARTS.STORY.STORY_SIDE_DATA_VIEW, parent, string.Format("{0:D4}", mstScenarioStory.storyId));
        storySideDataView.Init(mstScenarioStory, appData);

        // Only the first side story keeps spCheckMark1; every later one hides it.
        if(createCount > 1)
        {
            UtilComponent.SetActive(storySideDataView.spCheckMark1,false);
        }

        storySideDataView.ViewWillApper();

        storySideDataView.ShowCheckMark();
        
        // Each side panel gets its own separator copy under its trLine.
        UtilComponent.CopyGameObject(objLine, storySideDataView.trLine, true);

        return storySideDataView;
    }
}
