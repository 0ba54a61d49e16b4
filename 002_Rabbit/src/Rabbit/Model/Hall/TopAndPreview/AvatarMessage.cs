/*
 * Emits a randomly chosen avatar message after a random delay. StartMessageLoop schedules a single
 * timer lasting between the configured minimum and maximum seconds; when it fires, a message from
 * the list is pushed to OnMessageChaged subscribers. StopMessageLoop and Unsubscribe both dispose
 * any pending timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;
using Random = System.Random;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class AvatarMessage : IAvatarMessage
    {
        private readonly List<string> _messages = new List<string>();
        private readonly Subject<string> _messageChanged = new Subject<string>();
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public AvatarMessage(List<string> messages)
        {
            _messages = messages;
        }

        public UniRx.IObservable<string> OnMessageChaged => _messageChanged;

        public void StartMessageLoop()
        {
            // With an empty list nothing is scheduled.
            if (_messages.Count <= 0)
            {
                return;
            }
            // Observable.Timer with a single span fires once, so each call produces at most one
            // message.
            Observable.Timer(TimeSpan.FromSeconds(UnityEngine.Random.Range(MST_CONFING.AVATAR_MESSAGE_INTERVAL_MIN_SECOND, MST_CONFING.AVATAR_MESSAGE_INTERVAL_MAX_SECOND))).Subscribe(_ =>
            {
                _messageChanged.OnNext(_messages.Random());
            }).AddTo(_disposables);
        }

        public void StopMessageLoop()
        {
            // CompositeDisposable.Clear disposes the timers but keeps the container usable, so
            // StartMessageLoop can run again afterwards.
            _disposables.Clear();
        }

        public void Unsubscribe()
        {
            _disposables.Clear();
        }
    }
}
