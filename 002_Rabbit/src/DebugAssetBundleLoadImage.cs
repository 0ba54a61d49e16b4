/*
 * Debug component driven by inspector flags: setting load loads fileName from the bundle at
 * bundlePath plus bundleName, either through the GameImageView or by reading the file into an
 * AssetBundle, and setting check runs the preload check. Each flag is reset in Update, so one set
 * triggers one run.
 */
using UnityEngine;
using System.Collections;

public class DebugAssetBundleLoadImage : MonoBehaviour {

	public UITexture texture;

    public GameImageView imageView;

	/// <summary>
	/// TEXTURE sets the UITexture, PREFAB loads the bundle without taking an asset, and IMAGE_VIEW
	/// goes through the GameImageView.
	/// </summary>
	public enum LOAD_TYPE
	{
        TEXTURE,
		PREFAB,
        IMAGE_VIEW,
	}

    public LOAD_TYPE loadType;

    public bool load = false;

    public bool check = false;

	public string bundlePath = "/Users/xxxxx/"; // ディレクトリ
     public string bundleName = "charaset"; // バンドル
     public string fileName = "chara_music_0013";  // ファイル名

     // Update is called once per frame
    void Update()
    {
        if (load)
        {
            // Cleared first so the next frame does not start a second load.
            load = false;
			if(loadType == LOAD_TYPE.IMAGE_VIEW){
				imageView.LoadImageAssetBundle(bundlePath + bundleName, fileName);
			}else{
            	StartCoroutine(TestLoadAssetBundle());
			}
        }

		if(check)
		{
			check = false;
			Cache.CheckPreLoadAssetBundle();
		}
    }

    IEnumerator TestLoadAssetBundle()
    {
        string filePath = bundlePath + bundleName;
        WWW www = new WWW("file://" + filePath);

		// The same key is checked before the download, after it and after the bundle is created;
		// time1 and time2 are logged on success.
		float time0 = TimeMeasurement.instance.CheckTime("assetbundleTest:" + filePath);

        yield return www;

		float time1 = TimeMeasurement.instance.CheckTime("assetbundleTest:" + filePath);

        if (string.IsNullOrEmpty(www.error))
        {
			TimeMeasurement.instance.CheckTime("assetbundleTest:" + filePath);
			// The bundle is created from the downloaded bytes asynchronously and polled once per
			// frame until done.
			AssetBundleCreateRequest createRequest = AssetBundle.LoadFromMemoryAsync(www.bytes);

			while(!createRequest.isDone) {
				yield return null;
			}

			AssetBundle bundle = createRequest.assetBundle;

			float time2 = TimeMeasurement.instance.CheckTime("assetbundleTest:" + filePath);

            switch (loadType)
            {
                case LOAD_TYPE.TEXTURE:
                    Texture2D tex = bundle.LoadAsset<Texture2D>(fileName);

                    texture.mainTexture = tex;

                    break;
                case LOAD_TYPE.PREFAB:

					break;
            }
            // Unload(false) frees the bundle but keeps loaded assets, so the texture stays on the
            // UITexture.
            bundle.Unload(false);

			AppDebug.Log("time1=" + time1 + ", time2=" + time2);
        }
        else
        {
            // On a download error nothing is loaded and only the error is logged.
            AppDebug.LogError("error:" + www.error);
        }
    }

}
