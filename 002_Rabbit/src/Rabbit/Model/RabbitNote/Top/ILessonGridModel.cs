using UniRx;
using Rabbit.Data.RabbitNote;
using static Rabbit.Data.RabbitNote.Defines;
using static APP_DEFINE;

namespace Rabbit.Model.RabbitNote.Top
{
	/// <summary>
	/// レッスンまるまるのモデル.
	/// </summary>
	public interface ILessonGridModel
	{
		/// <summary>
		/// 開いているグリッドの割合.
		/// </summary>
		ReactiveProperty<string> GridProgress { get; }

		/// <summary>
		/// グリッドの種別.
		/// </summary>
		ReactiveProperty<string> GridTypeText { get; }

		/// <summary>
		/// レッスンのタイトル.
		/// </summary>
		ReactiveProperty<string> LessonTitle { get; }

		/// <summary>
		/// メインクリアしたマスがあるかどうか.
		/// </summary>
		ReactiveProperty<bool> IsActivateMainClearIcon { get; }

		/// <summary>
		/// ラベルの色.
		/// </summary>
		ReactiveProperty<UnityEngine.Color> LabelColor { get; }

		/// <summary>
		/// 初期化.
		/// </summary>
		void Initialize();
	}
}
