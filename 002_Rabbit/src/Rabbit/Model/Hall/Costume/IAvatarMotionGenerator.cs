using UnityEngine;
using Rabbit.Model.Hall;
using UniRx;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アバターモーションを生成するクラスのインターフェイス.
	/// </summary>
	public interface IAvatarMotionGenerator
	{
		/// <summary>
		/// アバターモーション生成.
		/// </summary>
		IObservable<Transform> OnCreate { get; }

		/// <summary>
		/// リセット.
		/// </summary>
		IObservable<System.Action<Transform>> OnReset { get; }

		/// <summary>
		/// 生成完了.
		/// </summary>
		IObservable<Unit> OnCompleteCreate { get; }
	}
}
