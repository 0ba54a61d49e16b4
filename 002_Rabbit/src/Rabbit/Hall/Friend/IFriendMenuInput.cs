namespace Rabbit.Hall.Friend
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// フレンドメニューのロジックのインターフェース.
    /// </summary>
    public interface IFriendMenuInput
    {
        /// <summary>
        /// いいねボタン押下イベント
        /// </summary>
        IObservable<Unit> OnLikeAsObservable();

        /// <summary>
        /// フレンド申請ボタン押下イベント
        /// </summary>
        IObservable<Unit> OnFriendRequestAsObservable();

        /// <summary>
        /// フレンド拒否ボタン押下イベント
        /// </summary>
        IObservable<Unit> OnFriendRejectAsObservable();

        /// <summary>
        /// フレンド承認ボタン押下イベント
        /// </summary>
        IObservable<Unit> OnFriendAcceptAsObservable();
    }
}
