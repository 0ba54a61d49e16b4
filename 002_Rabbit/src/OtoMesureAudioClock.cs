using UnityEngine;

/// <summary>
/// Unity の AudioSource（OtoPolyAudioSource）の再生位置を測る時計.
/// 時刻 = 音源の再生位置 + オフセット - レイテンシ.
/// AudioSource の位置は DSP バッファ単位でしか進まないので、再生中に位置が変わらないフレームでは
/// 1フレーム分（samplesPerFrame）進めて補い、位置が動いたらその値に合わせ直す（戻りはしない）.
/// ReloadSample takes the source position as it is, also backwards (after a skip).
/// </summary>
public class OtoMesureAudioClock : OtoClock
{
	protected OtoPolyAudioSource _source;
	protected int _latency;
	protected int _samplesPerFrame;
	protected bool _isDebugLog;

	protected long _offset;
	protected double _bgmStartAt = double.NaN;

	/// <summary>
	/// 最後に音源から読んだ再生位置.
	/// </summary>
	protected long _measured;
	/// <summary>
	/// 補間込みの音源の再生位置.
	/// </summary>
	protected long _position;
	protected int _lastFrame = -1;

	protected long _elapsedSamples;
	protected long _lastUpdate;
	protected bool _isRunning;
	protected bool _isPaused;

	public OtoMesureAudioClock(OtoPolyAudioSource source, int latency, int samplesPerFrame, bool isDebugLog)
	{
		_source = source;
		_latency = latency;
		_samplesPerFrame = samplesPerFrame;
		_isDebugLog = isDebugLog;
		_isRunning = true;
		ReloadSample();
	}

	public override int Frequency
	{
		get { return _source.Frequency; }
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
		get { return int.MaxValue; }
	}

	public override bool IsRunning
	{
		get { return _source != null && _isRunning; }
	}

	public override void Start()
	{
		_isRunning = true;
	}

	public override void Stop()
	{
		_isRunning = false;
	}

	public override void Reset()
	{
		_isRunning = false;
		_isPaused = false;
		_offset = 0;
		_elapsedSamples = 0;
		_lastUpdate = 0;
		_measured = 0;
		_position = 0;
	}

	/// <summary>
	/// ポーズ中は時刻を進めない.
	/// </summary>
	public override void Pause()
	{
		_isPaused = true;
	}

	/// <summary>
	/// The next Update takes the source position again as soon as it differs from the one read
	/// before the pause.
	/// </summary>
	public override void Resume()
	{
		_isPaused = false;
	}

	/// <summary>
	/// No frames pass while the application is paused, so nothing is extrapolated meanwhile.
	/// </summary>
	public override void OnApplicationPaused(bool isPaused)
	{
	}

	public override void Destroy()
	{
		_source = null;
	}

	public override void ReloadSample()
	{
		if (_source == null)
		{
			return;
		}
		_measured = _source.TimeSamples;
		_position = _measured;
		_lastFrame = Time.frameCount;
	}

	public override void SetBgmStartAt(double bgmStartAt)
	{
		_bgmStartAt = bgmStartAt;
	}

	public override void SetOffset(int offset)
	{
		_offset = offset;
	}

	public override void Update()
	{
		if (!IsRunning)
		{
			return;
		}
		_lastUpdate = _elapsedSamples;
		if (!_isPaused)
		{
			long measured = _source.TimeSamples;
			int frame = Time.frameCount;
			if (measured != _measured)
			{
				// The time never goes back: after running ahead, it waits for the source to catch
				// up.
				_measured = measured;
				_position = System.Math.Max(_position, measured);
			}
			else if (frame != _lastFrame && _source.IsPlaying(_source.Now))
			{
				// Only a source that is sounding is extrapolated, so the time stays put before a
				// scheduled start. Two Update calls in one frame advance the time only once.
				_position += _samplesPerFrame;
			}
			_lastFrame = frame;
		}
		_elapsedSamples = _position + _offset - _latency;
		if (_isDebugLog)
		{
			Debug.Log("OtoMesureAudioClock: measured=" + _measured + ", elapsed=" + _elapsedSamples + ", bgmStartAt=" + _bgmStartAt);
		}
	}
}
