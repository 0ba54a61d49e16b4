using UnityEngine;
using UniRx;
using Rabbit.Helper.Hall;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アイドルアイコンを生成するクラスのインターフェイス.
	/// </summary>
	public interface IIdolIconGenerator
	{
		/// <summary>
		/// アイドルアイコン生成.
		/// </summary>
		IObservable<Transform> OnCreate { get; }
	}
}
