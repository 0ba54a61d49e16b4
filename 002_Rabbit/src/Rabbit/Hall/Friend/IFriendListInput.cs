namespace Rabbit.Hall.Friend
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// フレンド一覧のロジックのインターフェース.
    /// </summary>
    public interface IFriendListInput
    {
        /// <summary>
        /// ランダム訪問タップ.
        /// </summary>
        IObservable<Unit> OnRandomVisitAsObservable();
    }
}
