/*
 * Drives one Spine avatar in the hall. Init loads the skeleton data and listens for skin-switch
 * events. SetMotion picks an entry from the Cache.mst.AvatarMotion master by situation and plays
 * it on track 0, together with an optional effect object. Tap and live motions register completion
 * handlers: a tap leads into the wandering loop, and a live motion leads back to a looping LIVE
 * motion. The wandering loop is a self-restarting DOTween sequence of random walks, runs and poses
 * inside the AvatarArea. Init, SetMotions and SetAvatarArea must be called before motions or
 * movement start, because those paths read the fields they fill.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using Rabbit.Model.Hall;
using Spine;
using Spine.Unity;
using UniRx;
using UnityEngine;
using Event = Spine.Event;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    // Spineのアニメーションを管理
    public class SpineAnimator : MonoBehaviour
    {
        // ライブ中のモーションかどうか
        private readonly ReactiveProperty<bool> _liveMotion = new ReactiveProperty<bool>();

        // アニメーション系の購読を管理
        private readonly CompositeDisposable _animationDisposables = new CompositeDisposable();

        // イベント系の購読を管理
        private readonly CompositeDisposable _eventDisposables = new CompositeDisposable();

        [SerializeField]
        private SkeletonAnimation _skeletonAnimation;

        /// <summary>
        /// Divisor in movement durations. Distance divided by this speed gives a frame count at 60
        /// frames per second, which is then divided by 60 into seconds, so it must be non-zero.
        /// </summary>
        [SerializeField]
        private float _walkSpeed = 0.6f;

        [SerializeField]
        private float _runSpeed = 2.5f;

        /// <summary>
        /// Odds of moving rather than posing in each AutoMove round. Random.Range(0, _moveRate)
        /// yields 0 to _moveRate-1, and only 0 chooses a move, so the default 4 gives a 1 in 4
        /// chance. It must be positive, because zero would make the modulo divide by zero.
        /// </summary>
        [SerializeField]
        private int _moveRate = 4;

        /// <summary>
        /// Same scheme for running versus walking inside a move: with the default 10, one move in
        /// 10 is a run.
        /// </summary>
        [SerializeField]
        private int _runRate = 10;

        private MotionEffectGenerator _motionEffectGenerator;
        private IdolEffector _avatarEffectController;
        /// <summary>
        /// Motion IDs allowed in live motions. SetMotions must fill it before any UNLOCK_MOTION or
        /// LIVE_RANDOM situation is played, because those cases read it directly.
        /// </summary>
        private List<int> _motionList;
        /// <summary>
        /// Current wander or forced-move sequence. It is replaced every AutoMove round and set to
        /// null by KillSequence.
        /// </summary>
        private Sequence _autoMoveSequence;
        private AvatarArea _avatarArea;

        private const string LeftSkin = "LF";
        private const string RightSkin = "RF";
        private const string SkinEventName = "SkinEvent";
        private const string EffectEventName = "EffectEvent";

        /// <summary>
        /// Local x position from the previous LookAt call, compared with the current one to tell
        /// which way the avatar moved.
        /// </summary>
        private float lookDirection;

        /// <summary>
        /// True from the start of an unlock or LIVE_RANDOM motion until that motion completes or
        /// another motion replaces it.
        /// </summary>
        public IReadOnlyReactiveProperty<bool> LiveMotion
        {
            get { return _liveMotion; }
        }

        public void SetAvatarArea(AvatarArea avatarArea)
        {
            _avatarArea = avatarArea;
        }

        public void Init(SkeletonDataAsset skeletonDataAsset, MotionEffectGenerator motionEffectGenerator)
        {
            _motionEffectGenerator = motionEffectGenerator;

            _skeletonAnimation.skeletonDataAsset = skeletonDataAsset;
            // The initial skin is set before Initialize so that the rebuilt skeleton starts on the
            // LF skin.
            _skeletonAnimation.initialSkinName = LeftSkin;

            // The atlases and the data asset are reset so that Initialize(true) rebuilds the
            // skeleton from the newly assigned data.
            foreach (var atlasAsset in _skeletonAnimation.skeletonDataAsset.atlasAssets)
            {
                atlasAsset.Reset();
            }

            _skeletonAnimation.SkeletonDataAsset.Reset();
            _skeletonAnimation.Initialize(true);

            // Wraps the Spine Event delegate as an observable. The subscription lives in
            // _eventDisposables and is released only by Unsubscribe.
            Observable.FromEvent<Spine.AnimationState.EventDelegate, Tuple<Spine.AnimationState, int, Spine.Event>>(
                    handler => (state, trackIndex, ev) => handler(Tuple.Create(state, trackIndex, ev)),
                    handler => _skeletonAnimation.AnimationState.Event += handler,
                    handler => _skeletonAnimation.AnimationState.Event -= handler)
                .Subscribe(e =>
                {
                    // A SkinEvent sets the skin named by the event's string. Its int value 0
                    // clears FlipX, 1 sets it, and any other value keeps the current flip.
                    if (e.Item3.Data.Name == SkinEventName)
                    {
                        _skeletonAnimation.Skeleton.SetSkin(e.Item3.String);

                        switch (e.Item3.Int)
                        {
                            case 0:
                                _skeletonAnimation.Skeleton.FlipX = false;
                                break;
                            case 1:
                                _skeletonAnimation.Skeleton.FlipX = true;
                                break;
                        }
                    }
                })
                .AddTo(_eventDisposables);
        }

        public void SetMotions(List<int> motionList)
        {
            _motionList = motionList;
        }

        public void SetSortingOrder(int sortingOrder)
        {
            // The effect reference exists only while a motion with an effect is playing, so calls
            // made between motions change nothing.
            if (_avatarEffectController != null)
            {
                _avatarEffectController.SetDepth(sortingOrder);
            }
        }

        // モーションを再生
        public void SetMotion(SITUATION situation, bool loop)
        {
            // 一旦クリアしとく
            StopMotion();

            MstAvatarMotion mstAvatarMotion = null;

            // Reset before the switch; only the unlock and LIVE_RANDOM cases set it back to true.
            _liveMotion.Value = false;
            switch (situation)
            {
                case SITUATION.TAP:
                    RegisterCompleteTapMotionEvent();
                    break;
                case SITUATION.UNLOCK_MOTION1:
                case SITUATION.UNLOCK_MOTION2:
                case SITUATION.UNLOCK_MOTION3:
                    _liveMotion.Value = true;
                    // An unlock situation is playable only if some master motion in _motionList
                    // carries that situation. An empty list short-circuits to false.
                    var match =
                        _motionList.Count > 0 &&
                        Cache.mst.AvatarMotion
                            .Where(e => _motionList.Contains(e.Value.MotionID))
                            .Select(e => e.Value.Situation)
                            .Any(e => e == (int) situation);

                    if (!match)
                    {
                        // With no match, the situation falls back to LIVE and mstAvatarMotion
                        // stays null. The generic pick below then chooses a LIVE motion while
                        // _liveMotion stays true.
                        situation = SITUATION.LIVE;
                    }
                    else
                    {
                        var result = Cache.mst.AvatarMotion
                            .Where(e => e.Value.Situation == (int) situation)
                            .Where(e => _motionList.Contains(e.Value.MotionID))
                            .Random();

                        mstAvatarMotion = result.Value;
                    }

                    RegisterCompleteLiveMotionEvent();
                    break;
                // ライブ中モーションをランダムで再生
                case SITUATION.LIVE_RANDOM:
                    _liveMotion.Value = true;

                    // The pool is every motion in _motionList, whatever its situation, plus every
                    // master motion with situation 10; Random() takes one entry from it.
                    var result2 =
                        Cache.mst.AvatarMotion
                            .Where(e => _motionList.Contains(e.Value.MotionID))
                            .Concat(
                                Cache.mst.AvatarMotion
                                    .Where(e => e.Value.Situation == 10))
                            .Random();

                    mstAvatarMotion = result2.Value;

                    RegisterCompleteLiveMotionEvent();
                    break;
                default:
                    break;
            }

            // FoceMove starts its walk through this overload with WALK, so WALK and RUN keep the
            // running sequence alive; every other situation stops movement.
            if (situation != SITUATION.WALK && situation != SITUATION.RUN)
            {
                // 違うアニメーションを設定したら、移動を止める
                KillSequence();
            }

            // Reached for TAP, WALK, RUN, LIVE, the unlock fallback and any other situation. It
            // picks only among categories 1 and 3.
            if (mstAvatarMotion == null)
            {
                // スキル以外のアニメーションをランダムで再生
                mstAvatarMotion = Cache.mst.AvatarMotion
                    .Where(e => e.Value.MotionCategory == 1 || e.Value.MotionCategory == 3)
                    .Where(e => e.Value.Situation == (int) situation)
                    .Random().Value;
            }

            SetMotion(mstAvatarMotion, loop);
        }

        private void SetMotion(MstAvatarMotion motion, bool loop)
        {
            // When Generate returns null, only the Spine animation is played.
            _avatarEffectController = _motionEffectGenerator.Generate(motion.EffectResourceId);

            if (_avatarEffectController != null)
            {
                _avatarEffectController.transform.SetParent(transform);
                _avatarEffectController.transform.localPosition = Vector3.zero;
                _avatarEffectController.transform.localScale = Vector3.one;
                _avatarEffectController.Init(_skeletonAnimation, loop);
                _avatarEffectController.SetFlip(_skeletonAnimation.Skeleton.FlipX);
                // The effect copies the skeleton's flip and MeshRenderer sorting order, and the
                // loop below puts every child on the avatar's layer.
                _avatarEffectController.SetDepth(_skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder);
                
                foreach (var t in _avatarEffectController.GetComponentsInChildren<Transform>())
                {
                    t.gameObject.layer = gameObject.layer;
                }
            }

            // Track 0 is the only track used here, and StopMotion clears it.
            _skeletonAnimation.AnimationState.SetAnimation(0, motion.FileName, loop);
        }

        public IObservable<Unit> LvUpMotionAsObservable()
        {
            return Observable.FromCoroutine<Unit>(LvUpCoroutine);
        }

        private IEnumerator LvUpCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken)
        {
            bool animating = true;

            // Any Complete event ends the wait. The handler is attached before JUMP starts, so an
            // early completion is not missed.
            Spine.AnimationState.CompleteDelegate completeDelegate = (a, b, c) =>
            {
                animating = false;
            };

            _skeletonAnimation.AnimationState.Complete += completeDelegate;

            // JUMP is neither WALK nor RUN, so starting it also kills any movement sequence.
            SetMotion(SITUATION.JUMP, false);

            while (animating)
            {
                yield return null;
            }

            // When the subscriber has cancelled, nothing is emitted, but the handler is still
            // removed below.
            if (!cancellationToken.IsCancellationRequested)
            {
                // どんくらいかかっても受け取ってもらうUnity!
                observer.OnNext(Unit.Default);
                observer.OnCompleted();
            }

            _skeletonAnimation.AnimationState.Complete -= completeDelegate;
        }

        private void RegisterCompleteTapMotionEvent()
        {
            _animationDisposables.Clear();

            Observable.FromEvent<Spine.AnimationState.CompleteDelegate, Tuple<Spine.AnimationState, int, int>>(
                    handler => (state, trackIndex, loopCount) => handler(Tuple.Create(state, trackIndex, loopCount)),
                    handler => _skeletonAnimation.AnimationState.Complete += handler,
                    handler => _skeletonAnimation.AnimationState.Complete -= handler)
                .First()
                .Subscribe(_ =>
                {
                    // First() limits this handler to one completion. StopMotion then disposes this
                    // subscription, and AutoMove starts a new wander loop.
                    StopMotion();
                    AutoMove();
                })
                .AddTo(_animationDisposables);
        }

        private void RegisterCompleteLiveMotionEvent()
        {
            _animationDisposables.Clear();

            Observable.FromEvent<Spine.AnimationState.CompleteDelegate, Tuple<Spine.AnimationState, int, int>>(
                    handler => (state, trackIndex, loopCount) => handler(Tuple.Create(state, trackIndex, loopCount)),
                    handler => _skeletonAnimation.AnimationState.Complete += handler,
                    handler => _skeletonAnimation.AnimationState.Complete -= handler)
                .Subscribe(e =>
                {
                    OnCompleteLiveMotion(e.Item1, e.Item2, e.Item3);
                })
                .AddTo(_animationDisposables);
        }

        private void OnCompleteLiveMotion(Spine.AnimationState state, int tarckIndex, int loopCount)
        {
            // The looping LIVE motion started next registers no completion handler, so it runs
            // until another motion is set.
            _animationDisposables.Clear();

            _liveMotion.Value = false;
            SetMotion(SITUATION.LIVE, true);
        }

        // 移動を止める
        private void KillSequence()
        {
            if (_autoMoveSequence != null)
            {
                // Kill(false) stops the sequence without firing OnComplete, which keeps AutoMove
                // from scheduling another round.
                _autoMoveSequence.Kill(false);
                _autoMoveSequence = null;
            }
        }

        // モーション消す
        private void StopMotion()
        {
            // Clearing track 0 and returning to the setup pose leaves the skeleton neutral before
            // the next animation.
            _skeletonAnimation.AnimationState.ClearTrack(0);
            _skeletonAnimation.Skeleton.SetToSetupPose();
            _animationDisposables.Clear();

            if (_avatarEffectController != null)
            {
                // Dropping the reference makes SetSortingOrder a no-op until the next effect is
                // created.
                _avatarEffectController.Stop(false);
                _avatarEffectController = null;
            }
        }

        public void ResetSkin()
        {
            transform.localScale = Vector3.one;
            _skeletonAnimation.Skeleton.FlipX = false;
            _skeletonAnimation.Skeleton.SetSkin(LeftSkin);
        }

        public void SetAutoMove()
        {
            KillSequence();
            StopMotion();
            AutoMove();
        }

        // 自動移動行動
        private void AutoMove()
        {
            // Each round builds a fresh sequence whose OnComplete calls AutoMove again, so the
            // loop continues until KillSequence ends it without completion.
            _autoMoveSequence = DOTween.Sequence();

            int rnd = Random.Range(0, _moveRate);

            if (rnd % _moveRate == 0)
            {
                _autoMoveSequence
                    .Append(CreateMoveSequence())
                    .OnComplete(() =>
                    {
                        AutoMove();
                    });
            }
            else
            {
                _autoMoveSequence
                    .Append(CreatePoseSequence())
                    .OnComplete(() =>
                    {
                        AutoMove();
                    });
            }

            _autoMoveSequence.Play();
        }

        // 移動動作を生成
        private Sequence CreateMoveSequence()
        {
            MstAvatarMotion motion = null;

            int rnd = Random.Range(0, _runRate);


            if (rnd % _runRate == 0)
            {
                // Situation 2 is paired with the run speed and situation 1 with the walk speed
                // below.
                var result = Cache.mst.AvatarMotion
                    .Where(e => e.Value.Situation == 2)
                    .Random();

                motion = result.Value;
            }
            else
            {
                var result = Cache.mst.AvatarMotion
                    .Where(e => e.Value.Situation == 1)
                    .Random();

                motion = result.Value;
            }

            // Both points come from the AvatarArea and are converted into local space, so
            // SetAvatarArea must have been called first.
            var start = _avatarArea.GetRandomPosition();
            start = _avatarArea.InverserTransformFromPosition(start);

            var end = _avatarArea.GetRandomPosition();
            end = _avatarArea.InverserTransformFromPosition(end);

            // The path goes from the current position to end, then on to start, summing both legs.
            // Example: legs of 1.8 and 1.2 at walk speed 0.6 give 3 / 0.6 = 5, then / 60 ≈ 0.083,
            // then × 0.8 ≈ 0.067 seconds.
            float totalDistance = Vector3.Distance(transform.localPosition, end) + Vector3.Distance(end, start);
            var speed = motion.Situation == 1 ? _walkSpeed : _runSpeed;
            float duration = (totalDistance / speed) / 60f * 0.8f;
            Vector3[] path = new Vector3[] { end, start };

            // The motion loops from the start of the sequence, LookAt runs on every update, and
            // StopMotion runs when the path ends.
            var sequence = DOTween.Sequence()
                .OnStart(() =>
                {
                    SetMotion(motion, true);
                })
                .OnUpdate(LookAt)
                .Append(transform.DOLocalPath(path, duration, PathType.Linear, PathMode.Full3D)
                        .SetEase(Ease.Linear))
                .OnComplete(() =>
                {
                    StopMotion();
                });

            return sequence;
        }

        // 停止動作を生成
        private Sequence CreatePoseSequence()
        {
            var result = Cache.mst.AvatarMotion
                .Where(e => e.Value.Situation == 4)
                .Random();

            var motion = result.Value;
            // Single throws unless exactly one Spine animation has the motion's FileName; that
            // animation's Duration sets how long the pose lasts.
            var animation = _skeletonAnimation.AnimationState.Data
                .SkeletonData.Animations
                .Single(e => e.Name == motion.FileName);

            var sequence = DOTween.Sequence()
                .OnStart(() =>
                {
                    // The pose plays once, not looped, matching the delay below.
                    SetMotion(motion, false);
                })
                .Append(DOVirtual.DelayedCall(animation.Duration, () =>
                {
                    StopMotion();
                }));

            return sequence;
        }


        // 歩いてデフォルトアニメーションに戻る
        public void FoceMove(Vector2 delta)
        {
            KillSequence();
            StopMotion();



            // Example: a delta of (1.2, 0) at walk speed 0.6 gives 1.2 / 0.6 = 2, then / 60 ≈
            // 0.033 seconds; unlike wandering, no 0.8 factor is applied.
            var end = transform.localPosition + (Vector3)delta;
            float duration = delta.magnitude / _walkSpeed / 60f;

            _autoMoveSequence = DOTween.Sequence()
                .OnStart(() =>
                {
                    SetMotion(SITUATION.WALK, true);
                })
                .OnUpdate(LookAt)
                .Append(transform.DOLocalMove(end, duration).SetEase(Ease.Linear))
                .OnComplete(() =>
                {
                    StopMotion();
                })
                .OnComplete(() =>
                {
                    // SetAutoMove stops the walk motion and returns control to the wander loop.
                    SetAutoMove();
                });

            _autoMoveSequence.Play();
        }

        // 常に画面の中心を向くように、スキンとFlipXを切り替える
        private void LookAt()
        {
            var pos = transform.localPosition;

            // If x grew since the previous call, the skeleton is flipped and uses RightSkin. If x
            // shrank or stayed the same, it is unflipped and uses LeftSkin.
            if (pos.x > lookDirection)
            {
                _skeletonAnimation.Skeleton.FlipX = true;
                _skeletonAnimation.Skeleton.SetSkin(RightSkin);
            }
            else
            {
                _skeletonAnimation.Skeleton.FlipX = false;
                _skeletonAnimation.Skeleton.SetSkin(LeftSkin);
            }

            // Reapplies setup attachments so that the slots reflect the skin just set.
            _skeletonAnimation.Skeleton.SetSlotsToSetupPose();

            lookDirection = transform.localPosition.x;
        }

        // 購読を解除
        public void Unsubscribe()
        {
            // Clears both subscription groups and kills the movement sequence without firing its
            // completion.
            _animationDisposables.Clear();
            _eventDisposables.Clear();
            _autoMoveSequence.Kill(false);
        }
    }
}
