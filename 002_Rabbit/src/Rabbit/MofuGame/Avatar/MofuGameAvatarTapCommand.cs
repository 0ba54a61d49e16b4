/*
 * Tap command that plays the tap sound and starts one non-looping random motion for the default
 * situation. It completes when the end of that motion is signalled or when it is cancelled.
 */
namespace Rabbit.MofuGame.Avatar
{
    using UniRx;

    public class MofuGameAvatarTapCommand : MofuGameAvatarCommand
    {
        public override IObservable<int> Execute()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.HALL_TAP_MEMBER, null);
            mainAvatar.OnCompleteAsObservable
                .First()
                .Subscribe(e =>
                    {
                        Complete();
                    })
                .AddTo(gameObject);
            mainAvatar.SetRandomMotionBySituation(defaultSituationId);
            return onExecuteSubject;
        }

        public override bool Cancel()
        {
            mainAvatar.StopMotion();
            Complete();
            return true;
        }

        public override void Complete()
        {
            onExecuteSubject.OnNext(0);
        }
    }
}
