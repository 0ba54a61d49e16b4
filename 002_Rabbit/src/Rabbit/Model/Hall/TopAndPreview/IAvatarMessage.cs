using UnityEngine;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// アバターのメッセージインターフェイス.
	/// </summary>
	public interface IAvatarMessage
	{
		/// <summary>
		/// メッセージが変わったとき.
		/// </summary>
		IObservable<string> OnMessageChaged { get; }

		/// <summary>
		/// メッセージループをスタート.
		/// </summary>
		void StartMessageLoop();

		/// <summary>
		/// メッセージループをストップ.
		/// </summary>
		void StopMessageLoop();

		/// <summary>
		/// 購読停止.
		/// </summary>
		void Unsubscribe();
	}
}
