namespace Rabbit.Mail
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// メール本文のインターフェース.
    /// </summary>
    public interface IMailMessageInput
    {
        /// <summary>
        /// 削除ボタン押下.
        /// </summary>
        IObservable<Unit> OnDeleteConfirmAsObservable();

        /// <summary>
        /// ロック/ロック解除ボタン押下.
        /// </summary>
        IObservable<Unit> OnLockAsObservable();
    }
}
