/*
 * Mail factory output, made of observables that emit created Transforms.
 */
namespace Rabbit.Mail
{
    using System;
    using UnityEngine;
    using UniRx;
    using UniRx.Triggers;
    using Rabbit.Scenes;

    /// <summary>
    /// メールのオブジェクトの生成ファクトリーのインターフェース.
    /// </summary>
    public interface IMailObjectFactory
    {
        /// <summary>
        /// おしらせ生成.
        /// </summary>
        IObservable<Transform> OnCreateAsObservable();

        /// <summary>
        /// Emits the Transforms for item objects, separately from the notice stream above.
        /// </summary>
        IObservable<Transform> OnCreateItemAsObservable();
    }
}
