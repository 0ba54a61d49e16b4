/*
 * Plays and stops by firing two UnityEvents assigned in the inspector.
 */
using UnityEngine;
using UnityEngine.Events;

namespace Rabbit.Utils
{
    public class PlayableUnityEvent : PlayableBase
    {
        [SerializeField]
        private UnityEvent playEvent;
        [SerializeField]
        private UnityEvent stopEvent;

        public override void Play()
        {
            // The parameterless overload funnels into the callback overload, so subclass-style
            // changes belong in one place.
            Play(null);
        }

        public override void Play(System.Action callback)
        {
            playEvent.Invoke();
        }

        public override void Stop()
        {
            stopEvent.Invoke();
        }
    }
}
