using UnityEngine;
using UniRx;

namespace Rabbit.Model.Hall
{
	/// <summary>
	/// 端末状態のモデルのインターフェイス.
	/// </summary>
	public interface IDeviceStatusModel
	{
		/// <summary>
		/// 残りバッテリー.
		/// </summary>
		IReadOnlyReactiveProperty<int> RemainingBattery { get; }

		/// <summary>
		/// 充電中.
		/// </summary>
		IReadOnlyReactiveProperty<bool> Charging { get; }

		/// <summary>
		/// 現在時刻.
		/// </summary>
		IReadOnlyReactiveProperty<string> CurrentTime { get;}

		/// <summary>
		/// 端末状態UIのアクティブ.
		/// </summary>
		IReactiveProperty<bool> Active { get; }

		/// <summary>
		/// バッテリー情報の更新.
		/// </summary>
		void UpdateBattery();

		/// <summary>
		/// 時間の更新.
		/// </summary>
		void UpdateTime();
	}
}
