namespace Rabbit.Mail
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// メール内容のOutputのインターフェース.
    /// </summary>
    public interface IMailContentOutput
    {
        /// <summary>
        /// メールのタイトル
        /// </summary>
        IReadOnlyReactiveProperty<string> MailTitle { get; }

        /// <summary>
        /// 期限
        /// </summary>
        IReadOnlyReactiveProperty<string> Deadline { get; }

        /// <summary>
        /// 開封済みか
        /// </summary>
        IReadOnlyReactiveProperty<bool> IsRead { get; }

        /// <summary>
        /// 期限切れかどうか
        /// </summary>
        IReadOnlyReactiveProperty<bool> IsExpired { get; }

        /// <summary>
        /// メールがロックされているか
        /// </summary>
        IReadOnlyReactiveProperty<bool> IsLock { get; }

        /// <summary>
        /// 左矢印の表示
        /// </summary>
        IReadOnlyReactiveProperty<bool> LeftArrowActive { get; }

        /// <summary>
        /// 右矢印の表示
        /// </summary>
        IReadOnlyReactiveProperty<bool> RightArrowActive { get; }

        /// <summary>
        /// アイテムのスクロールバー表示条件
        /// </summary>
        bool CanScrollItem { get; }

        /// <summary>
        /// 選択時のイベント.
        /// </summary>
        IObservable<int> OnLeftArrowAsObservable();

        /// <summary>
        /// Right-arrow counterpart of OnLeftArrowAsObservable. Also emits an int.
        /// </summary>
        IObservable<int> OnRightArrowAsObservable();

        /// <summary>
        /// 表示時の送信者情報
        /// </summary>
        string SendUserName { get; }
    }
}
