/*
 * Builds a Spine avatar from an asset bundle keyed by a character id and initializes a given view
 * with it. Create queues the bundle load and returns a subject. The success callback turns the
 * bundle into a SkeletonDataAsset through CreateSkeletonData and passes it to the view, and a
 * failed load sends null. A null view also yields null.
 */
using UnityEngine;

using Spine;
using Spine.Unity;

using Rabbit.Hall;

using UniRx;

namespace Rabbit.MofuGame.Avatar
{
    public class MofuGameAvatarFactory
    {
        public static IObservable<MofuGameAvatarView> Create(MstEventMofuChara mEventMofuChara, MofuGameAvatarView avatarView)
        {
            var createSubject = new Subject<MofuGameAvatarView>();

            int characterId = mEventMofuChara.MofuCharaId;
            string url = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.MOFU_AVATAR_ITEM, characterId);

            var assetAccessItem = new AssetBundleAccess(
                url,
                    (access, asset) =>
                    {
                        var newAvatarView = CreateAvatarPresenter(asset, mEventMofuChara, avatarView);
                        createSubject.OnNext(newAvatarView);
                    },
                    (access) =>
                    {
                        createSubject.OnNext(null);
                    }
                );

            AppMgrs.access.AccessSet(assetAccessItem, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);

            return createSubject;
        }

        private static MofuGameAvatarView CreateAvatarPresenter(AssetBundle asset, MstEventMofuChara mEventMofuChara, MofuGameAvatarView avatarView)
        {
            var skeletonDataAsset = CreateSkeletonData(new SpineResource(mEventMofuChara.MofuCharaId, asset));
            if (avatarView == null)
            {
                return null;
            }
            // The view is left inactive after initialization, and the caller decides when to show
            // it; the top viewer activates the avatar once the first value arrives.
            avatarView.gameObject.SafeActive(false);
            avatarView.Initialize(mEventMofuChara.MofuCharaId, skeletonDataAsset);
            return avatarView;
        }


        static SkeletonDataAsset CreateSkeletonData(SpineResource spineResource)
        {
            if (spineResource == null)
            {
                return null;
            }
            // Each call makes a new material, atlas asset and skeleton data asset, one set per
            // loaded avatar, with the bundle's texture on that single material.
            var mat = new Material(Shader.Find("Custom/SpineSkeletonSimple"));
            mat.mainTexture = spineResource.Texture;

            var atlasAsset = ScriptableObject.CreateInstance<AtlasAsset>();
            atlasAsset.atlasFile = spineResource.Atlas;
            atlasAsset.materials = new Material[1];
            atlasAsset.materials[0] = mat;

            var skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            skeletonDataAsset.atlasAssets = new AtlasAsset[1];
            skeletonDataAsset.atlasAssets[0] = atlasAsset;
            skeletonDataAsset.skeletonJSON = spineResource.Json;
            // Empty from/to/duration mix tables together with a zero default mix mean that
            // switching animations has no crossfade.
            skeletonDataAsset.fromAnimation = new string[]
            {
            };
            skeletonDataAsset.toAnimation = new string[]
            {
            };
            skeletonDataAsset.duration = new float[]
            {
            };
            skeletonDataAsset.defaultMix = 0f;
            // Scale 0.8 is applied to the skeleton JSON's units when Spine builds the skeleton
            // data, so the avatar is drawn smaller than authored.
            skeletonDataAsset.scale = 0.8f;
            return skeletonDataAsset;
        }
    }
}
