using Rabbit.Model.Hall.Common;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
	/// <summary>
	/// アバターのレベルアップのインターフェイス.
	/// </summary>
	public interface IAvatarLvUp
	{
		/// <summary>
		/// 開閉状態の設定
		/// </summary>
		void SetOpen(bool open);

		/// <summary>
		/// レベルアップ通知
		/// </summary>
		void NotifyAnimation(int charaProfileId, int lvFrom, int lvTo);
	}
}
