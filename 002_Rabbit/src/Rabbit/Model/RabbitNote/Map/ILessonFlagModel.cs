using UniRx;
using Rabbit.Data.RabbitNote;

namespace Rabbit.Model.RabbitNote.Map
{
	/// <summary>
	/// 各レッスン区切りごとの旗モデル.
	/// </summary>
	public interface ILessonFlagModel
	{
		/// <summary>
		/// レッスン名.
		/// </summary>
		ReactiveProperty<string> LessonTitle { get; }

		/// <summary>
		/// 旗のXの座標.
		/// </summary>
		ReactiveProperty<float> PosX { get; }
		
		/// <summary>
		/// 初期化.
		/// </summary>
		void Initialize();
	}
}
