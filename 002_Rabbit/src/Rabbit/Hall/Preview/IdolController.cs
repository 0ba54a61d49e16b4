/*
 * Exposes a Spine skeleton character and its foot collider as observables for other code to
 * subscribe to: timed message triggers, Spine skin events, animation completions, stage-item
 * collisions, per-frame positions, destruction and the end of an automatic move. Init must run
 * before OnShowMessageAsObservable, because that observable reads the interval bounds when it is
 * built. Each stage-item collision becomes a push-away offset sized from the foot collider. The
 * auto-move completion is raised from outside through OnCompleteAutoMoveSequence.
 */
namespace Rabbit.Hall.Preview
{
    using Spine;
    using Spine.Unity;
    using System;
    using System.Linq;
    using UniRx;
    using UniRx.Triggers;
    using UnityEngine;
    using Event = Spine.Event;
    using AnimationState = Spine.AnimationState;

    public class IdolController : MonoBehaviour, IIdolInput
    {
        /// <summary>
        /// Two flag bits record where the item lies relative to the character. The four corner
        /// names alias the four bit combinations, with TOP_LEFT equal to TOP and BOTTOM_LEFT equal
        /// to NONE, so each combination matches exactly one switch case.
        /// </summary>
        [Flags]
        private enum DIRECTION
        {
            NONE = 0,
            TOP = 1 << 0,
            RIGHT = 1 << 1,
            TOP_RIGHT = TOP | RIGHT,
            TOP_LEFT = TOP,
            BOTTOM_RIGHT = RIGHT,
            BOTTOM_LEFT = NONE,
        }

        [SerializeField]
        private SkeletonAnimation _skeletonAnimation;

        [SerializeField]
        private BoxCollider _footCollider;

        private readonly Subject<Unit> _completeAutoMoveSequenceSubject = new Subject<Unit>();

        private float _messageMinInterval;

        private float _messageMaxInterval;

        private const string SkinEventName = "SkinEvent";
        private const string EffectEventName = "EffectEvent";

        private const string StageItemTag = "StageItem";

        #region input

        /// <summary>
        /// Stores the range from which the message interval is drawn.
        /// </summary>
        public void Init(float messageMinInterval, float messageMaxInterval, float messageDuration)
        {
            _messageMinInterval = messageMinInterval;
            _messageMaxInterval = messageMaxInterval;
        }

        public IObservable<Unit> OnShowMessageAsObservable()
        {
            // The random period is drawn once, when the observable is built, so every tick of that
            // stream uses the same period; for example, a range of 3 to 8 might give a tick every
            // 5.2 seconds. Publish().RefCount() shares one timer among all current subscribers.
            return Observable.Interval(TimeSpan.FromSeconds(UnityEngine.Random.Range(_messageMinInterval, _messageMaxInterval)))
                .Select(e =>
                {
                    return new Unit();
                })
                .Publish()
                .RefCount();
        }

        public IObservable<Event> OnSpineSkinEvent()
        {
            // FromEvent adapts Spine's three-argument Event delegate into a single tuple. It
            // attaches a handler for each subscription and detaches it when that subscription is
            // disposed. Only the event data is kept, filtered to the skin event name.
            return Observable.FromEvent<Spine.AnimationState.EventDelegate, Tuple<AnimationState, int, Event>>(e =>
            {
                return (x, y, z) =>
                {
                    e(Tuple.Create(x, y, z));
                };
            },
            e =>
            {
                _skeletonAnimation.AnimationState.Event += e;
            },
            e =>
            {
                _skeletonAnimation.AnimationState.Event -= e;
            })
                .Select(e => e.Item3)
                .Where(e => e.Data.Name == SkinEventName);
        }

        public IObservable<Unit> OnCompleteSpineAnimationAsObservable()
        {
            // Uses the same adaptation for the Complete delegate, but discards the tuple contents,
            // so a completion on any track emits.
            return Observable.FromEvent<Spine.AnimationState.CompleteDelegate, Tuple<AnimationState, int, int>>(e =>
                {
                    return (x, y, z) =>
                    {
                        e(Tuple.Create(x, y, z));
                    };
                },
                e =>
                {
                    _skeletonAnimation.AnimationState.Complete += e;
                },
                e =>
                {
                    _skeletonAnimation.AnimationState.Complete -= e;
                })
                    .Select(_ => Unit.Default);
        }

        public IObservable<Vector3> OnCllideStageItemAsObservable()
        {
            // Only trigger entries by colliders tagged StageItem count, and each one is mapped to
            // an offset pointing away from the item.
            return _footCollider.OnTriggerEnterAsObservable()
                .Where(e => e.tag == StageItemTag)
                .Select(e => ToOppositeVector(e));
        }

        public IObservable<Unit> OnCompleteAutoMoveAsObservable()
        {
            return _completeAutoMoveSequenceSubject;
        }

        public IObservable<Vector3> OnPositionChangedAsObservable()
        {
            // Emits the position on every frame, even when it has not changed.
            return this.UpdateAsObservable().Select(_ => transform.position);
        }

        #endregion input

        /// <summary>
        /// コライダーに衝突したアイテムから、方向を判断しキャラから逃げる方向へベクトルを返す
        /// </summary>
        /// <param name="stageItem"></param>
        /// <returns></returns>
        private Vector3 ToOppositeVector(Collider stageItem)
        {
            Vector3 outputVector = Vector3.zero;
            // Half the collider's world size, converted into the parent's local space, sets the
            // offset size; for example, a world size of (2, 4) under an unscaled, unrotated parent
            // gives (1, 2).
            Vector3 currentCharaSize = _footCollider.transform.parent.InverseTransformVector(_footCollider.bounds.size) / 2;

            // 反発方向の判定（4 方向）
            DIRECTION direction = DIRECTION.NONE;
            // An item left of the collider centre sets RIGHT and an item below it sets TOP, so the
            // offset points away from the item, and ties count as left or below. Example: an item
            // at (0, 5) against centre (1, 2) sets only RIGHT, which is BOTTOM_RIGHT, giving (+1,
            // -2) with the half size above.
            direction |= stageItem.transform.position.x < _footCollider.bounds.center.x ? DIRECTION.RIGHT : DIRECTION.NONE;
            direction |= stageItem.transform.position.y < _footCollider.bounds.center.y ? DIRECTION.TOP : DIRECTION.NONE;

            switch (direction)
            {
                case DIRECTION.BOTTOM_LEFT:
                    outputVector.x -= currentCharaSize.x;
                    outputVector.y -= currentCharaSize.y;
                    break;

                case DIRECTION.BOTTOM_RIGHT:
                    outputVector.x += currentCharaSize.x;
                    outputVector.y -= currentCharaSize.y;
                    break;

                case DIRECTION.TOP_LEFT:
                    outputVector.x -= currentCharaSize.x;
                    outputVector.y += currentCharaSize.y;
                    break;

                case DIRECTION.TOP_RIGHT:
                    outputVector.x += currentCharaSize.x;
                    outputVector.y += currentCharaSize.y;
                    break;
            }

            // The z component is always zero.
            return outputVector;
        }

        public void OnCompleteAutoMoveSequence()
        {
            _completeAutoMoveSequenceSubject.OnNext(Unit.Default);
        }

        public IObservable<Unit> OnRemoveAsObservable()
        {
            // Completes when this GameObject is destroyed, through UniRx's destroy trigger.
            return this.OnDestroyAsObservable();
        }
    }
}
