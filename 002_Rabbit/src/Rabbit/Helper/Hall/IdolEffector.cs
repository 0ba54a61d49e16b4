/*
 * Attaches a particle effect to a Spine-animated avatar and ties its playback and lifetime to the
 * skeleton's animation events. Init resets the shader through the required AvatarEffector, caches
 * the ParticleSystem and Animator on this object, stops the particles, optionally makes the object
 * follow a named bone, then subscribes to Spine events so that each EffectEvent starts the
 * particles until Stop has run. When not looping, each animation completion calls Stop, which
 * halts the particles and destroys the object after a delay taken from the Animator's clips or the
 * particle duration. SetDepth and SetFlip pass straight to AvatarEffector.
 */
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using Spine.Unity;
using UniRx;

namespace Rabbit.Helper.Hall
{
    /// <summary>
    /// IDOLへのエフェクト付加クラス
    /// </summary>
    [RequireComponent(typeof(AvatarEffector))]
    public class IdolEffector : MonoBehaviour
    {
        /// <summary>
        /// Init uses the member name itself as the Spine bone name, so renaming a member changes
        /// which bone is looked up.
        /// </summary>
        enum BONE_TYPE
        {
            NONE,
            hip,
            body,
            head,
            E_head_left,
            E_head_right,
            E_front_hand,
            E_rear_hand,
            E_front_leg,
            E_rear_leg,
        }

        private ParticleSystem particleRoot;
        private Animator animatorRoot;
        /// <summary>
        /// Set by Stop and never cleared; once true, later EffectEvent events no longer restart the
        /// particles.
        /// </summary>
        private bool _isDone;

        [SerializeField] private AvatarEffector _avatarEffector;

        [SerializeField] private SkeletonAnimation _skeletonAnimation;

        [SerializeField] private bool _isFollowingBone;

        [SerializeField] private BONE_TYPE _boneType;

        /// <summary>
        /// Shaderのリセット処理
        /// </summary>
        public void ResetShader(){ _avatarEffector.ResetShader(); }

        [ContextMenu("Set")]
        public void Set()
        {
            _avatarEffector = GetComponent<AvatarEffector>();
        }

        [ContextMenu("INIT")]
        public void Init()
        {
            Init(true);
        }

        /// <summary>
        /// Stores the skeleton before the shared Init so that the bone lookup and event
        /// subscriptions use it; the parameterless Init relies on the serialized _skeletonAnimation
        /// instead.
        /// </summary>
        public void Init(SkeletonAnimation skeletonAnimation, bool isLoop = true)
        {
            _skeletonAnimation = skeletonAnimation;
            Init(isLoop);
        }

        public void Init(bool isLoop = true)
        {
            // 初期化
            ResetShader();

            // パーティクル設定
            particleRoot = this.GetComponent<ParticleSystem>();

            // アニメーション設定
            animatorRoot = this.GetComponent<Animator>();

            // 初期パーティクル設定
            SetActiveSystem(false);

            // Each Init call with this flag set adds another BoneFollower and, below, another
            // event subscription, so Init is meant to run once per instance.
            if (this._isFollowingBone)
            {
                // With _boneType left at NONE the lookup is for a bone literally named NONE, so
                // the log branch runs unless the skeleton has such a bone.
                var boneName = Enum.GetName(typeof(BONE_TYPE), _boneType);
                var target = _skeletonAnimation.skeleton.FindBone(boneName);
                if (target == null)
                {
                    UnityEngine.Debug.Log("Bone not found: " + boneName, this);
                }
                else
                {
                    // Only position follows the bone; rotation, Z and skeleton flip stay with this
                    // transform.
                    var follower = this.gameObject.AddComponent<BoneFollower>();
                    follower.SkeletonRenderer = _skeletonAnimation;
                    follower.boneName = boneName;
                    follower.followBoneRotation = false;
                    follower.followZPosition = false;
                    follower.followSkeletonFlip = false;
                }
            }

            // メッセージ設定
            Observable.FromEvent<Spine.AnimationState.EventDelegate, UniRx.Tuple<Spine.AnimationState, int, Spine.Event>>(
                    h => (state, trackIndex, ev) => h(UniRx.Tuple.Create(state, trackIndex, ev)),
                    h => _skeletonAnimation.AnimationState.Event += h,
                    h => _skeletonAnimation.AnimationState.Event -= h)
                .Subscribe(x =>
                {
                    // Unlike the First() subscription in HallMotionIdolMaker, this one stays
                    // active, so every EffectEvent restarts the particles until Stop sets _isDone.
                    if (x.Item3.Data.Name == "EffectEvent" && !_isDone) SetActiveSystem(true);
                })
                .AddTo(this);

            // アニメーション終了時に削除する場合の処理
            if(!isLoop)
                Observable.FromEvent<Spine.AnimationState.CompleteDelegate, UniRx.Tuple<Spine.AnimationState, int, int>>(
                        h => (state, trackIndex, loopCount) => h(UniRx.Tuple.Create(state, trackIndex, loopCount)),
                        h => _skeletonAnimation.AnimationState.Complete += h,
                        h => _skeletonAnimation.AnimationState.Complete -= h)
                    .Subscribe(_ => Stop(true))
                    .AddTo(this);
        }

        /// <summary>
        /// With autoKill false the object is destroyed at once, skipping both delayed branches.
        /// </summary>
        public void Stop(bool autoKill = true)
        {
            _isDone = true;

            SetActiveSystem(false);

            // アニメーションコンポーネントによるクリア処理
            if (autoKill && animatorRoot != null)
            {
                // 最長再生時間
                var max = animatorRoot.runtimeAnimatorController.animationClips.Max(e => e.length);

                // Waits for the longest clip, e.g. clips of 0.5 s and 1.2 s give 1.2 s; Max throws
                // if the controller lists no clips. This branch wins whenever both an Animator and
                // a ParticleSystem exist.
                Observable.Timer(TimeSpan.FromSeconds(max))
                    .Subscribe(_ =>
                    {
                        if (this.gameObject != null) Destroy(this.gameObject);
                    }).AddTo(this);
            }
            // パーティクルコンポーネントによるクリア処理
            else if (autoKill && particleRoot != null)
            {
                // Used only without an Animator; waits the main system's duration so particles
                // already emitted can play out after emission was stopped.
                Observable.Timer(TimeSpan.FromSeconds(particleRoot.duration))
                    .Subscribe(_ =>
                    {
                        if (this.gameObject != null) Destroy(this.gameObject);
                    }).AddTo(this);
            }
            else
            {
                if (this.gameObject != null) Destroy(this.gameObject);
            }
        }

        public void SetDepth(int depth)
        {
            _avatarEffector.SetDepth(depth);
        }

        public void SetFlip(bool flipX)
        {
            _avatarEffector.SetFlip(flipX);
        }

        private void SetParticleRenderer(bool active)
        {
            // The true argument includes inactive children, so renderers on disabled child systems
            // are enabled too.
            var ss = this.GetComponentsInChildren<ParticleSystem>(true);
            foreach (var o in ss)
                o.GetComponent<Renderer>().enabled = active;
        }

        /// <summary>
        /// パーティクル系統の操作
        /// </summary>
        /// <param name="active"></param>
        private void SetActiveSystem(bool active)
        {
            // Returns when Init has not run yet or no ParticleSystem is on this object.
            if (particleRoot == null)
                return;

            // Renderers are switched on here but not switched off when stopping; Stop(true) halts
            // child systems as well.
            if (active)
            {
                SetParticleRenderer(true);
                particleRoot.Play(true);
            }
            else
            {
                particleRoot.Stop(true);
            }
        }
    }
}
