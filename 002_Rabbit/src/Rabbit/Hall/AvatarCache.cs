/*
 * Keeps one shared cache of hall avatar resources and avatar effect prefabs, loaded from asset
 * bundles and keyed by integer id. CacheAvatarAsObservable and CacheAvatarEffectAsObservable
 * preload a list of ids one bundle at a time behind a wall loader. GetAvatar and GetAvatarEffect
 * serve a single id from the cache, or start a background load and pass the result to a callback.
 * Ids loaded on demand are recorded with their bundle file name so that ClearPerPanel can drop
 * them and release those bundles, except when the load happens on the hall top-and-preview panel.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;
using UniRx;
using Debug = AppDebug;

namespace Rabbit.Hall
{
    public class AvatarCache
    {
        private static AvatarCache _instance;

        /// <summary>
        /// Values are SpineResource for category-1 items and GameObject prefabs for all others, so
        /// callers choose the type through GetAvatar's type argument.
        /// </summary>
        private readonly Dictionary<int, object> _avatarDictionary;
        /// <summary>
        /// Holds effect prefabs; GetAvatarEffect stores a GameObject, while the preload coroutine
        /// stores the untyped Object returned by LoadAsset.
        /// </summary>
        private readonly Dictionary<int, object> _avatarEffectDictionary;

        /// <summary>
        /// アバターごとにパネルを持たせる
        /// Key       : avatarItemId
        /// Value     : 遷移中に参照する可能性のあるパネルの fileName
        /// </summary>
        private readonly Dictionary<int, string> _avatarReleasePerPanels;
        /// <summary>
        /// Effect counterpart of the map above: it maps an effect resource id to the bundle file
        /// name that ClearPerPanel releases.
        /// </summary>
        private readonly Dictionary<int, string> _avatarEffectReleasePerPanels;

        /// <summary>
        /// Set by ShowLoader; HideLoader dereferences it, so a ShowLoader call must come first.
        /// </summary>
        private LoaderView _loader;

        #region Constructor

        AvatarCache()
        {
            _avatarDictionary = new Dictionary<int, object>();
            _avatarEffectDictionary = new Dictionary<int, object>();
            _avatarReleasePerPanels = new Dictionary<int, string>();
            _avatarEffectReleasePerPanels = new Dictionary<int, string>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// ユーザのアバターアイテムのキャッシュが完了しているか
        /// </summary>
        public bool IsMyAvatarCached { get; private set; }

        #endregion
        
        #region Singleton

        public static AvatarCache GetInstance()
        {
            // Created on the first call and returned unchanged afterwards, so the cached data
            // lives until ClearAll or ClearPerPanel removes it.
            _instance = _instance ?? new AvatarCache();
            return _instance;
        }

        #endregion

        #region Observer

        public IObservable<Unit> CacheAvatarAsObservable(List<int> avatarItemIdList)
        {
            // The micro-coroutine starts only when the observable is subscribed. Unless it is
            // cancelled, the stream emits one Unit after every listed id is cached and then
            // completes.
            return Observable.FromMicroCoroutine<Unit>((observer, cancellationToken) => LoadAvatarCoroutine(observer, cancellationToken, avatarItemIdList));
        }

        public IObservable<Unit> CacheAvatarEffectAsObservable(List<int> effectResrouceIdList)
        {
            // Same as CacheAvatarAsObservable, but fills the effect cache; finishing also sets
            // IsMyAvatarCached.
            return Observable.FromMicroCoroutine<Unit>((observer, cancellationToken) => LoadAvatarEffectCoroutine(observer, cancellationToken, effectResrouceIdList));
        }
        
        #endregion
        
        #region LoaderWall Handling

        public void ShowLoader()
        {
            _loader = PrefabBehaviour.Load<LoaderView>(
                PREFAB_PATH.LOADER[APP_DEFINE.ACCESS.LOADER_TYPE.Normal],
                DialogManager.DisplayCamera.transform
            );
            _loader.Init(0, 0, 0f, 0f, string.Empty, string.Empty);
            _loader.ViewWillApper();
        }

        public void HideLoader()
        {
            _loader.ViewWillDestroy();
        }

        #endregion
        
        #region Methods

        public void AddAvatar(int avatarItemId, AssetBundle assetBundle)
        {
            // Ids that are already cached are left as they are, which also keeps Dictionary.Add
            // below from throwing on a duplicate key.
            if (_avatarDictionary.ContainsKey(avatarItemId))
            {
                return;
            }

            // 対象アイテムの取得
            var targetItemCategory = Cache.mst.AvatarItem.Single(e => e.Value.AvatarItemID == avatarItemId).Value.Category;
            object resource;
            // Category 1 items are wrapped in a SpineResource built from the whole bundle; other
            // items load one prefab from the bundle by its formatted name.
            if (targetItemCategory == 1)
            {
                resource = new SpineResource(avatarItemId, assetBundle);
            }
            else
            {
                var prefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM_NAME, avatarItemId);
                resource = assetBundle.LoadAsset<GameObject>(prefabName);
            }
            _avatarDictionary.Add(avatarItemId, resource);
        }
        
        /// <summary>
        /// On a hit, the callback runs at once and the cached object is returned. On a miss, a
        /// bundle load is queued, and the method returns whatever avatar holds when AccessSet
        /// returns. That value is null unless the success handler has already run, so callers that
        /// need the object should use the callback.
        /// </summary>
        public T GetAvatar<T>(int avatarItemId, Action<T> callback = null) where T : class
        {
            // trie Get
            _avatarDictionary.TryGetValue(avatarItemId, out var avatar);
            
            if (avatar == null)
            {
                var path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, avatarItemId);
                var prefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM_NAME, avatarItemId);

                Action<AssetBundleAccess, AssetBundle> onSuccess = (a, b) =>
                {
                    if (Cache.mst.AvatarItem[avatarItemId].Category == 1)
                    {
                        avatar = new SpineResource(avatarItemId, b);
                    }
                    else
                    {
                        avatar = b.LoadAsset<GameObject>(prefabName);
                    }

                    // trie Add
                    if (!_avatarDictionary.ContainsKey(avatarItemId))
                    {
                        _avatarDictionary.Add(avatarItemId, avatar);
                    }

                    var currentPanel = AppMgrs.page.CurrentPanelId;

                    // AvatarPreviewDirector から来た場合はそのままにしておきたい
                    var cachedFromAvatarPreview = currentPanel == APP_DEFINE.PANEL_ID.HALL_TOP_AND_PREVIEW;
                    // ClearPerPanel releases only the ids recorded here; for each id, the first
                    // bundle file name recorded is the one kept.
                    if (!cachedFromAvatarPreview && !_avatarReleasePerPanels.ContainsKey(avatarItemId))
                    {
                        _avatarReleasePerPanels.Add(avatarItemId, a.FileName);
                    }
                    
                    // The callback gets a hard cast, so a T that does not match the stored type
                    // throws here, while the return value uses as and yields null.
                    callback?.Invoke((T) avatar);
                };
                // A failed load is ignored: nothing is cached and the callback never runs.
                Action<Access> onFail = a => { };
                var assetBundleAccess = new AssetBundleAccess(path, onSuccess, onFail);
                // LOADER_TYPE.None loads without a loading screen, unlike the WALL loader used by
                // the preload coroutines.
                AppMgrs.access.AccessSet(assetBundleAccess, APP_DEFINE.ACCESS.LOADER_TYPE.None);
                return avatar as T;
            }

            callback?.Invoke((T) avatar);
            return avatar as T;
        }

        /// <summary>
        /// Works like GetAvatar, but for effects, which are always loaded as GameObject prefabs
        /// with no category check.
        /// </summary>
        public T GetAvatarEffect<T>(int effectResourceId, Action<T> callback = null) where T : class
        {
            // trie Get
            _avatarEffectDictionary.TryGetValue(effectResourceId, out var avatarEffect);

            if (avatarEffect == null)
            {
                var path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_EFFECT, effectResourceId);
                var prefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_EFFECT_NAME, effectResourceId);

                Action<AssetBundleAccess, AssetBundle> onSuccess = (a, b) =>
                {
                    avatarEffect = b.LoadAsset<GameObject>(prefabName);
                    
                    // trie Add
                    if (!_avatarEffectDictionary.ContainsKey(effectResourceId))
                    {
                        _avatarEffectDictionary.Add(effectResourceId, avatarEffect);
                    }
                    
                    var currentPanel = AppMgrs.page.CurrentPanelId;

                    // AvatarPreviewDirector から来た場合はそのままにしておきたい
                    var cachedFromAvatarPreview = currentPanel == APP_DEFINE.PANEL_ID.HALL_TOP_AND_PREVIEW;
                    if (!cachedFromAvatarPreview && !_avatarEffectReleasePerPanels.ContainsKey(effectResourceId))
                    {
                        _avatarEffectReleasePerPanels.Add(effectResourceId, a.FileName);
                    }

                    callback?.Invoke((T)avatarEffect);
                };
                Action<Access> onFail = a => { };
                var assetBundleAccess = new AssetBundleAccess(path, onSuccess, onFail);
                AppMgrs.access.AccessSet(assetBundleAccess, APP_DEFINE.ACCESS.LOADER_TYPE.None);
                return avatarEffect as T;
            }

            callback?.Invoke((T)avatarEffect);
            return avatarEffect as T;
        }

        public void Dump()
        {
            _avatarDictionary.Foreach(e => { UnityEngine.Debug.LogError(e.Key); });
        }

        public void RemoveAvatar(int avatarItemId)
        {
            // Only the cache entry is removed; any per-panel record for the id stays, so a later
            // ClearPerPanel still releases its bundle.
            if (_avatarDictionary.ContainsKey(avatarItemId))
            {
                _avatarDictionary.Remove(avatarItemId);
            }
        }

        /// <summary>
        /// Drops every id recorded by on-demand loads and releases its bundle, then clears the
        /// records and asks Unity to unload assets that are no longer referenced. Entries from the
        /// preload coroutines, or from loads on the hall top-and-preview panel, are not recorded
        /// and stay cached.
        /// </summary>
        public void ClearPerPanel()
        {
            foreach (var kvp in _avatarReleasePerPanels)
            {
                _avatarDictionary.Remove(kvp.Key);
                Cache.RemovePreLoadAssetBundle(kvp.Value);
            }
            
            foreach (var kvp in _avatarEffectReleasePerPanels)
            {
                _avatarEffectDictionary.Remove(kvp.Key);
                Cache.RemovePreLoadAssetBundle(kvp.Value);
            }
            
            _avatarReleasePerPanels.Clear();
            _avatarEffectReleasePerPanels.Clear();
            Resources.UnloadUnusedAssets();
        }

        /// <summary>
        /// Unlike ClearPerPanel, this releases no bundles, unloads no assets and leaves
        /// IsMyAvatarCached unchanged.
        /// </summary>
        public void ClearAll()
        {
            _avatarDictionary.Clear();
            _avatarEffectDictionary.Clear();
            _avatarReleasePerPanels.Clear();
            _avatarEffectReleasePerPanels.Clear();
        }

        #endregion

        #region MicroCoroutine

        /// <summary>
        /// Loads the listed ids one after another: each request is queued with a wall loader, and
        /// the loop yields one frame at a time until the success handler sets done. Example: for
        /// ids [10, 11] with 10 already cached, only 11 is requested. An empty list finishes at
        /// once.
        /// </summary>
        private IEnumerator LoadAvatarCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken, List<int> avatarItemIdList)
        {
            foreach (var avatarItemId in avatarItemIdList)
            {
                if (_avatarDictionary.ContainsKey(avatarItemId))
                {
                    continue;
                }

                var done = false;
                Action<AssetBundleAccess, AssetBundle> onSuccess = (a, b) =>
                {
                    AddAvatar(avatarItemId, b);
                    done = true;
                };
                void OnFail(Access a) => observer.OnError(new Exception("Avatar item load failed."));
                Action<Access> onFail = OnFail;
                var path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_ITEM, avatarItemId);
                var assetBundleAccess = new AssetBundleAccess(path, onSuccess, onFail);
                AppMgrs.access.AccessSet(assetBundleAccess, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);

                while (!done)
                {
                    yield return null;
                }
            }

            // After cancellation nothing is emitted and the flag stays unchanged, but OnCompleted
            // is still sent.
            if (!cancellationToken.IsCancellationRequested)
            {
                observer.OnNext(Unit.Default);
                IsMyAvatarCached = true;
            }

            observer.OnCompleted();
        }

        private IEnumerator LoadAvatarEffectCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken, List<int> effectResourceIdList)
        {
            foreach (var effectResourceId in effectResourceIdList)
            {
                if (_avatarEffectDictionary.ContainsKey(effectResourceId))
                {
                    continue;
                }

                var done = false;
                Action<AssetBundleAccess, AssetBundle> onSuccess = (a, b) =>
                {
                    var prefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_EFFECT_NAME, effectResourceId);
                    // The non-generic LoadAsset returns UnityEngine.Object, so preloaded effects
                    // are stored untyped rather than as GameObject.
                    var effect = b.LoadAsset(prefabName);
                    // Skips the add if the id was cached by GetAvatarEffect while this load was
                    // pending, like AddAvatar's duplicate check.
                    if (!_avatarEffectDictionary.ContainsKey(effectResourceId))
                    {
                        _avatarEffectDictionary.Add(effectResourceId, effect);
                    }
                    done = true;
                };
                void OnFail(Access a) => observer.OnError(new Exception("Avatar effect load failed."));
                Action<Access> onFail = OnFail;
                var path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.HALL_AVATAR_EFFECT, effectResourceId);
                var assetBundleAccess = new AssetBundleAccess(path, onSuccess, onFail);
                AppMgrs.access.AccessSet(assetBundleAccess, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);

                while (!done)
                {
                    yield return null;
                }
            }

            if (!cancellationToken.IsCancellationRequested)
            {
                observer.OnNext(Unit.Default);
                // Finishing an effect preload sets the same avatar flag that LoadAvatarCoroutine
                // sets.
                IsMyAvatarCached = true;
            }

            observer.OnCompleted();
        }

        #endregion
    }
}
