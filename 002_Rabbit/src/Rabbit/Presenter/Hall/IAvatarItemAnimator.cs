using UnityEngine;

namespace Rabbit.Presenter.Hall
{
	/// <summary>
	/// アイテムモーション制御インターフェース.
	/// </summary>
	public interface IAvatarItemAnimator
	{
		/// <summary>
		/// アンカーの設定
		/// </summary>
		/// <param name="widget">ウィジェット.</param>
		void SetAnhor(UIWidget widget);

		/// <summary>
		/// シェーダのリセット
		/// </summary>
		void ResetShader();

		/// <summary>
		/// ソーティングオーダの設定
		/// </summary>
		void SetSortingOrder(int order);

		/// <summary>
		/// テクスチャのFlipXの設定
		/// </summary>
		/// <param name="flip">FlipX.</param>
		void SetTextureFlipX(bool flip);

		/// <summary>
		/// パーティクルのFlipXの設定
		/// </summary>
		/// <param name="flip">FlipX.</param>
		void SetParticleFlipX(bool flip);

		/// <summary>
		/// パーティクルのスケール
		/// </summary>
		/// <param name="rootScale">大きさの倍率.</param>
		void SetParticleScale(float rootScale);

		/// <summary>
		/// エフェクトのアクティブの設定
		/// </summary>
		void SetActiveSystem(bool active);
	}
}
