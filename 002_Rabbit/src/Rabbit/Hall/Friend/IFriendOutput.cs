namespace Rabbit.Hall.Friend
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// フレンドのRepositoryのインターフェース.
    /// </summary>
    public interface IFriendOutput
    {
        /// <summary>
        /// フレンドの旅団データ
        /// </summary>
        IReadOnlyReactiveProperty<FriendParamData> CharaData { get; }

        /// <summary>
        /// フレンドかどうか.
        /// </summary>
        IReadOnlyReactiveProperty<bool> BeFriend { get; }

        /// <summary>
        /// 情報が更新されたかどうか.
        /// </summary>
        IReadOnlyReactiveProperty<bool> Updated { get; }

        /// <summary>
        /// ホール訪問中か.
        /// </summary>
        IReadOnlyReactiveProperty<bool> Visiting { get; }

        /// <summary>
        /// いいねしている状態か.
        /// </summary>
        IReadOnlyReactiveProperty<bool> Liked { get; }

        /// <summary>
        /// ランク
        /// </summary>
        IReadOnlyReactiveProperty<int> Rank { get; }

        /// <summary>
        /// 名前
        /// </summary>
        IReadOnlyReactiveProperty<string> UserName { get; }

        /// <summary>
        /// 「フレンドホール訪問」ボタンの押下イベント
        /// </summary>
        IObservable<string> OnVisitAsObservable();
    }
}
