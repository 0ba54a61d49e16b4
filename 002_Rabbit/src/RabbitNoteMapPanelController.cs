/*
 * Runs the growth board map panel. On instantiation it takes the board's master grids, the cleared
 * grid ids, SP and items, works out which grids can be opened, and builds a presenter per shown
 * grid plus one flag per lesson found. OpenGrid chains line and open animations into a notice
 * dialog whose OK button calls Finish; Finish may play the goal animation before AddGridUniqueId
 * records the grid, rebuilds the header and refreshes every grid's status. CheckAbleToOpenGrid
 * fills ability lists that CreateGrid and AddGridUniqueId read. isAnimating and animationBlocker
 * hold off back presses and input meanwhile.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rabbit.Generator.RabbitNote.Map;
using Rabbit.Presenter.RabbitNote.Common;
using Rabbit.Presenter.RabbitNote.Map;
using Rabbit.Model.RabbitNote.Common;
using Rabbit.Model.RabbitNote.Map;
using Rabbit.Data.RabbitNote;
using Rabbit.Helper.RabbitNote.Map;
using Rabbit.Presenter.Hall;
using Rabbit.Model.Hall;
public class RabbitNoteMapPanelController : PanelController
{
	[SerializeField]
	private MapPresenter mapPresenter;
	[SerializeField]
	private HeaderPresenter headerPresenter;
	[SerializeField]
	private GridGenerator gridGenerator;
	[SerializeField]
	private LessonFlagGenerator lessonFlagGenerator;
	[SerializeField]
	private DeviceStatusPresenter deviceStatusPresenter;
	[SerializeField]
	private BoxCollider animationBlocker;
	[SerializeField]
	private MainClearAnimator mainClearAnimator;
	[SerializeField]
	private BlockerPresenter blockerPresenter;
	/// <summary>
	/// InitSetting replaces this with a fresh BlockerModel, and that one instance goes to the map
	/// presenter and to every generated grid, so a single Set call blocks or releases them all.
	/// </summary>
	[SerializeField]
	private IBlockerModel blockerModel;

	private IMapModel mapModel;
	private IHeaderModel headerModel;
	/// <summary>
	/// Master grids of the current board keyed by grid_id; a prev_grid_id pointing outside this
	/// board finds no entry here.
	/// </summary>
	private Dictionary<int, MstGrowthBoardGridData> gridDictionary;
	/// <summary>
	/// Presenter per generated grid keyed by grid_id; grids skipped in CreateGrid have no entry, so
	/// direct indexing with such an id throws.
	/// </summary>
	private Dictionary<int, GridPresenter> gridPresenterDictionary;
	/// <summary>
	/// The same list object as the display option's clearGridUniqueIdList, so AddGridUniqueId
	/// appends opened grids to the option's list too.
	/// </summary>
	private List<int> openGridUniqueIdList;
	/// <summary>
	/// Grid ids whose SP or item cost the user can pay now; replaced on every CheckAbleToOpenGrid
	/// call.
	/// </summary>
	private List<int> ableToOpenGridIdList;
	/// <summary>
	/// Grid ids payable with paid coin; only OpenItemOrStone grids can land here.
	/// </summary>
	private List<int> ableToOpenUseStoneGridIdList;
	/// <summary>
	/// Grid ids that were in either ability list before the latest check and are in neither now;
	/// AddGridUniqueId turns these to Lock.
	/// </summary>
	private List<int> becomeNotAbleToOpenGridIdList;
	private int sp;
	private Dictionary<int, int> userItemDictionary;
	private Dictionary<int, BoardUpStatusData> boardUpStatusDictionary;
	/// <summary>
	/// Grid to scroll to when the view appears; stays 0 unless CreateGrid finds a flag grid for the
	/// last opened lesson.
	/// </summary>
	private int grid_id;
	private bool isAnimating;

	/// <summary>
    /// 画面に出す前に読むUrlを追加
    /// </summary>
	protected override void ViewActionPrep()
	{
		// 開放通知画像
		PreDownloader.AddImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.RABBIT_NOTE_GRID_OPEN_NOTICE_TITLE]);
		// 次に進む
		base.ViewPreped();
	}

    /// <summary>
    /// The board's master grids must be in gridDictionary before InitSetting, because
    /// CheckAbleToOpenGrid and CreateGrid both read it.
    /// </summary>
    protected override void ViewActionInstantiate()
    {
    	var pdo = this.GetOption<RabbitNoteMapPanelDisplayOption>();
    	var boardId = pdo.boardId;
    	{
	    	openGridUniqueIdList = pdo.clearGridUniqueIdList;
			sp = Cache.user.param.sp;
			userItemDictionary = pdo.userGrowthItemDictionary;
	    	// Sorting by grid_id before keying inserts grids in ascending id order, so
	    	// GenerateGrid finds a previous grid's presenter when prev_grid_id is lower than the
	    	// grid's own id; ToDictionary throws on a duplicate grid_id.
	    	gridDictionary = Cache.mst.growthBoardGridData
	    		.Where(mst => mst.Value.board_id.Equals(boardId))
	    		.OrderBy(mst => mst.Value.grid_id)
	    		.ToDictionary(mstKey => mstKey.Value.grid_id, mstValue => mstValue.Value);
	    	
			InitSetting();
    	}
    }

	protected override void ViewActionWillApper()
	{
		// Waits via CallbackWaitForFrame with a count of 1, then resets the map and, if a
		// presenter exists for grid_id, scrolls horizontally to that grid. Input is released and
		// the base appear step runs only after the scroll.
		CallbackWaitForFrame(
			()=>
			{
				mapPresenter.ResetPosition();
				if(gridPresenterDictionary.ContainsKey(grid_id))
				{
					var pos = gridPresenterDictionary[grid_id].gridModel.Pos.Value;
					mapPresenter.Scroll(pos.x);
				}
				blockerModel.Set(false);
				base.ViewActionWillApper();
			},1);
	}

	public void InitSetting()
	{
		// 触れない用
		this.blockerModel = new BlockerModel();
		// The blocker is created and switched on before the map and grids are built;
		// ViewActionWillApper turns it off.
		this.blockerPresenter.Initialize(this.blockerModel);
		this.blockerModel.Set(true);

		// The header must run first because it rebuilds boardUpStatusDictionary, which MapModel
		// takes as an argument.
		InitializeHeader();
		mapModel = new MapModel(userItemDictionary, sp, boardUpStatusDictionary);
		this.mapPresenter.Initialize(mapModel, blockerModel);

		// 開ける開けない判定
		CheckAbleToOpenGrid();

		// 開けるグリッド作成
		CreateGrid();

		// The ability check runs before CreateGrid because CreateGrid reads its lists to choose
		// each grid's starting status.
		base.ViewActionInstantiate();
	}


	/// <summary>
    /// グリッド開けるアニメーション
    /// </summary>
	public void OpenGrid(IGridModel gridModel, Rabbit.Data.RabbitNote.RabbitNoteTopApiData apiData)
	{
		isAnimating = true;
		// The models take the API's item counts and the current SP before any animation. Input
		// stays blocked and the header and footer stay hidden until AddGridUniqueId restores them.
		mapModel.UpdateUserItem(apiData.userGrowthItemDictionary);
		mapModel.UpdateUserSp(Cache.user.param.sp);
		animationBlocker.enabled = true;
		AppMgrs.scene.HideHeaderFooter(false, true);

		// Runs the line animation, then the open animation, then the notice dialog whose OK button
		// calls Finish.
		gridPresenterDictionary[gridModel.GetMstGrid().grid_id].StartLineAnimation(
			()=>
			{
				gridPresenterDictionary[gridModel.GetMstGrid().grid_id].StartOpenGridAnimation(
					()=>
					{
						int statusUpValue = 0;
						var mstGrid = gridModel.GetMstGrid();
						// Only StatusUp grids get a bonus value. The attribute defaults to RED,
						// StatusBeat maps to GREEN and StatusMelody to BULE, so a StatusMelody
						// grid reads the BULE value.
						if(Defines.ConvertGroup(mstGrid.icon_type).Equals(Defines.LessonGridStatusGroup.StatusUp))
						{
							APP_DEFINE.CARD.ATTRIBUTE attr = APP_DEFINE.CARD.ATTRIBUTE.RED;
							switch (mstGrid.icon_type) 
							{
								case (int)Defines.GridIconType.StatusBeat:
									attr = APP_DEFINE.CARD.ATTRIBUTE.GREEN;
									break;
								case (int)Defines.GridIconType.StatusMelody:
									attr = APP_DEFINE.CARD.ATTRIBUTE.BULE;
									break;
							}
							statusUpValue = mapModel.GetStatusUpValue(attr);	
						}
						DialogManager.Show<GridOpenNoticeDialogController>()
							.SetData(gridModel, statusUpValue)
							.SetDecideButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, this.Finish);
					});
			});
	}

	private void Finish(params object[] args)
	{
		// Casting throws if the callback's first argument is not an IGridModel.
		IGridModel gridModel = (IGridModel)args[0];

		bool isGoal = false;
		if(mapModel.GetGoalGridModel() != null)
		{
			// The goal is reached when the opened grid is the goal grid's previous grid. In that
			// case the goal is marked Open, and its line animation and the main clear animation
			// play before the grid is recorded.
			if(gridModel.GetMstGrid().grid_id.Equals(mapModel.GetGoalGridModel().GetMstGrid().prev_grid_id))
			{
				mapModel.GetGoalGridModel().UpdateGridStatus(Defines.GridStatus.Open);
				isGoal = true;
			}
		}

		if(isGoal)
		{
			gridPresenterDictionary[mapModel.GetGoalGridModel().GetMstGrid().grid_id].StartLineAnimation(
					()=>
					{
						AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.HALL_DONE);
						mainClearAnimator.StartMainClearAnimation(
							()=>
							{
								AddGridUniqueId(gridModel.GetMstGrid().grid_unique_id);
							});
					});
		}
		else
		{
			AddGridUniqueId(gridModel.GetMstGrid().grid_unique_id);
		}
	}

	private void AddGridUniqueId(int gridUniqueId)
	{
		// Records the opened grid and refreshes items and SP. It then rebuilds the header so
		// boardUpStatusDictionary includes the new grid before the map model receives it.
		AppMgrs.scene.ApearHeaderFooter(false, true);
		openGridUniqueIdList.Add(gridUniqueId);
		userItemDictionary = mapModel.GetUserItemDictionary();
		sp = Cache.user.param.sp;
		InitializeHeader();
		mapModel.UpdateBoardUpStatusDataDictionary(boardUpStatusDictionary);

		// 開ける開けない判定, ここで開いたため
		CheckAbleToOpenGrid();

		// アニメーション後なので、全部更新
		foreach (var grid in gridPresenterDictionary) 
		{
			// 開いたところ判定
			if(openGridUniqueIdList.Contains(grid.Value.gridModel.GetMstGrid().grid_unique_id))
			{
				continue;
			}
			// 開く判定
			if(ableToOpenGridIdList.Contains(grid.Key))
			{
				// Covers grids whose previous grid was just opened, moving them out of Lock.
				grid.Value.UpdateGridStatus(Defines.GridStatus.AbleToOpen);
				continue;
			}
			// 開けないと開く判定
			if(ableToOpenUseStoneGridIdList.Contains(grid.Key))
			{
				grid.Value.UpdateGridStatus(Defines.GridStatus.AbleToOpenUseStone);
				continue;
			}
			// 開けるから開けないに変更せよ
			if(becomeNotAbleToOpenGridIdList.Contains(grid.Key))
			{
				// Example: SP drops from 100 to 40, and a grid needing 50 SP was openable. It
				// leaves ableToOpenGridIdList but stays in the carried-over list, so it turns
				// Lock. Grids in no list keep their current status.
				grid.Value.UpdateGridStatus(Defines.GridStatus.Lock);
				continue;
			}
		}

		// Input is released only after every status is refreshed.
		animationBlocker.enabled = false;
		isAnimating = false;
	}

	private void CheckAbleToOpenGrid()
	{
		// 開けるけど、開けなくなるならチェックせよ
		becomeNotAbleToOpenGridIdList = new List<int>();
		// Seeds the list with the previous run's two ability lists, then removes each grid that
		// still qualifies, so only the grids that dropped out remain.
		if(ableToOpenGridIdList != null)
		{
			becomeNotAbleToOpenGridIdList.AddRange(ableToOpenGridIdList);
		}
		if(ableToOpenUseStoneGridIdList != null)
		{
			becomeNotAbleToOpenGridIdList.AddRange(ableToOpenUseStoneGridIdList);
		}

		ableToOpenGridIdList = new List<int>();
		ableToOpenUseStoneGridIdList = new List<int>();

		// 開く候補のグリッドを集める
		var ableGrids = new List<KeyValuePair<int, MstGrowthBoardGridData>>();
		foreach(var grid in gridDictionary)
		{
			// Only grid_type 1 or 2 can be opened. A type 0 grid counts as open when it is a
			// previous grid; other types are never candidates.
			if(!grid.Value.grid_type.Equals(1) && !grid.Value.grid_type.Equals(2))
			{
				continue;
			}
			if(openGridUniqueIdList.Contains(grid.Value.grid_unique_id))
			{
				continue;
			}
			// Grids whose display_start_date is still in the future are not candidates.
			if(grid.Value.display_start_date > AppDateTime.Now)
			{
				continue;
			}
			if(!gridDictionary.ContainsKey(grid.Value.prev_grid_id))
			{
				continue;
			}
			var prevGrid = gridDictionary[grid.Value.prev_grid_id];
			// The previous grid must already be opened or be type 0.
			if(!openGridUniqueIdList.Contains(prevGrid.grid_unique_id) && !prevGrid.grid_type.Equals(0))
			{
				continue;
			}
			ableGrids.Add(grid);
		}

		foreach(var ableGrid in ableGrids)
		{
			bool isAbleToOpen = false;
			bool isAbleToOpenUseStone = false;
			// Example: an OnlySp grid with need_sp 30 is openable at sp 30 but not at 29. Both
			// needs enough items and at least need_sp.
			switch((Defines.UseItemType)ableGrid.Value.use_item_type)
			{
				case Defines.UseItemType.OnlySp:
					isAbleToOpen = sp >= ableGrid.Value.need_sp;
					break;
				case Defines.UseItemType.OnlyItem:
					isAbleToOpen = Defines.IsEnoughItem(ableGrid.Value, userItemDictionary);
					break;
				case Defines.UseItemType.Both:
					isAbleToOpen = Defines.IsEnoughItem(ableGrid.Value, userItemDictionary) && !(sp < ableGrid.Value.need_sp);
					break;
				// An OpenItemOrStone grid can land in both lists: paid coin covers the stone path
				// and items cover the normal path.
				case Defines.UseItemType.OpenItemOrStone:
					isAbleToOpenUseStone = (Cache.user.param.paidCoinSum >= ableGrid.Value.need_paid_coin);
					isAbleToOpen = Defines.IsEnoughItem(ableGrid.Value, userItemDictionary);
					break;
			}

			if(isAbleToOpen)
			{
				ableToOpenGridIdList.Add(ableGrid.Value.grid_id);
				// 開けれなくなるから消す
				if(becomeNotAbleToOpenGridIdList.Contains(ableGrid.Value.grid_id))
				{
					becomeNotAbleToOpenGridIdList.Remove(ableGrid.Value.grid_id);
				}
			}
			if(isAbleToOpenUseStone)
			{
				ableToOpenUseStoneGridIdList.Add(ableGrid.Value.grid_id);
				// 開けれなくなるから消す
				if(becomeNotAbleToOpenGridIdList.Contains(ableGrid.Value.grid_id))
				{
					becomeNotAbleToOpenGridIdList.Remove(ableGrid.Value.grid_id);
				}
			}
		}
	}


	private void CreateGrid()
	{
		// Stays 0 when no shown grid matches the locally stored last opened unique id.
		var lastOpenLessonId = 0;
		var lastOpenGridUniqueId = Cache.kvsLocal.lastOpenGridUniqueId;
		// 左下基準に探す前提なので、マスターのソートを信じる
		var lessonFlagDictionary = new Dictionary<int, MstGrowthBoardGridData>();

		gridPresenterDictionary = new Dictionary<int, GridPresenter>();
		foreach (var mstGrid in gridDictionary)
		{
			// grid_type 5はレッスンのグリッドを示していない
			if(mstGrid.Value.grid_type.Equals(5))
			{
				continue;
			}

			// A grid not yet displayed is still shown, as DeadEnd, only when it is type 1 and its
			// previous grid on this board is already displayed; otherwise it is left out.
			var isDeadEnd = false;
			// 表示制御
			if(AppDateTime.Now < mstGrid.Value.display_start_date)
			{
				// 行き止まり確認
				if(!mstGrid.Value.grid_type.Equals(1))
				{
					continue;
				}
				// A cell whose parent is not on this board is not shown.
				MstGrowthBoardGridData mrd;
				if(!gridDictionary.TryGetValue(mstGrid.Value.prev_grid_id, out mrd))
				{
					continue;
				}
				// 親より後だったら表示
				if(AppDateTime.Now < mrd.display_start_date)
				{
					continue;
				}
				isDeadEnd = true;
			}

			// For each lesson, the type 0 or 1 grid with the smallest grid_index becomes that
			// lesson's flag anchor.
			if(mstGrid.Value.grid_type.Equals(0) ||
				mstGrid.Value.grid_type.Equals(1)
				)
			{
				if(!lessonFlagDictionary.ContainsKey(mstGrid.Value.lesson_id))
				{
					lessonFlagDictionary.Add(mstGrid.Value.lesson_id, mstGrid.Value);
				}
				else
				{
					if(lessonFlagDictionary[mstGrid.Value.lesson_id].grid_index > mstGrid.Value.grid_index)
					{
						lessonFlagDictionary[mstGrid.Value.lesson_id] = mstGrid.Value;
					}
				}
			}

			// 最後に開けたグリッドから開始
			if(lastOpenGridUniqueId.Equals(mstGrid.Value.grid_unique_id))
			{
				lastOpenLessonId = mstGrid.Value.lesson_id;
			}

			// Status order is DeadEnd; then type 0 or already opened as Open; then AbleToOpen;
			// then AbleToOpenUseStone; otherwise Lock. A grid in both ability lists therefore
			// starts as AbleToOpen.
			Defines.GridStatus statusType;
			if(isDeadEnd)
			{
				statusType = Defines.GridStatus.DeadEnd;
			}
			else if(mstGrid.Value.grid_type.Equals(0))
			{
				statusType = Defines.GridStatus.Open;
			}
			else if(openGridUniqueIdList.Contains(mstGrid.Value.grid_unique_id))
			{
				statusType = Defines.GridStatus.Open;
			}
			// 開ける場合
			else if(ableToOpenGridIdList.Contains(mstGrid.Value.grid_id))
			{
				statusType = Defines.GridStatus.AbleToOpen;
			}
			// 開ける場合2
			else if(ableToOpenUseStoneGridIdList.Contains(mstGrid.Value.grid_id))
			{
				statusType = Defines.GridStatus.AbleToOpenUseStone;
			}
			else
			{
				statusType = Defines.GridStatus.Lock;
			}

			GenerateGrid(mstGrid.Value, statusType);
		}

		// 開いたグリッドまで持っていく
		// 最後のレッスン 1はチュートリアル
		if(lessonFlagDictionary.ContainsKey(lastOpenLessonId) && lastOpenLessonId > 1)
		{
			// Lessons 0 and 1 never set a scroll target, so the map stays at its reset position.
			this.grid_id = lessonFlagDictionary[lastOpenLessonId].grid_id;
		}

		// 旗生成
		GenerateLessonFlag(lessonFlagDictionary);

	}

	private void GenerateGrid(MstGrowthBoardGridData mstGrid, Defines.GridStatus status)
	{
		// The grid is linked to its previous grid's model only if that presenter was generated
		// earlier in the loop; otherwise it gets null.
		IGridModel prevGridModel = null;
		if(gridPresenterDictionary.ContainsKey(mstGrid.prev_grid_id))
		{
			prevGridModel = gridPresenterDictionary[mstGrid.prev_grid_id].gridModel;
		}
		GridPresenter gridPresenter;
		IGridModel gridModel;
		gridGenerator.Generate(mstGrid, status, prevGridModel, mapModel, blockerModel, out gridPresenter, out gridModel);
		gridPresenterDictionary.Add(mstGrid.grid_id, gridPresenter);
		mapPresenter.AddChild(gridPresenter.transform);
	}

	private void GenerateLessonFlag(Dictionary<int, MstGrowthBoardGridData> lessonFlagDictionary)
	{
		// Each flag spans from its lesson's anchor grid to the anchor of lesson_id + 1. When no
		// such lesson exists, the end is the generated grid with the highest grid_index. Example:
		// with lessons 1, 2 and 3, flag 3 ends at that highest grid.
		foreach (var val in lessonFlagDictionary) 
		{
			LessonFlagPresenter lessonFlagPresenter;
			ILessonFlagModel lessonFlagModel;
			var baseGrid = gridPresenterDictionary[val.Value.grid_id].gridModel;
			IGridModel nextLessonFirstGrid = baseGrid;

			if(lessonFlagDictionary.ContainsKey(val.Key + 1))
			{
				var nextLessonFirstMst = lessonFlagDictionary[val.Key + 1];
				nextLessonFirstGrid = gridPresenterDictionary[nextLessonFirstMst.grid_id].gridModel;
			}
			else
			{
				nextLessonFirstGrid = gridPresenterDictionary.OrderByDescending(grid => grid.Value.gridModel.GetMstGrid().grid_index).First().Value.gridModel;
			}
			
			lessonFlagGenerator.Generate(out lessonFlagPresenter, out lessonFlagModel, val.Value.lesson_id, val.Value.grid_index, baseGrid, nextLessonFirstGrid);
			mapPresenter.AddChild(lessonFlagPresenter.transform);
		}
	}

	private void InitializeHeader()
	{
		// Rebuilt from scratch on every call. It sums status rewards of every opened grid whose
		// board belongs to the panel's chara profile, grouped per board and attribute.
		boardUpStatusDictionary = new Dictionary<int, BoardUpStatusData>();
		var pdo = this.GetOption<RabbitNoteMapPanelDisplayOption>();
		var profileId = pdo.charaProfileId;
		// Single throws unless exactly one master entry matches, and the same holds for each
		// lookup in the loop below.
		var mstCharaProfile = Cache.mst.charaProfile.Single(val => val.Value.charaProfileId.Equals(profileId)).Value;

		foreach (var statusUpGridId in openGridUniqueIdList) 
		{
			var mstGrowthBoardGridData = Cache.mst.growthBoardGridData.Single(val => val.Value.grid_unique_id.Equals(statusUpGridId));
			var mstGrid = mstGrowthBoardGridData.Value;
			var mstGrowthBoardData= Cache.mst.growthBoardData.Single(val => val.Value.board_id.Equals(mstGrid.board_id)).Value;

			if(!mstGrowthBoardData.chara_profile_id.Equals(mstCharaProfile.charaProfileId))
			{
				continue;
			}

			var statusGroup = Defines.ConvertGroup(mstGrid.icon_type);
			if(!statusGroup.Equals(Defines.LessonGridStatusGroup.StatusUp))
			{
				continue;
			}

			var mstGrowthBoardGridRewardData = Cache.mst.growthBoardGridRewardData.Single(val => val.Value.grid_reward_id.Equals(mstGrid.grid_reward_id)).Value;
			if(!boardUpStatusDictionary.ContainsKey(mstGrid.board_id))
			{
				boardUpStatusDictionary.Add(mstGrid.board_id, new BoardUpStatusData(mstGrid.board_id));
			}
			// Icon types other than these three add nothing, though the board's entry was already
			// created above.
			switch((Defines.GridIconType)mstGrid.icon_type)
			{
				case Defines.GridIconType.StatusShout:
					boardUpStatusDictionary[mstGrid.board_id].
					AddValue(APP_DEFINE.CARD.ATTRIBUTE.RED,
						mstGrowthBoardGridRewardData.chara_status_up_shout);
					break;
				case Defines.GridIconType.StatusBeat:
					boardUpStatusDictionary[mstGrid.board_id].
					AddValue(APP_DEFINE.CARD.ATTRIBUTE.GREEN,
						mstGrowthBoardGridRewardData.chara_status_up_beat);
					break;
				case Defines.GridIconType.StatusMelody:
					boardUpStatusDictionary[mstGrid.board_id].
					AddValue(APP_DEFINE.CARD.ATTRIBUTE.BULE,
						mstGrowthBoardGridRewardData.chara_status_up_melody);
					break;
			}
		}

		headerModel = new HeaderModel(mstCharaProfile.name, boardUpStatusDictionary);
		headerPresenter.Initialize(headerModel);
		// DeviceStatus
		deviceStatusPresenter.Init(new DeviceStatusModel());
	}

   	public override void OnBack()
	{
		// アニメ中は戻れない
		if(isAnimating)
		{
			return;
		}
		// モーダルが出てたらもどる
		if(mapPresenter.IsModalAppear)
		{
			mapPresenter.OnPushBlackout();
			return;
		}
		OnBackTop();
	}
	
	public void OnBackTop()
	{
		// Plays the cancel sound and moves to the RabbitNote page, whose first panel is the top
		// panel.
		AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
		AppMgrs.scene.Next(new RabbitNotePageDisplayOption());
	}
}

/// <summary>
/// ページ定義
/// 生成するパネル一覧
/// ページ種別
/// </summary>
public class RabbitNotePageDisplayOption : PageDisplayOption
{
	public RabbitNotePageDisplayOption() : base()
	{
	}

	public RabbitNotePageDisplayOption(AppData param) : base()
	{
	}

	public override APP_DEFINE.PAGE_ID PageId
	{
		get{ return APP_DEFINE.PAGE_ID.RABBIT_NOTE;}
	}

	/// <summary>
	/// 生成するパネル一覧の先頭
	/// </summary>
	public override PanelDisplayOption FirstPanelDisplayOption
	{
		// Each read returns a new top panel option.
		get{return new RabbitNoteTopPanelDisplayOption ();}
	}
}

/// <summary>
/// パネル定義
/// </summary>
public class RabbitNoteTopPanelDisplayOption : PanelDisplayOption
{
	public RabbitNoteTopPanelDisplayOption() : base()
	{
	}
	public RabbitNoteTopPanelDisplayOption(AppData param) : base(param)
	{
	}

	/// <summary>
	/// パネル種別
	/// </summary>
	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_RABBIT_NOTE_TOP; }
	}

	/// <summary>
	/// タイトル
	/// </summary>
	public override string Title
	{
		get{return string.Empty;}
	}

	// footerの戻るボタンの挙動
	public override bool ActiveBackButton
	{
		get{return false;}
	}
	
	//ファイルダウンロード中的に戻る処理をしてもよいか
	public override bool CanBackFromFileDownload
	{
		get{return true;}
	}
}

/// <summary>
/// パネル定義
/// </summary>
public class RabbitNoteMapPanelDisplayOption : PanelDisplayOption
{
	public RabbitNoteMapPanelDisplayOption(int boardId, int charaProfileId, List<int> clearGridUniqueIdList, Dictionary<int, int> userGrowthItemDictionary) : base()
	{
		// Keeps the given list and dictionary references as they are; the map panel later appends
		// opened grids to this same list.
		this.boardId = boardId;
		this.charaProfileId = charaProfileId;
		this.clearGridUniqueIdList = clearGridUniqueIdList;
		this.userGrowthItemDictionary = userGrowthItemDictionary;
	}

	/// <summary>
	/// パネル種別
	/// </summary>
	public override APP_DEFINE.PANEL_ID PanelId
	{
		get { return APP_DEFINE.PANEL_ID.CHARA_RABBIT_NOTE_MAP; }
	}

	/// <summary>
	/// タイトル
	/// </summary>
	public override string Title
	{
		get{return string.Empty;}
	}

	// footerの戻るボタンの挙動
	public override bool ActiveBackButton
	{
		get{return true;}
	}

	// ヘッダの有無
	public override bool HasHeader
	{
		get {return false;}
	}
	
	// ヘッダの戻るボタンまたはスマホの戻るボタンの有無
	public override bool HasBackAction
	{
		get{return true;}
	}
	
	//ファイルダウンロード中的に戻る処理をしてもよいか
	public override bool CanBackFromFileDownload
	{
		get{return true;}
	}
	
	public int boardId { get; private set;}
	
	public int charaProfileId { get; private set;}

	public Dictionary<int, int> userGrowthItemDictionary { get; private set; }
	public List<int> clearGridUniqueIdList { get; private set; }
}
