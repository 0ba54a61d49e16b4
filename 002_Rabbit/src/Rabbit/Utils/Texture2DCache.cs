/*
 * Lazily created, process-wide cache of Texture2D assets keyed by their Resources path. A lookup
 * that misses falls back to Resources.Load and stores the result. Later lookups for that key then
 * return the stored texture.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rabbit.Utils
{
    internal class Texture2DCache
    {
        /// <summary> シングルトン対象のインスタンス </summary>
        private static Texture2DCache _instance;
        /// <summary> テクスチャリスト </summary>
        private static Dictionary<string, Texture2D> _textures;

        /// <summary> 外部からのインスタンス作成を禁止する </summary>
        private Texture2DCache() 
        {
            _textures = new Dictionary<string, Texture2D>();
        }

        internal static Texture2DCache Instance
        {
            get
            {
                // The instance is created on first access; there is no locking.
                if (_instance == null)
                {
                    _instance = new Texture2DCache();
                }
                return _instance;
            }
        }

        /// <summary>
        /// テクスチャ追加.
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        internal void Add(string key, Texture2D value)
        {
            // The indexer overwrites an existing entry for the same key instead of throwing.
            _textures[key] = value;
        }

        /// <summary>
        /// テクスチャ削除
        /// </summary>
        /// <param name="key"></param>
        internal void Remove(string key)
        {
            // A key that is not present is ignored.
            if(_textures.ContainsKey(key))
            {
                _textures.Remove(key);
            }
        }

        /// <summary>
        /// テクスチャ取得.
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        internal Texture2D GetTexture(string key)
        {
            Texture2D texture;
            _textures.TryGetValue(key, out texture);
            // A missing asset makes Resources.Load return null, and that null is stored under the
            // key. The null entry counts as a miss, so each later call tries the load again.
            if (texture == null)
            {
                texture = Resources.Load<Texture2D>(key);
                Add(key, texture);
            }
            return texture;
        }

        /// <summary>
        /// テクスチャクリア
        /// </summary>
        internal void Clear()
        {
            _textures.Clear();
        }

        /// <summary>
        /// テクスチャが存在するかどうか
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        internal bool Contains(string key)
        {
            return _textures.ContainsKey(key);
        }
    }
}
