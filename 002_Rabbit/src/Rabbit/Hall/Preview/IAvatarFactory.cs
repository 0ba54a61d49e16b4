/*
 * Coroutine-based avatar creation that reports an AbstractAvatarUseCase to an observer and can be
 * cancelled.
 */
using System.Collections;
using Rabbit.Model.Hall.Common;
using UniRx;
using UnityEngine;
using System;

namespace Rabbit.Hall.Preview
{
    /// <summary>
    /// アバター生成のインターフェース.
    /// </summary>
    public interface IAvatarFactory
    {
        /// <summary>
        /// getRandomPosition has the same shape as IPreviewInput.GetRandomPosition(bool first).
        /// </summary>
        IEnumerator CreateCoroutine(IObserver<AbstractAvatarUseCase> observer, CancellationToken cancellationToken, int id, AvatarSet.Body body, Func<bool, Vector2> getRandomPosition, UserAvatarItemInfoResponse avatarItemInfo);
    }
}
