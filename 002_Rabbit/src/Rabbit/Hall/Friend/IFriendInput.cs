namespace Rabbit.Hall.Friend
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// フレンド一覧のロジックのインターフェース.
    /// </summary>
    public interface IFriendInput
    {
        /// <summary>
        /// 訪問タップ.
        /// </summary>
        IObservable<Unit> OnVisitAsObservable();
    }
}
