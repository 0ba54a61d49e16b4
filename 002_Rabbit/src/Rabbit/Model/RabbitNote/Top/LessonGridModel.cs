/*
 * Turns one lesson/status-group record into display values for a single grid cell: progress text
 * as cleared over total, a label colour, the group's caption, and, for a lesson's first cell, the
 * lesson title and main-route icon flag. The constructor only copies the record and creates empty
 * reactive properties. Nothing is shown until Initialize fills them, and dummy records stay empty.
 */
using System.Linq;
using Rabbit.Data.RabbitNote;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.RabbitNote.Top
{
	/// <summary>
	/// グリッド１コマを作成するクラス.
	/// </summary>
	public class LessonGridModel : ILessonGridModel
	{
		/// <summary>
		/// Channels are kept as 0–255 numbers in a Color and are only read back as ints for
		/// Util.ConvertColor; 88 is used when something is cleared, 137 when nothing is.
		/// </summary>
		private Color colNormal = new Color (88, 88, 88, 255);
		private Color colNotClear = new Color (137, 137, 137, 255);
		private ReactiveProperty<string> _gridProgress;
		private ReactiveProperty<string> _gridTypeText;
		private ReactiveProperty<string> _lessonTitle;
		private ReactiveProperty<bool> _isActivateMainClearIcon;
		private ReactiveProperty<Color> _labelColor;

		private int boardId;
		private int lessonId;
		private Defines.LessonGridStatusGroup statusGroup;
		private int clearGridCount;
		private bool isFirst;
		private bool isMainRouteClear;
		private bool isDummy;

		public LessonGridModel (LessonGridStatusGroupData data)
		{
			boardId = data.boardId;
			lessonId = data.lessonId;
			statusGroup = data.statusGroup;
			clearGridCount = data.clearGridCount;
			isFirst = data.isFirst;
			isMainRouteClear = data.isMainRouteClear;
			isDummy = data.isDummy;

			_gridProgress = new ReactiveProperty<string> ();
			_gridTypeText = new ReactiveProperty<string> ();
			_lessonTitle = new ReactiveProperty<string> ();
			_isActivateMainClearIcon = new ReactiveProperty<bool> ();
			_labelColor = new ReactiveProperty<Color> ();
		}

		public ReactiveProperty<string> GridProgress { get { return _gridProgress; } }

		/// <summary>
		/// "運動したよ"など表示するテキスト.
		/// </summary>
		public ReactiveProperty<string> GridTypeText { get { return _gridTypeText; } }

		/// <summary>
		/// レッスンタイトル(Lesson.01)
		/// </summary>
		public ReactiveProperty<string> LessonTitle { get { return _lessonTitle; } }

		/// <summary>
		/// メインルートKeyマークを表示するかどうか.
		/// </summary>
		public ReactiveProperty<bool> IsActivateMainClearIcon { get { return _isActivateMainClearIcon; } }

		/// <summary>
		/// このModelのテキストカラー.
		/// </summary>
		public ReactiveProperty<Color> LabelColor { get { return _labelColor; } }

		/// <summary>
		/// 初期化.
		/// </summary>
		public void Initialize ()
		{
			if (isDummy) {
				return; // ダミー用のModelはデータを作らない.
			}

			var gridTypeText = Defines.lessonGridStatusTitleDictionary [statusGroup];
			_gridTypeText.Value = gridTypeText;

			// そのマスのアイコンタイプのグループから,
			// そのレッスンにおける総数を抽出する.
			var gridNum = Cache.mst.growthBoardGridData
				.Where (mst => mst.Value.board_id.Equals (boardId))
				.Where (mst => mst.Value.lesson_id.Equals (lessonId))
				.Where (mst => mst.Value.display_start_date <= AppDateTime.Now)
				.Where (mst => Defines.ConvertGroup (mst.Value.icon_type).Equals (statusGroup))
				.Count ();

			// The total counts master grids on this board and lesson that are already displayable
			// and whose icon type maps to this group, so 2 cleared of 5 such grids gives "2/5".
			var gridProgress = string.Format ("{0}/{1}", clearGridCount, gridNum);
			_gridProgress.Value = gridProgress;
			_labelColor.Value = clearGridCount.Equals (0)
				? Util.ConvertColor ((int)colNotClear.r, (int)colNotClear.g, (int)colNotClear.b)
				: Util.ConvertColor ((int)colNormal.r, (int)colNormal.g, (int)colNormal.b);

			// Only the first group entry of a lesson carries the title and main-route flag; for
			// lessonId 3, D2 pads the title to "Lesson.03", while other entries keep a null title
			// and a false flag.
			if (isFirst) {
				var lessonTitle = string.Format ("Lesson.{0:D2}", lessonId);
			
				_lessonTitle.Value = lessonTitle;
				_isActivateMainClearIcon.Value = isMainRouteClear;
			}
		}
	}
}
