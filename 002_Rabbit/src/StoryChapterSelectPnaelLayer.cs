/*
 * Base layer of the chapter selection panel. It holds the inspector-bound views and the state
 * shared with the controller, and it builds chapter tile lists. InitPanelLayer sets the part and
 * item labels and clones the inactive chapterListRoot template. On first show the clone is used in
 * place; on later calls it slides in from one side while the old list slides out and is destroyed,
 * with horizontalScrolling set meanwhile. CreateChapterHistory fills the list with tiles for valid
 * chapters, sorts side-story chapters into play and skip groups, and pads short lists with
 * spacers. nowViewPartId and the cached item counts must be set before InitPanelLayer runs.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;

public class StoryChapterSelectPnaelLayer : PanelController
{
	// ラベル
	public UILabel lblPartNo;
	public UILabel lblChapterName;
	public UILabel lblChapterNo;
	public UILabel lblStoryItemCount;
	public UILabel lblMainStorySelect;
    public UILabel lblShiori;

    /// <summary>ストーリー解除アイテム数</summary>
    public GameObject objStoryItemLabel;

	/// <summary>ストーリー解除アイテムアイコン</summary>
	public UISprite spStoryItem;

	// 章画像
	public GameImageView chapterImageView;

    // スクロールビュー
    public UIScrollView scrollView;
	
	// パート選択
	public GameObject objPartSelect;

	// アニメーター
	public Animator animtor;

	// スクロールフィッター
	public UIScrollFitComponent scrollFit;

	// NEWバッジ
	public GameObject objNewBadge;
	public GameObject objNewBadgePartSelect;
	public GameObject objContinued;

	// チュートリアル
	public GameObject objTutorialTarget;

	/// <summary>サブストーリー表示位置調整</summary>
	public TweenPosition twPosSubStory;



	public Transform trParent;
	/// <summary>
	/// Target that a selected tile tweens toward and back from.
	/// </summary>
	public Transform trTo;
	public Transform trFrom;

	public GameObject rightArrow;
	public GameObject leftArrow;

	/// <summary>章リストのコピー元</summary>
	public GameObject chapterListRoot;

	/// <summary>演出速度</summary>
	public float duration = 0.3f;

    /// <summary>
    /// Timeアニメ用グリッド
    /// </summary>
    protected UIGrid gridChapterList;
    
    /// <summary>
    /// Timeアニメ用トランジショナー
    /// </summary>
    protected ObjectTransitioner objTransitioner;

    /// <summary>直近に開放されたストーリーデータ</summary>
    protected MstScenarioChapterData newArrivalsChapterData;

    /// <summary>サブストーリーアニメ再生DIC</summary>
    protected Dictionary<int, List<ChapterDataView>> subStoryAnimDic;

    /// <summary>サブストーリーアニメ既読化用DIC</summary>
    protected Dictionary<int, List<ChapterDataView>> subStoryAnimSkipDic;

    /// <summary>表示中のパートでAPIのデータが格納される</summary>
    protected AppData viewListData;
	/// <summary>
	/// part_list of the current result, keyed by part id.
	/// </summary>
	protected AppData partListData;

	/// <summary>選択した章ビュー</summary>
	protected ChapterDataView chapterDataView;

	/// <summary>チャプター選択済み可否</summary>
	protected bool isSelectChapter;
	
	/// <summary>未解放の隣接パートがあるか 次</summary>
	protected bool isUnreleasedNextPart;

	/// <summary>未解放の隣接パートがあるか 前</summary>
	protected bool isUnreleasedPreviousPart;

	/// <summary>パート切り替えの横スクロール中か</summary>
	protected bool horizontalScrolling;
	
	/// <summary>現在表示しているパートID</summary>
	protected int nowViewPartId = -1;

    /// <summary>前回表示しているパートID</summary>
    int previousPartId = -1;

    /// <summary>
    /// Tile selection handler, stored by InitPanelLayer and wired into each tile's button.
    /// </summary>
    private System.Action<BaseDataView> callback;
	/// <summary>
	/// The list clone currently on screen. It is replaced only when the outgoing slide completes.
	/// </summary>
	private GameObject currentChapterRoot;

	/// <summary>
	/// ストーリーページコントローラの取得
	/// </summary>
	protected StoryPageController storyPageController
	{
		get
		{
			// Resolved on every access; null if the current page is not a StoryPageController.
			return AppMgrs.page.CurrentPageInfo.Page as StoryPageController;
		}
	}

	/// <summary>
	/// 章選択パネル表示オプションの取得
	/// </summary>
	protected ChapterSelectPanelDisplayOption storyPanelDispOpt
	{
		get
		{
			// Direct cast, so it throws if the panel was opened with another option type.
			return (ChapterSelectPanelDisplayOption)this.panelDispOpt;
		}
	}


	protected void InitPanelLayer(AppData viewListData, System.Action<BaseDataView> callback)
	{
		this.viewListData = viewListData;
		this.callback = callback;

		MstScenarioPartData mPart = Cache.mst.scenarioPart[this.nowViewPartId];

        // partType 2 shows the special-story label; any other type shows the part number.
        if (mPart.partType == 2)
		{
			UtilComponent.SetLabel(this.lblPartNo, MST_MESSAGE.STORY.SPECIAL_STORY);
		}
		else
		{
			UtilComponent.SetLabel(this.lblPartNo, string.Format(MST_MESSAGE.STORY.PART_NO, Cache.mst.scenarioPart[this.nowViewPartId].partNo));
		}

		// ストーリー解除アイテム数
		var isPartItem = Cache.mst.scenarioPart[this.nowViewPartId].isPartItem;
		UtilComponent.SetActive(this.objStoryItemLabel, isPartItem);
		if (isPartItem)
		{
            // Expects a cached count for this part, written earlier by ApiSuccessGetPartList.
            this.lblStoryItemCount.SetLabel(string.Format("×{0}", Cache.storySelectData.storyItemCountDic[this.nowViewPartId] ));
            UtilComponent.SetSprite(this.spStoryItem, string.Format(APP_DEFINE.STORY.SCENARIO_UNLOCK_ITEM_NAME, this.nowViewPartId, 2));
		}

        UILabelExtension.SetLabel(this.lblMainStorySelect, MST_MESSAGE.STORY.PART_CHANGE_TITLE);
        UILabelExtension.SetLabel(this.lblShiori, MST_MESSAGE.STORY.SHIORI);

        // boundsが空だと判定できないのでresetPositionさせる
        this.scrollView.ResetPosition();

        // 子にオブジェクト存在を確認してTweenの再生を制御させたいので
        // コピー元はInactiveにしておく
        GameObject chapterRoot = Instantiate(
            this.chapterListRoot,
            this.chapterListRoot.transform.parent,
            false);
        // Only the clone is activated; the template stays inactive so it can be copied again.
        chapterRoot.SetActive(true);
        gridChapterList = chapterRoot.GetComponent<UIGrid>();
        objTransitioner = chapterRoot.GetComponent<ObjectTransitioner>();

        var screenWidth = (int)AppScreenManager.instance.ManualSize.x;
        // Direction rule: going from part 101 to 102 gives +screenWidth, so the new list enters
        // from the right and the old one leaves to the left. The first call compares against -1,
        // which also gives a positive offset.
        var enterOffsetX = (this.nowViewPartId - this.previousPartId > 0) ? screenWidth : -screenWidth;
        this.previousPartId = this.nowViewPartId;

        if (this.despleyed)
        {
            // 一度座標調整
            chapterRoot.transform.SetLocalPositionX(enterOffsetX);

            // 次のパートの章リストを生成する
            this.CreateChapterHistory(this.viewListData[this.nowViewPartId.ToString()], chapterRoot.transform, this.nowViewPartId);

            // Set before the tweens start. It is cleared in OnKill, which also fires when the
            // finished tween is killed, so arrow and back input stay blocked until then.
            this.horizontalScrolling = true;

            chapterRoot.transform.DOLocalMoveX(0, this.duration);

            // 現在表示しているページを退場
            this.currentChapterRoot.transform.localPosition = Vector3.zero;
            this.currentChapterRoot.transform
                .DOLocalMoveX(-enterOffsetX, this.duration)
                .OnComplete(() =>
                {
                    // The old list is destroyed only when its slide completes.
                    Destroy(this.currentChapterRoot);
                    this.currentChapterRoot = chapterRoot;
                })
                .OnKill(() =>
                {
                    this.horizontalScrolling = false;
                });
        }
        else
        {
            // First show: the clone becomes the current list with no slide.
            this.currentChapterRoot = chapterRoot;
            CreateChapterHistory(this.viewListData[this.nowViewPartId.ToString()], this.currentChapterRoot.transform, this.nowViewPartId);
        }

    }

    protected void CreateChapterHistory(AppData appData, Transform parent, int partId)
    {
        var countValid = 0;

        // DIC再生成
        this.subStoryAnimDic = new Dictionary<int, List<ChapterDataView>>();
		// Both dictionaries are recreated so tiles from the previous list are not replayed.
		this.subStoryAnimSkipDic = new Dictionary<int, List<ChapterDataView>>();

        foreach (KeyValuePair<object, object> chapterData in appData)
		{
			int chapterId = int.Parse(chapterData.Key.ToString());

			MstScenarioChapterData mstChapterData = Cache.mst.GetScenarioChapterData(partId, chapterId);
			// Invalid chapters are skipped and do not advance countValid, so grouping and the
			// ten-tile limit count valid chapters only.
			if (!mstChapterData.IsValidStoryData())
                continue;

            // 章ボタン生成
            ChapterDataView chapterDataview = this.CreateCahpterDataView(mstChapterData, (AppData)chapterData.Value, parent);

            // 先頭の10件だけアニメーションさせる
            if (countValid < 10)
            {
                // Only the first ten valid tiles join the transitioner's entry animation.
                this.objTransitioner.bottomObjects.Add(chapterDataview.gameObject);
            }

            // Overwritten for each valid chapter, so it ends as the last valid chapter in
            // enumeration order.
            this.newArrivalsChapterData = mstChapterData;

			AppData apiDataConverted = (AppData)chapterData.Value;

			if ((int)apiDataConverted["side_flg"] != 0)
			{
				// Groups valid chapters in threes: positions 0–2 go to group 1 and positions 3–5
				// to group 2. The group number drives the scroll target in ViewSubStoryAnimation.
				int groupTargethumber = countValid / 3 + 1;

                // Chapters already seen go to the skip dictionary; unseen ones go to the play
                // dictionary.
                if (Cache.kvsUser.IsLookedSideStoryEffect(mstChapterData.chapterId))
				{
					if (!this.subStoryAnimSkipDic.ContainsKey(groupTargethumber))
						this.subStoryAnimSkipDic.Add(groupTargethumber, new List<ChapterDataView>());
					this.subStoryAnimSkipDic[groupTargethumber].Add(chapterDataview);

				}
				else
				{
					if (!this.subStoryAnimDic.ContainsKey(groupTargethumber))
						this.subStoryAnimDic.Add(groupTargethumber , new List<ChapterDataView>());
					this.subStoryAnimDic[groupTargethumber].Add(chapterDataview);
                }
			}

			countValid++;
		}

        UtilComponent.SetLabel(this.lblChapterName, this.newArrivalsChapterData.chapterName);
        // Special parts show the chapter sub-name; other parts show the chapter number followed by
        // 章.
        if (this.newArrivalsChapterData.mstPartData.partType == 2)
        {
            lblChapterNo.SetLabel(string.Format( "{0}", this.newArrivalsChapterData.chapterSubName));
        }
        else
        {
            lblChapterNo.SetLabel(string.Format( "{0}章", this.newArrivalsChapterData.chapterNo));
        }
        
        // 章の画像
        this.chapterImageView.LoadImageName(this.newArrivalsChapterData.chapterImageName, false);
        // Pads to at least four children. For example, one tile gets three 290x183 dummies. A
        // 290x260 trailing spacer is always added before the grid repositions.
        if (parent.childCount < 4)
        {
            for (int i = 4 - parent.childCount, j = 0; j < i; j++)
            {
                var spacer = Util.MakeSpacer(new Vector2(290, 183), parent, "DummyObject");
                spacer.layer = AppMgrs.scene.gameObject.layer;
            }
        }
        Util.MakeSpacer(new Vector2(290, 260), parent, "SpacerObject");
        this.gridChapterList.Reposition();
    }

	/// <summary>
	/// ストリータイルビュー生成処理
	/// </summary>
	protected virtual ChapterDataView CreateCahpterDataView(MstScenarioChapterData mstScenarioChatperData, AppData appdata, Transform parent)
	{
		// Loads the tile prefab under parent, fills it from master and API data, wires the stored
		// callback and then calls ViewWillApper.
		ChapterDataView chapterDataView = PrefabBehaviour.Load<ChapterDataView>(PREFAB_PATH.PARTS.STORY.CHAPTER_DATA_VIEW, parent, null);

		chapterDataView.Init(mstScenarioChatperData);
		chapterDataView.SettingBadge(appdata);
		chapterDataView.InitBtn(chapterDataView.selectBtn, this.callback);
        chapterDataView.ViewWillApper(null);

        return chapterDataView;
	}
}
