namespace Rabbit.Hall.Friend
{
    using System;
    using System.Collections;
    using UniRx;
    using Rabbit.Model;

    /// <summary>
    /// フレンドメニューのRepositoryのインターフェース.
    /// </summary>
    public interface IFriendMenuRepository
    {
        /// <summary>
        /// いいねAPI.
        /// </summary>
        /// <returns>The GetResponse.</returns>
        /// <param name="observer">Observer.</param>
        /// <param name="userId">ユーザーID（相手）.</param>
        IEnumerator GetResponseForLikeCoroutine(IObserver<FriendLikeResponse> observer, CancellationToken cancellationToken, FriendResponse friendResponse, bool isLiked, bool newFlg);

        /// <summary>
        /// フレンド申請API.
        /// </summary>
        /// <param name="observer">Observer.</param>
        /// <param name="userId">ユーザーID（相手）</param>
        IEnumerator GetResponseForRequestCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken, string userId);

        /// <summary>
        /// フレンド拒否API.
        /// </summary>
        /// <param name="observer">Observer.</param>
        /// <param name="userId">ユーザーID（相手）</param>
        IEnumerator GetResponseForRejectCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken, string userId);

        /// <summary>
        /// フレンド申請承認API.
        /// </summary>
        /// <param name="observer">Observer.</param>
        /// <param name="userId">ユーザーID（相手）</param>
        IEnumerator GetResponseForAcceptCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken, string userId);

    }
}
