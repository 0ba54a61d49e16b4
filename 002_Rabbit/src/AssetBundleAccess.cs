/*
 * Downloads an asset bundle and hands a loaded AssetBundle to the caller, using a preload cache
 * keyed by FileName. ReadFromCache reports a hit in that cache. OnSuccess may return early, may
 * pass back the cached bundle, or may start LoadCoroutine. LoadCoroutine builds the bundle from
 * the downloaded bytes in Result, stores it in the cache and then invokes the callback.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// アセットバンドルのアクセスクラス
/// </summary>
public class AssetBundleAccess : ResourceAccess {

    private System.Action<AssetBundleAccess, AssetBundle>   successAction;
    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="path"></param>
    /// <param name="successAction"></param>
    /// <param name="quitAction"></param>
    public AssetBundleAccess(string path, System.Action<AssetBundleAccess, AssetBundle> successAction,System.Action<Access>quitAction) {
        this.SetPath(APP_DEFINE.FILE.RESOURCE_TYPE.UNITY_ASSET, path, false);

        this.successAction      = successAction;
        this.AccessQuitAction   = quitAction;
    }

    /// <summary>
    /// プリロードで読み込まれているかどうか
    /// </summary>
    /// <returns></returns>
    protected override bool ReadFromCache()
    {
        return (Cache.ContainsPreLoadAssetBundle(this.FileName)) ? true:false;
    }
    /// <summary>
    /// 成功
    /// </summary>
    protected override void OnSuccess() {

        // With no callback and a cached bundle there is nothing left to do, and returning here
        // keeps the null callback from being invoked.
        if((successAction == null) && Cache.ContainsPreLoadAssetBundle(this.FileName)) return ;
    
        // A download-only request without a callback keeps the bytes but never builds a bundle.
        if((successAction == null) && this.IsDownloadOnly) return ;

        // A cache hit reuses the stored bundle instead of loading a second copy from the same
        // bytes.
        if(Cache.ContainsPreLoadAssetBundle(this.FileName)) {
            successAction(this, Cache.GetPreLoadAssetBundle(this.FileName));
            return;
        }

        // If there is no callback and the request is not download-only, the code still reaches
        // this point and loads the bundle just to fill the cache.
        AppMgrs.scene.StartCoroutine(LoadCoroutine());
    }

    IEnumerator LoadCoroutine() {
        var timekey = "Assetbundle.Load" + this.FileName;

        // CheckTime is called with the same key before and after the load, and the second result
        // is logged as the load time.
        TimeMeasurement.instance.CheckTime(timekey);
        AssetBundleCreateRequest load = AssetBundle.LoadFromMemoryAsync(this.Result);
        while(!load.isDone) {
            yield return null;
        }
        AppDebug.Log("Load.Time=" + TimeMeasurement.instance.CheckTime(timekey));

        // The bundle is cached before the callback runs, so later accesses to the same FileName
        // take the cache branch above.
        Cache.AddPreLoadAssetBundle(this.FileName, load.assetBundle);
                
        //成功時アクション
        if(successAction != null){
            successAction(this, load.assetBundle);
        }
    }
}
