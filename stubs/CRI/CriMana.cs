// Stand-in for CRI Sofdec2 (CriManaMovieController, CriMana.Player): written from the game's callers, not from
// CRI's source. No decoding or drawing: Prepare makes a player Ready at once; a started movie runs on the
// engine's simulated Time for a fixed stand-in length per file and then reports PlayEnd (never while looping).
using System.Collections.Generic;
using UnityEngine;

namespace CriMana
{
	public class Player
	{
		public enum Status
		{
			Stop,
			Dechead,
			WaitPrep,
			Prep,
			Ready,
			Playing,
			PlayEnd,
			Error,
			StopProcessing,
		}

		public enum SetMode
		{
			New,
			Append,
			AppendRepeatedly,
		}

		/// <summary>Simulated seconds one movie file plays for (the real length is in the file, not read here).</summary>
		public const float StandInSecondsPerFile = 3.0f;

		readonly List<string> files = new List<string>();
		Status state = Status.Stop;
		bool loop;
		bool paused;
		float runningSince;
		double elapsed;
		float volume = 1.0f;
		int seekFrame;

		internal bool ownerLoop;

		public Status status
		{
			get
			{
				if (state == Status.Playing && !loop && !ownerLoop && PlayedSeconds() >= files.Count * StandInSecondsPerFile)
				{
					state = Status.PlayEnd;
				}
				return state;
			}
		}

		internal List<string> Files { get { return files; } }

		double PlayedSeconds()
		{
			double s = elapsed;
			if (!paused) { s += Time.time - runningSince; }
			return s;
		}

		public bool SetFile(CriFsBinder binder, string moviePath)
		{
			return SetFile(binder, moviePath, SetMode.New);
		}

		public bool SetFile(CriFsBinder binder, string moviePath, SetMode setMode)
		{
			if (setMode == SetMode.New)
			{
				files.Clear();
			}
			if (string.IsNullOrEmpty(moviePath))
			{
				return false;
			}
			files.Add(moviePath);
			return true;
		}

		public void SetVolume(float volume)
		{
			this.volume = volume;
		}

		public void Loop(bool sw)
		{
			loop = sw;
		}

		public void SetSeekPosition(int frameNumber)
		{
			seekFrame = frameNumber;
		}

		public void Prepare()
		{
			if (state == Status.Playing) { return; }
			state = Status.Ready;
		}

		public void Start()
		{
			state = Status.Playing;
			paused = false;
			elapsed = 0;
			runningSince = Time.time;
		}

		public void Stop()
		{
			state = Status.Stop;
			paused = false;
			elapsed = 0;
		}

		public void Pause(bool sw)
		{
			if (sw == paused) { return; }
			if (sw)
			{
				elapsed += Time.time - runningSince;
				paused = true;
			}
			else
			{
				runningSince = Time.time;
				paused = false;
			}
		}

		public bool IsPaused()
		{
			return paused;
		}

		public void DisposeRendererResource()
		{
		}

		public void Dispose()
		{
			Stop();
			files.Clear();
		}
	}
}

public class CriManaMovieController : MonoBehaviour
{
	public string moviePath;
	public bool loop;
	public bool playOnStart;
	public bool additiveMode;
	public Material material;

	CriMana.Player moviePlayer;

	public CriMana.Player player
	{
		get
		{
			if (moviePlayer == null)
			{
				moviePlayer = new CriMana.Player();
			}
			moviePlayer.ownerLoop = loop;
			return moviePlayer;
		}
	}

	void Start()
	{
		if (playOnStart)
		{
			Play();
		}
	}

	public void Play()
	{
		CriMana.Player p = player;
		if (!string.IsNullOrEmpty(moviePath) && !p.Files.Contains(moviePath))
		{
			p.SetFile(null, moviePath, CriMana.Player.SetMode.New);
		}
		p.Start();
	}

	public void Stop()
	{
		player.Stop();
	}

	public void Pause(bool sw)
	{
		player.Pause(sw);
	}

	void OnDestroy()
	{
		if (moviePlayer != null)
		{
			moviePlayer.Dispose();
		}
	}
}
