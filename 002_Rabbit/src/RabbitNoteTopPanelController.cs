/*
 * Drives the growth-board top panel: it fetches the user's board progress from the server,
 * collects the characters to show and queues their images, then builds the idol icon list, the
 * selected character's page tabs and the selected page's lesson grids. The panel lifecycle fixes
 * the order: ViewActionPrep calls the API, and its success handler fills apiData and
 * displayCharaList before ViewActionInstantiate builds icons and tabs from them. Picking another
 * idol rebuilds the tabs, and each page detail model pushes its grid groups into
 * GenerateLessonGridStatus. A shared blocker stays up during each rebuild and is lowered once
 * layout finishes.
 */
using Rabbit.Data.RabbitNote;
using Rabbit.Generator.RabbitNote.Top;
using Rabbit.Model.RabbitNote.Common;
using Rabbit.Model.RabbitNote.Top;
using Rabbit.Presenter.RabbitNote.Common;
using Rabbit.Presenter.RabbitNote.Top;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

public class RabbitNoteTopPanelController : PanelController
{
    [SerializeField]
    private IdolListPresenter idolListPresenter;

    [SerializeField]
    private IdolIconGenerator idolIconGenerator;

    [SerializeField]
    private PageTabListPresenter pageTabListPresenter;

    [SerializeField]
    private PageTabGenerator pageTabGenerator;

    [SerializeField]
    private PageDetailPresenter pageDetailPresenter;

    [SerializeField]
    private LessonGridGenerator lessonGridGenerator;

    [SerializeField]
    private BlockerPresenter blockerPresenter;

    [SerializeField]
    private IBlockerModel blockerModel;

    /// <summary>
    /// True until the first idol selection has been handled; that selection is redirected to the
    /// last-opened character and board.
    /// </summary>
    private bool isFirst = true;

    private RabbitNoteTopApiData apiData;

    private IIdolListModel idolListModel;

    private IPageTabListModel pageTabListModel;

    private IPageDetailModel pageDetailModel;

    /// <summary>
    /// Characters of the displayed teams in display order, rotated in GenerateIdolIcon so the
    /// last-opened one comes first.
    /// </summary>
    private List<KeyValuePair<int, MstCharaProfileData>> displayCharaList = new List<KeyValuePair<int, MstCharaProfileData>>();

    /// <summary>
    /// Icon of the last-opened character, force-selected one frame after the panel appears.
    /// </summary>
    private IdolPresenter currentPresenter;

    protected override void ViewActionPrep()
    {
        CallTopAPI();
    }

    private void CallTopAPI()
    {
        IDictionary<object, object> reqDictionary = new Dictionary<object, object>();
        // The request is empty, and both CallTopAPISuccess and Failed end with ViewPreped, so the
        // lifecycle moves on either way.
        ApiAccess access = new ApiAccess("user/growthboard/top/index", reqDictionary, CallTopAPISuccess, Failed);
        AppMgrs.access.AccessSet(access);
    }

    private void CallTopAPISuccess(ServerAccess access, AppData result)
    {
        apiData = new RabbitNoteTopApiData(result);
        InitSetting();
        ViewPreped();
    }

    private void Failed(Access access)
    {
        AppMgrs.page.SetError();
        ViewPreped();
    }

    //必要なデータのセット、モデルの空番作成、初期化処理
    public void InitSetting()
    {
        blockerModel = new BlockerModel();
        blockerPresenter.Initialize(blockerModel);
        // The blocker goes up here and is lowered after the forced first selection in
        // ViewActionDidApper.
        blockerModel.Set(true);

        idolListModel = new IdolListModel();
        isFirst = true;
        // LINQ OrderBy is stable, so the second OrderBy sorts by sort_no and team_id breaks ties:
        // teams (id 5, sort 1), (id 2, sort 1), (id 3, sort 0) come out as 3, 2, 5.
        List<KeyValuePair<int, MstTeamData>> teamList = Cache.mst.team.Where(mst => mst.Value.growthboard_display_flg.Equals(1))
                    .OrderBy(team => team.Value.team_id).OrderBy(team => team.Value.sort_no).ToList();
        foreach (var team in teamList)
        {
            List<KeyValuePair<int, MstCharaProfileData>> list = new List<KeyValuePair<int, MstCharaProfileData>>();
            // Each team appends its characters by ascending charaProfileId after the previous
            // team's.
            list = Cache.mst.charaProfile.Where(mst => mst.Value.teamId.Equals(team.Value.team_id))
                    .OrderBy(chara => chara.Value.charaProfileId).ToList();
            displayCharaList.AddRange(list);
        }

        foreach (var board in Cache.mst.growthBoardData)
        {
            if (string.IsNullOrEmpty(board.Value.img_url)) { continue; }
            var url = board.Value.img_url; // URL
            PreDownloader.AddImage(url);
        }

        foreach (var chara in displayCharaList)
        {
            PreDownloader.AddImage(string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.RABBIT_NOTE_IDOL_ICON], chara.Value.charaProfileId));
        }
    }

    protected override void ViewActionInstantiate()
    {
        GenerateIdolIcon();
        ViewInstantiated();
    }

    protected override void ViewActionDidApper()
    {
        idolListPresenter.ViewDidAppear();
        pageTabListPresenter.Reposition();
        // Waits one frame after Reposition before selecting the current icon, lowering the blocker
        // and finishing the base appear step.
        CallbackWaitForFrame(() =>
        {
            currentPresenter.OnForceSelect();
            blockerModel.Set(false);
            base.ViewActionDidApper();
        }, 1);
    }

    private void GenerateIdolIcon()
    {
        var lastOpenCharaProfileId = 1;         // 元データがない時用 デフォルト
        var boardId = 0;                   // 一緒
        // 元データが残っていたらそれを現在地として持たせる
        var lastOpenGridId = Cache.kvsLocal.lastOpenGridUniqueId;
        // A stored grid id found in the grid master gives both board and character; otherwise
        // profile 1 and its lowest route_id board are used, which needs at least one such board
        // because First throws on an empty sequence.
        if (Cache.mst.growthBoardGridData.ContainsKey(lastOpenGridId))
        {
            boardId = Cache.mst.growthBoardGridData[lastOpenGridId].board_id;
            lastOpenCharaProfileId = Cache.mst.growthBoardData[boardId].chara_profile_id;
        }
        else
        {
            // 元データがない場合　デフォルトのメンバーにする
            var first = Cache.mst.growthBoardData.Where(mst => mst.Value.chara_profile_id.Equals(lastOpenCharaProfileId))
                .OrderBy(mst => mst.Value.route_id).First();
            boardId = first.Value.board_id;
        }

        // Single requires the last-opened character to appear exactly once in displayCharaList,
        // i.e. to belong to a displayed team.
        var clickCharaData = displayCharaList.Single(val => val.Value.charaProfileId.Equals(lastOpenCharaProfileId));
        var lastIndex = displayCharaList.IndexOf(clickCharaData);

        if (lastIndex > 0) //前回位置が1番上じゃなかったら再配置
        {
            // Rotates the list so the last-opened character leads: with [A,B,C,D,E] and lastIndex
            // 2, [A,B] moves to the end, giving [C,D,E,A,B].
            var range = displayCharaList.GetRange(0, lastIndex);
            displayCharaList.RemoveRange(0, lastIndex);
            displayCharaList.AddRange(range);
        }

        foreach (var team in displayCharaList)
        {
            // Icons of teams whose display_start_date is still ahead are generated inactive.
            var isActive = AppDateTime.Now >= Cache.mst.team[team.Value.teamId].display_start_date;
            // lastIndex starts at the pre-rotation position and grows by one per icon, and isLeft
            // is true only for odd values: starting at 3, icons get true, false, true, false.
            var isLeft = (lastIndex.Equals(0) || lastIndex > 1 && lastIndex % 2 == 0) ? false : true;
            IdolPresenter presenter;
            IdolModel model;
            idolIconGenerator.Generate(out presenter, out model, idolListModel, team.Value, isActive, isLeft);
            idolListPresenter.AddChild(presenter.transform);
            if (team.Value.charaProfileId.Equals(lastOpenCharaProfileId))
            {
                currentPresenter = presenter;
            }

            lastIndex++; //左右生成位置のための記録変数
        }

        idolListPresenter.Initialize(idolListModel);

        pageTabListModel = new PageTabListModel();
        pageTabListPresenter.Initialize(pageTabListModel);

        GeneratePageTab(lastOpenCharaProfileId, boardId);

        idolListPresenter.CharaProfileId
            .Subscribe(id =>
            {
                // Selection events are ignored while despleyed is false.
                if (!despleyed)
                {
                    return;
                }

                blockerModel.Set(true);
                // The first handled event is redirected to the last-opened character and keeps the
                // stored board; later events open that character's lowest route_id board.
                if (isFirst)
                {
                    id = lastOpenCharaProfileId;
                }

                pageDetailModel.ChangeCharaProfileId(id);
                var firstSelectBoardId = (id.Equals(lastOpenCharaProfileId) && isFirst) ? boardId : Cache.mst.growthBoardData.Where(mst => mst.Value.chara_profile_id.Equals(id)).OrderBy(mst => mst.Value.route_id).First().Value.board_id;
                // Old tabs are destroyed before regeneration, and layout waits one frame before
                // repositioning and releasing the blocker.
                pageTabListPresenter.DestroyAll(() =>
                {
                    GeneratePageTab(id, firstSelectBoardId);
                    CallbackWaitForFrame(() =>
                    {
                        pageTabListPresenter.Reposition();
                        blockerModel.Set(false);
                    }, 1);
                });
                isFirst = false;
            })
            .AddTo(gameObject);
    }

    private void GeneratePageTab(int charaProfileId, int firstSelectBoardId)
    {
        // Clears the list model so the previous character's tabs are not kept next to the new
        // ones.
        pageTabListModel.Reset();

        var boardIdList = GetBoardIdList(charaProfileId);

        foreach (var boardId in boardIdList)
        {
            PageTabPresenter presenter;
            PageTabModel model;
            // A tab is flagged new when apiData reports no cleared grids on its board.
            pageTabGenerator.Generate(out presenter, out model, pageTabListModel, boardId, apiData.GetClearGridUniqueIdListByBoardId(boardId).Count.Equals(0));
            pageTabListPresenter.AddChild(presenter.transform);
            pageTabListModel.AddPageTabModel(boardId, model);
        }

        // A fresh detail model is made per call, and its subscription is disposed with the panel's
        // GameObject.
        pageDetailModel = new PageDetailModel(apiData);
        pageDetailModel.LessonGridStatusGroupList.Where(list => list != null).Where(list => !list.Count.Equals(0))
            .Subscribe(list =>
            {
                GenerateLessonGridStatus(list);
            })
            .AddTo(gameObject);

        // The list model receives the first board to select and the detail model; the character is
        // set last, after the presenter is bound.
        pageTabListModel.Initialize(firstSelectBoardId, pageDetailModel);
        pageDetailPresenter.Initialize(pageDetailModel);
        pageDetailModel.ChangeCharaProfileId(charaProfileId);
    }

    /// <summary>
    /// Lists the boards that get tabs: the lowest route_id board first, then boards in the order
    /// their cleared grids appear in apiData, plus the next route board of each fully cleared
    /// board.
    /// </summary>
    private List<int> GetBoardIdList(int charaProfileId)
    {
        var boardIdList = new List<int>();
        var boardList = Cache.mst.growthBoardData.Where(mst => mst.Value.chara_profile_id.Equals(charaProfileId)).OrderBy(mst => mst.Value.route_id).ToList();
        MstGrowthBoardData firstBoard = boardList.First().Value;
        boardIdList.Add(firstBoard.board_id);

        List<int> clearBoardIdList = new List<int>();
        foreach (var gridUniqueId in apiData.clearGridUniqueIdList)
        {
            var mstGridKvp = Cache.mst.growthBoardGridData.Single(mst => mst.Value.grid_unique_id.Equals(gridUniqueId));
            MstGrowthBoardGridData mstGrid = mstGridKvp.Value;
            var boardCharaId = Cache.mst.growthBoardData[mstGrid.board_id].chara_profile_id;
            if (!boardCharaId.Equals(charaProfileId)) { continue; }

            var goalPrevGridId = 0;
            // A board counts as cleared when the grid just before its goal (grid_type 3) is
            // cleared; that grid is found by the goal's prev_grid_id within the same board.
            var goal = Cache.mst.growthBoardGridData.Where(mst => mst.Value.board_id.Equals(mstGrid.board_id)).FirstOrDefault(mst => mst.Value.grid_type.Equals(3));
            if (!goal.Equals(default(KeyValuePair<int, MstGrowthBoardGridData>))) { goalPrevGridId = goal.Value.prev_grid_id; }
            var prevUniqueId = 0;
            var prev = Cache.mst.growthBoardGridData.Where(mst => mst.Value.board_id.Equals(mstGrid.board_id)).FirstOrDefault(mst => mst.Value.grid_id.Equals(goalPrevGridId));
            if (!prev.Equals(default(KeyValuePair<int, MstGrowthBoardGridData>))) { prevUniqueId = prev.Value.grid_unique_id; }
            if (apiData.clearGridUniqueIdList.Contains(prevUniqueId))
            {
                clearBoardIdList.Add(mstGrid.board_id);
                // 次ボードが同じキャラボードである場合のみ
                MstGrowthBoardData nowBoardData = Cache.mst.growthBoardData[mstGrid.board_id];
                var checkRouteId = nowBoardData.route_id + 1;
                // Same character with route_id one higher, e.g. clearing the route 1 board adds
                // the route 2 board; a missing or already listed board adds nothing.
                var nextBoard = Cache.mst.growthBoardData.FirstOrDefault(mst => mst.Value.route_id.Equals(checkRouteId) && mst.Value.chara_profile_id.Equals(charaProfileId));
                if ((!nextBoard.Equals(default(KeyValuePair<int, MstGrowthBoardData>)))
                    && (!boardIdList.Contains(nextBoard.Value.board_id)))
                {
                    boardIdList.Add(nextBoard.Value.board_id);
                }
            }

            if (!boardIdList.Contains(mstGrid.board_id)) { boardIdList.Add(mstGrid.board_id); }
        }

        return boardIdList;
    }

    private void GenerateLessonGridStatus(List<LessonGridStatusGroupData> dataList)
    {
        // Blocks input while old grids are destroyed and new ones laid out; while displayed, the
        // blocker drops when the Reposition coroutine ends, otherwise right away.
        blockerModel.Set(true);
        pageDetailPresenter.DestroyAll(() =>
        {
            foreach (var data in dataList)
            {
                LessonGridPresenter presenter;
                LessonGridModel model;
                lessonGridGenerator.Generate(out presenter, out model, data);
                pageDetailPresenter.AddChild(presenter.transform);
            }

            if (despleyed)
            {
                StartCoroutine(pageDetailPresenter.Reposition(() => blockerModel.Set(false)));
            }
            else
            {
                blockerModel.Set(false);
            }
        });
    }

    public void OnTransitionLesson()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        var boardId = pageTabListModel.BoardId.Value;
        var charaProfileId = idolListModel.CurrentCharaProfileId();
        var clearGridUniqueIdList = apiData.clearGridUniqueIdList;
        var userGrowthItemDictionary = apiData.userGrowthItemDictionary;
        // Hands the selected board and character, with apiData's cleared grids and growth items,
        // to the map panel.
        var displayOption = new RabbitNoteMapPanelDisplayOption(boardId, charaProfileId, clearGridUniqueIdList, userGrowthItemDictionary);
        AppMgrs.scene.Next(displayOption);
        blockerModel.Set(false);
    }
}
