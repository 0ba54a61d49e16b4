using UnityEngine;
using Rabbit.Helper.Hall;
using UniRx;
using Rabbit.Hall;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アイドルの詳細モデルのインターフェイス.
	/// </summary>
	public interface IIdolModel
	{
		/// <summary>
		/// 衣装のモデル情報.
		/// </summary>
		IReadOnlyReactiveProperty<Tuple<int, SpineResource, bool>> SkeletonDataAsset { get; }

		/// <summary>
		/// モーション情報.
		/// </summary>
		IReadOnlyReactiveProperty<Tuple<string, bool>> Motion { get; }

		/// <summary>
		/// エフェクト情報
		/// </summary>
		IObservable<int> Effect { get; }

		/// <summary>
		/// SEを鳴らす.
		/// </summary>
		IObservable<APP_DEFINE.SE_ID> Se { get; }

		/// <summary>
		/// ランダムモーション
		/// </summary>
		void SetRandomMotion();

		/// <summary>
		/// 待機モーション
		/// </summary>
		void SetStandbyMotion();

		/// <summary>
		/// 衣装を着る
		/// </summary>
		void Wear();
	}

}
