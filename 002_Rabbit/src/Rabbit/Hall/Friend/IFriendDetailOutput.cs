namespace Rabbit.Hall.Friend
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// フレンド詳細のRepositoryのインターフェース.
    /// </summary>
    public interface IFriendDetailOutput
    {
        /// <summary>
        /// フレンドの旅団データ
        /// </summary>
        IReadOnlyReactiveProperty<FriendParamData> CharaData { get; }

        /// <summary>
        /// フレンドのランク
        /// </summary>
        IReadOnlyReactiveProperty<int> Rank { get; }

        /// <summary>
        /// 推しアイドルのPINS_ID
        /// </summary>
        IReadOnlyReactiveProperty<int> PinsId { get; }

        /// <summary>
        /// ニックネーム
        /// </summary>
        IReadOnlyReactiveProperty<string> Nickname { get; }

        /// <summary>
        /// コメント
        /// </summary>
        IReadOnlyReactiveProperty<string> Comment { get; }

        /// <summary>
        /// フレンド詳細の表示.
        /// </summary>
        IObservable<bool> OnSwitchOpenedAsObservable();
    }
}
