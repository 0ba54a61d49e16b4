using UniRx;
using UnityEngine;
using Rabbit.Data.RabbitNote;
using static Rabbit.Data.RabbitNote.Defines;

/// <summary>
/// ノートMAPview.
/// </summary>
namespace Rabbit.Model.RabbitNote.Map
{
	/// <summary>
	/// グリッド.
	/// </summary>
	public interface IGridModel
	{
		/// <summary>
		/// グリッドの位置
		/// </summary>
		ReactiveProperty<Vector2> Pos { get; }

		/// <summary>
		/// アイコンのスプライト名.
		/// </summary>
		ReactiveProperty<string> IconSpriteName { get; }

		/// <summary>
		/// ラインを描画
		/// </summary>
		ReactiveProperty<GridLineData> DrawGridLine { get; }

		/// <summary>
		/// スタンプの画像.
		/// </summary>
		ReactiveProperty<string> StampImage { get; }

		/// <summary>
		/// ステータスアップの値
		/// </summary>
		ReactiveProperty<string> StatusUpGridValue { get; }

		/// <summary>
		/// グリッドを選択中かどうか.
		/// </summary>
		ReactiveProperty<bool> Select { get; }

		/// <summary>
		/// アイコンの輪郭を表示するか
		/// </summary>
		ReactiveProperty<bool> IsDisplayIconOutline { get; }

		/// <summary>
		/// 初期化.
		/// </summary>
		void Initialize();

		/// <summary>
		/// 縦の並びを取得.
		/// </summary>
		/// <returns>縦.</returns>
		int GetColumn();

		/// <summary>
		/// 横の並びを取得.
		/// </summary>
		/// <returns>横.</returns>
		int GetRow();

		/// <summary>
		/// マスターデータ取得.
		/// </summary>
		MstGrowthBoardGridData GetMstGrid();

		/// <summary>
		/// 状態を取得.
		/// </summary>
		GridStatus GetGridStatus();

		/// <summary>
		/// 選択されたかどうか.
		/// </summary>
		void IsSelect(bool isSelect);

		/// <summary>
		/// グリッドの状態を更新.
		/// </summary>
		void UpdateGridStatus(GridStatus status);

		/// <summary>
		/// 前のグリッドが開放されているかどうか.
		/// </summary>
		bool IsOpenPrevGrid();

		/// <summary>
		/// 目的のグリッドかどうか.
		/// </summary>
		bool IsGoalGrid();

		/// <summary>
		/// 前のグリッドの座標を取得
		/// </summary>
		Vector3 GetPrevGridPos();
	}
}
