/*
 * Gathers app-wide state in static members: getters for the data packs and key-value stores,
 * startup flags, notify dates, and name-keyed memory caches for asset bundles, textures, prefabs,
 * CPK bytes, audio clips and resource bytes. ResetAppCache clears the auth key, the databases and
 * the data packs, resets stores by condition, and then calls ResetPageCache. ResetPageCache swaps
 * each cache for a new empty dictionary, destroying cached textures and unloading cached bundles
 * first. The Contains methods also delete entries whose object now compares equal to null, so the
 * lookups built on them stay consistent.
 */
using System.Collections.Generic;

/// <summary>
/// キャッシュを使用する際はCacheクラスの利用
/// </summary>
public static class Cache
{
    /// <summary>
    /// ロビーの新規報告を通知する日付
    /// </summary>
    public static System.DateTime yellPointNotifyDate = System.DateTime.MinValue;
    /// <summary>
    /// 盲獣の放置報告を通知する日付
    /// </summary>
    public static System.DateTime mofuVisitNotifyDate = System.DateTime.MinValue;
    public static int playLoginVoiceId;

    #region プロパティ
    /// <summary>
    /// Each getter reads the singleton's instance on every access, so it follows any instance
    /// swapped in by a Reset call.
    /// </summary>
    public static MasterDataPack mst { get { return MasterDataPack.instance; } }
    public static UserDataPack user { get { return UserDataPack.instance; } }
    public static ResourceDataPack resource { get { return ResourceDataPack.instance; } }
    public static SystemDataPack sysinfo { get { return SystemDataPack.instance; } }
    public static AppKvsOption kvsOption { get { return AppKvsOption.instance; } }
    public static AppKvsUser kvsUser { get { return AppKvsUser.instance; } }
    public static AppKvsLocal kvsLocal { get { return AppKvsLocal.instance; } }
    public static AppKvsSystem kvsSystem { get { return AppKvsSystem.instance; } }
    public static PurchaseBase purchase { get { return PurchaseBase.instance; } }

    /// <summary>
    /// マスターDBかリソースDBを1回でもダウンロード開始したかどうかのフラグ
    /// </summary>
    public static bool isStartUpFlg = false;
    public static bool isDbDownloadStart = false;

    /// <summary>
    /// マスターDBの親データのダウンロードが終了しているかどうか
    /// </summary>
    public static bool isDbDownloadEnd
    {
        get
        {
            // Reports true only when the startup flag is set and both the master and the resource
            // databases report IsEnable.
            return isStartUpFlg && MasterSqlite.Instance.IsEnable && ResourceSqlite.Instance.IsEnable;
        }
        // Values written through this setter are discarded, so the result always comes from the
        // getter.
        set { }
    }

    public static void SetMofuDustDate(int maxCount)
    {
        // With 30 minutes per stack and a maxCount of 4, the limit date is 120 minutes after
        // AppDateTime.Now.
        int mofuDustStockMinutes = MST_CONFING.MOFU_DUST_STACK_MINUTES * maxCount;
        System.DateTime date = AppDateTime.Now.AddMinutes(mofuDustStockMinutes);
        kvsUser.MofuDustReachLimitDate = date;
    }
    #endregion

    /// <summary>
    /// アプリで共通設定のcache・プロパティを初期化
    /// </summary>
    public static void ResetAppCache(bool resetSaveData = false)
    {
        // API接続用の認証キーをクリア
        APP_DEFINE.ACCESS.AUTH_KEY = string.Empty;
        // 戦争の結果リソースリザルトを初期化
        OtoGameLauncher.Instance.StageResult = null;
        // 音楽再生のインターフェイスを初期化（シーン遷移毎の再生権利等）
        MusicInterface.Instance.ResetMusicInterface();
        // DBデータをリセット
        MasterSqlite.Instance.Reset();
        ResourceSqlite.Instance.Reset();
        MasterDataPack.Reset();
        UserDataPack.Reset();
        SystemDataPack.Reset();
        // ユーザーのkvsデータをリセット
        if (UserSqlite.Instance.IsEnable)
        {
            kvsOption.Reset();
            kvsUser.Reset();
        }
        // Local and system stores keep their data unless resetSaveData is true.
        if (resetSaveData)
        {
            kvsLocal.Reset();
            kvsSystem.Reset();
        }
        // ページ毎キャッシュ削除
        ResetPageCache();
        // 通知する日付をリセット
        yellPointNotifyDate = System.DateTime.MinValue;
    }

    #region AssetBundleの管理
    private static IDictionary<string, UnityEngine.AssetBundle> preLoadAssetBundle = new Dictionary<string, UnityEngine.AssetBundle>();

    public static bool ContainsPreLoadAssetBundle(string fileName)
    {
        if (!preLoadAssetBundle.ContainsKey(fileName))
            return false;

        // Unity overloads == so that a destroyed object compares equal to null, and such an entry
        // is pruned here so callers see it as missing.
        if (preLoadAssetBundle[fileName] == null)
        {
            preLoadAssetBundle.Remove(fileName);
            return false;
        }

        return true;
    }

    public static void AddPreLoadAssetBundle(string fileName, UnityEngine.AssetBundle bundle)
    {
        // The indexer replaces any earlier bundle stored under the same name.
        preLoadAssetBundle[fileName] = bundle;
    }

    public static UnityEngine.AssetBundle GetPreLoadAssetBundle(string fileName)
    {
        // Throws KeyNotFoundException for an unknown name, so callers check
        // ContainsPreLoadAssetBundle first.
        return preLoadAssetBundle[fileName];
    }

    public static void RemovePreLoadAssetBundle(string fileName)
    {
        AppDebug.Log("TryReMove:" + preLoadAssetBundle.Count + ":" + fileName);
        if (ContainsPreLoadAssetBundle(fileName))
        {
            UnityEngine.AssetBundle obj = preLoadAssetBundle[fileName];
            // Unload(false) frees the bundle's own data but leaves assets already loaded from it
            // alive; the bundle is then destroyed and its entry removed.
            obj.Unload(false);
            UnityEngine.Object.Destroy(obj);
            obj = null;
            preLoadAssetBundle.Remove(fileName);
            AppDebug.Log("Removed");
        }
    }

    public static void CheckPreLoadAssetBundle()
    {
        // Logs the entry count and every cached bundle name.
        AppDebug.Log("preLoadAssetBundle.Count:" + preLoadAssetBundle.Count);
        foreach (KeyValuePair<string, UnityEngine.AssetBundle> data in preLoadAssetBundle)
        {
            AppDebug.Log(data.Key);
        }
    }

    public static void RemoveAllPreLoadAssetBundle()
    {
        if (preLoadAssetBundle != null)
        {
            // The keys are copied first because RemovePreLoadAssetBundle removes entries, and a
            // dictionary cannot be changed while it is being enumerated.
            List<string> nameList = new List<string>();
            foreach (KeyValuePair<string, UnityEngine.AssetBundle> data in preLoadAssetBundle)
            {
                nameList.Add(data.Key);
            }
            foreach (string name in nameList)
            {
                RemovePreLoadAssetBundle(name);
            }
        }
    }
    #endregion

    #region テクスチャの管理
    //FileManagerの読込ではMono関係のクラスが使えないため、メモリキャッシュを残す
    private static IDictionary<string, UnityEngine.Texture2D> preLoadTexture2D = new Dictionary<string, UnityEngine.Texture2D>();

    public static bool ContainsPreLoadTexture2D(string fileName)
    {
        if(!preLoadTexture2D.ContainsKey(fileName))
            return false;

        if(preLoadTexture2D[fileName] == null)
        {
            preLoadTexture2D.Remove(fileName);
            return false;
        }

        return true;
    }


    public static void AddPreLoadTexture2D(string fileName, UnityEngine.Texture2D texture)
    {
        // The Contains check also prunes a destroyed entry, so Add is reached only when the key is
        // absent and cannot throw on a duplicate key.
        if(ContainsPreLoadTexture2D(fileName))
        {
            preLoadTexture2D[fileName] = texture;
        }
        else
        {
            preLoadTexture2D.Add(fileName, texture);
        }
    }

    public static UnityEngine.Texture2D GetPreLoadTexture2D(string fileName)
    {
        // Returns null both for unknown names and for textures that have been destroyed.
        if(ContainsPreLoadTexture2D(fileName))
        {
            return preLoadTexture2D[fileName];
        }

        return null;
    }

    #endregion

    #region PrefabとCpkファイル

    /// <summary>
    /// 読み込み済Prefab
    /// </summary>
    public static IDictionary<string, UnityEngine.GameObject> preLoadPrefab = new Dictionary<string, UnityEngine.GameObject>();

    /// <summary>
    /// 読み込み済Cpkファイルのbyte[]
    /// </summary>
    public static IDictionary<string, byte[]> preLoadCpkFile = new Dictionary<string, byte[]>();

    #endregion

    #region AudioClip
    private static IDictionary<string, UnityEngine.AudioClip> _preLoadAudioClip = new Dictionary<string, UnityEngine.AudioClip>();
    private static IDictionary<string, UnityEngine.AudioClip> _preLoadStreamingAudioClip = new Dictionary<string, UnityEngine.AudioClip>();

    public static IDictionary<string, UnityEngine.AudioClip> preLoadAudioClip(bool isShortMusic = false)
    {
        // Passing true selects the streaming clip dictionary, and false selects the regular one.
        return isShortMusic ? _preLoadStreamingAudioClip : _preLoadAudioClip;
    }

    #endregion

    #region byte[]

    /// <summary>
    /// ロード済みのバイトデータ百花練キャッシュ
    /// Resourcesに置いたデータ等の
    /// </summary>
    public static IDictionary<string, byte[]> preLoadResourse = new Dictionary<string, byte[]>();

    /// <summary>
    /// Running total of the byte lengths currently cached, kept in step by Add and Remove and set
    /// back to zero in ResetPageCache.
    /// </summary>
    private static ulong preLoadResourseMemory = 0;

    public static void AddPreLoadResourse(string name, byte[] bytes)
    {
        //既にキャッシュされている場合はサイズを引く
        if(bytes == null)
        {
            // Null arrays are ignored, so neither the cache nor the total changes.
            return;
        }

        if(preLoadResourse.ContainsKey(name))
        {
            // Replacing a 100-byte entry with a 40-byte array subtracts 100 and then adds 40,
            // giving a net change of -60.
            preLoadResourseMemory -= (ulong)(preLoadResourse[name].Length);
            preLoadResourse[name] = bytes;
        }
        else
        {
            preLoadResourse.Add(name, bytes);
        }
        preLoadResourseMemory += (ulong)(bytes.Length);

    }

    public static void RemovePreLoadResourse(string name)
    {
        //既にキャッシュされている場合はサイズを引く
        if(preLoadResourse.ContainsKey(name))
        {
            // Unknown names are ignored, which leaves the total unchanged.
            preLoadResourseMemory -= (ulong)(preLoadResourse[name].Length);
            preLoadResourse.Remove(name);
        }
    }


    #endregion

    /// <summary>
    /// Clears caches that last for a single page; pass false to keep the loaded ACB files.
    /// </summary>
    public static void ResetPageCache(bool isRemoveAcb = true)
    {
        //ACBファイルを削除
        if (isRemoveAcb)
        {
            // Only files bound as TEMP are removed.
            AppMgrs.criAtom.RemoveAcbFiles(AppCriAtom.BIND_TYPE.TEMP);
        }

        // CPKファイルの削除
        AppMgrs.fileCri.RemoveCpkFile(CriFileManager.BIND_TYPE.TEMP);

        //プレロードPrefab
        preLoadPrefab = new Dictionary<string, UnityEngine.GameObject>();

        //プレロードCpkファイル
        preLoadCpkFile = new Dictionary<string, byte[]>();

        //AudioClip
        _preLoadAudioClip = new Dictionary<string, UnityEngine.AudioClip>();
        _preLoadStreamingAudioClip = new Dictionary<string, UnityEngine.AudioClip>();
        //リソース
        preLoadResourse = new Dictionary<string, byte[]>();
        // The byte total returns to zero together with the new resource dictionary.
        preLoadResourseMemory = 0;

        //テクスチャ削除及び新しいテクスチャキャッシュを作成
        foreach(KeyValuePair<string, UnityEngine.Texture2D> data in preLoadTexture2D)
        {
            // Textures are destroyed explicitly before their dictionary is replaced.
            if(data.Value != null)
            {
                UnityEngine.Object.Destroy(data.Value);
            }
        }
        preLoadTexture2D = new Dictionary<string, UnityEngine.Texture2D>();

        //AssetBundleを削除
        RemoveAllPreLoadAssetBundle();

        //AssetBundleの管理用を再度作成
        preLoadAssetBundle = new Dictionary<string, UnityEngine.AssetBundle>();

    }

    //byte[]等もある為、ガベコレ推奨
    public static CharaSynthesisData charaSynthesisData = new CharaSynthesisData();
    /// <summary>
    /// Neither ResetAppCache nor ResetPageCache touches these shared objects or
    /// ReadableChapterNumbers.
    /// </summary>
    public static StorySelectData storySelectData = new StorySelectData();
    //クエスト選択PowerパラメータのView共有
    public static readonly Dictionary<int, List<int>> ReadableChapterNumbers = new Dictionary<int, List<int>>();
}
