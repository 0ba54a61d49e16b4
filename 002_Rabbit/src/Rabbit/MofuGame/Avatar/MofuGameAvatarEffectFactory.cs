/*
 * Loads an avatar effect from an asset bundle, attaches it to a Spine skeleton and hands it back
 * through a subject. The bundle path and the prefab name are both formatted from the same effect
 * resource id. On a successful load, the prefab copy is parented under the skeleton and matched to
 * its flip, sorting order and layer, then sent. On failure, null is sent instead.
 */
using Rabbit.Helper.Hall;

using UnityEngine;

using Spine;
using Spine.Unity;

namespace Rabbit.MofuGame.Avatar
{
    public class MofuGameAvatarEffectFactory
    {
        public static UniRx.IObservable<IdolEffector> GenerateAvatarEffect(int effectResourceId, SkeletonAnimation skeletonAnimation)
        {
            var onLoaded = new UniRx.Subject<IdolEffector>();
            string url = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.MOFU_AVATAR_EFFECT, effectResourceId);
            string prefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.MOFU_AVATAR_EFFECT_NAME, effectResourceId);
            var assetBundleAccess = new AssetBundleAccess(
                url,
                    (access, asset) =>
                    {
                        var prefab = asset.LoadAsset<GameObject>(prefabName);
                        var effect = GameObject.Instantiate(prefab, skeletonAnimation.transform).GetComponent<IdolEffector>();
                        effect.transform.SetParent(skeletonAnimation.transform);
                        effect.transform.localPosition = Vector3.zero;
                        effect.transform.localScale = Vector3.one;
                        effect.Init(skeletonAnimation, false);
                        effect.SetFlip(skeletonAnimation.Skeleton.FlipX);
                        effect.SetDepth(skeletonAnimation.GetComponent<MeshRenderer>().sortingOrder);
                        // Every child transform takes the skeleton's layer, so cameras that cull
                        // by layer treat the effect and the avatar alike.
                        foreach(var tf in effect.GetComponentsInChildren<Transform>())
                        {
                            tf.gameObject.layer = skeletonAnimation.gameObject.layer;
                        }
                        onLoaded.OnNext(effect);
                    },
                    (access) =>
                    {
                        onLoaded.OnNext(null);
                    });
            AppMgrs.access.AccessSet(assetBundleAccess, APP_DEFINE.ACCESS.LOADER_TYPE.None);
            // The subject only ever receives OnNext and never completes, so a subscriber must take
            // the first value or tie the subscription to a lifetime.
            return onLoaded;
        }
    }
}
