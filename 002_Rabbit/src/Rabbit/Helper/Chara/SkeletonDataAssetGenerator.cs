/*
 * Builds a Spine SkeletonDataAsset at runtime from a texture, an atlas text and a skeleton JSON.
 * The texture goes into one material with the SpineSkeletonSimple shader, wrapped in a single
 * AtlasAsset that the new data asset points to. The data asset has no animation mix pairs, zero
 * default mix and a fixed scale. Both assets come from ScriptableObject.CreateInstance and exist
 * only in memory.
 */
using Spine.Unity;
using UnityEngine;

namespace Rabbit.Helper.Chara
{
  public class SkeletonDataAssetGenerator : MonoBehaviour
  {
    public SkeletonDataAsset Generate(Texture2D image, TextAsset atlas, TextAsset json )
    {
      Material mat = new Material(Shader.Find("Custom/SpineSkeletonSimple"));
      mat.mainTexture = image;

      AtlasAsset asset = ScriptableObject.CreateInstance<AtlasAsset>( );

      asset.atlasFile = atlas;
      asset.materials = new Material[1];
      asset.materials[0] = mat;

      var skeletonDataAsset = ScriptableObject.CreateInstance<SkeletonDataAsset>( );
      skeletonDataAsset.atlasAssets = new AtlasAsset[1];
      skeletonDataAsset.atlasAssets[0] = asset;
      skeletonDataAsset.skeletonJSON = json;
      // Empty from, to and duration arrays mean no per-pair mix times are defined.
      skeletonDataAsset.fromAnimation = new string[0];
      skeletonDataAsset.toAnimation = new string[0];
      skeletonDataAsset.duration = new float[0];
      skeletonDataAsset.defaultMix = 0.0f;
      skeletonDataAsset.scale = 0.425f;

      return skeletonDataAsset;
    }
  }
}
