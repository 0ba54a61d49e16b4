/*
 * Shared base of IIdolOutput and IStageItemOutput, which exposes a reactive position and a
 * reactive sorting order.
 */
using UnityEngine;
using UniRx;

namespace Rabbit.Hall.Preview
{
    public interface IMovableAvatar
    {
        /// <summary>
        /// ポジション.
        /// </summary>
        IReadOnlyReactiveProperty<Vector3> Position { get; }

        /// <summary>
        /// ソート順.
        /// </summary>
        IReadOnlyReactiveProperty<int> SortingOrder { get; }
    }
}
