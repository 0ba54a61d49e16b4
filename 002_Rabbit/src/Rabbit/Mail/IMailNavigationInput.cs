namespace Rabbit.Mail
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// メールナビゲーターのインターフェース.
    /// </summary>
    public interface IMailNavigationInput
    {
        /// <summary>
        /// 戻るボタンの押下.
        /// </summary>
        IObservable<Unit> OnBackAsObservable();

        /// <summary>
        /// 次へボタンの押下.
        /// </summary>
        IObservable<Unit> OnNextAsObservable();
    }
}
