/*
 * Default idle command that starts a random looping motion for the default situation. After
 * leaveTime seconds, it switches to a random looping motion for leaveSituation. Cancel stops the
 * motion, reports completion and disposes the timer and the listeners.
 */
namespace Rabbit.MofuGame.Avatar
{
    using System;

    using UnityEngine;
    using UniRx;

    public class MofuGameAvatarIdleCommand : MofuGameAvatarCommand
    {
        [SerializeField] private int leaveSituation = 2;

        [SerializeField] private float leaveTime = 10.0f;

        CompositeDisposable disposables = new CompositeDisposable();

        public override IObservable<int> Execute()
        {
            SetRandomAnimation();
            Observable
                .Timer(TimeSpan.FromSeconds(leaveTime))
                .First()
                .Subscribe(_ => OnLeave())
                .AddTo(disposables);
            return onExecuteSubject;
        }

        void SetRandomAnimation()
        {
            // The view signals completion only for non-looping motions, so this re-pick runs only
            // when a non-looping motion finishes on the main avatar.
            mainAvatar.OnCompleteAsObservable
            .First()
            .Subscribe(_ =>
                    {
                        SetRandomAnimation();
                    })
            .AddTo(disposables);
            mainAvatar.SetRandomMotionBySituation(defaultSituationId, true);
        }

        public override bool Cancel()
        {
            mainAvatar.StopMotion();
            Complete();
            // Clear, unlike Dispose, keeps the container usable for the next Execute.
            disposables.Clear();
            return true;
        }

        void OnLeave()
        {
            mainAvatar.SetRandomMotionBySituation(leaveSituation, true);
        }

        public override void Complete()
        {
            onExecuteSubject.OnNext(0);
        }
    }
}
