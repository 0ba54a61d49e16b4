/*
 * Drives a Spine SkeletonAnimation from Unity animation events and from Spine's own events. Start
 * subscribes to the Spine event stream, where "SkinEvent" events switch the skin and the
 * horizontal flip. It also forwards each value pushed into _animationData to the Spine animation
 * state, and it polls the serialized _flip field so that Flip runs again whenever the field
 * changes. SetAnimation parses an animation event's string into per-track names and loop flags and
 * feeds them through _animationData. AddTo(this) ties every subscription to this component's
 * lifetime.
 */
using UnityEngine;
using Spine.Unity;
using UniRx;

/// <summary>
/// Animationイベントを使うためにこのクラスにスクリプトをつける
/// 
/// アニメーションをセットしたい場合は、アニメーションのイベントにSetAnimationを登録して下さい。
/// 引数にparameterとして、SpineのAnimation名とループ指定をカンマ区切りで書いて下さい（例、"{Stand,true}"）
/// </summary>
public class AvatarAnimator : MonoBehaviour {

    [SerializeField]
    private SkeletonAnimation _skeletonAnimation;
    [SerializeField]
    private bool _flip;

    // TrackIndex, Animation name, loop
    private readonly ReactiveProperty<Tuple<int, string, bool>> _animationData = new ReactiveProperty<Tuple<int, string, bool>>();

    /// <summary>
    /// This is the number of tracks that SetAnimation reads. It is recomputed from each parameter
    /// string, whose first half holds animation names and whose second half holds the matching loop
    /// flags.
    /// </summary>
    private int animationTrackCount = 2;

    private void Start()
    {
        // Wraps Spine's EventDelegate in an observable, so the handler is attached on subscribe
        // and detached when AddTo disposes the subscription.
        Observable.FromEvent<Spine.AnimationState.EventDelegate, Tuple<Spine.AnimationState, int, Spine.Event>>(
                handler => (state, trackIndex, spineEvent) => handler(Tuple.Create(state, trackIndex, spineEvent)),
                handler => _skeletonAnimation.AnimationState.Event += handler,
                handler => _skeletonAnimation.AnimationState.Event -= handler)
            .Subscribe(eventData =>
            {
                // Every Spine event not named "SkinEvent" is ignored here.
                if (eventData.Item3.Data.Name != "SkinEvent")
                    return;

                _skeletonAnimation.Skeleton.SetSkin(eventData.Item3.String);
                // The event's int value picks the flip: 0 clears FlipX, 1 sets it, and any other
                // value leaves it as it was.
                switch (eventData.Item3.Int)
                {
                    case 0:
                        _skeletonAnimation.Skeleton.FlipX = false;
                        break;
                    case 1:
                        _skeletonAnimation.Skeleton.FlipX = true;
                        break;
                }
            }).AddTo(this);
        // SkipLatestValueOnSubscribe keeps the property's initial null tuple from reaching
        // SetAnimation. SetValueAndForceNotify in SetAnimation makes an identical tuple still
        // restart the animation.
        _animationData.SkipLatestValueOnSubscribe().Subscribe(animationData => _skeletonAnimation.AnimationState.SetAnimation(animationData.Item1, animationData.Item2, animationData.Item3)).AddTo(this);
        // ObserveEveryValueChanged emits the current value first, so Flip also runs once at start
        // with the inspector setting.
        this.ObserveEveryValueChanged(e => e._flip).Subscribe(Flip).AddTo(this);
    }

    public void Flip(bool flip)
    {
        _skeletonAnimation.Skeleton.FlipX = flip;
        // Flipping also replaces the skin, so a later SkinEvent can override the skin chosen here.
        _skeletonAnimation.Skeleton.SetSkin(!flip ? "LF" : "RF");
    }

    public void SetAnimation(AnimationEvent animationEvent)
    {
        Debug.Log(animationEvent.stringParameter);
        // For example, "{Stand,true}" becomes ["Stand","true"], which gives one track playing
        // Stand in a loop. "{Walk,Wave,true,false}" gives two tracks: track 0 plays Walk looping
        // and track 1 plays Wave once.
        var animationParams = animationEvent.stringParameter.Replace("{", string.Empty).Replace("}", string.Empty).Split(',');
        // Two or fewer values mean one track; any longer list is read as two tracks.
        animationTrackCount = animationParams.Length <= 2 ? 1 : 2;
        for (int i = 0; i < animationTrackCount; i++)
        {
            // An empty name leaves that track untouched. For example, "{,Wave,false,false}"
            // changes only track 1.
            if (!string.IsNullOrEmpty(animationParams[i]))
            {
                _skeletonAnimation.AnimationState.ClearTrack(i);
                // The track is cleared and the skeleton reset to its setup pose before each new
                // animation.
                _skeletonAnimation.Skeleton.SetToSetupPose();
                // The loop flag sits one track count after its name. bool.Parse throws a
                // FormatException for any text other than true or false.
                var isLoop = bool.Parse(animationParams[i + animationTrackCount]);
                _animationData.SetValueAndForceNotify(Tuple.Create(i, animationParams[i], isLoop));
            }
        }
    }
}
