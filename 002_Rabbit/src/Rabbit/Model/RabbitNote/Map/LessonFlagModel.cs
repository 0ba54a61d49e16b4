/*
 * Provides the title and horizontal position of a lesson flag on the map. Initialize formats the
 * title from lesson_id and places the flag by the grid index it belongs to.
 */
using UniRx;
using Rabbit.Data.RabbitNote;

namespace Rabbit.Model.RabbitNote.Map
{
	public class LessonFlagModel : ILessonFlagModel
	{
		/// <summary>
		/// レッスンのタイトル
		/// </summary>
		private ReactiveProperty<string> _lessonTitle;
		/// <summary>
		/// Ｘ座標
		/// </summary>
		private ReactiveProperty<float> _posX;
        /// <summary>
        /// アイドルレッスンID
        /// </summary>
        private int lesson_id;
		/// <summary>
		/// グリッドの位置
		/// </summary>
		private int grid_index;

		public LessonFlagModel(int lesson_id,int grid_index,IGridModel gridModel, IGridModel nextGridModel)
		{
			this.lesson_id = lesson_id;
			this.grid_index = grid_index;

			_lessonTitle = new ReactiveProperty<string>();
			_posX = new ReactiveProperty<float>();
		}

		public ReactiveProperty<string> LessonTitle { get { return _lessonTitle; } }
		public ReactiveProperty<float> PosX { get { return _posX; } }

        /// <summary>
        /// 初期化処理を行います
        /// </summary>
		public void Initialize()
		{
			_lessonTitle.Value = string.Format(MST_MESSAGE.RABBIT_NOTE.FORMAT_LESSON_FLAG, lesson_id);

            var line = grid_index / 5;
            var transelatedX = line * 95;
			_posX.Value = transelatedX;
		}
	}
}
