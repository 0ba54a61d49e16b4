/*
 * Input side of the hall header, which exposes the back action as an observable stream.
 */
namespace Rabbit.Hall.Common
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// 通常ホールのヘッダー用ロジックのインターフェース.
    /// </summary>
    public interface IHallHeaderInput
    {
        IObservable<Unit> OnBackAsObservable();
    }
}
