/*
 * Shows the setlist of one loop-event round using cached master data only. ViewActionPrep copies
 * the event id, round and stage number from the display option. PreDownload queues the jacket
 * images and the event background. ViewActionInstantiate builds one music view per list entry,
 * rotated so the current stage comes first. ViewActionWillApper and then Update mirror whichever
 * entry objectSelectTarget reports as centred into selectView, replay the select animations, and
 * hide every other entry. AnimEventSetJacket loads the jacket of the centred entry.
 */
using System.Collections.Generic;
using UnityEngine;

public class LoopEventSetListPanelController : PanelController
{
    [SerializeField] private GameImageView background;
    [SerializeField] private UILabel roundLabel;
    [SerializeField] private Transform viewParent;
    [SerializeField] private UIWrapContent wrapContent;
    [SerializeField] private Animator animator;
    [SerializeField] private GameImageView jacket;
    [SerializeField] private LoopEventMusicView selectView;
    [SerializeField] private ObjectSelectTarget objectSelectTarget;
    [SerializeField] private MoveToTarget lineEffectBottom;
    [SerializeField] private MoveToTarget lineEffectTop;

    private int eventId;
    private int round;
    private int stageNumber;
    /// <summary>
    /// Same order as the rotated list, so index 0 is always the view for the current stage.
    /// </summary>
    private List<LoopEventMusicView> musicViewList = new List<LoopEventMusicView>();
    /// <summary>
    /// Last centred view seen; Update compares it to objectSelectTarget.targetObject each frame to
    /// detect a change.
    /// </summary>
    private GameObject centerObject;

    protected override void ViewActionPrep(){
        var dispOpt = (LoopEventSetListPanelDisplayOption)this.panelDispOpt;
        this.eventId = dispOpt.EventId;
        this.round = dispOpt.Round;
        this.stageNumber = dispOpt.StageNumber;

        // 次画面移動前の status プリダウンロードがなく、
        // ここでのデータ取得は通信失敗するケースでリトライしにくいのでいったんキャッシュデータのみで対応

        this.ViewPreped();
    }

    public override void PreDownload()
    {
        // Indexing by eventId requires the event's list to already be in the master cache.
        foreach (var listData in Cache.mst.eventLoopListData[this.eventId].Values)
        {
            PreDownloader.AddImage(APP_DEFINE.FILE.IMAGE_TYPE.JACKET, listData.mstEventStageGroupData.music_id);
        }

        PreDownloader.AddImage(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.EVENT_BACK_MAIN], this.eventId));

        base.PreDownload();
    }

    protected override void ViewActionInstantiate(){
        this.background.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.EVENT_BACK_MAIN], this.eventId));
        UtilComponent.SetLabel(this.roundLabel, string.Format(MST_MESSAGE.LOOP_EVENT.SETLIST_ROUND_FORMAT, this.round));
        var eventLoopList = new List<MstEventLoopListData>(Cache.mst.eventLoopListData[this.eventId].Values);
        int removeIndex = this.stageNumber - 1;
        // Rotates the list so the current stage is first. With stageNumber 3 and stages
        // [1,2,3,4,5], removeIndex is 2 and the list becomes [3,4,5,1,2]. With stageNumber 1,
        // removeIndex is 0 and nothing moves.
        if(removeIndex > 0)
        {
            // フル表示するためリストを並び替える
            var backupLoopList = eventLoopList.GetRange(0, removeIndex);
            eventLoopList.RemoveRange(0, removeIndex);
            eventLoopList.AddRange(backupLoopList);
        }

        // 楽曲情報を設定
        for (int idx = 0; idx < eventLoopList.Count; idx++)
        {
            var musicView = PrefabBehaviour.Load<LoopEventMusicView>(PREFAB_PATH.PARTS.EVENT.LOOP_EVENT_MUSIC_VIEW, this.viewParent);
            // Stacks views downward at the wrap content's spacing. With itemSize 100, the y values
            // are 0, -100, -200 and so on, so SortBasedOnScrollMovement starts from a consistent
            // layout.
            musicView.transform.localPosition = new Vector3(0, (idx * this.wrapContent.itemSize) * -1);
            // The flag is true for stages numbered below the current one, that is, stages already
            // passed in this round.
            musicView.Init(eventLoopList[idx],eventLoopList[idx].StageNumber < this.stageNumber);
            musicView.ViewWillApper();
            this.musicViewList.Add(musicView);
        }

        // The first view is the current stage, so it starts as the centre; this needs at least one
        // list entry.
        this.centerObject = this.musicViewList[0].gameObject;
        this.wrapContent.SortBasedOnScrollMovement();

        this.ViewInstantiated();
    }

    protected override void ViewActionWillApper(){
        // 初期時点で、真ん中にあるオブジェクトの見た目設定
        var _data = this.centerObject.GetComponent<LoopEventMusicView>().MstListData;
        this.selectView.Init(_data,_data.StageNumber < this.stageNumber);

        this.animator.SetTrigger("SelectViewAnim");
        // StartAnim fires only when the bottom line effect finishes moving; the top effect runs
        // without a completion action.
        this.lineEffectBottom.MoveStart(new EventDelegate(()=>{ this.animator.SetTrigger("StartAnim"); }));
        this.lineEffectTop.MoveStart(null);

        // 真ん中にあるオブジェクト以外は、非表示処理
        for (int idx = 0; idx < this.musicViewList.Count; idx++)
        {
            // Visibility is matched by stage number, not by object, so any view with the centred
            // stage number stays active.
            this.musicViewList[idx].SetActive(_data.StageNumber == this.musicViewList[idx].MstListData.StageNumber);
        }
        this.ViewDidApper();
    }

    private void Update()
    {
        // 真ん中のオブジェクトが変わったら処理走らせる
        if (this.objectSelectTarget.targetObject != null && this.centerObject != this.objectSelectTarget.targetObject )
        {
            this.centerObject = this.objectSelectTarget.targetObject;

            // 新しく真ん中で停止したオブジェクト情報をselectViewに反映する
            var _data = this.centerObject.GetComponent<LoopEventMusicView>().MstListData;
            this.selectView.Init(_data,_data.StageNumber < this.stageNumber);

            this.animator.SetTrigger("SelectViewAnim");
            this.lineEffectBottom.MoveStart(new EventDelegate(()=>{ this.animator.SetTrigger("StartAnim"); }));
            this.lineEffectTop.MoveStart(null);

            // 真ん中にあるオブジェクト以外は、非表示処理
            for (int idx = 0; idx < this.musicViewList.Count; idx++)
            {
                this.musicViewList[idx].SetActive(
                  this.centerObject.GetComponent<LoopEventMusicView>().MstListData.StageNumber == this.musicViewList[idx].MstListData.StageNumber
                );
            }
        }
    }

    /// <summary>
    /// ジャケット画像の設定
    /// </summary>
    public void AnimEventSetJacket()
    {
        var listView = this.centerObject.GetComponent<LoopEventMusicView>();
        // このオブジェクトが、シーンをまたいでいるので FLDER_NAME を変更する
        this.jacket.imageType = APP_DEFINE.FILE.IMAGE_TYPE.JACKET;
        // imageType must be set before LoadImage so the music id is resolved as a jacket image.
        this.jacket.LoadImage(listView.MstListData.mstEventStageGroupData.music_id);
    }
}
