using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;

namespace Rabbit.Hall.Friend
{
    /// <summary>
    /// リソースのRepositoryインターフェース.
    /// </summary>
    public interface IResourceRepository
    {
        /// <summary>
        /// リソースの取得.
        /// </summary>
        /// <returns>リソース.</returns>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="observer">Observer.</param>
        System.Collections.IEnumerator GetResourceCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken, List<int> avatarItemIds);
    }
}
