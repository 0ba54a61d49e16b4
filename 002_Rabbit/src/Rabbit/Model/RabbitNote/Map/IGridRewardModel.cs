using UniRx;
using UnityEngine;
using Rabbit.Data.RabbitNote;
using static Rabbit.Data.RabbitNote.Defines;
using static APP_DEFINE;

/// <summary>
/// ノートMAPview.
/// </summary>
namespace Rabbit.Model.RabbitNote.Map
{
	/// <summary>
	/// 個別詳細モデル.
	/// </summary>
	public interface IGridRewardModel
	{
		/// <summary>
		/// 個別詳細のタイトル.
		/// </summary>
		ReactiveProperty<string> RewardTitle { get; }

		/// <summary>
		/// 画像を表示するかどうか.
		/// </summary>
		ReactiveProperty<bool> IsEnableImageView { get; }

		/// <summary>
		/// 個別詳細の文字.
		/// </summary>
		ReactiveProperty<string> RewardDescription { get; }

		/// <summary>
		/// 報酬の画像のパス.
		/// </summary>
		ReactiveProperty<string> RewardImagePath { get; }

		/// <summary>
		/// 画像のサイズセット
		/// </summary>
		ReactiveProperty<Vector3> Scaler { get; }

		/// <summary>
		/// ステータスアップを表示するかどうか.
		/// </summary>
		ReactiveProperty<bool> IsEnableStatusUp { get; }

		/// <summary>
		/// アイコンのスプライト名.
		/// </summary>
		ReactiveProperty<string> StatusUpGridSpriteName { get; }

		/// <summary>
		/// ステータスアップの値
		/// </summary>
		ReactiveProperty<string> StatusUpGridValue { get; }

		/// <summary>
		/// 現在のステータスアップ.
		/// </summary>
		ReactiveProperty<string> CurrentUpStatus { get; }

		/// <summary>
		/// ステータスアップ開放後.
		/// </summary>
		ReactiveProperty<string> AfterUpStatus { get; }

		/// <summary>
		/// ステータスアップの説明.
		/// </summary>
		ReactiveProperty<string> StatusUpDescription { get; }

		/// <summary>
		/// ステータスアップ 属性.
		/// </summary>
		ReactiveProperty<CARD.ATTRIBUTE> Attribute { get; }

		/// <summary>
		/// アイドルプロフィールを表示するかどうか.
		/// </summary>
		ReactiveProperty<bool> IsEnableProfile { get; }

		/// <summary>
		/// アイドルプロフィールのアイコンを表示するかどうか.
		/// </summary>
		ReactiveProperty<bool> IsDisplayProfileIcon { get; }
		
		/// <summary>
		/// アイドルプロフィールのコメント.
		/// </summary>
		ReactiveProperty<string> ProfileComment { get; }

		/// <summary>
		/// 初期化.
		/// </summary>
		void Initialize();

		/// <summary>
		/// グリッド開く.
		/// </summary>
		void OpenGrid();
	}
}
