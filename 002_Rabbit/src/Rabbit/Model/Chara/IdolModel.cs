/*
 * Wraps the texture, atlas and JSON text of a Spine resource in an immutable SpineSource and
 * exposes it as a read-only reactive property. IdolModel builds the source once in its
 * constructor, so subscribers receive that value immediately, and none of this class's public
 * members can replace it.
 */
using UniRx;
using Rabbit.Hall;
using UnityEngine;

namespace Rabbit.Model.Chara
{
    public class SpineSource
    {
        private readonly Texture2D _image;
        private readonly TextAsset _atlas;
        private readonly TextAsset _json;

        public SpineSource(Texture2D image, TextAsset atlas, TextAsset json)
        {
            _image = image;
            _atlas = atlas;
            _json = json;
        }

        public Texture2D Image => _image;
        public TextAsset Atlas => _atlas;
        public TextAsset Json => _json;
    }

    public class IdolModel
    {
        private readonly ReactiveProperty<SpineSource> _spineSource;

        public IdolModel(int avatarItemId, SpineResource spineResource)
        {
            var spineSource = CreateSpineSource(spineResource);
            _spineSource = new ReactiveProperty<SpineSource>(spineSource);
        }

        public IReadOnlyReactiveProperty<SpineSource> SpineSource => _spineSource;

        private SpineSource CreateSpineSource(SpineResource spineResource)
        {
            var image = spineResource.Texture;
            var atlas = spineResource.Atlas;
            var json = spineResource.Json;

            return new SpineSource(image, atlas, json);
        }
    }
}
