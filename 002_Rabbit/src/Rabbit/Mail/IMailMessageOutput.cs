namespace Rabbit.Mail
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// メール本文のインターフェース.
    /// </summary>
    public interface IMailMessageOutput
    {
        /// <summary>
        /// メールのタイトル
        /// </summary>
        IReadOnlyReactiveProperty<string> Title { get; }

        /// <summary>
        /// 開封日時
        /// </summary>
        IReadOnlyReactiveProperty<string> OpenDate { get; }

        /// <summary>
        /// メールの内容
        /// </summary>
        IReadOnlyReactiveProperty<string> Content { get; }

        /// <summary>
        /// メールがロックされているか
        /// </summary>
        IReadOnlyReactiveProperty<bool> IsLock { get; }

        /// <summary>
        /// 削除テキスト.
        /// </summary>
        string ButtonDelete { get; }

        /// <summary>
        /// ロックテキスト.
        /// </summary>
        string LockButton { get; }

        /// <summary>
        /// 表示時の送信者情報
        /// </summary>
        string SendUserName { get; }

        /// <summary>
        /// 削除実行時のアクション.
        /// </summary>
        IObservable<Unit> OnDeleteConfirmAsObservable();

        /// <summary>
        /// 削除処理
        /// </summary>
        IObservable<Unit> OnDeleteAsObservable();

        /// <summary>
        /// ロック処理
        /// </summary>
        IObservable<Unit> OnLockAsObservable();

        /// <summary>
        /// ロック解除処理
        /// </summary>
        IObservable<Unit> OnUnlockAsObservable();

        /// <summary>
        /// ロック不可処理
        /// </summary>
        IObservable<Unit> OnCanNotLockAsObservable();

        /// <summary>
        /// ロック解除確認処理
        /// </summary>
        IObservable<Unit> OnConfirmUnlockAsObservable();

        /// <summary>
        /// 期限切れでロック解除
        /// </summary>
        IObservable<Unit> OnUnlockExpiredAsObservable();
    }
}
