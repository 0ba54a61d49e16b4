namespace Rabbit.Hall.Friend
{
    using System;
    using UnityEngine;
    using UniRx;
    
    /// <summary>
    /// フレンド用ロジックのInputのインターフェース.
    /// </summary>
    public interface IFriendSceneInput
    {
        /// <summary>
        /// フッター部活遷移.
        /// </summary>
        IObservable<Unit> OnSwitchFooterAsObservable();
    }
}
