/*
 * Drives a Spine skeleton that idles on the looping O01 animation and, on request, plays O04 or
 * O05 while showing an effect object. DoMotion hides the effect, subscribes once to the next Spine
 * event and the next track completion, then switches track 0 to the requested animation. The event
 * shows the effect if it is named EffectEvent, and the completion puts the skeleton back on the
 * O01 loop. Both subscriptions end when the GameObject is destroyed, through AddTo.
 */
using System;
using System.Linq;
using UnityEngine;
using Spine.Unity;
using Spine;
using UniRx;
using DG.Tweening;
using Rabbit.Helper.Hall;

public class HallMotionIdolMaker : MonoBehaviour
{
    [Serializable]
    public struct Skel
    {
        public SkeletonAnimation _skeletonAnimation;

        public Material _material;

        public AtlasAsset _atlasAsset;
    }

    public Skel _skel;
    [SerializeField, Header("作成するエフェクトPrefab")]
    private GameObject _effect;

    [Header("対象IDのディレクトリを指定してアバターセット")]
    public UnityEngine.Object _avatarFolder;

    private void Awake()
    {
        _skel._skeletonAnimation.enabled = true;
        InitializeAnimation();
    }

    private void InitializeAnimation()
    {
        // 起動整理あたりの専用動作となるため直接叩く
        _skel._skeletonAnimation.Skeleton.SetToSetupPose();
        _skel._skeletonAnimation.AnimationState.SetAnimation(0, "O01", true);
    }

    public void DoMotionO04()
    {
        DoMotion("O04");
    }

    public void DoMotionO05()
    {
        DoMotion("O05");
    }

    private void DoMotion(string motionType)
    {
        // エフェクト前後の制御
        _effect.SetActive(false);

        // エフェクト再生開始
        Observable.FromEvent<Spine.AnimationState.EventDelegate, UniRx.Tuple<Spine.AnimationState, int, Spine.Event>>(
                h => (state, trackIndex, ev) => h(UniRx.Tuple.Create(state, trackIndex, ev)),
                h => _skel._skeletonAnimation.AnimationState.Event += h,
                h => _skel._skeletonAnimation.AnimationState.Event -= h)
            .First()
            .Subscribe(x =>
            {
                // First() takes only the next event of any name, so if that event is not
                // EffectEvent the effect stays hidden for this motion.
                if (x.Item3.Data.Name == "EffectEvent") _effect.SetActive(true);
            })
            .AddTo(gameObject);

        // エフェクト終了後に動作を戻す
        Observable.FromEvent<Spine.AnimationState.CompleteDelegate, UniRx.Tuple<Spine.AnimationState, int, int>>(
                h => (state, trackIndex, loopCount) => h(UniRx.Tuple.Create(state, trackIndex, loopCount)),
                h => _skel._skeletonAnimation.AnimationState.Complete += h,
                h => _skel._skeletonAnimation.AnimationState.Complete -= h)
            .First()
            .Subscribe(_ =>
            {
                InitializeAnimation();
            })
            .AddTo(gameObject);

        // 動作のセット
        _skel._skeletonAnimation.Skeleton.SetToSetupPose();
        // The subscriptions above are made before this call so they catch this animation's events;
        // although looping is on, the first completion switches back to O01.
        _skel._skeletonAnimation.AnimationState.SetAnimation(0, motionType, true);
    }
}
