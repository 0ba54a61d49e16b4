/*
 * Holds the three Spine assets for one avatar item: the atlas text, the skeleton JSON text and the
 * texture. They are loaded once in the constructor from an AssetBundle, using asset names built
 * from APP_DEFINE format strings and the item id. The properties only return what was loaded.
 */
using UnityEngine;

namespace Rabbit.Hall
{
    /// <summary>
    /// Spineの素材であるjson, png, atlasを保持する
    /// </summary>
    public class SpineResource
    {
        private readonly TextAsset _atlas;
        private readonly TextAsset _json;
        private readonly Texture2D _texture;

        public SpineResource(int avatarItemId, AssetBundle assetBundle)
        {
            var atlasName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.SPINE_ATLAS_NAME, avatarItemId);
            var jsonName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.SPINE_JSON_NAME, avatarItemId);
            var imageName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.SPINE_IMAGE_NAME, avatarItemId);

            // Unity's LoadAsset returns null when no asset of that name and type exists, so any of
            // the three properties may be null.
            _atlas = assetBundle.LoadAsset<TextAsset>(atlasName);
            _json = assetBundle.LoadAsset<TextAsset>(jsonName);
            _texture = assetBundle.LoadAsset<Texture2D>(imageName);
        }

        public TextAsset Atlas
        {
            get { return _atlas; }
        }

        public TextAsset Json
        {
            get { return _json; }
        }

        public Texture2D Texture
        {
            get { return _texture; }
        }
    }
}
