// Stand-in for DOTween (DG.Tweening.Core getter/setter delegates and the loop that plays tweens;
// DG.Tweening.Plugins.Options): written from the game's callers, not from DOTween's source. No served package
// targets net35 with these types.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();

	public delegate void DOSetter<in T>(T pNewValue);

	/// <summary>
	/// A hidden, kept-on-load object whose Update advances every playing tween that is not inside a sequence by
	/// Time.deltaTime, from the frame after the tween was made. A tween whose code throws is killed and the error
	/// logged, so one broken tween does not stop the others.
	/// </summary>
	internal sealed class TweenRunner : MonoBehaviour
	{
		static TweenRunner instance;
		static readonly List<Tween> tweens = new List<Tween>();

		static void Ensure()
		{
			if (instance != null) return;
			var go = new GameObject("[DOTween]");
			go.hideFlags = HideFlags.HideAndDontSave;
			DontDestroyOnLoad(go);
			instance = go.AddComponent<TweenRunner>();
		}

		internal static void Register(Tween t)
		{
			Ensure();
			t.createdFrame = Time.frameCount;
			tweens.Add(t);
		}

		internal static void Unregister(Tween t)
		{
			tweens.Remove(t);
		}

		/// <summary>The tweens not inside a sequence and not killed.</summary>
		internal static Tween[] Roots()
		{
			return tweens.ToArray();
		}

		void Update()
		{
			var dt = Time.deltaTime;
			var frame = Time.frameCount;
			foreach (var t in tweens.ToArray())
			{
				if (!t.active || !t.playing || t.parent != null || t.createdFrame >= frame) continue;
				try
				{
					t.Goto(t.position + dt);
				}
				catch (Exception e)
				{
					Debug.LogWarning("DOTween stand-in: a tween threw and was killed: " + e);
					t.onKill = null;
					t.KillCore(false);
				}
			}
		}
	}
}

namespace DG.Tweening.Plugins.Options
{
	/// <summary>Options of a vector tween: snapping rounds every value to whole numbers.</summary>
	public struct VectorOptions
	{
		public bool snapping;
	}
}
