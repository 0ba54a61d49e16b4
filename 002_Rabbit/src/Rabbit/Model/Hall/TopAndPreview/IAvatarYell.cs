using UnityEngine;
using System;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// アバターの掛け声インターフェイス.
	/// </summary>
	public interface IAvatarYell
	{
		/// <summary>
		/// 経験値が最大か.
		/// </summary>
		UniRx.IReadOnlyReactiveProperty<bool> ExpMax { get; }

		/// <summary>
		/// 現在のレベル.
		/// </summary>
		int Lv { get; }

		/// <summary>
		/// プールしている経験値量.
		/// </summary>
		int PoolExp { get; }

		/// <summary>
		/// 経験値アップの割合
		/// </summary>
		float ExpPercent { get; }

		/// <summary>
		/// 経験値アップ処理開始
		/// </summary>
		void StartExpUp();

		/// <summary>
		/// 経験値アップ処理停止
		/// </summary>
		void StopExpUp();

		/// <summary>
		/// 再設定
		/// </summary>
		void Reset(int lv, DateTime expDeriverDate, int expTmpGauge);

		/// <summary>
		/// 全ての監視を停止する
		/// </summary>
		void Unsubscribe();
	}
}
