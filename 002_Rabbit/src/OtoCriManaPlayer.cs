/*
 * Sets up a CRI Mana movie controller on this game object from inspector settings, and releases
 * the file binding on destroy. Unity runs Start as a coroutine that calls Initialize(true).
 * Initialize adds the controller disabled and points it at the movie, either through a file binder
 * for the external cache or files directory, or directly under StreamingAssets. It applies
 * playback and material options only if that step succeeded, then activates the object and enables
 * the controller. The bind ID and binder it creates stay in fields for OnDestroy to unbind and
 * dispose.
 */
using UnityEngine;
using System.Collections;

public class OtoCriManaPlayer : MonoBehaviour
{
    public enum BINDER_ROOT { TEMPORARY_CACHE_PATH, PERSISTENT_DATA_PATH, STREAMING_ASSETS }
    public BINDER_ROOT  binderRoot;
    public string       moviePath;
    public bool         playOnStart;
    public bool         loop;
    public Material     movieMaterial;
    public float        volume = 1.0f;
    public bool         additiveMode;

    public bool         flipTopBottom = true;
    public bool         flipLeftRight = true;

    protected bool _initialized = false;
    protected CriFsBinder _binder;
    protected uint _bindId;

    protected const uint _UNBOUND = 0u;

    public IEnumerator Initialize(bool postActivity)
    {
        // Awake clears this flag, so a second call on the same component returns at once.
        if (_initialized)
            yield break;

        bool ok = false;

        CriManaMovieController cri = gameObject.AddComponent<CriManaMovieController>();
        // Kept disabled until the file and options are set, so it cannot start playing before
        // configuration.
        cri.enabled = false;

        /*
         * バインダーはAndroidだとアセット外出力する時にしか使わない。StreamingAssetsに置いた場合は
         * 高速読み出しのためにassets.restoreを作るので、Androidはアセット外出力のみで使う。
         * 特に、CriFsBindRequestで生成したバインダーは"Can't find asset"のエラー回避のため、
         * cri.playerにPlayerの生成を任せるほうがいい。
         */
        CriMana.Player.SetMode mode = CriMana.Player.SetMode.New;

        CriFsBinder defaultDevice = null;

        _binder = new CriFsBinder();
        _bindId = _UNBOUND;

        string root = Application.streamingAssetsPath;

        if(binderRoot == BINDER_ROOT.TEMPORARY_CACHE_PATH)
        {
            root = AndroidPath.applicationExternalCachePath;
        }
        else if (binderRoot == BINDER_ROOT.PERSISTENT_DATA_PATH)
        {
            root = AndroidPath.applicationExternalFilePath;
        }

        switch (binderRoot)
        {
            case BINDER_ROOT.TEMPORARY_CACHE_PATH:
            case BINDER_ROOT.PERSISTENT_DATA_PATH:
                string fullPath = root + "/" + moviePath;
                if (_binder != null)
                {
                    var req = CriFsUtility.BindFile(_binder, fullPath);
                    yield return req.WaitForDone(this);

                    // Binding counts as successful only with no error and a nonzero ID; the ID is
                    // stored either way for OnDestroy.
                    ok = req.error == null && req.bindId != 0u;

                    _bindId = req.bindId;
                }

                if (ok)
                {
                    CriMana.Player.SetMode mode_ = CriMana.Player.SetMode.New;

                    ok = cri.player.SetFile(_binder, fullPath, mode_);
                }
                break;
            case BINDER_ROOT.STREAMING_ASSETS:
                // No binder here, and moviePath is relative to StreamingAssets.
                ok = cri.player.SetFile(defaultDevice, moviePath, mode);
                break;
        }

        /*
         * ---- 以下、プレイヤーへの登録オプション類 
         */
        if (ok)
        {
            cri.playOnStart = playOnStart;
            cri.loop = loop;
            cri.player.SetVolume(volume);
            // The texture scale and offset below are set on movieMaterial itself, so every user of
            // that material sees the flip.
            cri.material = movieMaterial;

            Vector2 offset = Vector2.zero;
            Vector2 scale = Vector2.one;
            // A scale of -1 with an offset of 1 on an axis flips the texture along it.
            if(flipTopBottom) { 
                scale.y = -1;
                offset.y = 1;
            }
            if (flipLeftRight) { 
                scale.x = -1;
                offset.x = 1;
            }
            cri.material.SetTextureScale("_MainTex", scale);
            cri.material.SetTextureOffset("_MainTex", offset);

            cri.additiveMode = additiveMode;
        }

        // Runs even when setup failed, so the object is activated per postActivity and the
        // controller enabled regardless.
        gameObject.SetActive(postActivity);
        cri.enabled = true;

        _initialized = true;
    }

    public void OnDestroy()
    {
        if (_bindId != _UNBOUND)
        {
            // Unbinding comes before disposing the binder that the ID belongs to.
            CriFsBinder.Unbind(_bindId);
            _bindId = _UNBOUND;
        }

        if (_binder != null)
        {
            _binder.Dispose();
            _binder = null;
        }
    }

    public void Awake()
    {
        _initialized = false;
    }

    public IEnumerator Start()
    {
        return Initialize(true);
    }
}
