/// <summary>
/// 楽曲の再生位置をサンプル単位で刻む時計の基底.
/// Update() で現在時刻を取り込み、ElapsedSamples で読む.
/// </summary>
public abstract class OtoClock
{
	/// <summary>
	/// 1秒あたりのサンプル数.
	/// </summary>
	public abstract int Frequency { get; }

	/// <summary>
	/// 現在時刻[sample]（直近の Update 時点）.
	/// </summary>
	public abstract long ElapsedSamples { get; }

	/// <summary>
	/// ひとつ前の Update 時点の時刻[sample].
	/// </summary>
	public abstract long LastUpdate { get; }

	/// <summary>
	/// 時計が止まる時刻[sample].
	/// </summary>
	public abstract long EndsAt { get; }

	public abstract bool IsRunning { get; }

	public abstract void Start();

	public abstract void Stop();

	public abstract void Reset();

	public abstract void Pause();

	/// <summary>
	/// 遅延付きの再開の前に呼ばれる.
	/// </summary>
	public virtual void PreResume()
	{
	}

	public abstract void Resume();

	public abstract void OnApplicationPaused(bool isPaused);

	public abstract void Destroy();

	/// <summary>
	/// 音源の再生位置を読み直す（スキップ後など）.
	/// </summary>
	public abstract void ReloadSample();

	public abstract void Update();

	/// <summary>
	/// 譜面開始の時刻[秒]（AudioSettings.dspTime 基準）を知らせる.
	/// </summary>
	public virtual void SetBgmStartAt(double bgmStartAt)
	{
	}

	/// <summary>
	/// 音源の再生位置に足すオフセット[sample]を設定する.
	/// </summary>
	public virtual void SetOffset(int offset)
	{
	}
}
