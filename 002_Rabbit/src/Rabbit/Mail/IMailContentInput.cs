namespace Rabbit.Mail
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// メール内容のInputのインターフェース.
    /// </summary>
    public interface IMailContentInput
    {
        /// <summary>
        /// 選択時のイベント.
        /// </summary>
        IObservable<Unit> OnSelectAsObservable();

        /// <summary>
        /// ロック/ロック解除時のイベント.
        /// </summary>
        IObservable<Unit> OnLockAsObservable();

        /// <summary>
        /// 左矢印選択時のイベント.
        /// </summary>
        IObservable<Unit> OnLeftArrowAsObservable();

        /// <summary>
        /// 右矢印選択時のイベント.
        /// </summary>
        IObservable<Unit> OnRightArrowAsObservable();
    }
}
