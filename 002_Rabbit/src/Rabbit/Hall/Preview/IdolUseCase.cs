/*
 * Drives one idol avatar's motion, effect, message, facing and auto-move state by turning events
 * from an injected IIdolInput into reactive properties and observables. Init must be called to
 * wire position updates, removal and the auto-move loop, and removal disposes those subscriptions.
 * Each completed auto-move rolls a new state through SwitchAutoMoveStateRandomly, which calls
 * SetMotion, so walking, running and posing chain without outside calls. SetMotion resolves a
 * situation to a cached AvatarMotion entry and publishes its effect id and file name, each paired
 * with a fade flag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rabbit.Hall.Common;
using Rabbit.Model.Hall.Common;
using UniRx;
using UnityEngine;

namespace Rabbit.Hall.Preview
{
    public class IdolUseCase : AbstractMovableAvatarUseCase, IIdolOutput
    {
        /// <summary>
        /// Holds the motion file name and SetMotion's fade flag; forced notification means
        /// replaying the same file still notifies.
        /// </summary>
        private readonly ReactiveProperty<Tuple<string, bool>> _motion = new ReactiveProperty<Tuple<string, bool>>();
        private readonly ReactiveProperty<string> _message = new ReactiveProperty<string>();
        private readonly ReactiveProperty<AUTO_MOVE_STATE> _autoMoveState = new ReactiveProperty<AUTO_MOVE_STATE>();
        private readonly ReactiveProperty<Tuple<int, bool>> _effectResourceId = new ReactiveProperty<Tuple<int, bool>>();
        private readonly ReactiveProperty<bool> _flipX = new ReactiveProperty<bool>();
        private readonly CompositeDisposable _disposables = new CompositeDisposable();
        /// <summary>
        /// Unlocked motion IDs from the item info; stays null when the constructor gets no item
        /// info, which HasUnlockMotion and SetMotion test.
        /// </summary>
        private readonly List<int> _motionList;
        private readonly IIdolInput _idolInput;
        
        public bool IsEffectEnabled
        {
            get { return EffectEnabled; }
        }

        public IReadOnlyReactiveProperty<Tuple<string, bool>> Motion
        {
            get { return _motion; }
        }

        public IReadOnlyReactiveProperty<Tuple<int, bool>> EffectResourceId
        {
            get { return _effectResourceId; }
        }
        
        public IReadOnlyReactiveProperty<string> Message
        {
            get { return _message; }
        }

        public IReadOnlyReactiveProperty<AUTO_MOVE_STATE> AutoMoveState
        {
            get { return _autoMoveState; }
        }

        public IReadOnlyReactiveProperty<bool> FlipX
        {
            get { return _flipX; }
        }
        
        /// <summary>
        /// Set true only when SetMotion plays an unlocked motion, and cleared when a Spine
        /// animation completion passes through a subscription to
        /// OnCompleteSpineAnimationAsObservable.
        /// </summary>
        private bool _dancing;
        public bool Dancing
        {
            get { return _dancing; }
        }

        public IdolUseCase(IIdolInput idolInput, int id, MstAvatarItem mstAvatarItem, UserAvatarItemInfoResponse avatarItemInfo) : base(id, mstAvatarItem)
        {
            _idolInput = idolInput;

            if (avatarItemInfo != null)
            {
                _motionList = avatarItemInfo.MotionList;
            }
        }

        /// <summary>
        /// Subscriptions land in _disposables, and the removal handler disposes that collection,
        /// itself included, so no position or auto-move events are handled after removal.
        /// </summary>
        public void Init()
        {
            _idolInput
                .OnPositionChangedAsObservable()
                .Subscribe(SetPosition)
                .AddTo(_disposables);

            _idolInput
                .OnRemoveAsObservable()
                .Subscribe(_ => { _disposables.Dispose(); })
                .AddTo(_disposables);

            _idolInput
                .OnCompleteAutoMoveAsObservable()
                .Subscribe(_ => { SwitchAutoMoveStateRandomly(); })
                .AddTo(_disposables);
        }

        public IObservable<string> OnShowMessageAsObservable()
        {
            return _idolInput
                .OnShowMessageAsObservable()
                .Select(_ => GetRandomMessage());
        }

        /// <summary>
        /// Fires AVATAR_MESSAGE_DURATION_SECOND seconds after each show request, so every shown
        /// message is hidden after a fixed duration.
        /// </summary>
        public IObservable<Unit> OnHideMessageAsObservable()
        {
            return _idolInput
                .OnShowMessageAsObservable()
                .Delay(TimeSpan.FromSeconds(MST_CONFING.AVATAR_MESSAGE_DURATION_SECOND));
        }

        public IObservable<Spine.Event> OnSpineSkinEvent()
        {
            return _idolInput.OnSpineSkinEvent();
        }

        public IObservable<Unit> OnCompleteAutoMoveAsObservable()
        {
            return _idolInput.OnCompleteAutoMoveAsObservable()
                .Select(_ => Unit.Default);
        }

        /// <summary>
        /// _dancing is cleared only inside this pipeline, so it resets only while something
        /// subscribes to this observable.
        /// </summary>
        public IObservable<Unit> OnCompleteSpineAnimationAsObservable()
        {
            return _idolInput.OnCompleteSpineAnimationAsObservable()
                .Do(_ => _dancing = false);
        }

        /// <summary>
        /// True for any non-null list, even an empty one; SetMotion then falls back to a live
        /// motion.
        /// </summary>
        public bool HasUnlockMotion()
        {
            return _motionList != null;
        }

        /// <summary>
        /// Example: a first draw of 0.2 is under 0.25, so the idol moves; a second draw of 0.05 is
        /// under 0.1, so it runs. Overall that gives about 2.5% run, 22.5% walk and 75% pose.
        /// </summary>
        private void SwitchAutoMoveStateRandomly()
        {
            var rate = UnityEngine.Random.Range(0f, 1.0f);

            const float moveRate = 0.25f; // 25%の確率でアイドルを動かす
            const float runRate = 0.1f; // アイドルを動かす時、10%の確率で走る

            if (rate < moveRate)
            {
                rate = UnityEngine.Random.Range(0f, 1.0f);

                if (rate < runRate)
                {
                    // The motion is published before the state, so state subscribers already see
                    // the new motion.
                    SetMotion(SITUATION.RUN);
                    _autoMoveState.SetValueAndForceNotify(AUTO_MOVE_STATE.RUN);
                }
                else
                {
                    SetMotion(SITUATION.WALK);
                    _autoMoveState.SetValueAndForceNotify(AUTO_MOVE_STATE.WALK);
                }
            }
            else
            {
                SetMotion(SITUATION.AUTO);
                _autoMoveState.SetValueAndForceNotify(AUTO_MOVE_STATE.POSE);
            }
        }

        public void SetMotion(SITUATION situation)
        {
            var fade = false; // 完了しても待機状態にはしない
            var unlock = false; // 解放モーション再生フラグ

            switch (situation)
            {
                case SITUATION.LIVE:
                    break;
                case SITUATION.BEFORE_LIVE:
                    break;
                case SITUATION.AFTER_LIVE:
                    break;
                case SITUATION.UNLOCK_MOTION1:
                case SITUATION.UNLOCK_MOTION2:
                case SITUATION.UNLOCK_MOTION3:
                    // Example: UNLOCK_MOTION2 with a null or empty list becomes LIVE with fade
                    // true. A non-empty list instead plays one random unlocked motion and marks
                    // the idol as dancing.
                    if (_motionList == null || _motionList.Count <= 0)      // 解放モーション再生の要望が来ているにもかかわらずリストが空の場合はライブ用のモーションを再生する
                    { 
                        situation = SITUATION.LIVE;
                        fade = true; 
                    }                   
                    else
                    {
                        unlock = true;
                        _dancing = true;
                    }
                    break;                    
                case SITUATION.WALK:
                case SITUATION.RUN:
                case SITUATION.STANDBY:
                    fade = true;
                    break;
                default:
                    break;
            }

            MstAvatarMotion mstAvatarMotion = null;
            if (unlock)
            {
                // Single matches by MotionID in any category and throws unless exactly one entry
                // has that ID.
                int motionId = _motionList.Random();
                var kv = Cache.mst.AvatarMotion.Single(e => e.Value.MotionID == motionId);
                mstAvatarMotion = kv.Value;
            }
            else
            {
                // Other situations pick only from category 1 entries whose situation matches, so
                // LIVE, AFTER_LIVE and AUTO share this lookup.
                mstAvatarMotion = Cache.mst.AvatarMotion
                    .Where(e => e.Value.MotionCategory == 1)
                    .Where(e => e.Value.Situation == (int)situation)
                    .Random().Value;
            }
        
            // The effect id is published before the motion file name, and both carry the same fade
            // flag.
            _effectResourceId.SetValueAndForceNotify(Tuple.Create(mstAvatarMotion.EffectResourceId, fade));
            
            _motion.SetValueAndForceNotify(Tuple.Create(mstAvatarMotion.FileName, fade));
        }

        /// <summary>
        /// Collisions are ignored while auto-move is NONE. Otherwise each passing collision sets
        /// the walk motion but leaves the auto-move state unchanged.
        /// </summary>
        public IObservable<Vector3> OnCllideStageItemAsObservable()
        {
            return _idolInput.OnCllideStageItemAsObservable()
                .Where(_ => _autoMoveState.Value != AUTO_MOVE_STATE.NONE)
                .Do(_ => { SetMotion(SITUATION.WALK); });
        }

        /// <summary>
        /// Returns null when the avatar item has no messages, so OnShowMessageAsObservable can emit
        /// null.
        /// </summary>
        private string GetRandomMessage()
        {
            var messages = Cache.mst.AvatarMessage
                .Where(e => e.Value.AvatarItemID == AvatarItemId)
                .Select(e => e.Value.Text);
            
            if (messages.Count() == 0)
            {
                return null;
            }
            
            return messages.Random();
        }

        public void SetAutoMoveEnabled(bool enabled)
        {
            if (enabled)
            {
                SwitchAutoMoveStateRandomly();
            }
            else
            {
                // Plain Value assignment notifies only when the state changes, unlike the forced
                // notifications elsewhere.
                _autoMoveState.Value = AUTO_MOVE_STATE.NONE;
                SetMotion(SITUATION.STANDBY);
            }
        }

        public void SetFlipX(bool flipX)
        {
            _flipX.Value = flipX;
        }

        public override void PlayLiveMotion()
        {
            // Facing is reset before the live motion starts, overriding any earlier SetFlipX.
            _flipX.Value = false;
            SetMotion(SITUATION.LIVE);
        }

        public override void StopLiveMotion()
        {
            SetMotion(SITUATION.AFTER_LIVE);
        }
    }
}
