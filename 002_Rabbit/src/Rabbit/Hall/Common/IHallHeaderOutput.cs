/*
 * Output side of the hall header, with the reactive scene name and a back stream that carries
 * PanelDisplayOption values.
 */
namespace Rabbit.Hall.Common
{
    using System;
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// 通常ホールのヘッダー用ロジックのインターフェース.
    /// </summary>
    public interface IHallHeaderOutput
    {
        IReadOnlyReactiveProperty<string> SceneName { get; }

        IObservable<PanelDisplayOption> OnBackAsObservable();
    }
}
