/// <summary>
/// 時計とテンポを組にして、経過時刻を拍数で返す.
/// </summary>
public class OtoBeatClock
{
	public OtoClock Clock { get; protected set; }

	public OtoTempo Tempo { get; protected set; }

	public OtoBeatClock(OtoClock clock, OtoTempo tempo)
	{
		Clock = clock;
		Tempo = tempo;
	}

	/// <summary>
	/// 経過拍数. Example: 36000 samples at 24000 samples per beat gives 1.5.
	/// </summary>
	public double CountedBeats
	{
		get { return Clock.ElapsedSamples * Tempo.InvSamplesPerBeat; }
	}
}
