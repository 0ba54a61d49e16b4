/*
 * Builds the display state of one grid cell from its master row and status, and exposes it as
 * reactive properties for a view to bind to. Nothing is computed until Initialize runs. Initialize
 * lays the cell out, draws a line back to the previous cell, and fills the icon, stamp, status-up
 * text and outline. A line reads the previous cell's column, row and Pos, so the previous cell
 * must be initialized first. UpdateGridStatus later refreshes only the icon and the outline.
 */
using UniRx;

using Rabbit.Data.RabbitNote;
using static Rabbit.Data.RabbitNote.Defines;

using UnityEngine;

namespace Rabbit.Model.RabbitNote.Map
{
    public class GridModel : IGridModel
    {
        private MstGrowthBoardGridData mstGrid;
        /// <summary>
        /// Set by SetGridPosition during Initialize, and zero until then.
        /// </summary>
        private int column;
        private int row;
        private GridStatus status;
        /// <summary>
        /// Links the cells into a chain. It may be null, and then no line is drawn. IsOpenPrevGrid
        /// and GetPrevGridPos read it without checking, so they require a previous cell.
        /// </summary>
        private IGridModel prevGridModel;

        private readonly ReactiveProperty<Vector2> _pos;
        private readonly ReactiveProperty<string> _iconSpriteName;
        private readonly ReactiveProperty<GridLineData> _drawGridLine;
        private readonly ReactiveProperty<string> _stampImage;
        private readonly ReactiveProperty<string> _statusUpGridValue;
        private readonly ReactiveProperty<bool> _select;
        private readonly ReactiveProperty<bool> _isDisplayIconOutline;

        /// <summary>
        /// Only stores its arguments and creates empty properties; position, icon and line stay at
        /// their defaults until Initialize.
        /// </summary>
        internal GridModel(
            MstGrowthBoardGridData mstGrid,
            GridStatus status,
            IGridModel prevGridModel)
        {
            this.mstGrid = mstGrid;
            this.status = status;
            this.prevGridModel = prevGridModel;

            _pos = new ReactiveProperty<Vector2>();
            _iconSpriteName = new ReactiveProperty<string>();
            _drawGridLine = new ReactiveProperty<GridLineData>();
            _stampImage = new ReactiveProperty<string>();
            _select = new ReactiveProperty<bool>();
            _statusUpGridValue = new ReactiveProperty<string>();
            _isDisplayIconOutline = new ReactiveProperty<bool>();
        }

        public ReactiveProperty<Vector2> Pos => _pos;

        public ReactiveProperty<string> IconSpriteName => _iconSpriteName;

        public ReactiveProperty<GridLineData> DrawGridLine => _drawGridLine;

        public ReactiveProperty<string> StampImage => _stampImage;

        public ReactiveProperty<string> StatusUpGridValue => _statusUpGridValue;

        public ReactiveProperty<bool> Select => _select;

        public ReactiveProperty<bool> IsDisplayIconOutline => _isDisplayIconOutline;

        /// <summary>
        /// The column is the integer quotient and the row the remainder, so each five consecutive
        /// indices share a column, and each step is 95 units. For example, grid_index 12 gives
        /// column 2, row 2, at (190, 190), and index 7 gives column 1, row 2, at (95, 190).
        /// </summary>
        private void SetGridPosition()
        {
            column = mstGrid.grid_index / 5;
            row = mstGrid.grid_index % 5;

            var x = column * 95;
            var y = row * 95; 
            var pos = new Vector2(x, y);

            _pos.Value = pos;
        }

        /// <summary>
        /// Chooses the direction from where the target column and row lie relative to this cell,
        /// and the length from the distance between the previous cell's Pos and this one's. For
        /// example, this cell at column 2, row 2 and a previous cell at column 1, row 3 give
        /// RightDown, with length sqrt(95² + 95²) ≈ 134.35.
        /// </summary>
        private GridLineData GetLineData(int targetColumn, int targetRow, GridStatus gridStatus)
        {
            GridLineDirection lineDitection;
            // Same row and same column are tested before the diagonal cases, so a straight line
            // wins whenever it applies. A target at identical coordinates falls into RightStraight
            // because of the >= test.
            if (targetRow.Equals(row))
            {
                lineDitection = targetColumn >= column
                    ? GridLineDirection.RightStraight
                    : GridLineDirection.LeftStraight;
            }
            else if (targetColumn.Equals(column))
            {
                lineDitection = targetRow >= row
                    ? GridLineDirection.DownStrate
                    : GridLineDirection.UpStraight;
            }
            else if (targetColumn < column)
            {
                lineDitection = targetRow >= row
                    ? GridLineDirection.RightDown
                    : GridLineDirection.LeftUp;
            }
            else
            {
                lineDitection = targetRow >= row
                    ? GridLineDirection.LeftDown
                    : GridLineDirection.RightUp;
            }

            // Both Pos values must already be set, which is why SetGridPosition runs before
            // DrawPrevGridLine and the previous cell is initialized earlier.
            Vector2 prevPos = prevGridModel.Pos.Value;
            Vector2 currentPos = Pos.Value;

            float posX = prevPos.x - currentPos.x;
            float posY = prevPos.y - currentPos.y;

            float length = Mathf.Sqrt(Mathf.Pow(posX, 2) + Mathf.Pow(posY, 2));

            return new GridLineData(length, lineDitection, gridStatus);
        }

        /// <summary>
        /// Start and Goal icons return without writing, so on the first call their name stays at
        /// its initial empty value. A type missing from the dictionary logs an error and clears the
        /// name.
        /// </summary>
        private void SetIconSpriteName()
        {
            GridIconType iconType = (GridIconType)mstGrid.icon_type;
            if (iconType.Equals(GridIconType.Start) ||
                iconType.Equals(GridIconType.Goal))
            {
                return;
            }

            if (!iconSpriteNameBaseDictionary.ContainsKey(iconType))
            {
                AppDebug.LogError($"該当するアイコンなし : {iconType}, grid_id = {mstGrid.grid_id}");
                _iconSpriteName.Value = string.Empty;

                return;
            }

            var iconSpriteName = iconSpriteNameBaseDictionary[iconType];
            var addStr = string.Empty;
            // Suffixes are appended in a fixed order: a base name B with rich_flg 1 and Open
            // status becomes B_rich_on.
            addStr += mstGrid.rich_flg.Equals(1)
                ? "_rich"
                : string.Empty;
            // Any status other than Open, including AbleToOpen, gets the _off suffix.
            addStr += status.Equals(GridStatus.Open)
                ? "_on"
                : "_off";

            iconSpriteName += addStr;

            _iconSpriteName.Value = iconSpriteName;
        }

        /// <summary>
        /// The line carries this cell's status, not the previous cell's. It is set only in
        /// Initialize, so UpdateGridStatus does not refresh it.
        /// </summary>
        private void DrawPrevGridLine()
        {
            int targetColumn = prevGridModel.GetColumn();
            int targetRow = prevGridModel.GetRow();

            GridLineData lineData = GetLineData(targetColumn, targetRow, status);

            _drawGridLine.Value = lineData;
        }

        private void SetStampImage()
        {
            // Cells of any other grid type leave StampImage at its initial null.
            if (!mstGrid.grid_type.Equals((int)GridType.Stamp))
            {
                return;
            }

            _stampImage.Value = mstGrid.stamp_file_name;
        }

        /// <summary>
        /// Runs only when the icon's group is StatusUp and the reward id exists in the cached
        /// master data. The icon type picks one of the three stat fields, and any other icon type
        /// in that group shows "+0". For example, StatusBeat with chara_status_up_beat 3 shows
        /// "+3".
        /// </summary>
        private void SetUpStatusValue()
        {
            LessonGridStatusGroup group = Defines.ConvertGroup(mstGrid.icon_type);
            if (!group.Equals(LessonGridStatusGroup.StatusUp))
            {
                return;
            }

            if (!Cache.mst.growthBoardGridRewardData.ContainsKey(mstGrid.grid_reward_id))
            {
                return;
            }
            MstGrowthBoardGridRewardData mstGrowthBoardGridReward
                = Cache.mst.growthBoardGridRewardData[mstGrid.grid_reward_id];
            GridIconType iconType = (GridIconType)mstGrid.icon_type;

            int value = 0;
            if (iconType.Equals(GridIconType.StatusShout))
            {
                value = mstGrowthBoardGridReward.chara_status_up_shout;
            }
            if (iconType.Equals(GridIconType.StatusBeat))
            {
                value = mstGrowthBoardGridReward.chara_status_up_beat;
            }
            if (iconType.Equals(GridIconType.StatusMelody))
            {
                value = mstGrowthBoardGridReward.chara_status_up_melody;
            }

            _statusUpGridValue.Value = $"+{value}";
        }

        public void Initialize()
        {
            // Position must come first, because the line length below reads Pos.
            SetGridPosition();

            if (prevGridModel != null)
            {
                DrawPrevGridLine();
            }

            SetIconSpriteName();

            SetStampImage();

            SetUpStatusValue();

            // The outline is shown only for the AbleToOpen and AbleToOpenUseStone statuses.
            bool isDisplayOutline = status.Equals(GridStatus.AbleToOpen) ||
                                    status.Equals(GridStatus.AbleToOpenUseStone);
            _isDisplayIconOutline.Value = isDisplayOutline;
        }

        public void IsSelect(bool isSelect)
        {
            _select.Value = isSelect;
        }

        /// <summary>
        /// An unchanged status returns early. Otherwise only the icon suffix and the outline are
        /// recomputed; the line, stamp and status-up text keep their Initialize values.
        /// </summary>
        public void UpdateGridStatus(GridStatus status)
        {
            if (this.status.Equals(status))
            {
                return;
            }

            this.status = status;

            SetIconSpriteName();

            bool isDisplayOutline = this.status.Equals(GridStatus.AbleToOpen) ||
                                    this.status.Equals(GridStatus.AbleToOpenUseStone);
            _isDisplayIconOutline.Value = isDisplayOutline;
        }

        public MstGrowthBoardGridData GetMstGrid()
        {
            return mstGrid;
        }

        public int GetColumn()
        {
            return column;
        }

        public int GetRow()
        {
            return row;
        }

        public GridStatus GetGridStatus()
        {
            return status;
        }

        public bool IsOpenPrevGrid()
        {
            return prevGridModel.GetGridStatus().Equals(GridStatus.Open);
        }

        public bool IsGoalGrid()
        {
            return mstGrid.grid_type.Equals((int)GridType.Goal);
        }

        /// <summary>
        /// Returns the previous cell's Pos with z set to 0.
        /// </summary>
        public Vector3 GetPrevGridPos()
        {
            Vector2 pos = prevGridModel.Pos.Value;
            return new Vector3(pos.x, prevGridModel.Pos.Value.y);
        }
    }
}
