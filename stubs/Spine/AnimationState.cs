// Stand-in for the Spine runtime (AnimationStateData, AnimationState, TrackEntry): written from the game's callers,
// not from Spine's source. Tracks keep time (advanced by SkeletonAnimation on the engine loop) and fire the
// callbacks the game listens to: Start when an entry is set, End when it is replaced or cleared, Event for each
// event key passed, Complete each time a looping entry wraps or a one-shot entry reaches its end. An animation
// name the data lacks plays as an empty animation of StandInDuration seconds (placeholder assets hold none).
using System;
using System.Collections.Generic;

namespace Spine
{
	public class AnimationStateData
	{
		public SkeletonData SkeletonData { get; private set; }
		public float DefaultMix;
		readonly Dictionary<string, float> mixes = new Dictionary<string, float>();

		public AnimationStateData(SkeletonData skeletonData)
		{
			SkeletonData = skeletonData;
		}

		public void SetMix(string fromName, string toName, float duration)
		{
			mixes[fromName + "\n" + toName] = duration;
		}
	}

	public class TrackEntry
	{
		internal int trackIndex;
		internal float lastTime = -1;

		public Animation Animation { get; internal set; }
		public bool Loop;
		public float Time;
		public float TimeScale = 1;

		public event AnimationState.StartEndDelegate Start;
		public event AnimationState.StartEndDelegate End;
		public event AnimationState.EventDelegate Event;
		public event AnimationState.CompleteDelegate Complete;

		internal void OnStart(AnimationState state) { if (Start != null) { Start(state, trackIndex); } }
		internal void OnEnd(AnimationState state) { if (End != null) { End(state, trackIndex); } }
		internal void OnEvent(AnimationState state, Event e) { if (Event != null) { Event(state, trackIndex, e); } }
		internal void OnComplete(AnimationState state, int loopCount) { if (Complete != null) { Complete(state, trackIndex, loopCount); } }
	}

	public class AnimationState
	{
		public delegate void StartEndDelegate(AnimationState state, int trackIndex);
		public delegate void EventDelegate(AnimationState state, int trackIndex, Event e);
		public delegate void CompleteDelegate(AnimationState state, int trackIndex, int loopCount);

		/// <summary>Length in seconds of an animation the skeleton data does not hold.</summary>
		public const float StandInDuration = 1.0f;

		public AnimationStateData Data { get; private set; }
		public float TimeScale = 1;

		readonly List<TrackEntry> tracks = new List<TrackEntry>();
		readonly List<Event> fired = new List<Event>();

		public event StartEndDelegate Start;
		public event StartEndDelegate End;
		public event EventDelegate Event;
		public event CompleteDelegate Complete;

		public AnimationState(AnimationStateData data)
		{
			if (data == null) { throw new ArgumentNullException("data"); }
			Data = data;
		}

		public TrackEntry GetCurrent(int trackIndex)
		{
			return trackIndex < tracks.Count ? tracks[trackIndex] : null;
		}

		public TrackEntry SetAnimation(int trackIndex, string animationName, bool loop)
		{
			Animation animation = Data.SkeletonData.FindAnimation(animationName);
			if (animation == null)
			{
				animation = new Animation(animationName, StandInDuration);
				Data.SkeletonData.Animations.Add(animation);
			}
			return SetAnimation(trackIndex, animation, loop);
		}

		public TrackEntry SetAnimation(int trackIndex, Animation animation, bool loop)
		{
			if (animation == null) { throw new ArgumentNullException("animation"); }
			TrackEntry entry = new TrackEntry();
			entry.trackIndex = trackIndex;
			entry.Animation = animation;
			entry.Loop = loop;
			SetCurrent(trackIndex, entry);
			return entry;
		}

		void SetCurrent(int index, TrackEntry entry)
		{
			while (tracks.Count <= index) { tracks.Add(null); }
			TrackEntry current = tracks[index];
			if (current != null)
			{
				current.OnEnd(this);
				if (End != null) { End(this, index); }
			}
			tracks[index] = entry;
			entry.OnStart(this);
			if (Start != null) { Start(this, index); }
		}

		public void ClearTracks()
		{
			for (int i = 0; i < tracks.Count; i++)
			{
				ClearTrack(i);
			}
			tracks.Clear();
		}

		public void ClearTrack(int trackIndex)
		{
			if (trackIndex >= tracks.Count) { return; }
			TrackEntry current = tracks[trackIndex];
			if (current == null) { return; }
			tracks[trackIndex] = null;
			current.OnEnd(this);
			if (End != null) { End(this, trackIndex); }
		}

		/// <summary>Advances every track by delta seconds and fires Event/Complete for what was passed.</summary>
		public void Update(float delta)
		{
			delta *= TimeScale;
			for (int i = 0; i < tracks.Count; i++)
			{
				TrackEntry entry = tracks[i];
				if (entry == null) { continue; }
				float last = entry.Time;
				float from = entry.lastTime < 0 ? -1 : last;
				entry.Time = last + delta * entry.TimeScale;
				entry.lastTime = last;
				Fire(i, entry, from, entry.Time);
			}
		}

		void Fire(int index, TrackEntry entry, float from, float to)
		{
			float duration = entry.Animation.Duration;
			fired.Clear();
			int completeCount = 0;
			bool complete = false;
			if (entry.Loop && duration > 0)
			{
				int firstCycle = from < 0 ? 0 : (int)Math.Floor(from / duration);
				int lastCycle = (int)Math.Floor(to / duration);
				for (int cycle = firstCycle; cycle <= lastCycle; cycle++)
				{
					float offset = cycle * duration;
					entry.Animation.CollectEvents(from - offset, Math.Min(to - offset, duration), fired);
				}
				if (lastCycle > firstCycle)
				{
					complete = true;
					completeCount = lastCycle;
				}
			}
			else
			{
				entry.Animation.CollectEvents(from, Math.Min(to, duration), fired);
				if (from < duration && to >= duration)
				{
					complete = true;
					completeCount = 1;
				}
			}
			// The handlers may replace or clear this track; the events already collected still go out.
			List<Event> events = new List<Event>(fired);
			foreach (Event e in events)
			{
				entry.OnEvent(this, e);
				if (Event != null) { Event(this, index, e); }
			}
			if (complete)
			{
				entry.OnComplete(this, completeCount);
				if (Complete != null) { Complete(this, index, completeCount); }
			}
		}

		public void Apply(Skeleton skeleton)
		{
		}
	}
}
