using System.Collections.Generic;
using UniRx;
using Rabbit.Model.Hall.Common;
using System.Collections;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アイドルアイコンを生成するファクトリーのインターフェイス.
	/// </summary>
	public interface IIdolIconFactory
	{
		/// <summary>
		/// アイドルアイコンモデル生成.
		/// </summary>
		IEnumerator CreateCoroutine(IObserver<List<IdolIconModel>> observer, CancellationToken cancellationToken, List<UserAvatarItemInfoResponse> userAvatarItemInfo);
	}
}
