/*
 * Supplies a sample-based clock from an OtoCriAudoSource's millisecond play position and smooths
 * frames where that position does not advance. Update must run every frame. It reads nowPlaying
 * and keeps a running average of the per-frame change. It extrapolates with that average while the
 * position stands still, and blends the estimate with the real value once it moves again. The
 * result times 48 is ElapsedSamples, with the previous frame's value kept in LastUpdate.
 */
using UnityEngine;

public class OtoCriAudioClock : OtoClock
{
    protected OtoCriAudoSource _atomSource;
    protected CriAtomExPlayback _context;
    protected int _offset;

    private int _frequency;

    private long _nowTime;
    private long _preTime;
    private long _elapsedSamples;
    private long _lastUpdate;
    private int _endsAt;
    protected bool _isRunning;

    public OtoCriAudioClock(OtoCriAudoSource atomSource, int offset, int samplesPerFrame)
    {
        _isRunning = true;
        // 48 samples per millisecond, matching the 48000 Hz that OtoCriAudoSource.Frequency
        // reports; Update multiplies milliseconds by this.
        _frequency = 48;
        _atomSource = atomSource;
        _offset = offset;
        Debug.Log("samplesPerFrame:" + samplesPerFrame);
        _endsAt = int.MaxValue;
    }

    public override int Frequency
    {
        get { return _frequency; }
    }

    public override long ElapsedSamples
    {
        get { return _elapsedSamples; }
    }

    public override long LastUpdate
    {
        get { return _lastUpdate; }
    }

    public override long EndsAt
    {
        get { return _endsAt; }
    }

    public override bool IsRunning
    {
        get
        {
            // Uses Unity's object truth test, so once Destroy clears the source or its object is
            // destroyed, the clock reports not running.
            return (_atomSource) && _isRunning;
        }
    }

    public override void Pause()
    {
    }

    public override void Resume()
    {
    }

    public override void OnApplicationPaused(bool isPaused)
    {
    }

    public override void Destroy()
    {
        _atomSource = null;
    }

    public override void Start()
    {
        _isRunning = true;
    }

    public override void Stop()
    {
        // Needs _atomSource, so this must be called before Destroy; Reset below has the same
        // requirement.
        _isRunning = false;
        _atomSource.Stop();
    }

    public override void Reset()
    {
        _isRunning = false;
        _atomSource.Stop();
    }

    public override void ReloadSample()
    {
        _elapsedSamples = _atomSource.TimeSamples;
    }

    public override void Update()
    {
        // Nothing changes while the source waits for a scheduled start, since isPlaying is false
        // then.
        if (IsRunning && _atomSource.isPlaying())
        {
            _preTime = _nowTime;
            _lastUpdate = _elapsedSamples;
            _nowTime = _atomSource.nowPlaying;
            // Per-frame change in milliseconds; the average includes zero changes and stops
            // updating after about ten million frames.
            long nowPlaying = _nowTime - _preTime;
            if (delayCount <= 9999999)
            {
                delaySum += nowPlaying;
                delayCount++;
                delayAveg = delaySum / delayCount;
            }
            long nowTime;
            // Example with delayAveg at 16: if nowPlaying stays 1000, useDelayTime becomes 16 and
            // nowTime 1016, giving 48768 samples; if it then reaches 1040, the prediction is 1000
            // + 16 + 16 = 1032 and nowTime is (1040 + 1032) / 2 = 1036.
            if (nowPlaying == 0)
            {
                useDelayTime += delayAveg;
                nowTime = useDelayTime + _nowTime;
            }
            else
            {
                long playTime = _preTime + useDelayTime + delayAveg;
                nowTime = (_nowTime + playTime) / 2;
                useDelayTime = 0;
            }
            _elapsedSamples = nowTime * _frequency;
        }
    }

    long useDelayTime;
    long delayAveg;
    long delaySum;
    int delayCount;
}
