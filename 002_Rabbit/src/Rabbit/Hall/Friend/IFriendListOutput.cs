namespace Rabbit.Hall.Friend
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// フレンド一覧のロジックのインターフェース.
    /// </summary>
    public interface IFriendListOutput
    {
        /// <summary>
        /// 一覧ボタンのテキスト.
        /// </summary>
        IReadOnlyReactiveProperty<string> ListButtonText { get; }

        /// <summary>
        /// 件数のテキスト.
        /// </summary>
        IReadOnlyReactiveProperty<string> CounterText { get; }

        /// <summary>
        /// ランダム訪問ボタンのテキスト.
        /// </summary>
        IReadOnlyReactiveProperty<string> RandomVisitButtonText { get; }

        /// <summary>
        /// 何件目を見ているか.
        /// </summary>
        IReadOnlyReactiveProperty<string> Count { get; }

        /// <summary>
        /// フレンド一覧の表示.
        /// </summary>
        IObservable<bool> OnSwitchOpenedAsObservable();

        /// <summary>
        /// 訪問へ遷移.
        /// </summary>
        IObservable<Tuple<List<FriendResponse>, string>> OnVisitAsObservable();
    }
}
