using UnityEngine;
using UniRx;
using System;

namespace Rabbit.Hall.Preview
{
    /// <summary>
    /// The factory for avatar objects. It emits each Transform together with its use case.
    /// </summary>
    public interface IAvatarObjectFactory
    {
        #region Output
        IObservable<Tuple<Transform, AbstractAvatarUseCase>> OnCreateAsObservable();
        #endregion
    }
}
