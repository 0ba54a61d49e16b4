using System;
using System.Collections;
using UnityEngine;
using UniRx;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Costume
{
	/// <summary>
	/// アイドルシーン用リソースリポジトリインターフェイス.
	/// </summary>
	public interface IHallCostumeSceneResourceRepository
	{
		/// <summary>
		/// リソースをダウンロード.
		/// </summary>
		/// <returns>アイドルダウンロードレスポンス.</returns>
		IEnumerator DownloadResourceCorouine(IObserver<Unit> observer, HallBackstageGetCostumeResponse response);
	}

}
