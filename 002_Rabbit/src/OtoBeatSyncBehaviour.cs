/*
 * Static helpers give subclasses the runner's clock, beat clock and tempo, all looked up through
 * OtoGameRunner.Instance on every access. They also convert between samples and seconds at the
 * runner's audio frequency.
 */
using UnityEngine;

/// <summary>
/// 演奏中の時計とテンポに合わせて動くコンポーネントの基底.
/// 時刻はサンプル単位（OtoGameRunner の時計）.
/// </summary>
public class OtoBeatSyncBehaviour : MonoBehaviour
{
	protected static OtoGameRunner _runner
	{
		get { return OtoGameRunner.Instance; }
	}

	protected static OtoBeatClock _beatClock
	{
		get { return _runner.BeatClock; }
	}

	protected static OtoTempo _tempo
	{
		get { return _beatClock.Tempo; }
	}

	/// <summary>
	/// 現在時刻[sample]. 時計がまだ無いときは 0.
	/// </summary>
	protected static int _now
	{
		get
		{
			OtoClock clock = _runner.Clock;
			// Truncates the elapsed sample count to int.
			return clock == null ? 0 : (int)clock.ElapsedSamples;
		}
	}

	protected static int _samplesPerFrame
	{
		get { return _runner.SamplesPerFrame; }
	}

	protected static double _invSamplesPerBeat
	{
		get { return _tempo.InvSamplesPerBeat; }
	}

	protected static int _inSamples(float seconds)
	{
		// Truncates toward zero, so 0.5 s at 48000 Hz gives 24000.
		return (int)(seconds * _runner.AudioFrequency);
	}

	protected static float _inSeconds(int samples)
	{
		return samples / (float)_runner.AudioFrequency;
	}

	public void Update()
	{
	}
}
