/*
 * Wraps a Unity AudioSource and schedules it on the audio DSP clock. Each play is described by
 * StartTime and EndTime in AudioSettings.dspTime seconds, plus a clip offset. PlayClipDuring sets
 * the clip, its offset and the scheduled start and end. Pause stops the AudioSource but records
 * the dspTime and the clip position. Resume reschedules from Now plus ShortDelay and adds the
 * paused span to PrestartPausedTime or PausedTime, which shifts the times later reports use. Every
 * Update recomputes the fade factor, raises AudioEvent when the playing or finished state changes,
 * applies Volume times FadeFactor and pushes a changed pitch. NaN marks an unset time, and
 * Initialize restores that state.
 */
using UnityEngine;
using System;
using Debug = AppDebug;
[RequireComponent(typeof(AudioSource))]
public class OtoAudioSource : MonoBehaviour
{
    public int timeSampleDisp;//Debug用

    #region StaticDefinitions

    protected const long _MAX_SAMPLERATE = 192000;
    /// <summary>
    /// Far-future time used as the scheduled start and end while paused; Resume clamps end times to
    /// it.
    /// </summary>
    public const double NEVER_ENDS = 48038396025285.29;
    /// <summary>
    /// Unset times are NaN; IsValidTime and IsInvalidTime test for exactly that.
    /// </summary>
    protected const double _INVALID_TIME = double.NaN;
    protected const double _FREQUENCY = 48000.0;
    /// <summary>
    /// The instance conversion to seconds divides by 48 kHz, while InSamples multiplies by the clip's own
    /// frequency, so the two match only for 48 kHz clips.
    /// </summary>
    protected const double _INV_FREQUENCY = 1.0 / _FREQUENCY;
    #endregion

    //----------------------

    #region InstanceFields

    protected internal AudioSource _audio;
    /// <summary>
    /// The time argument is a dspTime in seconds.
    /// </summary>
    public delegate void AudioEventHandler(OtoAudioSource audio, double time);
    /// <summary>
    /// Raised by Pause, Resume, Stop and by state changes in UpdateAudioState; Destruct removes
    /// every handler.
    /// </summary>
    public event AudioEventHandler AudioEvent;
    /// <summary>
    /// Last seen values, so UpdateAudioState can raise events only when a value changes.
    /// </summary>
    protected bool _prevIsPlaying;
    protected bool _prevIsFinished;
    /// <summary>
    /// When true, OnEnable starts the whole clip from its beginning.
    /// </summary>
    public bool PlayAutomatically;
    /// <summary>
    /// Length in seconds measured from StartTime; a negative value fails HasValidDuration, which
    /// silences the fader.
    /// </summary>
    public double FadeInLength;
    public double FadeOutLength;
    [NonSerialized]
    public bool FadeInMute = false;   // do not fade in from volume 0
    protected float _volume;
    /// <summary>
    /// Kept between 0 and 1 by UpdateFader and multiplied into Volume by ApplyVolume.
    /// </summary>
    protected float _fadeFactor;
    protected double _startTime;
    protected double _endTime;
    /// <summary>
    /// Offset into the clip, in seconds, where the current play began; Resume keeps it across
    /// pauses.
    /// </summary>
    public double InitialClipPosition;
    protected double _startedAt;

    #endregion

    //----------------------

    #region Properties

    public float Volume
    {

        get { return _volume; }
        set { AssertValidVolume(value); _volume = value; }
    }

    public float FadeFactor
    {

        get { return _fadeFactor; }
        protected set { AssertValidFadeFactor(value); _fadeFactor = value; }
    }

    public double StartTime
    {

        get
        {
            return _startTime;
        }
        protected set
        {
            _startTime = value;
        }
    }

    public double EndTime
    {

        get
        {
            return _endTime;
        }
        protected set
        {
            _endTime = value;
        }
    }

    /// <summary>
    /// Total time paused before the clip made progress; Resume adds it to both the start and the
    /// end times.
    /// </summary>
    public double PrestartPausedTime
    {

        get;
        protected set;
    }

    public long PrestartPausedSamples
    {

        get
        {
            return InSamples(PrestartPausedTime);
        }
    }

    /// <summary>
    /// Total time paused after the clip made progress; Resume adds it to the end time only.
    /// </summary>
    public double PausedTime
    {

        get;
        protected set;
    }

    public long PausedSamples
    {

        get
        {
            return InSamples(PausedTime);
        }
    }

    #endregion

    //----------------------

    #region StaticMethods

    public long InSamples(double time)
    {
        // Uses the current clip's rate and rounds down: 1.5 s at 44100 Hz gives 66150, and
        // -0.00001 s gives -1.
        long samples = (long)Math.Floor((time * Frequency));
        return samples;
    }

    public static double InSeconds(AudioClip clip, long samples)
    {
        // The clip's own sample rate is used for the conversion.
        return (double)samples / clip.frequency;
    }

    public double InSeconds(long samples)
    {
        return (samples * _INV_FREQUENCY);
    }

    protected double _playLen(AudioClip clip, double clipPos)
    {
        // Remaining length from clipPos to the clip's end; an offset past the end gives a negative
        // length.
        double wholeTime = OtoAudioSource.InSeconds(clip, (long)clip.samples);
        double playLen = wholeTime - clipPos;
        return playLen;
    }

    public static bool IsInvalidTime(double time)
    {
        return double.IsNaN(time);
    }

    public static bool IsValidTime(double time)
    {
        return !double.IsNaN(time);
    }


    public static bool IsValidFactor(float factor)
    {
        return !float.IsNaN(factor)
            && new OtoUtil.RangeF(0f, 1f).Covers(factor);
    }


    public static void AssertValidTime(double time)
    {
    }

    public static void AssertValidVolume(float volume)
    {
    }

    public static void AssertValidFadeFactor(float factor)
    {
    }

    #endregion

    //----------------------

    #region InstanceMethods

    //--------

    #region TimeMethodsAndProperties

    public double Now
    {

        // The audio engine clock, not frame time; every schedule in this class uses this time
        // base.
        get { return AudioSettings.dspTime; }
    }

    public double ShortDelay
    {

        get
        {
            int expectSize;
            int unitCount;
            AudioSettings.GetDSPBufferSize(out expectSize, out unitCount);
            // Buffer length times (count + 1) samples: 1024 and 4 give 5120 samples, about 0.107 s
            // at the 48 kHz constant.
            long length = expectSize * (unitCount + 1);
            double delay = InSeconds(length);
            return delay;
        }
    }

    public virtual int Frequency
    {

        get
        {
            // Needs a clip assigned to the AudioSource, otherwise reading clip.frequency throws.
            AudioClip clip = _audio.GetClip();
            int frequency = clip.frequency;
            return frequency;
        }
    }

    public virtual long TimeSamples
    {

        get
        {
            long timeSamples;
            // While paused, the AudioSource has been rewound to 0, so the position saved by Pause
            // is reported instead.
            if (IsPaused)
            {
                timeSamples = InSamples(_pausedClipPosition);
            }
            else
            {
                timeSamples = (long)_audio.GetTimeSamples();
            }
            timeSampleDisp = (int)timeSamples;
            return timeSamples;
        }
    }
    //
    public virtual long TimeSamples2
    {

        get
        {
            long timeSamples;
            if (IsPaused)
            {
                timeSamples = InSamples(_pausedClipPosition);
            }
            else
            {
                // When not paused this returns the clip's total sample count, not the playback
                // position.
                timeSamples = (long)_audio.clip.samples;
            }
            timeSampleDisp = (int)timeSamples;
            return timeSamples;
        }
    }
    //
    public virtual double Time
    {

        get
        {
            double time;
            if (IsPaused)
            {
                time = _pausedClipPosition;
            }
            else
            {
               time = InSeconds(_audio.GetTimeSamples());
            }
            return time;
        }
    }

    public virtual bool HasDuration
    {

        get
        {
            // False while either time is NaN or when the start is not before the end.
            return IsValidTime(StartTime) && IsValidTime(EndTime)
                && StartTime < EndTime;
        }
    }

    public virtual float[] GetAudioSpectr()
    {
        // Filled with channel 0's output sample block; stays all zeros when no AudioSource is
        // cached.
        float[] result = new float[MusicOptionData.SpectorLength];
        if (_audio != null)
        {
            _audio.GetOutputData(result, 0);
            return result;
        }

        return result;
    }
    /// <value><c>true</c> if has valid duration; otherwise, <c>false</c>.</value>
    public bool HasValidDuration
    {

        get
        {
            bool hasValidFadeIn = 0 <= FadeInLength;
            bool hasValidFadeOut = 0 <= FadeOutLength;
            bool hasExtent = Duration.Extent > 0;
            return HasDuration && hasValidFadeIn && hasValidFadeOut
                && hasExtent;
        }
    }


    public virtual OtoUtil.RangeD Duration
    {

        get
        {
            return new OtoUtil.RangeD(StartTime, EndTime);
        }
    }

    public virtual OtoUtil.RangeD FadeInDuration
    {

        get
        {
            // With StartTime 10 and FadeInLength 2 the window is [10, 12].
            double min = StartTime + FadeInLength;
            return new OtoUtil.RangeD(StartTime, min);
        }
    }

    public virtual OtoUtil.RangeD FadeOutDuration
    {

        get
        {
            // With an end at NEVER_ENDS this window lies far in the future, so no fade-out takes
            // place.
            double max = EndTime - FadeOutLength;
            return new OtoUtil.RangeD(max, EndTime);
        }
    }

    #endregion

    //--------

    #region IsMethods

    
    public bool IsPlaying(double time)
    {
        return _audio.isPlaying && HasDuration && Duration.Covers(time);
    }

    public bool IsPlaying2 (double time)
    {
        return _audio.isPlaying && HasDuration;
    }

    public bool IsFinished(double time)
    {
        // True with no valid duration, or once the time is past the scheduled end.
        return !HasDuration || Duration.Max < time;
    }
    #endregion

    //--------

    #region CopyFunctions

    public static void CopyProperties(AudioSource dest, AudioSource src)
    {
        // Copies the settings field by field; the clip and volume are copied along with the 3D and
        // mixing settings.
        dest.playOnAwake = src.playOnAwake;
        dest.clip = src.clip;
        dest.volume = src.volume;
        dest.pitch = src.pitch;
        dest.loop = src.loop;
        dest.velocityUpdateMode = src.velocityUpdateMode;
        dest.spatialBlend = src.spatialBlend;
        dest.bypassEffects = src.bypassEffects;
        dest.dopplerLevel = src.dopplerLevel;
        dest.spread = src.spread;
        dest.priority = src.priority;
        dest.mute = src.mute;
        dest.minDistance = src.minDistance;
        dest.maxDistance = src.maxDistance;
        dest.panStereo = src.panStereo;
        dest.rolloffMode = src.rolloffMode;
    }


    public void CopyProperties(AudioSource other)
    {
        CopyProperties(GetComponent<AudioSource>(), other);
        // Also stores the other source's volume as this wrapper's Volume, which ApplyVolume uses
        // as its base.
        Volume = other.volume;
    }

    public virtual void CopyProperties(OtoAudioSource other)
    {
        // The schedule, pause state and FadeInMute are not copied.
        CopyProperties(GetComponent<AudioSource>(), other.GetComponent<AudioSource>());
        PlayAutomatically = other.PlayAutomatically;
        Volume = other.Volume;
        FadeInLength = other.FadeInLength;
        FadeOutLength = other.FadeOutLength;
    }
    #endregion

    //--------

    #region ApplyChanges

    public virtual void Destruct()
    {
        // Disabling runs OnDisable, which already stops the source and notifies handlers. The
        // handlers are then dropped, so the final Stop notifies no one.
        enabled = false;
        AudioEvent = null;
        Stop();
    }

    /// <summary>
    /// AudioSourceの初期化
    /// </summary>
    public virtual void Initialize()
    {
        // Returns to the unset state: times are NaN, pause totals are 0 and the fade factor is 1.
        _pausedAt = double.NaN;
        StartTime = double.NaN;
        EndTime = double.NaN;
        InitialClipPosition = 0;
        _pausedClipPosition = 0;
        _nonPausedStartTime = double.NaN;
        _nonPausedEndTime = double.NaN;
        PrestartPausedTime = 0;
        PausedTime = 0;
        FadeFactor = 1f;
        AssertValidVolume(Volume);
        // Pushes the unfaded Volume, and prePitch, the last pitch Update applied.
        _audio.SetVolume(Volume);
        _audio.pitch = prePitch;
    }
    #endregion

    //--------

    #region AudioEvents

    public bool HasAudioEventHandlers
    {
        get { return AudioEvent != null; }
    }

    protected void _notifyAudioEvent(double time)
    {
        if (HasAudioEventHandlers)
            AudioEvent(this, time);
    }
    #endregion

    #region Pause

    /// <summary>
    /// 一時停止用フィールド。NaNの場合は再生中。
    /// NaN以外ならポーズ中。
    /// </summary>
    protected double _pausedAt = double.NaN;

    /// <summary>
    /// _pausedClipPositionが0の場合はスタート時の一時停止。
    /// </summary>
    protected double _pausedClipPosition = 0;

    /// <summary>
    /// 一時停止しているかどうか
    /// </summary>

    public virtual bool IsPaused
    {

        // Paused exactly when _pausedAt holds a real time rather than NaN.
        get { return IsValidTime(_pausedAt); }
    }
    /// <summary>
    /// ポーズ時刻
    /// </summary>
    protected double _nonPausedStartTime = double.NaN;
    /// <summary>
    /// 本来のポーズ終了時刻
    /// </summary>
    protected double _nonPausedEndTime = double.NaN;

    /// <summary>
    /// Update applies this only when it differs from prePitch by more than 0.01, so going from 1.0
    /// to 1.005 is ignored.
    /// </summary>
    public float pitch = 1f;
    protected float prePitch = 1f;
    /// <summary>
    /// 一時停止
    /// </summary>
    public virtual void Pause()
    {
        Debug("Pause pre");
        bool isplaying = _audio.isPlaying;
        // The playing state and position are read before the source is stopped.
        long sampleTimePaused = TimeSamples;
        _audio.Stop();
        double pausedTime = Now;//ここでいうポーズ時刻はdspTime基準
        double clipPosition = InSeconds(sampleTimePaused);//ここでいうポーズ時刻は曲位置基準

        double elapsedTime = clipPosition - InitialClipPosition;//曲を何秒弾いたか。
        // If nothing played yet, the pause time is the current dspTime; otherwise it is computed
        // on the original schedule. For example, 100 + 0 + 5 + 2 = 107. Resume measures the pause
        // from this value.
        bool isPausedInPrestart = !isplaying || elapsedTime == 0;
        double restartTime = _nonPausedStartTime + PrestartPausedTime + elapsedTime + PausedTime;
        double pausedAt = isPausedInPrestart ? pausedTime : restartTime;
        Pause(pausedAt, clipPosition);
    }

    public virtual void Pause(double pausedAt, double clipPosition)
    {
        _pausedClipPosition = clipPosition;
        _pausedAt = pausedAt;//ポーズ時刻はdspTime基準
        // These calls reach the AudioSource directly, so _nonPausedStartTime and _nonPausedEndTime
        // keep the original schedule. EndTime set far ahead keeps IsFinished false while paused.
        _audio.SetScheduledEndTime(OtoAudioSource.NEVER_ENDS);
        _audio.SetScheduledStartTime(OtoAudioSource.NEVER_ENDS);
        _audio.Stop();
        _audio.SetTimeSamples(0);
        EndTime = OtoAudioSource.NEVER_ENDS;//鳴りやみ時刻を十分未来に
        _notifyAudioEvent(pausedAt);
        Debug("Pause post");
        AppDebug.Log("Pause:"+AudioSettings.dspTime);
    }

    /// <summary>
    /// ポーズから復帰する
    /// </summary>
    public virtual double Resume()
    {
        double shortDelay = ShortDelay;
        double restartTime = Now + shortDelay;
        // Pause length runs from the recorded pause time to the new start, so the scheduling delay
        // counts as paused time.
        double lastPausedTime = restartTime - _pausedAt;
        return Resume(restartTime, lastPausedTime);
    }

    public virtual double Resume(double restartTime,double lastPausedTime)
    {
        double clipPos = _pausedClipPosition - InitialClipPosition; //0 1 2 の場合0以上はポーズの場合
        // Progress past the initial offset means a mid-play pause; otherwise the pause counts as
        // before the start.
        if (clipPos > 0)//開始時の状態以外の場合
        {
            PausedTime += lastPausedTime;
        }
        else
        {
            PrestartPausedTime += lastPausedTime;
        }
        double startTime = _nonPausedStartTime + PrestartPausedTime;
        // Example: an original end of 200, with 1 s paused before the start and 3 s paused later,
        // gives 204.
        double endTime = _nonPausedEndTime + PrestartPausedTime + PausedTime;
        // An end pushed past NEVER_ENDS is clamped back to it. A NaN end fails both tests and
        // passes through unchanged.
        if (endTime > OtoAudioSource.NEVER_ENDS || endTime < _nonPausedEndTime)
        {
            endTime = OtoAudioSource.NEVER_ENDS;
        }


        // PlayDuring overwrites these fields, so they are saved and restored to keep the original
        // schedule as the base for later pauses.
        double iniClipPos = InitialClipPosition;
        double nonPausedStartTime = _nonPausedStartTime;
        double nonPausedEndTime = _nonPausedEndTime;

        AppDebug.Log("PlayDuring:"+restartTime + ":" + endTime + ":" + _pausedClipPosition);
        PlayDuring(restartTime, endTime, _pausedClipPosition);

        InitialClipPosition = iniClipPos;
        _nonPausedStartTime = nonPausedStartTime;
        _nonPausedEndTime = nonPausedEndTime;

        // StartTime becomes the shifted original start, not the restart time passed to PlayDuring.
        StartTime = startTime; //位置を戻す
        _pausedClipPosition = 0;
        _pausedAt = double.NaN; //ポーズ位置をキャンセル

        _notifyAudioEvent(restartTime);
        Debug("Resume post");
        return restartTime;
    }

    #endregion
    // -------------
    #region Method

    /// <summary>
    /// 停止して再生終了イベントを現在時刻で通知する
    /// </summary>
    public virtual void Stop()
    {
        // The stop time is captured before Initialize clears the state.
        double audioStopTime = Now;
        _audio.Stop();
        _audio.SetTimeSamples(0);
        Initialize();
        _notifyAudioEvent(audioStopTime);
    }
    //--------------

    #region SkipAudio

    /// <summary>
    /// 指定した時刻へスキップさせる
    /// </summary>
    /// <param name="timesample"></param>
    public virtual void SkipAudio(int timesample)
    {
        // Positions of 0 or less are ignored; StartTime and EndTime are not changed.
        if (_audio != null && timesample > 0)
        {
            _audio.timeSamples = timesample;
        }
    }

    public virtual void SkipAudio(float time)
    {
        if (_audio != null)
        {
            // Seeks in seconds with no range check.
            _audio.time = time;
        }
    }

    #endregion SkipAudio

    //--------------

    #region ScheduledStartTime

    public virtual void PlayScheduled(double time)
    {
        StartTime = time;
        // Also recorded as the unpaused base that Resume shifts from.
        _nonPausedStartTime = time;
        _audio.PlayScheduled(time);
    }

    public virtual void SetScheduledStartTime(double time)
    {
        StartTime = time;
        _nonPausedStartTime = time;
        _audio.SetScheduledStartTime(time);
    }

    public virtual void SetScheduledEndTime(double time)
    {
        EndTime = time;
        // Also recorded as the unpaused base end that Resume shifts from.
        _nonPausedEndTime = time;
        _audio.SetScheduledEndTime(time);
    }

    #endregion

    //-------------

    #region PlayMethods

    public virtual void PlayClipDuring(
        double startTime, double endTime, AudioClip clip, double clipPosition)
    {
        AppDebug.Log("PlayClipDuring:"+startTime+":"+Now);
        AssertValidTime(startTime);
        AssertValidTime(endTime);
        // The clip is set first because InSamples reads the current clip's rate.
        _audio.SetClip(clip);
        long start = InSamples(clipPosition);
        // Starting from a zero fade factor keeps the source silent until the fader runs after
        // scheduling.
        FadeFactor = 0f;//フェード係数初期化 要らないはず
        ApplyVolume();//同上
        InitialClipPosition = clipPosition;//開始位置を保存
        // The position is set before scheduling so playback begins at clipPosition.
        _audio.SetTimeSamples((int)start);//指定の時刻から鳴らす(0からスタートしない点で嬉しい)
        PlayScheduled(startTime);//開始時刻
        SetScheduledEndTime(endTime);//終了タイミング
        // Evaluated at the start time: with FadeInLength 0 the fade-in factor is 1, so the source
        // starts at full Volume.
        UpdateFader(startTime);//フェーダー処理更新
        ApplyVolume();//音量を現在の状態へ
        Debug("PlayClipDuring post");
    }

    public void PlayClipDuring(
        double startTime, double endTime, AudioClip clip, double clipPosition,
        float volume)
    {
        // Set first, so the ApplyVolume calls inside PlayClipDuring use it.
        Volume = volume;
        PlayClipDuring(startTime, endTime, clip, clipPosition);
    }

    /// <summary>
    /// clipを再生
    /// </summary>
    /// <param name="clip"></param>
    public void PlayClip(AudioClip clip)
    {
        double currentTime = Now;
        double startTime = currentTime;
        // The end comes from the clip length at the clip's own sample rate.
        double endTime = startTime + InSeconds(clip, (long)clip.samples);
        double clipPosition = 0.0;
        PlayClipDuring(startTime, endTime, clip, clipPosition);
    }

    /// <summary>
    /// ボリュームを指定してclipを再生
    /// </summary>
    /// <param name="clip"></param>
    /// <param name="volume"></param>
    public void PlayClip(AudioClip clip, float volume)
    {
        Volume = volume;
        PlayClip(clip);
    }

    public virtual void PlayDuring(double startTime, double endTime, double clipPosition)
    {
        // Reuses whatever clip the AudioSource currently holds.
        AudioClip clip = _audio.GetClip();
        PlayClipDuring(startTime, endTime, clip, clipPosition);
    }

    public void PlayDuring(
        double startTime, double endTime, AudioClip clip, double clipPosition,
        float volume)
    {
        Volume = volume;
        PlayClipDuring(startTime, endTime, clip, clipPosition);
    }

    public virtual void Play()
    {
        double clipPosition = 0;
        //------------
        double _playLength = _playLen(_audio.GetClip(), clipPosition);
        double currentTime = Now;
        double startTime = currentTime;
        double endTime = startTime + _playLength;
        PlayDuring(startTime, endTime, clipPosition);
    }

    #endregion
    //--------------

    #region FadeOutFrom

    public virtual void FadeOutFrom(double fadeOutFrom)
    {
        if (IsPlaying(fadeOutFrom))
        {
            // Example: fading from 50 with a length of 3 gives an end of 53. FadeOutDuration then
            // becomes [50, 53], so the fader ramps down over that span.
            double endTime = fadeOutFrom + FadeOutLength;
            SetScheduledEndTime(endTime);
        }
        else
        {
            // If the source is not playing at that time, it stops at once with no fade.
            Stop();
        }
    }

    #endregion

    //--------------

    #region SetVolume

    /// <summary>
    /// フェードはすべて無効化される。
    /// </summary>
    /// <param name="volume"></param>
    public virtual void SetVolume(float volume)
    {
        // Writes only the AudioSource volume. Volume and FadeFactor are untouched, so this class's
        // next ApplyVolume replaces the value with Volume times FadeFactor.
        _audio.SetVolume(volume);
    }

    public virtual void ApplyVolume()
    {
        AssertValidFadeFactor(FadeFactor);
        AssertValidVolume(Volume);
        // Example: a Volume of 0.8 and a fade factor of 0.5 give 0.4.
        float volume = Volume * FadeFactor;
        AssertValidVolume(volume);
        _audio.SetVolume(volume);
    }

    #endregion

    //--------------

    #region Update

    public virtual void UpdateFader(double time)
    {
        // Gives a factor of 0 outside the scheduled duration, when the time is NaN, or when
        // HasValidDuration fails.
        if (HasValidDuration && IsValidTime(time))
        {
            if (Duration.Covers(time))
            {
                OtoUtil.RangeD fadeIn = FadeInDuration;
                OtoUtil.RangeD fadeOut = FadeOutDuration;

                float factorIn = 1f;
                float factorOut = 1f;

                if (fadeIn.IsValid && fadeIn.Extent > 0 && time <= fadeIn.Max)
                {
                    factorIn = (float)fadeIn.Ratio(time);
                    factorIn = Mathf.Clamp01(factorIn);
                    // With FadeInMute set, the whole fade-in window is silent, then the volume
                    // jumps to full.
                    if (FadeInMute && factorIn < 1f)
                        factorIn = 0f;
                }
                if (fadeOut.IsValid && fadeOut.Extent > 0 && time >= fadeOut.Min)
                {
                    factorOut = (float)fadeOut.Ratio(time);
                    // Inverted, so the factor falls toward 0 as the end approaches.
                    factorOut = 1f - Mathf.Clamp01(factorOut);
                }
                AssertValidFadeFactor(factorIn);
                AssertValidFadeFactor(factorOut);
                // The two factors multiply: 0.5 and 0.8 give 0.4.
                FadeFactor = factorIn * factorOut;
                return;
            }
        }

        FadeFactor = 0;
    }

    public virtual void UpdateAudioState(double time)
    {
        bool isPlaying = _audio.isPlaying;
        bool isFinished = IsFinished(time);

        // Fires only on a change of either flag; the stored values update after handlers run.
        if (_prevIsPlaying != isPlaying ||
           _prevIsFinished != isFinished)
        {
            _notifyAudioEvent(time);
            _prevIsPlaying = isPlaying;
            _prevIsFinished = isFinished;
        }
    }

    public virtual void UpdateState(double time)
    {
        UpdateFader(time);
        UpdateAudioState(time);
    }
    #endregion
    // ------------

    #region Restart
    public virtual void Restart()
    {
        // Stop calls Initialize, which sets StartTime and EndTime to NaN, so they are saved
        // before the call.
        double startTime = StartTime;
        double endTime = EndTime;
        Stop();
        // Replays from clip offset 0 on the saved schedule, whatever the earlier offset was.
        PlayDuring( startTime, endTime, 0);
    }
    #endregion


    #region OnResetValue

    public virtual void Reset()
    {
        Initialize();
        // Volume is set after Initialize, so Initialize pushed the previous Volume to the
        // AudioSource.
        Volume = 1.0f;
    }
    #endregion

    //--------

    #region StandardMonobehaviourMethods

    public virtual void Awake()
    {
        // RequireComponent ensures the AudioSource exists on this object.
        _audio = GetComponent<AudioSource>();
        Volume = 1f;
        _prevIsPlaying = false;
        _prevIsFinished = false;
        Initialize();
    }

    public virtual void Start()
    {

    }

    public virtual void OnEnable()
    {
        if (PlayAutomatically)
        {
            Play();
        }
    }

    public virtual void OnDisable()
    {
        Stop();
    }

    public virtual void Update()
    {
        // Order matters: the fader sets FadeFactor, and ApplyVolume then uses it in the same
        // frame.
        double time = Now;
        UpdateState(time);
        ApplyVolume();

        if(Mathf.Abs(pitch - prePitch) > 0.01f)
        {
            ChangePitch(pitch);

            prePitch = pitch;
        }
    }

    public virtual void ChangePitch(float value)
    {
        if (_audio != null)
        {
            _audio.pitch = value;
        }
    }

    #endregion
    //--------

    #region Logger

    public string ToTimeDebugString(double time)
    {
        // Formats seconds and samples, for example "1.5/72000" for a 48 kHz clip.
        return time.ToString() + "/" + InSamples(time);
    }

    public virtual void Debug(string caller)
    {
    }
    #endregion

    #endregion

    #endregion InstanceMethods
}
