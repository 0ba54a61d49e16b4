namespace Rabbit.Hall.Preview
{
    using UnityEngine;
    using UniRx;

    /// <summary>
    /// アイドルプレビューのロジックのインターフェース.
    /// </summary>
    public interface IPreviewOutput
    {
        /// <summary>
        /// ビューポートのX.
        /// </summary>
        IReadOnlyReactiveProperty<float> ViewPortRectX { get; }

        /// <summary>
        /// ビューポートの幅.
        /// </summary>
        IReadOnlyReactiveProperty<float> ViewPortRectWidth { get; }

        /// <summary>
        /// ローカル座標のX.
        /// </summary>
        IReadOnlyReactiveProperty<float> LocalPositionX { get; }

        /// <summary>
        /// LIVEエフェクトの表示.
        /// </summary>
        IReadOnlyReactiveProperty<bool> LiveEffectActive { get; }

        /// <summary>
        /// アバター一覧.
        /// </summary>
        IReadOnlyReactiveCollection<AbstractAvatarUseCase> Avatars { get; }
    }
}
