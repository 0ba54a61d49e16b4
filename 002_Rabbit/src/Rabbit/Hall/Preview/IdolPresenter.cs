/*
 * Drives one idol character in the hall preview. It builds a Spine skeleton at runtime from atlas,
 * JSON and texture assets. After Init, it mirrors the streams of an IIdolOutput onto that
 * skeleton, its transform, sorting order, effect and speech panel. Auto-move states become DOTween
 * sequences that walk, run or wait for the current animation, and collisions push the idol by a
 * delta. Only one sequence runs at a time because each new one kills the last. LookAt runs on
 * every movement tween update to face the skeleton along its horizontal motion, and each finished
 * move raises the inspector's move-end event.
 */
using System;
using DG.Tweening;
using Rabbit.Helper.Hall;
using Spine;
using Spine.Unity;
using UniRx;
using UnityEngine;
using UnityEngine.Events;
using Event = Spine.Event;
using Rect = UnityEngine.Rect;

namespace Rabbit.Hall.Preview
{
    public class IdolPresenter : MonoBehaviour
    {
        //================
        // Inspector
        //================
        [SerializeField] private MeshRenderer _meshRenderer;
        [SerializeField] private SkeletonAnimation _skeletonAnimation;
        [SerializeField] private Transform _effectRoot;
        [SerializeField] private UIPanel _messagePanel;
        [SerializeField] private UILabel _message;
        [SerializeField] private UnityEvent _moveEndEvent;

        //================
        // Field
        //================
        private Func<bool, Vector2> _getRandomPosition;
        private Sequence _autoMoveSequence;
        private IdolEffector _idolEffector;
        private const float WalkSpeed = 0.6f;
        private const float RunSpeed = 2.5f;
        private const float DefaultScale = 0.425f;
        private const string DefaultSkinName = "LF";
        private float _previousLocalPositionX;

        //================
        // Unity
        //================
        private void Awake()
        {
            // Reading material gives this renderer its own material instance, and its shader is
            // replaced by whatever Shader.Find returns for the same shader name.
            _meshRenderer.material.shader = Shader.Find(_meshRenderer.material.shader.name);
        }

        /// <summary>
        /// Builds atlas and skeleton data assets in memory and hands them to the SkeletonAnimation;
        /// the handlers set up in Init act on the skeleton and AnimationState this produces.
        /// </summary>
        public void SetSkeletonAnimation(TextAsset atlas, TextAsset json, Texture2D image)
        {
            var material = new Material(Shader.Find("Custom/SpineSkeletonSimple"));
            material.mainTexture = image;

            var atlasAsset = ScriptableObject.CreateInstance<AtlasAsset>();
            atlasAsset.atlasFile = atlas;
            atlasAsset.materials = new[] {material};

            var skeletonData = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            skeletonData.atlasAssets = new[] {atlasAsset};
            skeletonData.skeletonJSON = json;
            // Empty mix tables and a zero default mix mean animation changes switch without
            // crossfading.
            skeletonData.fromAnimation = new string[] { };
            skeletonData.toAnimation = new string[] { };
            skeletonData.duration = new float[] { };
            skeletonData.defaultMix = 0f;
            // DefaultScale shrinks the JSON's coordinates when the data is loaded, e.g. a bone 100
            // units long becomes 42.5 units.
            skeletonData.scale = DefaultScale;

            _skeletonAnimation.skeletonDataAsset = skeletonData;
            _skeletonAnimation.initialSkinName = DefaultSkinName;

            // Reset clears any loaded data so the atlases and then the skeleton data are rebuilt
            // from the text assets just assigned.
            foreach (var e in _skeletonAnimation.skeletonDataAsset.atlasAssets)
            {
                e.Reset();
            }
            _skeletonAnimation.SkeletonDataAsset.Reset();
            // Passing true rebuilds the skeleton even if one was already initialized, applying the
            // initial skin set above.
            _skeletonAnimation.Initialize(true);
        }

        public void Init(IIdolOutput idolOutput, IAvatarEffectObjectFactory avatarEffectObjectFactory,
            Func<bool, Vector2> getRandomPosition)
        {
            // Kept for the walk and run sequences, which call it with false to pick world-space
            // path points.
            _getRandomPosition = getRandomPosition;

            // Skips the value current at subscribe time, so only later motion changes restart the
            // animation; each value is an animation name plus a loop flag for track 0.
            idolOutput.Motion
                .SkipLatestValueOnSubscribe()
                .Subscribe(e =>
                {
                    // Clearing tracks and returning to the setup pose keeps bones and attachments
                    // from the previous animation from carrying into the new one.
                    _skeletonAnimation.AnimationState.ClearTracks();
                    _skeletonAnimation.Skeleton.SetToSetupPose();
                    _skeletonAnimation.AnimationState.SetAnimation(0, e.Item1, e.Item2);
                    // The N15 motion also forces the unflipped default skin, whatever the facing
                    // was.
                    if (e.Item1 == "N15")
                    {
                        _skeletonAnimation.skeleton.FlipX = false;
                        _skeletonAnimation.Skeleton.SetSkin(DefaultSkinName);
                    }
                })
                .AddTo(this);

            // Values arriving while IsEffectEnabled is false are dropped, and the current effect
            // keeps running.
            idolOutput.EffectResourceId
                .Where(_ => idolOutput.IsEffectEnabled)
                .Subscribe(e =>
                {
                    // Only one effect is kept: the previous one is stopped before the factory
                    // makes a new one, and a null from the factory leaves none.
                    if (_idolEffector != null)
                    {
                        _idolEffector.Stop();
                    }
                    _idolEffector = avatarEffectObjectFactory.Create(e.Item1);
                    if(_idolEffector != null)
                    {
                        // Parented without keeping world position so it sits exactly at the effect
                        // root, then bound to the skeleton with the event's second value and drawn
                        // at the skeleton renderer's sorting order.
                        _idolEffector.transform.SetParent(_effectRoot, false);
                        _idolEffector.transform.localPosition = Vector3.zero;
                        _idolEffector.Init(_skeletonAnimation, e.Item2);
                        _idolEffector.SetDepth(_skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder);
                        // The effect and all its children take this idol's layer.
                        foreach (Transform child in _idolEffector.GetComponentsInChildren<Transform>())
                        {
                            child.gameObject.layer = gameObject.layer;
                        }
                        _idolEffector.gameObject.layer = gameObject.layer;
                    }
                })
                .AddTo(this);

            // Each state change cancels the running sequence and starts the matching one.
            idolOutput.AutoMoveState
                .Subscribe(AutoMove)
                .AddTo(this);

            // Facing and skin are always set together: flipped uses the RF skin, unflipped the
            // default skin.
            idolOutput.FlipX
                .Subscribe(e =>
                {
                    _skeletonAnimation.Skeleton.FlipX = e;
                    if (e)
                    {
                        _skeletonAnimation.Skeleton.SetSkin("RF");
                    }
                    else
                    {
                        _skeletonAnimation.Skeleton.SetSkin(DefaultSkinName);
                    }
                })
                .AddTo(this);

            // A stage item collision hands ForceMove a push delta, replacing any running auto
            // move.
            idolOutput.OnCllideStageItemAsObservable()
                .Subscribe(ForceMove)
                .AddTo(this);

            // The speech panel follows the body's sorting order so the message draws at the same
            // depth.
            idolOutput.SortingOrder
                .Subscribe(e =>
                {
                    _meshRenderer.sortingOrder = e;
                    _messagePanel.sortingOrder = e;
                })
                .AddTo(this);

            idolOutput.Position
                .Subscribe(e => { transform.position = e; })
                .AddTo(this);

            // Null or empty messages are ignored, leaving the panel as it is.
            idolOutput.OnShowMessageAsObservable()
                .Where(e => !string.IsNullOrEmpty(e))
                .Subscribe(e =>
                {
                    _messagePanel.gameObject.SetActive(true);
                    _message.text = e;
                })
                .AddTo(this);

            idolOutput.OnHideMessageAsObservable()
                .Subscribe(_ => { _messagePanel.gameObject.SetActive(false); })
                .AddTo(this);
            
            // A Spine skin event names the skin in its String and sets facing by its Int: 0
            // unflips, 1 flips, any other value keeps the current facing.
            idolOutput.OnSpineSkinEvent()
                .Subscribe(e =>
                {
                    _skeletonAnimation.Skeleton.SetSkin(e.String);
                    switch (e.Int)
                    {
                        case 0:
                            _skeletonAnimation.Skeleton.FlipX = false;
                            break;
                        case 1:
                            _skeletonAnimation.Skeleton.FlipX = true;
                            break;
                    }
                })
                .AddTo(this);
        }

        private void AutoMove(AUTO_MOVE_STATE autoMoveState)
        {
            // Killing before creating keeps two sequences from moving the transform at once.
            if (_autoMoveSequence != null)
            {
                _autoMoveSequence.Kill();
                _autoMoveSequence = null;
            }

            // A state other than WALK, RUN or POSE leaves no sequence, so nothing is played.
            switch (autoMoveState)
            {
                case AUTO_MOVE_STATE.WALK:
                    _autoMoveSequence = CreateWalkSequence();
                    break;
                case AUTO_MOVE_STATE.RUN:
                    _autoMoveSequence = CreateRunSequence();
                    break;
                case AUTO_MOVE_STATE.POSE:
                    _autoMoveSequence = CreatePoseSequence();
                    break;
            }

            if (_autoMoveSequence != null)
            {
                _autoMoveSequence.Play();
            }
        }

        /// <summary>
        /// Pushes the idol by delta in local space at walk speed; e.g. a delta of length 36 gives
        /// 36 / 0.6 / 60 = 1 second.
        /// </summary>
        private void ForceMove(Vector3 delta)
        {
            if (_autoMoveSequence != null)
            {
                _autoMoveSequence.Kill();
                _autoMoveSequence = null;
            }

            var cachedPosition = transform.localPosition + delta;
            var duration = delta.magnitude / WalkSpeed / 60;
            _autoMoveSequence = DOTween.Sequence()
                .OnUpdate(LookAt)
                .Append(transform.DOLocalMove(cachedPosition, duration).SetEase(Ease.Linear))
                .OnComplete(() => { _moveEndEvent.Invoke(); })
                .Play();
        }

        /// <summary>
        /// Walks from the current spot to one random point, then on to another, in the parent's
        /// local space; the end point is drawn before the start point.
        /// </summary>
        private Sequence CreateWalkSequence()
        {
            // Random points come in world space and are converted to the parent's space because
            // DOLocalPath moves localPosition.
            var cachedEndPosition = transform.parent.InverseTransformPoint(_getRandomPosition.Invoke(false));
            var cachedStartPosition = transform.parent.InverseTransformPoint(_getRandomPosition.Invoke(false));
            var distance = Vector3.Distance(transform.localPosition, cachedStartPosition) +
                           Vector3.Distance(cachedStartPosition, cachedEndPosition);
            // Duration is total path length over WalkSpeed, divided by 60 and scaled by 0.8; e.g.
            // 45 units gives 45 / 0.6 / 60 * 0.8 = 1 second.
            var duration = distance / WalkSpeed / 60 * 0.8f;

            var path = new Vector3[]
            {
                cachedStartPosition,
                cachedEndPosition
            };

            return DOTween.Sequence()
                .OnUpdate(LookAt)
                .Append(transform.DOLocalPath(path, duration, PathType.Linear, PathMode.Full3D)
                    .SetEase(Ease.Linear))
                .OnComplete(() => { _moveEndEvent.Invoke(); });
        }

        /// <summary>
        /// Same route as the walk but timed by RunSpeed; e.g. 150 units gives 150 / 2.5 / 60 * 0.8
        /// = 0.8 seconds.
        /// </summary>
        private Sequence CreateRunSequence()
        {
            var cachedEndPosition = transform.parent.InverseTransformPoint(_getRandomPosition.Invoke(false));
            var cachedStartPosition = transform.parent.InverseTransformPoint(_getRandomPosition.Invoke(false));
            var distance = Vector3.Distance(transform.localPosition, cachedStartPosition) +
                           Vector3.Distance(cachedStartPosition, cachedEndPosition);
            var duration = distance / RunSpeed / 60 * 0.8f;

            var path = new Vector3[]
            {
                cachedStartPosition,
                cachedEndPosition
            };

            return DOTween.Sequence()
                .OnUpdate(LookAt)
                .Append(transform.DOLocalPath(path, duration, PathType.Linear, PathMode.Full3D)
                    .SetEase(Ease.Linear))
                .OnComplete(() => { _moveEndEvent.Invoke(); });
        }

        /// <summary>
        /// Waits the length of the animation on track 0, ignoring time scale, then raises the
        /// move-end event without moving the idol.
        /// </summary>
        private Sequence CreatePoseSequence()
        {
            return DOTween.Sequence()
                .Append(DOVirtual.DelayedCall(_skeletonAnimation.AnimationState.GetCurrent(0).Animation.Duration, () =>
                {
                    _moveEndEvent.Invoke();
                }, true));
        }

        /// <summary>
        /// Faces the direction of travel by comparing x with the value stored on the last call;
        /// moving right flips to RF, and anything else, including no change, uses the default skin.
        /// </summary>
        private void LookAt()
        {
            var i = transform.localPosition;
            if (i.x > _previousLocalPositionX)
            {
                _skeletonAnimation.Skeleton.FlipX = true;
                _skeletonAnimation.Skeleton.SetSkin("RF");
            }
            else
            {
                _skeletonAnimation.Skeleton.FlipX = false;
                _skeletonAnimation.Skeleton.SetSkin(DefaultSkinName);
            }

            // Resetting slots applies the newly set skin's attachments; the current x is then
            // stored for the next update.
            _skeletonAnimation.Skeleton.SetSlotsToSetupPose();
            _previousLocalPositionX = transform.localPosition.x;
        }
    }
}
