/*
 * Adapts a CRI Atom source to the OtoAudioSource interface and keeps its own play position, in
 * milliseconds, in nowPlaying. CreateCriAudioSource builds the game object and calls
 * MakeAtomSource, which must run before any playback call because it sets _atomSource. PlayDuring
 * can schedule playback ahead of the clip position. Update then advances nowPlaying by frame time
 * until it reaches that position, starts the source, and afterwards copies the source's time each
 * frame. Pause stores the position in criClipPos so that Resume restarts from there.
 */
using UnityEngine;

public class OtoCriAudoSource : OtoAudioSource
{
    const float msec = 1000.0f;
    CriAtomSource _atomSource = null;

    public long nowPlaying;
    private long nowPlayingB;
    /// <summary>
    /// Clip position in milliseconds at which a scheduled start happens; nowPlaying below this
    /// means playback is still waiting.
    /// </summary>
    private long criStartTime;
    public long criClipPos { get; private set; }

    public enum PLAY_STATUS
    {
        STOP,
        PLAY,
        PAUSE,
    }
    public PLAY_STATUS playStatus = PLAY_STATUS.STOP;

    public bool isPlaying()
    {
        // False while a scheduled start is pending, even though playStatus is already PLAY.
        return playStatus == PLAY_STATUS.PLAY && !isWaitingStartTime;
    }

    bool isWaitingStartTime { get { return (criStartTime > nowPlaying); } }

    public override int Frequency
    {
        get { return 48000; }
    }

    public long TimeSample(int sampleRate)
    {
        // Converts the source's millisecond time to samples; 1500 ms at 48000 Hz is 1500 × 48 =
        // 72000.
        float sampleRatePerMs = sampleRate / msec;
        return (long)(_atomSource.time * sampleRatePerMs);
    }

    public override void Awake()
    {
        Volume = 1.0f;
        _prevIsPlaying = false;
        _prevIsFinished = false;
        Initialize();
    }

    public override void Initialize()
    {
        playStatus = PLAY_STATUS.STOP;
        nowPlaying = 0;
        criStartTime = 0;
        criClipPos = 0;
        FadeFactor = 1.0f;
    }

    public override void Start()
    {
    }

    public override void Play()
    {
        UnityEngine.Debug.Log("Play!!" + criClipPos);
        // Playback begins at criClipPos, which PlayDuring and Pause set; startTime takes an int.
        _atomSource.startTime = (int)criClipPos;
        _atomSource.Play();
    }

    public override void PlayDuring(double startTime, double endTime, double clipPosition)
    {
        // Seconds to milliseconds. Example: clipPosition 2.0 and startTime 0.5 give criClipPos
        // 2000 and nowPlaying 1500, so Play is held back until about 500 ms of frame time pass; a
        // startTime of 0 or less plays at once.
        criClipPos = (long)(clipPosition * 1000.0);
        criStartTime = criClipPos;

        nowPlaying = criClipPos - (long)(startTime * 1000.0);
        playStatus = PLAY_STATUS.PLAY;
        if (!isWaitingStartTime)
        {
            Play();
            nowPlayingB = 0;
        }
    }

    public override double Resume()
    {
        playStatus = PLAY_STATUS.PLAY;
        Play();
        // Returns the position in seconds as last stored in nowPlaying by Pause.
        return (nowPlaying / msec);
    }

    public override void Pause()
    {
        // The CRI source is stopped rather than paused, which is why the position is saved into
        // criClipPos for Play to restart from.
        nowPlaying = _atomSource.time;
        criClipPos = nowPlaying;
        _atomSource.Stop();
        playStatus = PLAY_STATUS.PAUSE;
    }

    public override void Stop()
    {
        _atomSource.Stop();
    }

    public override void SetVolume(float volume)
    {
        _atomSource.volume = volume;
    }

    public override void Destruct()
    {
    }

    public override void Update()
    {
        switch (playStatus)
        {
            case PLAY_STATUS.PLAY:
                if (isWaitingStartTime)
                {
                    // Frame time moves the position forward until it reaches criStartTime; Play is
                    // then issued within the same Update.
                    nowPlaying += (long)(UnityEngine.Time.deltaTime * msec);
                    if (!isWaitingStartTime)
                    {
                        Play();
                        nowPlayingB = 0;
                    }
                }
                else
                {
                    // Once playback has started, the source's own time replaces the frame-time
                    // count.
                    nowPlaying = _atomSource.time;
                    nowPlayingB += (long)(UnityEngine.Time.deltaTime * msec);
                }
                break;
            case PLAY_STATUS.PAUSE:
                break;
            default:
            case PLAY_STATUS.STOP:
                break;
        }
    }

    //-------------------------------------
    // Create
    //-------------------------------------
    public static OtoCriAudoSource CreateCriAudioSource(string cueSheet, string cueName, string basePath, float volume)
    {
        GameObject test = new GameObject("CRI_AudioSource");
        OtoCriAudoSource asource = test.AddComponent<OtoCriAudoSource>();
        asource.MakeAtomSource(cueSheet, cueName, basePath);
        // SetVolume uses _atomSource, so MakeAtomSource must come first.
        asource.SetVolume(volume);
        return asource;
    }

    public CriAtomSource MakeAtomSource(string cueSheetName, string cueName, string basePath)
    {
        // One CriAtom is needed in the scene; one is created only when none is found, and it is
        // parented to this object so it goes away with it.
        if (FindObjectOfType<CriAtom>() == null)
        {
            GameObject atom = new GameObject("atom");
            atom.AddComponent<CriAtom>();
            atom.transform.parent = transform;
        }

        GameObject objSource = new GameObject("atomSource");
        objSource.transform.parent = transform;

        var lp_atomSource = objSource.AddComponent<CriAtomSource>();

        {
            CriAtomAcfInfo.AcbInfo acb = null;

            acb = new CriAtomAcfInfo.AcbInfo(cueSheetName, 2, string.Empty, cueSheetName + ".acb",
                cueSheetName + ".awb",
                "b3633e99-90b6-4fd3-a1d5-b97bfc0d1ebb");
            if (!CriAtomAcfInfo.acfInfo.acbInfoList.Contains(acb))
            {
                CriAtomAcfInfo.acfInfo.acbInfoList.Add(acb);
            }
            acb.cueInfoList.Add(0, new CriAtomAcfInfo.CueInfo(cueName, 0, string.Empty));
            // The ACF is registered from the temp path and the cue sheet is loaded from basePath +
            // "cri_acb/", so basePath must end with a path separator.
            string tempAcfPath = APP_DEFINE.FILE.GetTempPathCriAcf();

            CriAtomEx.RegisterAcf(null, tempAcfPath);

            CriAtom.AddCueSheet(cueSheetName,
                basePath + "cri_acb/" + cueSheetName + ".acb",
                string.Empty,
                null);
        }
        {
            lp_atomSource.cueName = cueName;
        }

        _atomSource = lp_atomSource;
        return lp_atomSource;
    }
}
