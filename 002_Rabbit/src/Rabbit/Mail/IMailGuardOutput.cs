/*
 * Exposes, as a read-only reactive flag, whether mail presentation is currently guarded.
 */
using UnityEngine;
using UniRx;


namespace Rabbit.Mail {
    /// <summary>
    /// メール演出ガードアウトプットの割り込みプロパティインターフェース.
    /// </summary>
    public interface IMailGuardOutput {
        IReadOnlyReactiveProperty<bool> IsGuard { get; }
    }
}
