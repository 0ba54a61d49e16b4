/*
 * Abstract component contract: start playback, optionally with a completion callback, or stop it.
 */
using System;
using UnityEngine;

namespace Rabbit.Utils
{
    public abstract class PlayableBase : MonoBehaviour
    {
        public abstract void Play();
        public abstract void Play(Action callback);
        public abstract void Stop();
    }
}
