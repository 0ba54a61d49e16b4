/*
 * Copies a file from a URL root into the app's external cache directory, the same root
 * OtoCriManaPlayer binds from for TEMPORARY_CACHE_PATH.
 */
using System.Collections;
using System.IO;
using UnityEngine;

public class OtoCriUtil
{
    public static IEnumerator Download(string srcRoot, string dataPath)
    {
        string destRoot = AndroidPath.applicationExternalCachePath;
        var destPath = destRoot + "/" + dataPath;
        var srcPath = srcRoot + "/" + dataPath;

        WWW www = new WWW(srcPath);

        yield return www;

        // A failed download writes nothing; the destination directory must already exist.
        if (string.IsNullOrEmpty(www.error))
        {
            File.WriteAllBytes(destPath, www.bytes);
        }
    }

    public static IEnumerator DownloadFromStreamingAssets(string dataPath)
    {
        var root = Application.streamingAssetsPath.Contains("://") ? Application.streamingAssetsPath : ("file://" + Application.streamingAssetsPath);
        return Download(root, dataPath);
    }
}
