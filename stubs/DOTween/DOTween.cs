// Stand-in for DOTween (DOTween, DOVirtual, the settings/control extensions and the shortcut extensions the
// game calls): written from the game's callers, not from DOTween's source. No served package targets net35 with
// these types.
using System;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using UnityEngine;

namespace DG.Tweening
{
	public enum PathType
	{
		Linear,
	}

	public enum PathMode
	{
		Full3D,
	}

	public enum RotateMode
	{
		/// <summary>Each axis takes the shorter way round.</summary>
		Fast,
		/// <summary>The angles go literally from start to end, past 360.</summary>
		FastBeyond360,
	}

	public static class DOTween
	{
		/// <summary>A new empty sequence.</summary>
		public static Sequence Sequence()
		{
			return new Sequence();
		}

		/// <summary>Tweens a float from the getter's value at start to <paramref name="endValue"/>.</summary>
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			var from = 0f;
			return new Tweener(duration, () => from = getter(), p => setter(from + (endValue - from) * p));
		}

		/// <summary>Tweens only the alpha of a color; the other channels are read fresh at each step.</summary>
		public static Tweener ToAlpha(DOGetter<Color> getter, DOSetter<Color> setter, float endValue, float duration)
		{
			var from = 0f;
			return new Tweener(duration, () => from = getter().a, p =>
			{
				var c = getter();
				c.a = from + (endValue - from) * p;
				setter(c);
			});
		}

		/// <summary>Sends every tween not inside a sequence to its end, firing the callbacks on the way.</summary>
		public static int CompleteAll(bool withCallbacks = false)
		{
			var count = 0;
			foreach (var t in TweenRunner.Roots())
			{
				if (!t.active || t.completed) continue;
				TweenCallback onStart = t.onStart, onUpdate = t.onUpdate, onComplete = t.onComplete;
				if (!withCallbacks)
				{
					t.onStart = null;
					t.onUpdate = null;
					t.onComplete = null;
				}
				t.Goto(t.duration);
				t.onStart = onStart;
				t.onUpdate = onUpdate;
				t.onComplete = onComplete;
				count++;
			}
			return count;
		}
	}

	public static class DOVirtual
	{
		/// <summary>Calls <paramref name="callback"/> after <paramref name="delay"/> seconds of game time (the
		/// stand-in's frames have no separate unscaled time, so <paramref name="ignoreTimeScale"/> changes nothing).</summary>
		public static Tween DelayedCall(float delay, TweenCallback callback, bool ignoreTimeScale = true)
		{
			var s = new Sequence();
			s.AddIntervalAtEnd(delay);
			s.AddCallback(s.duration, callback);
			return s;
		}
	}

	/// <summary>Settings of tweens and the building of sequences.</summary>
	public static class TweenSettingsExtensions
	{
		public static T SetEase<T>(this T t, Ease ease) where T : Tween
		{
			t.ease = ease;
			return t;
		}

		public static T SetAutoKill<T>(this T t) where T : Tween
		{
			t.autoKill = true;
			return t;
		}

		public static T SetAutoKill<T>(this T t, bool autoKillOnCompletion) where T : Tween
		{
			t.autoKill = autoKillOnCompletion;
			return t;
		}

		public static T OnStart<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onStart = action;
			return t;
		}

		public static T OnUpdate<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onUpdate = action;
			return t;
		}

		public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onComplete = action;
			return t;
		}

		public static T OnKill<T>(this T t, TweenCallback action) where T : Tween
		{
			t.onKill = action;
			return t;
		}

		public static Sequence Append(this Sequence s, Tween t)
		{
			s.AddTweenAtEnd(t);
			return s;
		}

		public static Sequence Join(this Sequence s, Tween t)
		{
			s.AddTweenAtLastInsert(t);
			return s;
		}

		public static Sequence Insert(this Sequence s, float atPosition, Tween t)
		{
			s.AddTween(atPosition, t);
			return s;
		}

		public static Sequence AppendInterval(this Sequence s, float interval)
		{
			s.AddIntervalAtEnd(interval);
			return s;
		}

		public static Sequence PrependInterval(this Sequence s, float interval)
		{
			s.AddIntervalAtStart(interval);
			return s;
		}

		public static Sequence AppendCallback(this Sequence s, TweenCallback callback)
		{
			s.AddCallback(s.duration, callback);
			return s;
		}
	}

	/// <summary>Control of tweens.</summary>
	public static class TweenExtensions
	{
		/// <summary>Resumes a tween that is not inside a sequence.</summary>
		public static T Play<T>(this T t) where T : Tween
		{
			if (t.active && t.parent == null && !t.completed) t.playing = true;
			return t;
		}

		/// <summary>Stops the tween for good (after sending it to its end if <paramref name="complete"/>) and
		/// fires OnKill. A tween inside a sequence is left to its sequence.</summary>
		public static void Kill(this Tween t, bool complete = false)
		{
			if (t == null || t.parent != null) return;
			t.KillCore(complete);
		}
	}

	/// <summary>Tweens of engine objects' properties.</summary>
	public static class ShortcutExtensions
	{
		static Tweener Vector(Transform target, float duration, Func<Vector3> get, Action<Vector3> set, Func<Vector3, Vector3> end, bool snapping)
		{
			var options = new VectorOptions { snapping = snapping };
			var from = Vector3.zero;
			var to = Vector3.zero;
			return new Tweener(duration, () =>
			{
				from = get();
				to = end(from);
			}, p =>
			{
				var v = new Vector3(from.x + (to.x - from.x) * p, from.y + (to.y - from.y) * p, from.z + (to.z - from.z) * p);
				if (options.snapping) v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
				set(v);
			});
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			return Vector(target, duration, () => target.localPosition, v => target.localPosition = v, _ => endValue, snapping);
		}

		public static Tweener DOLocalMoveX(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Vector(target, duration, () => target.localPosition, v => target.localPosition = new Vector3(v.x, target.localPosition.y, target.localPosition.z),
				f => new Vector3(endValue, f.y, f.z), snapping);
		}

		public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false)
		{
			return Vector(target, duration, () => target.localPosition, v => target.localPosition = new Vector3(target.localPosition.x, v.y, target.localPosition.z),
				f => new Vector3(f.x, endValue, f.z), snapping);
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return Vector(target, duration, () => target.localScale, v => target.localScale = v, _ => endValue, false);
		}

		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			return Vector(target, duration, () => target.localEulerAngles, v => target.localEulerAngles = v, from =>
			{
				if (mode == RotateMode.FastBeyond360) return endValue;
				// The shorter way round on each axis.
				return new Vector3(from.x + Mathf.DeltaAngle(from.x, endValue.x), from.y + Mathf.DeltaAngle(from.y, endValue.y), from.z + Mathf.DeltaAngle(from.z, endValue.z));
			}, false);
		}

		/// <summary>Moves along straight lines from the current local position through the waypoints, at an even
		/// speed along the whole path.</summary>
		public static Tweener DOLocalPath(this Transform target, Vector3[] path, float duration, PathType pathType = PathType.Linear, PathMode pathMode = PathMode.Full3D)
		{
			Vector3[] points = null;
			float[] lengths = null;
			var total = 0f;
			return new Tweener(duration, () =>
			{
				points = new Vector3[(path == null ? 0 : path.Length) + 1];
				points[0] = target.localPosition;
				if (path != null) Array.Copy(path, 0, points, 1, path.Length);
				lengths = new float[points.Length];
				total = 0f;
				for (var i = 1; i < points.Length; i++)
				{
					total += Vector3.Distance(points[i - 1], points[i]);
					lengths[i] = total;
				}
			}, p =>
			{
				if (points.Length == 1 || total <= 0f)
				{
					target.localPosition = points[points.Length - 1];
					return;
				}
				var d = p * total;
				var i = 1;
				while (i < points.Length - 1 && lengths[i] < d) i++;
				var segment = lengths[i] - lengths[i - 1];
				var f = segment > 0 ? (d - lengths[i - 1]) / segment : 1f;
				var a = points[i - 1];
				var b = points[i];
				target.localPosition = new Vector3(a.x + (b.x - a.x) * f, a.y + (b.y - a.y) * f, a.z + (b.z - a.z) * f);
			});
		}

		public static Tweener DOColor(this SpriteRenderer target, Color endValue, float duration)
		{
			var from = new Color();
			return new Tweener(duration, () => from = target.color, p =>
				target.color = new Color(from.r + (endValue.r - from.r) * p, from.g + (endValue.g - from.g) * p,
					from.b + (endValue.b - from.b) * p, from.a + (endValue.a - from.a) * p));
		}
	}
}
