/*
 * Drives a Spine SkeletonAnimation for a costume preview. SetSkeletonDataAsset builds the atlas
 * and skeleton data at runtime from a SpineResource's texture, atlas text and JSON, then
 * initializes the animation; it must run before SetAnimation. SetAnimation restarts track 0 from
 * the setup pose with the default skin and reports the first completion through OnCompleted.
 * Animation events named SkinEvent switch the skin and set the horizontal flip while the animation
 * plays.
 */
using System;
using UniRx;
using UnityEngine;
using Rabbit.Hall;
using Spine;
using Spine.Unity;

namespace Rabbit.Helper.Hall.Costume
{
    public class AvatarSpineAnimation : MonoBehaviour
    {
        [SerializeField]
        private MeshRenderer _meshRenderer;

        [SerializeField]
        private SkeletonAnimation _skeletonAnimation;

        /// <summary>
        /// This skin is set as the initial skin and is applied again on every SetAnimation call.
        /// </summary>
        [SerializeField]
        private string _defaultSkinName = "LF";

        /// <summary>
        /// Copied into the scale of the skeleton data each time that data is built.
        /// </summary>
        [SerializeField]
        private float _scale = 1f;

        /// <summary>
        /// Emits at most once per SetAnimation call and never completes itself.
        /// </summary>
        private readonly Subject<Unit> _completeSubject = new Subject<Unit>();

        public IObservable<Unit> OnCompleted { get { return _completeSubject; } }
        public SkeletonAnimation SkeletonAnimation { get { return _skeletonAnimation; } }

        /// <summary>
        /// Holds only the current completion watch, so clearing it stops an earlier animation from
        /// also raising OnCompleted.
        /// </summary>
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        /// <summary>
        /// Name that an event in the skeleton data must have to trigger a skin switch.
        /// </summary>
        private const string SkinEventName = "SkinEvent";

        public void SetAnimation(string animationName, bool loop)
        {
            _disposables.Clear();

            // Clearing the tracks, returning to the setup pose and resetting the skin and flip
            // removes anything left from the previous animation or from skin events.
            _skeletonAnimation.AnimationState.ClearTracks();
            _skeletonAnimation.Skeleton.SetToSetupPose();
            _skeletonAnimation.Skeleton.SetSkin(_defaultSkinName);
            _skeletonAnimation.Skeleton.FlipX = false;
            _skeletonAnimation.AnimationState.SetAnimation(0, animationName, loop);

            // 完了を通知
            Observable.FromEvent<Spine.AnimationState.CompleteDelegate, Tuple<Spine.AnimationState, int, int>>(e => (x, y, z) => { e(Tuple.Create(x, y, z)); }, e => _skeletonAnimation.AnimationState.Complete += e, e => _skeletonAnimation.AnimationState.Complete -= e)
                     .First()
                     .DelayFrame(5, FrameCountType.EndOfFrame)
                     .Subscribe(_ =>
                {
                    // Only the first Complete event counts, which for a looping animation is the
                    // end of its first loop. The signal is then delayed five frames, taken at end
                    // of frame.
                    _completeSubject.OnNext(Unit.Default);
                })
                     .AddTo(_disposables);
        }

        public void SetSkeletonDataAsset(int avatarItemId, SpineResource spineResource, bool silhouette)
        {
            var texture = spineResource.Texture;
            var atlasTxt = spineResource.Atlas;
            var skeletonJson = spineResource.Json;

            Material skeletonMaterial;
            // The silhouette flag picks the shader only; both branches use the same texture.
            if (silhouette)
            {
                skeletonMaterial = new Material(Shader.Find("Custom/SpineSkeletonSilhouette"));
                skeletonMaterial.mainTexture = texture;
            }
            else
            {
                skeletonMaterial = new Material(Shader.Find("Custom/SpineSkeletonSimple"));
                skeletonMaterial.mainTexture = texture;
            }

            // The atlas holds a single material, so it assumes one texture page.
            var atlasAsset = ScriptableObject.CreateInstance<AtlasAsset>();
            atlasAsset.atlasFile = atlasTxt;
            atlasAsset.materials = new Material[1];
            atlasAsset.materials[0] = skeletonMaterial;

            var skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            skeletonDataAsset.atlasAssets = new AtlasAsset[1];
            skeletonDataAsset.atlasAssets[0] = atlasAsset;
            skeletonDataAsset.skeletonJSON = skeletonJson;
            // Empty mix tables and a default mix of 0 mean animations switch with no blending.
            skeletonDataAsset.fromAnimation = new string[0];
            skeletonDataAsset.toAnimation = new string[0];
            skeletonDataAsset.duration = new float[0];
            skeletonDataAsset.defaultMix = 0.0f;

            skeletonDataAsset.scale = _scale;

            _skeletonAnimation.skeletonDataAsset = skeletonDataAsset;
            _skeletonAnimation.initialSkinName = _defaultSkinName;

            // The atlas and data assets are reset so that Initialize(true) rebuilds from the newly
            // assigned assets.
            foreach (var asset in _skeletonAnimation.skeletonDataAsset.atlasAssets)
            {
                asset.Reset();
            }
            _skeletonAnimation.SkeletonDataAsset.Reset();
            _skeletonAnimation.Initialize(true);

            // Listens for animation events on the current AnimationState; the subscription lasts
            // as long as this component.
            Observable.FromEvent<Spine.AnimationState.EventDelegate, Tuple<Spine.AnimationState, int, Spine.Event>>(e => (x, y, z) => { e(Tuple.Create(x, y, z)); }, e => _skeletonAnimation.AnimationState.Event += e, e => _skeletonAnimation.AnimationState.Event -= e)
                .Subscribe(e =>
                {
                    if (e.Item3.Data.Name == SkinEventName)
                    {
                        // The event's string field holds the skin name. Its int field sets the
                        // flip: 0 turns it off, 1 turns it on, and any other value leaves it
                        // unchanged.
                        _skeletonAnimation.Skeleton.SetSkin(e.Item3.String);
                        switch (e.Item3.Int)
                        {
                            case 0:
                                {
                                    _skeletonAnimation.Skeleton.FlipX = false;
                                    break;
                                }
                            case 1:
                                {
                                    _skeletonAnimation.Skeleton.FlipX = true;
                                    break;
                                }
                        }
                    }
                })
                .AddTo(this);
        }
    }
}
