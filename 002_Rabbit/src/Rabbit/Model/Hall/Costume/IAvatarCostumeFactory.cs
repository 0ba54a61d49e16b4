using System.Collections.Generic;
using UnityEngine;
using UniRx;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アバター衣装を生成するファクトリーのインターフェイス.
	/// </summary>
	public interface IAvatarCostumeFactory
	{
		/// <summary>
		/// アバター衣装を生成.
		/// </summary>
		/// <returns>アバター衣装生成.</returns>
		System.Collections.IEnumerator CreateCoroutine(IObserver<List<AvatarCostumeModel>> observer, CancellationToken cancellationToken, int charaProfileId, HallBackstageGetCostumeResponse response, SORT_COSTUME sort, bool descending, System.Func<bool> isChangingFunc);
		
		/// <summary>リセット</summary>
		void Reset();
	}
}
