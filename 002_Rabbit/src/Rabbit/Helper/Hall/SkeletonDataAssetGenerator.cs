/*
 * Builds a Spine SkeletonDataAsset at runtime from a loaded texture, atlas text and skeleton JSON.
 * The texture goes into a material using the Custom/SpineSkeletonSimple shader, and that material
 * goes into a one-material AtlasAsset. The skeleton asset gets that atlas, the JSON and a scale of
 * 0.425.
 */
using Spine.Unity;
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    public class SkeletonDataAssetGenerator : MonoBehaviour
    {
        public SkeletonDataAsset Generate(Texture2D image, TextAsset atlas, TextAsset json)
        {
            var material = new Material(Shader.Find("Custom/SpineSkeletonSimple"));
            material.mainTexture = image;

            var atlasAsset = ScriptableObject.CreateInstance<AtlasAsset>();
            atlasAsset.atlasFile = atlas;
            atlasAsset.materials = new Material[1];
            atlasAsset.materials[0] = material;

            var skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>();
            skeletonDataAsset.atlasAssets = new AtlasAsset[1];
            skeletonDataAsset.atlasAssets[0] = atlasAsset;
            skeletonDataAsset.skeletonJSON = json;
            // Empty from/to/duration arrays plus defaultMix 0 mean animations switch without
            // crossfading.
            skeletonDataAsset.fromAnimation = new string[0];
            skeletonDataAsset.toAnimation = new string[0];
            skeletonDataAsset.duration = new float[0];
            skeletonDataAsset.defaultMix = 0;
            skeletonDataAsset.scale = 0.425f;


            return skeletonDataAsset;
        }
    }
}
