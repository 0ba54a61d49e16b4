/*
 * Downloads audio bytes and turns them into an AudioClip by going through a temporary file.
 * OnSuccess writes Result to the file and loads it with WWW through AppMgrs.access.Load. It then
 * creates the clip and caches it only when isStreaming is false. After that it calls the callback,
 * disposes the WWW and deletes the file. The raw bytes stay in bytes for GetBytes.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Audioのアクセスクラス
/// </summary>
public class AudioAccess : ResourceAccess {

    /// <summary>
    /// Selects which preload dictionary Cache.preLoadAudioClip returns, and is passed as the stream
    /// argument of GetAudioClip.
    /// </summary>
    private bool            isStreaming;
    
    private System.Action<AudioAccess, AudioClip>   successAction;

    // Unload後も保持する
    private byte[]   bytes;

    /// <summary>
    /// コンストラクタ
    /// </summary>
    /// <param name="resourceType"></param>
    /// <param name="path"></param>
    /// <param name="successAction">StreamingOKの場合はnull</param>
    /// <param name="quitAction"></param>
    /// <param name="isStreaming"></param>
    public AudioAccess(APP_DEFINE.FILE.RESOURCE_TYPE resourceType, string path, System.Action<AudioAccess, AudioClip> successAction, System.Action<Access> quitAction, bool isStreaming = true)
    {
        this.SetPath(resourceType, path, false);
        this.successAction  = successAction;
        this.isStreaming    = isStreaming;
        //FPSで動かすのを考慮して、ポーズ時のアクセス中エラー(戻るボタン等)を回避
        this.AccessQuitAction = quitAction;

        //キャッシュになります
        this.isCache = true;
    }

    /// <summary>
    /// Defaults the resource type to MUSIC_CLIP.
    /// </summary>
    public AudioAccess(string path, System.Action<AudioAccess, AudioClip> successAction, System.Action<Access> quitAction, bool isStreaming = true) : this(APP_DEFINE.FILE.RESOURCE_TYPE.MUSIC_CLIP, path, successAction, quitAction, isStreaming){}

    
    /// <summary>
    /// プリロードで読み込まれているかどうか
    /// </summary>
    /// <returns></returns>
    protected override bool ReadFromCache()
    {
        return (Cache.preLoadAudioClip(isStreaming).ContainsKey(this.FileName)) ? true:false;
    }


    /// <summary>
    /// 成功時
    /// </summary>
    protected override void OnSuccess() {

		//AppData側でDOWNLOADだけ行うと一時的なコンテンツのローカルファイルから取得ができる
		if((successAction == null) &&  Cache.preLoadAudioClip(isStreaming).ContainsKey(this.FileName)) return ;
    
        // A download-only request without a callback stops before any temp file is written.
        if((successAction == null) && IsDownloadOnly) return ;

        if(Cache.preLoadAudioClip(isStreaming).ContainsKey(this.FileName)) {
            // Only non-streaming hits short-circuit; a streaming request always builds a fresh
            // clip from the downloaded bytes.
            if(isStreaming == false) {
                successAction(this, Cache.preLoadAudioClip(isStreaming)[this.FileName]);
                return;
            }
        }

        // 中身がfileのバイナリなので、WWWクラスで読み込む
        bytes = Result;

        // The file name sits under TEMP_PATH plus "temp/", so two requests for the same FileName
        // share one path.
        var tempPath = APP_DEFINE.FILE.TEMP_PATH + "temp/" + this.FileName;
        try{  
            UtilFile.MakeDirectory(tempPath);
            File.WriteAllBytes(tempPath, Result);
        }
        catch(Exception e){
            AppDebug.Log(e.Message, AppDebug.LogType.File);
            // A failure to write the file is logged to the File log and rethrown as AppException
            // FE21105, wrapping the original exception.
            throw new AppException(APP_DEFINE.ERROR.FE21105, e);
        }

        WWW www = new WWW("file://" + tempPath);

        // ロードまで行う
        AppMgrs.access.Load(www, () => {
            var clip = www.GetAudioClip(false, isStreaming);

            // The first non-streaming clip stored for a FileName stays in the cache; later loads
            // never replace it.
            if(!Cache.preLoadAudioClip(isStreaming).ContainsKey(this.FileName) && isStreaming == false) {
                Cache.preLoadAudioClip(isStreaming)[this.FileName] = clip;
            }

            if(successAction != null){
                successAction(this, clip);
            }

            // The WWW is disposed and the file deleted only after the callback has received the
            // clip.
            www.Dispose();
            File.Delete(tempPath);
        });
    }

    // ゲッタ
    public byte[] GetBytes() {
        // Returns null until OnSuccess reaches the temp-file path, and also after the early cache
        // or download-only returns.
        return bytes;
    }
}
