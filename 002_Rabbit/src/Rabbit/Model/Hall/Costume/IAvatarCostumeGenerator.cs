using UnityEngine;
using Rabbit.Model.Hall;
using UniRx;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アバター衣装を生成するクラスのインターフェイス.
	/// </summary>
	public interface IAvatarCostumeGenerator
	{
		/// <summary>
		/// 生成.
		/// </summary>
		IObservable<Transform> OnCreate { get; }

		/// <summary>
		/// 生成完了.
		/// </summary>
		IObservable<Unit> OnCreateCompleted { get; }

		/// <summary>
		/// リセット.
		/// </summary>
		IObservable<System.Action<Transform>> OnReset { get; }
	}
}
