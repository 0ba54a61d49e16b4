/*
 * Plays overlapping clips by keeping a muted main source that loops a blank clip as a clock, while
 * each real clip runs on a sub OtoAudioSource taken from an OtoAudioSourcePool built in Awake.
 * Position queries add the number of blank-clip wraps, kept by _updateBlankLoopCount, to the
 * current sample position. Pause, Resume, Stop, skips, pitch, fades and state updates are
 * forwarded to the subs in use, and UpdateState returns finished subs to the pool. Awake must run
 * before any member that touches _pool.
 */
using System.Diagnostics;
using UnityEngine;
using System.Linq;
using Debug = UnityEngine.Debug;

/// @file   OtoPolyAudioSource.cs
/// @brief ポリオーディオソースのソースファイルです
/// @date   2015/04/04

/// @class OtoPolyAudioSource
/// @brief 重複再生可能 AudioSource
public class OtoPolyAudioSource : OtoAudioSource
{

	/// @brief コンストラクタ
	public OtoPolyAudioSource() {}

	// ---------------------------------------
	// Private Properties
	// ---------------------------------------
	protected OtoAudioSourcePool _pool;
	
	/// @brief サイレント用のオーディオクリップです
	protected AudioClip _blankClip
	{
		get
		{
			return OtoAudioUtil.DefaultBlankAudioClip;
		}
	}

	/// @brief ダミー用のオーディオクリップのループカウントです
	protected long _blankLoopCount;

	/// @brief 最後にサンプリングした時間
	protected int _lastTimeSamples;

	// ---------------------------------------
	// Properties
	// ---------------------------------------

	/// @brief 再生している楽曲
	public OtoAudioSource playingAudio;

	/// @brief 楽曲の再生終了時刻
	public double ClipEndTime
	{
		get
		{	
			// Gives the latest EndTime among the subs currently taken from the pool.
			return _pool.InUseObjects.Max(otoAudio => { return otoAudio.EndTime; } );
		}
	}
	
	/// @brief 再生時間
	public override long TimeSamples
	{
		get
		{
			long ret;
			if (IsPaused)
			{
				ret = InSamples(_pausedClipPosition);
			}
			else
			{
				// Wraps since the last read are counted first. For example, a 44100-sample blank
				// clip with a count of 3 and a position of 1000 gives 133300.
				_updateBlankLoopCount();
				ret = _blankLoopCount * _blankClip.samples + _audio.GetTimeSamples();
			}
			timeSampleDisp = (int)ret;
			return ret;
		}
	}

	/// @brief 再生時間（秒）を返します。
	public override double Time
	{
		get
		{
			double ret;
			if (IsPaused)
			{
				ret = _pausedClipPosition;
			}
			else
			{
				_updateBlankLoopCount();
				long timeSample = _blankLoopCount * _blankClip.samples + _audio.GetTimeSamples();
				ret = InSeconds(timeSample);
			}
			return ret;
		}
	}

	public long SubAudioTimeSamples
	{
		get
		{
			// Prefers the most recently started sub, then the first entry in the in-use list, and
			// falls back to the main clock.
			if (playingAudio != null)
			{
				return playingAudio.TimeSamples;
			}

			foreach (var otoAudio in _pool.InUseObjects)
			{
				return otoAudio.TimeSamples;
			}

			return TimeSamples;
		}
	}

	public bool SubAudioIsPlaying(double time)
	{
		if (playingAudio != null)
		{
			// Uses the same order as SubAudioTimeSamples and returns false when no sub is in use.
			return playingAudio.IsPlaying2(time);
		}

		foreach(var otoAudio in _pool.InUseObjects)
		{
			return otoAudio.IsPlaying(time);
		}

		return false;
	}

	/// @brief 他の OtoAudioSource のプロパティをこのインスタンスにコピーします.
	/// @param other プロパティのコピー元
	public virtual void CopyProperties(OtoPolyAudioSource other)
	{
		base.CopyProperties(other);
	}

	/// @brief 終了処理, 開放
	public override void Destruct()
	{
		base.Destruct();
		if (_pool != null)
		{
			_pool.Destruct();
			_pool = null;
		}
	}

	/// @name OtoAudioSource ライフサイクルメソッド
	/// @{

	public override void Initialize()
	{
		base.Initialize();
		// The main source carries only the blank clock clip, so it stays muted.
		_audio.mute = true;
		_lastTimeSamples = 0;
		_blankLoopCount = 0;
	}

	/// @brief 一時停止します.
	public override void Pause()
	{
		base.Pause();
		foreach(var otoAudio in _pool.InUseObjects)
		{
			otoAudio.Pause();
		}
	}

	/// @brief 再生していないときは0の配列を返す
	public override float[] GetAudioSpectr()
	{
		if (playingAudio != null)
		{
			return playingAudio.GetAudioSpectr();
		}

		// Returns zeros of length MusicOptionData.SpectorLength when no sub has been started.
		return new float[MusicOptionData.SpectorLength];
	}

	public override double Resume()
	{
		// _pausedAt is read before base.Resume runs. With 10.0 there and a result of 12.5, each
		// sub gets 12.5 and 2.5.
		double pauselength = _pausedAt;

		double ret = base.Resume();
		double pausedLengthToEnd = ret - pauselength;
		foreach (var otoAudio in _pool.InUseObjects)
		{
			otoAudio.Resume(ret, pausedLengthToEnd);
		}
		return ret;
	}

	public override void Stop()
	{
		foreach (var otoAudio in _pool.InUseObjects)
		{
			otoAudio.Stop();
		}
		base.Stop();
		double now = AudioSettings.dspTime;
		// Subs are stopped first, then the main source, and finished subs are then collected
		// against the current DSP time.
		_pool.CollectFinishedAudioSources(now);
	}

	/// @name 再生
	/// @brief オーディオクリップの再生
	/// @{

	public override void PlayClipDuring(double startTime, double endTime, AudioClip clip, double clipPosition = 0)
	{
		PlayClipDuringWithObserver(startTime, endTime, clip, clipPosition, null);
	}

	public virtual void PlayClipDuringWithObserver(double startTime, double endTime, AudioClip clip, double clipPosition, OtoAudioSource.AudioEventHandler observer)
	{
		OtoAudioSource player = _pool.Get();
		// The pool hands objects back inactive. The observer is attached before playback is
		// scheduled, and playingAudio tracks the latest sub started here.
		player.gameObject.SetActive(true);
		playingAudio = player;
		if (observer != null)
		{
			player.AudioEvent += observer;
		}
		player.PlayClipDuring(startTime, endTime, clip, clipPosition);		
	}

	/// @brief 音楽を再生開始/再開します。
	/// <para>
	/// 音楽を startTime から endTime まで、clipPosition から再生する。
	/// </para>
	/// <para>
	/// なお、音楽の実際の長さ(AudioClip.length)を超えて再生した場合、無音で再生される。
	/// </para>
	/// <para>
	/// [入力値]
	/// ・ startTime （秒）
	/// 　音楽を再生開始/再開する時刻。
	/// 　未来の値、過去の値、AudioSettings.dspTime のいずれでもよい。
	/// ・ endTime （秒）
	/// 　音楽を再生終了する時刻。
	/// 　未来の値、過去の値、AudioSettings.dspTime のいずれでもよい。
	/// ・ clipPosition （秒）
	/// 　音楽の再生を開始する位置（再生開始直後の音楽の再生位置）
	/// </para>
	public override void PlayDuring(double startTime, double endTime, double clipPosition)
	{
		double start = clipPosition;
		int numSample = _blankClip.samples;
		var numSec = InSeconds(numSample);
		// Maps clipPosition onto the looping blank clip. With a 2-second blank clip and
		// clipPosition 5.5, the loop count is 2 and playback starts 1.5 seconds in, which also
		// seeds _lastTimeSamples.
		_blankLoopCount = (long)System.Math.Floor(start/ numSec);
		var pos = start % numSec;
		var range = InSamples(pos);
		_lastTimeSamples = (int)range;

		_audio.enabled = true;
		// Looping keeps the clock running past the blank clip's end, and only the blank clip is
		// played by the main source.
		_audio.loop = true;
		base.PlayClipDuring(startTime, endTime, _blankClip, pos);
		InitialClipPosition = clipPosition;
	}

	public override void Play()
	{
		double clipPosition = 0.0f;
		double now = Now;
		double startTime = now;
		double endTime = NEVER_ENDS;
		PlayDuring(startTime, endTime, clipPosition);
	}

	/// @}

	/// @name コントロール
	/// @{

	/// @brief 再生サンプル位置を移動
	public override void SkipAudio(int timesample)
	{
		// Only the subs move, and the main clock keeps its position.
		foreach (var otoAudio in _pool.InUseObjects)
		{
			otoAudio.SkipAudio(timesample);
		}
	}

	/// @brief 再生位置を移動
	public override void SkipAudio(float time)
	{
		foreach (var otoAudio in _pool.InUseObjects)
		{
			otoAudio.SkipAudio(time);
		}
	}

	/// @brief リスタート
	public override void Restart()
	{
		foreach (var otoAudio in _pool.InUseObjects)
		{
			// Each sub is replayed from the main _startTime to EndTime at position 0, and the main
			// source is not restarted.
			otoAudio.PlayDuring(_startTime, EndTime, 0.0);
		}
	}

	/// @brief オーディオソースに適用するボリュームを更新します。
	public override void ApplyVolume()
	{
		AssertValidFadeFactor(FadeFactor);
		AssertValidVolume(Volume);

		// A sub's volume is this product times the sub's own fade. Volume 0.8 and fade 0.5 give
		// 0.4 here, and a sub fading at 0.5 gets 0.2; the sub's own Volume is only checked.
		float volume = Volume * FadeFactor;
		AssertValidVolume(volume);
		_audio.SetVolume(volume);
		foreach (var otoAudio in _pool.InUseObjects)
		{
			AssertValidFadeFactor(otoAudio.FadeFactor);
			AssertValidVolume(otoAudio.Volume);

			// メインの音量はサブに反映させる。
			float subVolume = volume * otoAudio.FadeFactor;
			AssertValidVolume(subVolume);
			otoAudio._audio.SetVolume(subVolume);
		}
	}

	public override void UpdateFader(double time)
	{
		base.UpdateFader(time);
		foreach (var otoAudio in _pool.InUseObjects)
		{
			otoAudio.UpdateFader(time);
		}
	}

	/// @brief オーディオステートを更新します。
	public override void UpdateAudioState(double time)
	{
		base.UpdateAudioState(time);
		foreach(var otoAudio in _pool.InUseObjects)
		{
			otoAudio.UpdateAudioState(time);
		}
	}

	/// @brief ループ回数を更新する.
	protected void _updateBlankLoopCount()
	{
		if (IsPaused)
		{
			return;
		}

		var timeSamples = _audio.GetTimeSamples();
		// A position below the previous read counts as one wrap, so reads must come within one
		// blank-clip length of each other for the count to stay exact.
		bool didLoopEnd = timeSamples < _lastTimeSamples;
		if (didLoopEnd)
		{
			_blankLoopCount++;
		}
		_lastTimeSamples = timeSamples;
	}

	/* OtoLoadableAPI */
	/// @brief オーディオソースのステートを更新します。
	/// <para>
	/// time が現在の時刻を超えていない情報に関して相対的にできます.
	/// この関数は update で呼ばれることを想定しています.
	/// </para>
	/// <para>
	/// update の呼び出し間隔以下の精度を持っています.
	/// そのため, 再生停止などの時刻が細かなものは，速度変化・シークなどの影響を受けやすくなります.
	/// </para>
	/// <para>
	/// [処理の概要]
	/// </para>
	/// <para>
	/// 実際の再生中の音楽がループしているかチェックします.
	/// フェーダーのフィニッシュ情報をチェックします.
	/// オーディオソース配列の中の再生終了情報をチェックします. 終了しているのであれば再生不能にします(再度スケジューリング可能になります).
	/// あらかじめスケジューリングしておいたボリューム情報を適応します.
	/// 指定の位置にシークなどを移動する速度を適応します.
	/// 停止を行います.
	/// スケジューリングしておいたスキップ情報を適応します.
	/// </para>
	/// <para>
	/// [注意点]
	///
	/// ・ 詳細度： 各オペレーションは update 文の精度に依存しています.
	/// </para>
	public override void UpdateState(double time)
	{
		// The clock is advanced before faders and states are updated, and finished subs are
		// collected last.
		_updateBlankLoopCount();
		
		UpdateFader(time);
		UpdateAudioState(time);
		_pool.CollectFinishedAudioSources(time);
	}

	/// @name OtoLoadableMonoBehaviourサブクラスライフサイクルメソッド
	/// @{

	/// @brief 初期化
	public override void Awake()
	{
		base.Awake();

		var protoObj = new GameObject("Sub OtoAudioSource");
		// Unity does not call Awake on components of an inactive GameObject, so the prototype's
		// Awake is called by hand below.
		protoObj.SetActive(false);
		protoObj.transform.parent = transform;

		OtoAudioSource proto = protoObj.AddComponent<OtoAudioSource>();
		proto.Awake();

		float volume = proto.Volume;
		bool isMuted = proto._audio.mute;
		bool isLooped = proto._audio.loop;
		proto.Stop();
		// CopyProperties overwrites the prototype's volume, mute and loop, so they are saved above
		// and restored here. The cleared clip is what pooled clones start with.
		proto.CopyProperties(this);
		proto.Volume = volume;
		proto._audio.mute = isMuted;
		proto._audio.loop = isLooped;
		proto._audio.playOnAwake = false;
		proto.PlayAutomatically = false;
		proto._audio.clip = null;

		int initialCapacity = 2;
		_pool = new OtoAudioSourcePool(proto, initialCapacity);
		_audio.SetClip(_blankClip);
	}


	/// @brief 外部の調整アンカーからボリューム変更
	public override void SetVolume(float volume)
	{
		this.Volume = volume;

		for (var i = 0; i < transform.childCount; i++)
		{
			// Subs taken from the pool are parented under this transform, as is the prototype, so
			// this also reaches subs that have already been returned.
			var child = transform.GetChild(i).GetComponent<OtoAudioSource>() ;
			if (child != null)
			{
				child.Volume = volume;
			}
		}
	}

	/// @brief 毎フレーム呼ばれる
	public override void Update()
	{
		base.Update();
	}
	/// @}

	/// @brief ピッチを再生中の全ての OtoAudioSource に適用する
	public override void ChangePitch(float value)
	{
		base.ChangePitch(value);
		foreach (var otoAudio in _pool.InUseObjects)
		{
			otoAudio.ChangePitch(value);
		}
	}
}
