/*
 * Looks up costume-screen textures and asset bundles by integer id from five dictionaries handed
 * in by the constructor. Each getter uses TryGetValue, so a missing id returns null instead of
 * throwing. The class never loads, adds to or releases anything itself, so it only holds what the
 * caller has already prepared.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Rabbit.Model.Hall.Costume
{
	public class HallCostumeResourceCache : IHallCostumeResourceCache
	{
		private readonly Dictionary<int, Texture2D> _idolIconTextures = new Dictionary<int, Texture2D>();
		private readonly Dictionary<int, Texture2D> _costumeTextures = new Dictionary<int, Texture2D>();
		private readonly Dictionary<int, Texture2D> _motionTextures = new Dictionary<int, Texture2D>();
		private readonly Dictionary<int, AssetBundle> _idolAssetBundles = new Dictionary<int, AssetBundle>();
		private readonly Dictionary<int, AssetBundle> _idolEffectAssetBundles = new Dictionary<int, AssetBundle>();

		public HallCostumeResourceCache(Dictionary<int, Texture2D> idolIconTextures, Dictionary<int, Texture2D> costumeTextures, Dictionary<int, Texture2D> motionTextures, Dictionary<int, AssetBundle> idolAssetBundles, Dictionary<int, AssetBundle> idolEffectAssetBundle)
		{
			// The constructor replaces the empty initial dictionaries with the caller's instances,
			// and the cache uses them directly, so entries the caller adds later are also found
			// here.
			_idolIconTextures = idolIconTextures;
			_costumeTextures = costumeTextures;
			_motionTextures = motionTextures;
			_idolAssetBundles = idolAssetBundles;
			_idolEffectAssetBundles = idolEffectAssetBundle;
		}

		/// <summary>
		/// Keyed by character profile id, not by avatar item id.
		/// </summary>
		public Texture2D GetIdolIcon(int charaProfileId)
		{
		    Texture2D texture;
		    _idolIconTextures.TryGetValue(charaProfileId, out texture);
			return texture;
		}

		public Texture2D GetCostumeTexture(int avatarItemId)
		{
            Texture2D texture;
		    _costumeTextures.TryGetValue(avatarItemId, out texture);
            return texture;
		}

		public Texture2D GetMotionTexture(int avatarItemId, int motionId)
		{
		    Texture2D texture;
		    // The lookup uses key 0 whatever the arguments are, so every call returns the same
		    // texture or null.
		    _motionTextures.TryGetValue(0, out texture);
		    return texture;
		}

		public AssetBundle GetIdolAssetBundle(int avatarItemId)
		{
            AssetBundle assetBundle;
		    _idolAssetBundles.TryGetValue(avatarItemId, out assetBundle);
		    return assetBundle;
		}

		/// <summary>
		/// Keyed by effect resource id, the value taken from the motion master data, not by item
		/// id.
		/// </summary>
		public AssetBundle GetIdolEffectAssetBundle(int effectResourceId)
		{
            AssetBundle assetBundle;
		    _idolEffectAssetBundles.TryGetValue(effectResourceId, out assetBundle);
		    return assetBundle;
		}
	}
}
