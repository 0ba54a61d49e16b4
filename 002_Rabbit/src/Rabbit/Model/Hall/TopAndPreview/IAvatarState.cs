using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// アバターの状態インターフェイス.
	/// </summary>
	public interface IAvatarState
	{
		/// <summary>
		/// 実行.
		/// </summary>
		void Execute();
	}
}
