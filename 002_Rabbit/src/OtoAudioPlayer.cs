/*
 * Plays a chart's background music through one OtoAudioSource and an OtoMesureAudioClock that
 * reads that source, and exposes the clock's elapsed sample count as `now`. InitMusicPlayer stores
 * the clip, event list and frame size, then builds a silent placeholder source and clock. StartBgm
 * schedules the clip on the DSP timeline, moves the chart start onto a frame boundary and gives
 * the clock its offset. It then starts AdjustBGM, which waits until `now` is no longer negative,
 * unmutes and sets bgmStarted. `now` only changes in StartBgm and UpdateBgmClock. Pause, Resume
 * and FadeOutBgm act on the source and the clock together.
 */
using UnityEngine;
using System.Collections;

public class OtoAudioPlayer
{
    private AudioClip clip;
    /// <summary>
    /// Supplies InitialTempo, which StartBgm uses to convert between beats, samples and seconds.
    /// </summary>
    private OtoEventList eventList;
    #region Properties

    /// <summary>
    /// Null between DeleteBgm and the next InitializeBgmAndClock.
    /// </summary>
    public OtoAudioSource bgmSource { get; private set; }

    public OtoClock bgmClock { get; private set; }

    /// <summary>
    /// Assigned only in StartBgm, so it stays null until music is first started.
    /// </summary>
    public OtoBeatClock beatClock { get; private set; }

    /// <summary>
    /// Set true by AdjustBGM after unmuting; only InitMusicPlayer sets it back to false.
    /// </summary>
    public bool bgmStarted { get; private set; }

    /// <summary>
    /// 現在時刻[sample]を返す
    /// </summary>
    public int now { get; private set; }

    //------------------------------

    private int samplesPerFrame;

    //------------------------------

    #endregion Properties

    //------------------------------

    #region InitializeAndDelete
    public void InitMusicPlayer(OtoEventList eventList, AudioClip clip, int samplesPerFrame)
    {
        this.clip = clip;
        this.eventList = eventList;
        this.samplesPerFrame = samplesPerFrame;
        bgmStarted = false;
        // InitializeBgmAndClock calls DeleteBgm itself, so a repeated initialization replaces any
        // earlier source and clock.
        InitializeBgmAndClock();
    }

    public void ResetMusicPlayer()
    {
        // Rebuilds a silent source and clock; bgmStarted and beatClock are left unchanged.
        DeleteBgm();
        InitializeBgmAndClock();
    }

    /// <summary>
    /// BGM再生終了。
    /// </summary>
    public void DeleteBgm()
    {
        // Pitch is reset while bgmSource still exists, because SetPitch does nothing once the
        // source is null.
        SetPitch(1f);
        if (bgmClock != null)
        {
            // The clock is stopped and destroyed before the source it reads from.
            bgmClock.Stop();
            bgmClock.Destroy();
            bgmClock = null;
        }
        if (bgmSource != null)
        {
            bgmSource.Destruct();
            bgmSource = null;
        }
    }

    public void SetPitch(float pitch)
    {
        if (bgmSource!=null)
        {
            // OtoAudioSource.Update applies this field once it differs from the last applied pitch
            // by more than 0.01. Setting timeScale as well ties game time to music speed: at pitch
            // 0.5, Time.deltaTime is halved.
            bgmSource.pitch = pitch;
            AppDebug.Log("SetPitch:"+pitch);
            Time.timeScale = pitch;
        }
    }
    #endregion InitializeAndDelete

    //------------------------------

    #region Volume

    public float volume
    {
        // The getter reads the source's stored Volume. The setter goes through SetVolume, which
        // does not write that stored value.
        get { return bgmSource.Volume; }
        set { bgmSource.SetVolume(value); }
    }

    #endregion Volume

    // -------------------------

    #region Is

    /// <summary>
    /// 指定時刻に音楽を再生中かどうか返す
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public bool IsPlaying(int time)
    {
        // Needs both the source's scheduled duration to cover the time and AdjustBGM to have
        // finished.
        return bgmSource.IsPlaying(time) && bgmStarted;
    }

    #endregion IsFunctions

    // -------------------------

    #region Apply
    public void Restart()
    {
        bgmSource.Restart();
        bgmClock.Update();
        bgmSource.Restart();
        bgmClock.Update();
    }

    public void Pause()
    {
        AppDebug.Log("----- Pause -----"+now);
        // Clearing the flag makes a pending IEResume coroutine skip its resume when its delay
        // ends.
        isResuming = false;
        bgmSource.Pause();
        bgmClock.Pause();
    }

    bool isResuming = false;
    public void Resume()
    {
        // Once playback is under way, resuming is delayed by a coroutine; before that, the source
        // and clock resume at once.
        if (bgmStarted && now > 0)
        {
            OtoGameRunner.Instance.StartCoroutine(IEResume());
        }
        else
        {
            bgmSource.Resume();
            bgmClock.Resume();
        }
    }

    IEnumerator IEResume()
    {
        isResuming = true;
        
        // PreResume runs immediately, and the actual resume happens after the delay.
        bgmClock.PreResume();


        const float delaySec = 0.2f;
        float time = 0;
        // Time.deltaTime is scaled by the timeScale that SetPitch sets. At pitch 0.5 the wait
        // lasts about 0.4 s of real time, and a timeScale of 0 keeps the loop from ending.
        while (time <= delaySec)
        {
            time += Time.deltaTime;
            yield return null;
        }

        if (isResuming)
        {
            bgmSource.Resume();
            bgmClock.Resume();
        }
    }

    /// <summary>
    /// アプリケーションの一時停止又は再開をハンドル

    /// </summary>
    /// <param name="isPaused">Is paused.</param>
    public void OnApplicationPaused(bool isPaused)
    {
        bgmClock.OnApplicationPaused(isPaused);
    }

    /// <summary>
    /// BGMを指定したタイミングでフェードアウトさせる
    /// </summary>
    /// <param name="fadeOutLength"></param>
    public void FadeOutBgm(float fadeOutLength)
    {
        // FadeOutLength must be set first because FadeOutFrom reads it to compute the new end
        // time. If the source is not playing at the current dspTime, FadeOutFrom stops it instead.
        bgmSource.FadeOutLength = fadeOutLength;
        bgmSource.FadeOutFrom(bgmSource.Now);
    }

    /// <summary>
    /// クロック更新
    /// </summary>
    /// <returns>現在の時刻サンプルを返す</returns>
    public int UpdateBgmClock()
    {
        // Stays 0 while no clock exists, for example after DeleteBgm.
        now = 0;
        if (bgmClock != null)
        {
            bgmClock.Update();
            now = (int)bgmClock.ElapsedSamples;
        }
        return now;
    }
    #endregion



    //------------------------------

    #region Start
    /// <summary>
    /// bgmのAudioSourceと、clockの初期化
    /// </summary>
    protected void InitializeBgmAndClock()
    {
        DeleteBgm();
        //AudioSourceを作ります
        bgmSource = OtoAudioUtil.CreatePolyAudioSource("BGM Source", 0f);
        //音量は消しておきます
        bgmSource.SetVolume(0);
        //今現在のオーディオエンジンの時刻を取得します

        double dspTime = AudioSettings.dspTime;
        //以下の引数は、開始タイミングと、停止タイミング(曲が終わったからフェードアウトした後の終了タイミング)ですが、
        //ここはプレイヤー開始直後なので取りあえずそれっぽく長い時間としておきます
        double start, end;
        // With CRI audio enabled, fixed start and end values are used, and StartBgm later
        // schedules nothing on this source.
        if(MusicOptionData.useCriAudio)
        {
            start = 8;
            end = 999;
        }
        else
        {
            start = dspTime + bgmSource.ShortDelay;
            end = OtoAudioSource.NEVER_ENDS;
        }

        bgmSource.PlayDuring(start, end, 0);

        int latencySpl = 0;//遅延サンプル

        Debug.Log("MakeBgmClock:"+ samplesPerFrame+":"+dspTime+":"+ bgmSource.ShortDelay);
        // `as` yields null if the created source is not an OtoPolyAudioSource.
        bgmClock = new OtoMesureAudioClock(bgmSource as OtoPolyAudioSource, latencySpl, samplesPerFrame, false);

        bgmClock.Update();
        bgmClock.Update();
    }

    public void StartBgm(double clipPosition, float onlineDurationInBeats)
    {
        // This overload schedules the start seven ShortDelay periods ahead.
        double shortDelay = bgmSource.ShortDelay*7;
        StartBgm(clipPosition, shortDelay, onlineDurationInBeats);
    }

    public void StartBgm(double clipPosition,double shortDelay , float onlineDurationInBeats )
    {
        double bgmStartAt = AudioSettings.dspTime + shortDelay;
        Debug.Log("StartBgm:"+clipPosition+":"+bgmStartAt+":"+bgmClock.Frequency);

        OtoEventList list = eventList;
        OtoTempo tempo = list.InitialTempo;
        // Used as a far-future end: converted to seconds, it becomes the clip's scheduled end.
        int timeInSamples = int.MaxValue;

        // Only when clipPosition is 0 or less is the online duration, converted to samples, added
        // to the chart start.
        bool isDemo = clipPosition <= 0;
        double durationInBeats = !isDemo ? 0 : onlineDurationInBeats;
        int onlineLatencyInSamples = (int)tempo.Beats2Samples(durationInBeats);
        //イベント開始時刻をサンプルで求める
        int bgmStart = (int)System.Math.Floor(bgmClock.Frequency * bgmStartAt);//曲が再生される時刻(曲開始時間)
        int eventStartSample = bgmStart + onlineLatencyInSamples; //譜面開始時間

        // Rounds up to the next multiple of samplesPerFrame, and an exact multiple moves a whole
        // frame. With 1024: 5000 % 1024 = 904, so 5000 becomes 5120, and 5120 becomes 6144.
        int samp = samplesPerFrame - eventStartSample % samplesPerFrame;
        eventStartSample += samp;

        double eventStartTime = tempo.Samples2Seconds(eventStartSample);//譜面開始時間[秒]
        double timeInSeconds = tempo.Samples2Seconds(timeInSamples);

        // Example at 48 kHz with clipPosition -0.1: floor(-4800) * 5 = -24000, so a latency of
        // 30000 is capped to 24000; the clip itself then starts at position 0.
        if (clipPosition < 0)
        {
            int skipSamples = (int)System.Math.Floor(bgmClock.Frequency * clipPosition) * 5;
            if (-skipSamples < onlineLatencyInSamples)
            {
                onlineLatencyInSamples = -skipSamples;
            }
            clipPosition = 0;
        }

        if (!MusicOptionData.useCriAudio)
        {
            bgmSource.PlayClipDuring(eventStartTime, timeInSeconds, clip, clipPosition);
            bgmClock.SetBgmStartAt(eventStartTime);
            // The clock offset is minus the gap between the chart start and the source's
            // StartTime, plus the clip position in samples. If the two starts are equal and
            // clipPosition is 2 s at 48 kHz, the offset is 96000.
            long delayOfStartTime = eventStartSample - bgmSource.InSamples(bgmSource.StartTime);
            //現在の再生位置(今現在曲が何サンプル目のところを再生しているか)を
            //OtoMesureAudioClockに知らせる処理。//0以外の時刻から再生すると、一度プロパティStartTimeの値を0で初期化してしまう。その暫定対応
            //現在のサンプルはAudioSourceにあるのでAudioSourceから値を取得する
            int concreteSample = (int)(-delayOfStartTime) + (int)bgmSource.InSamples(clipPosition);
            Debug.Log("concreteClock.SetOffset:" + concreteSample + "\n_bgmStartAt:" + eventStartSample + "\nbgmSource.StartTime:" + bgmSource.StartTime + "\nStartDelay:" + delayOfStartTime + "\nbgmStartAtSec" + eventStartTime + "\nclipPos:" + clipPosition);
            bgmClock.SetOffset(concreteSample);
        }

        //2回アップデートして、bgmClockを現在時刻である最新のものへ変更いたします
        bgmClock.Update();
        bgmClock.Update();

        // A new beat clock is built on every start from the clock and the initial tempo.
        beatClock = new OtoBeatClock(bgmClock, tempo);

        this.now = (int)bgmClock.ElapsedSamples;
        

        // StartBgm passes no callback, so AdjustBGM only unmutes and sets bgmStarted.
        OtoGameRunner.Instance.StartCoroutine(AdjustBGM());
    }

    public IEnumerator AdjustBGM(System.Action action = null)
    {
        bgmSource.SetVolume(0);
        //ここに調整用のループを回す。bgmClock=現在時刻で「現在時刻をclockMarginサンプルまで待つ」
        while (now < 0)
        {
            yield return null;
        }
        // The pause and resume pair makes the source reschedule itself from the current dspTime
        // plus ShortDelay.
        bgmSource.Pause();
        bgmClock.Pause();
        bgmSource.Resume();
        bgmClock.Resume();
        bgmSource.SetVolume(Cache.kvsOption.musicVolume);

        bgmStarted = true;//曲のプレイは始まっていますよ。
        if(action != null) action();
        yield return null;
    }

    #region MoviePlayer

    public void SkipBgm(int timeSapmle)
    {
        // SkipAudio ignores values of 0 or less; the clock then rereads its sample position.
        bgmSource.SkipAudio(timeSapmle);
        bgmClock.ReloadSample();
        bgmClock.Update();
    }
    #endregion



    #endregion Start
}
