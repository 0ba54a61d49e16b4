namespace Rabbit.Hall.Friend
{
    using System;
    using System.Collections;
    using UniRx;

    /// <summary>
    /// フレンド詳細のRepositoryのインターフェース.
    /// </summary>
    public interface IFriendDetailRepository
    {
        /// <summary>
        /// 詳細API.
        /// </summary>
        /// <param name="cancellationToken">Cancellation token.</param>
        /// <param name="observer">Observer.</param>
        IEnumerator GetResponseCoroutine(IObserver<FriendDetailResponse> oberser, CancellationToken cancellationToken, string userId);
    }
}
