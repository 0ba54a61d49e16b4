/*
 * Drives one Spine skeleton: it loops a standby motion, plays a one-shot motion on request and can
 * attach a particle effect to it. Init binds the skeleton data, subscribes to the animation
 * state's Complete and Event callbacks, and starts standby on track 0. From then on every finished
 * motion runs StopMotion and returns to standby. SetMotion starts the requested motion at once or,
 * when it has an effect, once the effect prefab is at hand. The subscriptions live in _disposables
 * until Unsubscribe, and Init subscribes again each time it is called.
 */
using Rabbit.Model.Hall;
using Spine.Unity;
using System;
using UniRx;
using UnityEngine;

namespace Rabbit.Helper.Hall.Shop
{
    public class SpineAnimator : MonoBehaviour
    {
        [SerializeField]
        SkeletonAnimation _skeletonAnimation;
        IdolEffector _idolEffector;
        readonly CompositeDisposable _disposables = new CompositeDisposable();

        const string LeftSkin = "LF";
        const string SkinEventName = "SkinEvent";
        const string EffectEventName = "EffectEvent";

        const string StandbyMotionName = "N03";

        public void Init(SkeletonDataAsset skeletonDataAsset, MotionEffectGenerator motionEffectGenerator)
        {
            _skeletonAnimation.skeletonDataAsset = skeletonDataAsset;
            _skeletonAnimation.initialSkinName = LeftSkin;
            
            // The atlas assets and the skeleton data asset are reset before Initialize(true) so
            // the newly assigned data is loaded afresh.
            foreach (var i in _skeletonAnimation.skeletonDataAsset.atlasAssets)
            {
                i.Reset();
            }
            _skeletonAnimation.SkeletonDataAsset.Reset();
            _skeletonAnimation.Initialize(true);

            Observable.FromEvent<Spine.AnimationState.CompleteDelegate, Tuple<Spine.AnimationState, int, int>>
                (e => (x, y, z) => e(Tuple.Create(x, y, z)),
                e => _skeletonAnimation.AnimationState.Complete += e, e => _skeletonAnimation.AnimationState.Complete -= e)
                .Subscribe(e =>
                {
                    // Complete fires whenever a track entry finishes, including each cycle of the
                    // looping standby motion, so standby is also restarted after every loop.
                    StopMotion();
                    _skeletonAnimation.AnimationState.SetAnimation(0, StandbyMotionName, true);
                }).AddTo(_disposables);

            Observable.FromEvent<Spine.AnimationState.EventDelegate, Tuple<Spine.AnimationState, int, Spine.Event>>
                (e => (x, y, z) => e(Tuple.Create(x, y, z)),
                e => _skeletonAnimation.AnimationState.Event += e, e => _skeletonAnimation.AnimationState.Event -= e)
                .Subscribe(e => 
                {
                    // A SkinEvent carries the skin name in its String field and the flip in its
                    // Int field: 0 clears FlipX, 1 sets it, and any other value keeps the current
                    // flip.
                    if(e.Item3.Data.Name == SkinEventName)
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
                    
                }).AddTo(_disposables);

            _skeletonAnimation.AnimationState.SetAnimation(0, StandbyMotionName, true);
        }

        public void SetMotion(MstAvatarMotion motion)
        {
            // Without an effect resource the motion starts at once and plays a single time; the
            // Complete handler brings standby back afterwards.
            if(motion.EffectResourceId == 0)
            {
                StopMotion();
                _skeletonAnimation.AnimationState.SetAnimation(0, motion.FileName, false);
                return;
            }

            //パーティクルが設定されている場合
            bool isDone = false;
            // isDone lets the body run at most once, whether the prefab comes back from
            // GetAvatarEffect directly or through this callback. A null result is ignored so a
            // later call can still succeed.
            Action<GameObject> effectExec = (GameObject res) =>
            {
                if (isDone || res == null)
                {
                    return;
                }
                isDone = true;
                StopMotion();
                _skeletonAnimation.AnimationState.SetAnimation(0, motion.FileName, false);
                // The effect is placed under this object at its origin with unit scale, and its
                // depth follows the skeleton's sorting order so the two render relative to each
                // other.
                _idolEffector = UnityEngine.Object.Instantiate(res).GetComponent<IdolEffector>();
                if(_idolEffector != null)
                {
                    _idolEffector.transform.SetParent(transform);
                    _idolEffector.transform.localPosition = Vector3.zero;
                    _idolEffector.transform.localScale = Vector3.one;
                    _idolEffector.Init(_skeletonAnimation, false);
                    _idolEffector.SetDepth(_skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder);
                } 
            };

            // On a null return nothing starts here; the motion only plays if effectExec is invoked
            // through the callback.
            var prefab = Rabbit.Hall.AvatarCache.GetInstance().GetAvatarEffect<GameObject>(motion.EffectResourceId, effectExec);
            if (prefab == null)
            {
                return;
            }
            effectExec(prefab);
        }

        public void StopMotion()
        {
            // Returns bones and slots to the setup pose and reapplies the LF skin, undoing any
            // SkinEvent change. An attached effect is stopped but stays instantiated.
            _skeletonAnimation.AnimationState.ClearTrack(0);
            _skeletonAnimation.Skeleton.SetToSetupPose();
            _skeletonAnimation.Skeleton.SetSkin(LeftSkin);
            if(_idolEffector != null)
            {
                _idolEffector.Stop(false);
            }
           
        }

        public void Unsubscribe()
        {
            // CompositeDisposable.Clear disposes both event subscriptions and leaves the container
            // reusable, so a later Init can subscribe again.
            _disposables.Clear();
        }

    }
}
