using System.Collections.Generic;
using UnityEngine;
using UniRx;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アバターモーションを生成するファクトリーのインターフェイス.
	/// </summary>
	public interface IAvatarMotionFactory
	{
		/// <summary>
		/// アバターモーションを生成.
		/// </summary>
		/// <returns>アバターモーション生成.</returns>
		System.Collections.IEnumerator CreateCoroutine(IObserver<List<AvatarMotionModel>> observer, CancellationToken cancellationToken, int avatarItemId, Common.UserAvatarItemInfoResponse response);

		/// <summary>リセット</summary>
		void Reset();
	}
}
