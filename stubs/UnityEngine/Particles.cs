// Stand-in for the Unity engine (ParticleSystem, ParticleSystemRenderer): written from the game's callers, not from Unity's source. No particles are simulated.
using System;

namespace UnityEngine
{
	/// <summary>Play state only: playing from Play until Stop or until its duration runs out (unless it loops).</summary>
	public sealed class ParticleSystem : Component
	{
		bool m_playing;
		public ParticleSystem() { startColor = Color.white; startSize = 1f; }
		float m_startedAt;
		internal bool m_emission = true;
		internal bool m_playOnAwake = true;
		internal bool m_loop;
		internal float m_duration = 5f;

		public struct EmissionModule
		{
			readonly ParticleSystem m_ps;
			internal EmissionModule(ParticleSystem ps) { m_ps = ps; }
			public bool enabled { get { return m_ps.m_emission; } set { m_ps.m_emission = value; } }
		}
		public struct MainModule
		{
			readonly ParticleSystem m_ps;
			internal MainModule(ParticleSystem ps) { m_ps = ps; }
			public bool playOnAwake { get { return m_ps.m_playOnAwake; } set { m_ps.m_playOnAwake = value; } }
			public bool loop { get { return m_ps.m_loop; } set { m_ps.m_loop = value; } }
			public float duration { get { return m_ps.m_duration; } }
		}

		public EmissionModule emission { get { return new EmissionModule(this); } }
		public MainModule main { get { return new MainModule(this); } }
		public float duration { get { return m_duration; } }
		public bool loop { get { return m_loop; } set { m_loop = value; } }
		public bool playOnAwake { get { return m_playOnAwake; } set { m_playOnAwake = value; } }
		public bool isPlaying { get { return m_playing && (m_loop || Time.time - m_startedAt < m_duration); } }
		public bool isStopped { get { return !isPlaying; } }
		public bool isPaused { get; private set; }
		[Obsolete] public Color startColor { get; set; }
		[Obsolete] public float startSize { get; set; }
		/// <summary>
		/// Emit does nothing in this stub, while Unity's Emit spawns count particles at once.
		/// </summary>
		public void Emit(int count) { }
		internal override void EngineEnable() { if (m_playOnAwake) Play(false); }
		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			m_playing = true; m_startedAt = Time.time; isPaused = false;
			if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Play(false);
		}
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			m_playing = false;
			if (withChildren) foreach (var c in GetComponentsInChildren<ParticleSystem>()) if (c != this) c.Stop(false);
		}
		public void Pause() { isPaused = true; }
		/// <summary>
		/// The withChildren argument is ignored here, so child systems are not paused, unlike
		/// Unity, which also pauses the children when it is true.
		/// </summary>
		public void Pause(bool withChildren) { isPaused = true; }
		/// <summary>
		/// Clear does nothing in this stub, whereas Unity's Clear removes all live particles.
		/// </summary>
		public void Clear() { }
		public void Clear(bool withChildren) { }
		public bool IsAlive() { return isPlaying; }
		public bool IsAlive(bool withChildren) { return isPlaying; }
		internal override void CopyEngineState(Component source, Func<object, object> remap)
		{
			var s = (ParticleSystem)source;
			startColor = s.startColor; startSize = s.startSize; m_emission = s.m_emission; m_playOnAwake = s.m_playOnAwake; m_loop = s.m_loop; m_duration = s.m_duration;
		}
	}

	public sealed class ParticleSystemRenderer : Renderer { }
}
