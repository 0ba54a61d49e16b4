/*
 * Spine-based avatar view that plays motions on track 0, spawns their effects and reports
 * non-looping completions through OnCompleteAsObservable. Initialize must run first. It installs
 * the skeleton data, records the character id that every motion is checked against, and starts
 * watching FlipX, so that changing the property swaps skin and flip on the next frame. StopMotion
 * clears the track, resets the pose and stops any effect, and each new motion calls it first.
 */
namespace Rabbit.MofuGame.Avatar
{
    using System;

    using UnityEngine;
    using UniRx;

    using Spine;
    using Spine.Unity;

    using Rabbit.Helper.Hall;

    public class MofuGameAvatarView : MonoBehaviour
    {
        [SerializeField] private SkeletonAnimation skeletonAnimation;

        [SerializeField] private bool flipX;

        private const string LEFT_SKIN = "LF";

        private const string RIGHT_SKIN = "RF";

        /// <summary>
        /// Set asynchronously when an effect finishes loading, and cleared by StopMotion.
        /// </summary>
        private IdolEffector effector;

        private int mofuCharaId;

        public int MofuCharaId { get { return mofuCharaId; } }

        private Subject<Unit> completeSubject = new Subject<Unit>();

        public bool FlipX
        {
            get
            {
                return flipX;
            }

            set
            {
                flipX = value;
            }
        }

        public IObservable<Unit> OnCompleteAsObservable
        {
            get
            {
                return completeSubject;
            }
        }

        
        public void Initialize(int mofuCharaId, SkeletonDataAsset skeletonDataAsset)
        {
            if (skeletonDataAsset == null)
            {
                return;
            }
            skeletonAnimation.skeletonDataAsset = skeletonDataAsset;
            // This is the unflipped skin; LookAt switches to the RF skin when FlipX is true.
            skeletonAnimation.initialSkinName = LEFT_SKIN;
            // Resetting the atlases and the data asset drops any cached data, so Initialize(true)
            // rebuilds the skeleton from the newly assigned assets.
            foreach (AtlasAsset atlas in skeletonAnimation.skeletonDataAsset.atlasAssets)
            {
                atlas.Reset();
            }
            skeletonAnimation.SkeletonDataAsset.Reset();
            skeletonAnimation.Initialize(true);

            // ObserveEveryValueChanged polls each frame and sends the current value first, so
            // LookAt applies the serialized flip right away.
            this.ObserveEveryValueChanged(e => e.FlipX)
                .Subscribe(LookAt)
                .AddTo(gameObject);
            this.mofuCharaId = mofuCharaId;
        }

        public void SetAvatarMotion(MstEventMofuMotion mMofuMotion, bool isLoop = false)
        {
            // Motions for another character are ignored, and so is any motion before Initialize
            // sets the id.
            if (mMofuMotion == null || mMofuMotion.MofuCharaId != mofuCharaId)
            {
                return;
            }
            StopMotion();
            if (mMofuMotion.EffectResourceId > 0)
            {
                MofuGameAvatarEffectFactory.GenerateAvatarEffect(mMofuMotion.EffectResourceId, skeletonAnimation)
                    .Subscribe(effect => effector = effect)
                    .AddTo(gameObject);
            }
            TrackEntry trackEntry = skeletonAnimation.AnimationState.SetAnimation(0, mMofuMotion.FileName, isLoop);
            // Spine's Complete event also fires at the end of each loop, hence the check; looping
            // motions never signal completion.
            trackEntry.Complete += (Spine.AnimationState state, int trackIndex, int loopCount) =>
            {
                if (!isLoop)
                {
                    completeSubject.OnNext(Unit.Default);
                }
            };
        }

        /// <summary>
        /// Works like the overload above, but takes a raw animation name and effect id and does no
        /// character check; the viewer's animation events call it.
        /// </summary>
        public void SetAvatarMotion(string fileName, int effectResourceId, bool isLoop = false)
        {
            StopMotion();
            if (effectResourceId > 0)
            {
                MofuGameAvatarEffectFactory.GenerateAvatarEffect(effectResourceId, skeletonAnimation)
                    .Subscribe(effect => effector = effect)
                    .AddTo(gameObject);
            }
            TrackEntry trackEntry = skeletonAnimation.AnimationState.SetAnimation(0, fileName, isLoop);
            trackEntry.Complete += (Spine.AnimationState state, int trackIndex, int loopCount) =>
            {
                if (!isLoop)
                {
                    completeSubject.OnNext(Unit.Default);
                }
            };
        }

        public void SetRandomMotionBySituation(int situation, bool isLoop = false)
        {
            // Picks this view's motion for a situation through the master data lookup.
            SetAvatarMotion(Cache.mst.GetEventMofuMotionBySituation(situation, MofuCharaId), isLoop);
        }

        public void StopMotion()
        {
            skeletonAnimation.AnimationState.ClearTracks();
            skeletonAnimation.Skeleton.SetToSetupPose();
            if (effector != null)
            {
                effector.Stop(false);
                effector = null;
            }
        }

        void LookAt(bool flip)
        {
            skeletonAnimation.Skeleton.SetSkin(!flip ? LEFT_SKIN : RIGHT_SKIN);
            skeletonAnimation.Skeleton.FlipX = flip;
        }
    }
}
