using System;
using System.Collections.Generic;
using UnityEngine;
using UniRx;
using Rabbit.Model;

namespace Rabbit.Hall.Friend
{
    /// <summary>
    /// フレンドメニューのロジックのインターフェース.
    /// </summary>
    public interface IFriendMenuOutput
    {
        /// <summary>
        /// フレンド申請ボタンテキスト
        /// </summary>
        IReadOnlyReactiveProperty<string> FriendRequestButtonText { get; }

        /// <summary>
        /// フレンド拒否ボタンテキスト
        /// </summary>
        IReadOnlyReactiveProperty<string> FriendRejectButtonText { get; }

        /// <summary>
        /// フレンド申請ボタンの回答待ちテキスト
        /// </summary>
        IReadOnlyReactiveProperty<string> FriendWaitButtonText { get; }

        /// <summary>
        /// いいねしたか
        /// </summary>
        IReadOnlyReactiveProperty<bool> IsLikeButtonShadowActive { get; }

        /// <summary>
        /// フレンド申請ボタンの表示制御
        /// </summary>
        IReadOnlyReactiveProperty<bool> IsFriendRequestButtonActive { get; }

        /// <summary>
        /// フレンド拒否ボタンの表示制御
        /// </summary>
        IReadOnlyReactiveProperty<bool> IsFriendRejectButtonActive { get; }

        /// <summary>
        /// フレンド拒否ボタンの回答待ち表示制御
        /// </summary>
        IReadOnlyReactiveProperty<bool> IsFriendWaitButtonActive { get; }

        /// <summary>
        /// いいね成功時
        /// </summary>
        IObservable<List<ItemApiData>> OnLikeAsObservable();

        /// <summary>
        /// フレンド申請成功時
        /// </summary>
        IObservable<string> OnRequestAsObservable();

        /// <summary>
        /// フレンド拒否成功時
        /// </summary>
        IObservable<Unit> OnRejectAsObservable();

        /// <summary>
        /// フレンド承認成功時
        /// </summary>
        IObservable<Unit> OnAcceptAsObservable();
    }
}
