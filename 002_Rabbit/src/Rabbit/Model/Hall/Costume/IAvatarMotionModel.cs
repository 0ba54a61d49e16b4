using UnityEngine;
using UniRx;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アバターモーションモデルのインターフェイス.
	/// </summary>
	public interface IAvatarMotionModel
	{
		/// <summary>
		/// モーション解放状態.
		/// </summary>
		bool Unlock { get; }

		/// <summary>
		/// アンロック時のモーション解放レベル
		/// </summary>
		int UnlockLv { get; }
		
		/// <summary>
		/// モーションのテクスチャ.
		/// </summary>
		Texture2D MotionTexture { get; }	
		
		/// <summary>
		/// SEを鳴らす.
		/// </summary>
		IObservable<APP_DEFINE.SE_ID> Se { get; }

		/// <summary>
		/// モーション再生
		/// </summary>
		void Play();
	}
}
