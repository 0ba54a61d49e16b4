// Stand-in for CRI ADX2 (CriAtomSource): written from the game's callers, not from CRI's source.
// No sound: a playing source keeps its time (ms) on the engine's simulated Time. Play() reports Prep for the
// frame it was called in, then Playing. The cue sheets (ACB) the game binds are blank here, so nothing gives a
// cue's length: a cue is taken to be CueLengthMs (2 s) long and then reports PlayEnd (a voice, an SE, a jingle),
// except on a source set to loop (the BGM source, the rhythm game's slide loop), which replays it until Stop().
using UnityEngine;

public class CriAtomSource : MonoBehaviour
{
	public enum Status
	{
		Stop,
		Prep,
		Playing,
		PlayEnd,
		Error,
	}

	public string cueSheet = string.Empty;
	public string cueName = string.Empty;
	public bool playOnStart = false;
	public bool loop = false;
	public float volume = 1.0f;
	public bool androidUseLowLatencyVoicePool = false;
	/// <summary>Position (ms) in the cue at which the next Play starts.</summary>
	public int startTime = 0;
	/// <summary>Added to the position reported by time from the next Play on.</summary>
	public int timeOffset = 0;

	/// <summary>Length (ms) of every cue (see the top of this file).</summary>
	public const int CueLengthMs = 2000;

	Status state = Status.Stop;
	int playFrame;
	bool paused;
	float runningSince;
	double elapsedMs;
	long basePositionMs;
	int playTimeOffset;

	/// <summary>Playback state; Prep only in the frame Play was called.</summary>
	public Status status
	{
		get
		{
			if (state == Status.Prep && Time.frameCount != playFrame)
			{
				state = Status.Playing;
			}
			if (state == Status.Playing && !loop && Position() >= CueLengthMs)
			{
				state = Status.PlayEnd;
			}
			return state;
		}
	}

	/// <summary>Position in milliseconds: start position plus the simulated time played since Play (a cue that ended stays at its end).</summary>
	public long time
	{
		get
		{
			if (state == Status.Stop || state == Status.Error) { return 0; }
			long position = Position();
			if (status == Status.PlayEnd) { position = CueLengthMs; }
			return position + playTimeOffset;
		}
	}

	/// <summary>Position in the cue (ms): the start position plus the simulated time played since Play.</summary>
	long Position()
	{
		double ms = elapsedMs;
		if (!paused) { ms += (Time.time - runningSince) * 1000.0; }
		return basePositionMs + (long)System.Math.Floor(ms + 0.5);
	}

	void Start()
	{
		if (playOnStart && !string.IsNullOrEmpty(cueName))
		{
			Play();
		}
	}

	void Update()
	{
		// Moves Prep on to Playing in the next frame even when nobody reads status.
		Status s = status;
	}

	public CriAtomExPlayback Play()
	{
		state = Status.Prep;
		playFrame = Time.frameCount;
		paused = false;
		elapsedMs = 0;
		runningSince = Time.time;
		basePositionMs = startTime;
		playTimeOffset = timeOffset;
		return new CriAtomExPlayback(0);
	}

	public void Stop()
	{
		state = Status.Stop;
		paused = false;
		elapsedMs = 0;
	}

	public void Pause(bool sw)
	{
		if (sw == paused) { return; }
		if (sw)
		{
			elapsedMs += (Time.time - runningSince) * 1000.0;
			paused = true;
		}
		else
		{
			runningSince = Time.time;
			paused = false;
		}
	}

	void OnDestroy()
	{
		Stop();
	}
}
