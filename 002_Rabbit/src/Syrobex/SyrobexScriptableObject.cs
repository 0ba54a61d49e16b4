/*
 * Base classes for settings assets loaded from Resources, with a generic per-type singleton.
 * Instance loads Settings/<type name> on first use, and on every access outside play mode.
 * OnEnable of any instance makes it current, calling its OnLoaded and destroying the previous
 * instance. OnDestroy clears the reference only when it is current.
 */
using UnityEngine;
using System;

namespace Syrobex
{
    public abstract class SyrobexScriptableObject : ScriptableObject
    {
        public static string AssetLoadPath = "Settings";

        protected SyrobexScriptableObject()
        {

        }

        public static SyrobexScriptableObject Load(Type type)
        {
            // Example: for SceneSetting with the default AssetLoadPath, this loads
            // Settings/SceneSetting.
            return Load(AssetLoadPath + "/" + type.Name, type);
        }

        public static SyrobexScriptableObject Load(string path, Type type)
        {
            // Returns null when the asset is missing or is not a SyrobexScriptableObject.
            return Resources.Load(path, type) as SyrobexScriptableObject;
        }

        /// <summary>
        /// ロード完了時に呼ばれる
        /// </summary>
        public virtual void OnLoaded()
        {
            
        }
    }

    public abstract class SyrobexScriptableObject<T> : SyrobexScriptableObject where T : SyrobexScriptableObject
    {
        private static T me = null;
        public static T Instance{
            get
            {
                if (null == me || !Application.isPlaying)
                {
                    // If the asset is missing, me stays null, so Instance returns null and
                    // IsLoaded stays false.
                    me = (T) Load(typeof(T));
                }
                return me;
            }
        }

        public static bool IsLoaded
        {
            get
            {
                return null != me;
            }
        }

        void OnEnable()
        {
            var old = me;
            var now = this as T;
            if (old != now)
            {
                if (null != now)
                {
                    now.OnLoaded();
                }

                if (null != old)
                {
                    // The replaced instance is destroyed, leaving one live instance per type as
                    // the current one.
                    Destroy(old);
                }
            }
            me = now;
        }

        void OnDestroy()
        {
            if (me == this)
            {
                me = null;
            }
        }
    }
}
