/*
 * Factory output contract that emits each created Transform through an observable.
 */
using System;
using UniRx;
using UnityEngine;

namespace Rabbit.Hall.Friend
{
    public interface IFriendObjectFactory
    {
        #region Output
        IObservable<Transform> OnCreateAsObservable();
        #endregion
    }
}
