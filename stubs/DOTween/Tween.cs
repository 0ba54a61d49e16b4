// Stand-in for DOTween (Tween, Tweener, Sequence, TweenCallback, Ease): written from the game's callers, not
// from DOTween's source. No served package targets net35 with these types.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	/// <summary>Easing curves the game picks; tweeners default to OutQuad, sequences run linear.</summary>
	public enum Ease
	{
		Unset,
		Linear,
		OutQuad,
		InOutCubic,
		InQuart,
	}

	/// <summary>
	/// Something animated over time on the engine's loop. A tween plays by itself from the frame after it is made
	/// (Play is harmless), fires OnStart when it first runs, OnUpdate each step, OnComplete at its end and OnKill
	/// when killed; a finished tween is killed unless SetAutoKill(false). A tween put in a Sequence is driven by
	/// that sequence instead.
	/// </summary>
	public abstract class Tween
	{
		internal float duration;
		internal Ease ease;
		internal bool autoKill = true;
		internal bool playing = true;
		internal bool active = true;
		internal bool started;
		internal bool completed;
		internal float position;
		internal int createdFrame;
		internal Sequence parent;
		internal TweenCallback onStart;
		internal TweenCallback onUpdate;
		internal TweenCallback onComplete;
		internal TweenCallback onKill;

		internal Tween(Ease defaultEase)
		{
			ease = defaultEase;
			TweenRunner.Register(this);
		}

		/// <summary>Captures the start values when the tween first runs.</summary>
		internal abstract void Startup();

		/// <summary>Sets the animated values for a point of the tween's time line.</summary>
		internal abstract void Render(float time);

		/// <summary>Moves the tween to <paramref name="time"/> (clamped to its length) and fires its callbacks.</summary>
		internal void Goto(float time)
		{
			if (!active) return;
			if (!started)
			{
				started = true;
				Startup();
				if (onStart != null) onStart();
				if (!active) return;
			}
			position = time < 0 ? 0 : (time > duration ? duration : time);
			Render(position);
			if (!active) return;
			if (onUpdate != null) onUpdate();
			if (!active || completed || position < duration) return;
			completed = true;
			if (parent == null) playing = false;
			if (onComplete != null) onComplete();
			if (parent == null && autoKill) KillCore(false);
		}

		internal void KillCore(bool complete)
		{
			if (!active) return;
			if (complete && !completed) Goto(duration);
			if (!active) return;
			active = false;
			playing = false;
			Deactivate();
			TweenRunner.Unregister(this);
			if (onKill != null) onKill();
		}

		/// <summary>Kills what the tween drives (a sequence's children).</summary>
		internal virtual void Deactivate() { }

		internal float Eased(float t)
		{
			switch (ease)
			{
				case Ease.Linear:
				case Ease.Unset:
					return t;
				case Ease.OutQuad:
					return t * (2f - t);
				case Ease.InOutCubic:
					if (t < 0.5f) return 4f * t * t * t;
					var u = 2f - 2f * t;
					return 1f - u * u * u / 2f;
				case Ease.InQuart:
					return t * t * t * t;
				default:
					return t;
			}
		}

		/// <summary>The eased progress 0..1 at <paramref name="time"/>.</summary>
		internal float Progress(float time)
		{
			return duration > 0 ? Eased(time / duration) : 1f;
		}
	}

	/// <summary>A tween from the value a getter gives at start to an end value, written through a setter.</summary>
	public class Tweener : Tween
	{
		readonly Action startup;
		readonly Action<float> render;

		internal Tweener(float duration, Action startup, Action<float> render)
			: base(Ease.OutQuad)
		{
			this.duration = duration < 0 ? 0 : duration;
			this.startup = startup;
			this.render = render;
		}

		internal override void Startup()
		{
			if (startup != null) startup();
		}

		internal override void Render(float time)
		{
			render(Progress(time));
		}
	}

	/// <summary>
	/// A time line of tweens, intervals and callbacks. Append places after everything so far, Join at the place of
	/// the last appended or inserted item, Insert at a given time; AppendInterval and PrependInterval add waiting
	/// time at the end or the start.
	/// </summary>
	public sealed class Sequence : Tween
	{
		sealed class Item
		{
			public float start;
			public Tween tween;
			public TweenCallback callback;
			public bool fired;
		}

		readonly List<Item> items = new List<Item>();
		float lastInsert;

		internal Sequence()
			: base(Ease.Linear)
		{
		}

		internal void AddTween(float at, Tween t)
		{
			if (t == null || t.parent != null || !t.active) return;
			t.parent = this;
			t.playing = false;
			TweenRunner.Unregister(t);
			Add(new Item { start = at, tween = t }, at + t.duration);
		}

		internal void AddCallback(float at, TweenCallback callback)
		{
			Add(new Item { start = at, callback = callback }, at);
		}

		void Add(Item item, float end)
		{
			// Kept in time order; items at the same time keep the order they were added in.
			var i = items.Count;
			while (i > 0 && items[i - 1].start > item.start) i--;
			items.Insert(i, item);
			lastInsert = item.start;
			if (end > duration) duration = end;
		}

		internal void AddTweenAtEnd(Tween t) { AddTween(duration, t); }

		internal void AddTweenAtLastInsert(Tween t) { AddTween(lastInsert, t); }

		internal void AddIntervalAtEnd(float interval)
		{
			lastInsert = duration;
			duration += interval < 0 ? 0 : interval;
		}

		internal void AddIntervalAtStart(float interval)
		{
			if (interval < 0) interval = 0;
			foreach (var item in items) item.start += interval;
			lastInsert += interval;
			duration += interval;
		}

		internal override void Startup() { }

		internal override void Render(float time)
		{
			var t = Progress(time) * duration;
			foreach (var item in items.ToArray())
			{
				if (!active) return;
				if (t < item.start) break;
				if (item.callback != null)
				{
					if (item.fired) continue;
					item.fired = true;
					item.callback();
				}
				else if (item.tween.active && !item.tween.completed)
				{
					item.tween.Goto(t - item.start);
				}
			}
		}

		internal override void Deactivate()
		{
			foreach (var item in items)
			{
				if (item.tween == null || !item.tween.active) continue;
				item.tween.active = false;
				item.tween.Deactivate();
			}
		}
	}
}
