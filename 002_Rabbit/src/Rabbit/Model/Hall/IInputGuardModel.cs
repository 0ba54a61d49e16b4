using UniRx;

/// <summary>
/// 入力可能かどうかを管理するモデル.
/// </summary>
namespace Rabbit.Model.Hall
{
	/// <summary>
	/// 入力可能かどうかを管理するモデルのインターフェイス.
	/// </summary>
	public interface IInputGuardModel
	{
		/// <summary>
		/// 入力ガード.
		/// </summary>
		BoolReactiveProperty Guard { get; }
	}
}
