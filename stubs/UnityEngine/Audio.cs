// Stand-in for the Unity engine (AudioSource, AudioClip, AudioSettings, UnityEngine.Audio): written from the game's callers, not from Unity's source. No sound is output; play state follows simulated time.
using System;

namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object { }
}

namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }
	public enum AudioVelocityUpdateMode { Auto = 0, Fixed = 1, Dynamic = 2 }
	public enum AudioType { UNKNOWN = 0, ACC = 1, AIFF = 2, MPEG = 13, OGGVORBIS = 14, WAV = 20 }
	public enum AudioDataLoadState { Unloaded = 0, Loading = 1, Loaded = 2, Failed = 3 }

	/// <summary>The audio clock: simulated time.</summary>
	public static class AudioSettings
	{
		public static double dspTime { get { return Time.s_realtime; } }
		/// <summary>
		/// Always reports 1024 samples and 4 buffers in this stub, whatever the audio settings;
		/// Unity reports the DSP buffer configuration actually in use.
		/// </summary>
		public static void GetDSPBufferSize(out int bufferLength, out int numBuffers) { bufferLength = 1024; numBuffers = 4; }
	}

	/// <summary>A placeholder clip: name, length in samples and rate, no sample data.</summary>
	public sealed class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }
		/// <summary>
		/// Frees nothing and always returns true in this stub; Unity unloads the clip's sample
		/// data.
		/// </summary>
		public bool UnloadAudioData() { return true; }
		/// <summary>
		/// The stream flag is ignored in this stub and no sample buffer is made; Unity uses the
		/// flag to make a streamed clip.
		/// </summary>
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
		/// <summary>A clip with the length a RIFF/WAVE header gives, else (a blank placeholder) one 2 s long, as the CRI stand-in's cue is.</summary>
		internal static AudioClip FromBytes(string name, byte[] data)
		{
			int ch = 2, rate = 44100, bits = 16, dataLen = 2 * rate * ch * bits / 8;
			if (data != null && data.Length >= 12 && data[0] == 'R' && data[1] == 'I' && data[2] == 'F' && data[3] == 'F')
			{
				dataLen = 0;
				for (int i = 12; i + 8 <= data.Length;)
				{
					string id = System.Text.Encoding.ASCII.GetString(data, i, 4);
					int len = BitConverter.ToInt32(data, i + 4);
					if (id == "fmt " && i + 24 <= data.Length) { ch = BitConverter.ToInt16(data, i + 10); rate = BitConverter.ToInt32(data, i + 12); bits = BitConverter.ToInt16(data, i + 22); }
					else if (id == "data") { dataLen = Math.Min(len, data.Length - i - 8); break; }
					if (len < 0) break;
					i += 8 + len + (len & 1);
				}
			}
			int frame = Math.Max(1, ch * Math.Max(1, bits / 8));
			return Create(name, dataLen / frame, ch, rate, false);
		}
	}

	/// <summary>Play state on simulated time: playing from Play (or the scheduled start) until the clip's length, unless it loops; from the position time/timeSamples set (kept while stopped or before the start, as in Unity).</summary>
	public sealed class AudioSource : Behaviour
	{
		double m_startDsp = -1, m_endDsp = double.MaxValue, m_startPos;
		bool m_playing, m_paused;
		double m_pausedAt;

		public AudioSource() { volume = 1f; pitch = 1f; playOnAwake = true; priority = 128; dopplerLevel = 1f; minDistance = 1f; maxDistance = 500f; }
		public AudioClip clip { get; set; }
		public float volume { get; set; }
		public float pitch { get; set; }
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; }
		public int priority { get; set; }
		public float panStereo { get; set; }
		public float spatialBlend { get; set; }
		public float spread { get; set; }
		public float dopplerLevel { get; set; }
		public float minDistance { get; set; }
		public float maxDistance { get; set; }
		public bool bypassEffects { get; set; }
		public AudioRolloffMode rolloffMode { get; set; }
		public AudioVelocityUpdateMode velocityUpdateMode { get; set; }
		public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

		double Elapsed
		{
			get
			{
				if (!m_playing || m_startDsp < 0) return m_startPos;
				double now = m_paused ? m_pausedAt : AudioSettings.dspTime;
				double e = m_startPos + Math.Max(0, now - m_startDsp) * Math.Abs(pitch);
				float len = clip == null ? 0f : clip.length;
				if (loop && len > 0f) e %= len;
				else if (e >= len || now >= m_endDsp) return 0;
				return e;
			}
		}
		public bool isPlaying
		{
			get
			{
				if (!m_playing || m_paused) return false;
				double now = AudioSettings.dspTime;
				if (now >= m_endDsp) return false;
				if (loop) return true;
				float len = clip == null ? 0f : clip.length;
				return now < m_startDsp || m_startPos + (now - m_startDsp) * Math.Abs(pitch) < len;
			}
		}
		public float time
		{
			get { return (float)Elapsed; }
			set { SetPosition(value); }
		}
		/// <summary>Exact in samples, as Unity's is: the position set is the position read (no float rounding).</summary>
		public int timeSamples
		{
			get { return clip == null ? 0 : (int)(Elapsed * clip.frequency + 1e-6); }
			set { if (clip != null && clip.frequency > 0) SetPosition((double)value / clip.frequency); }
		}
		void SetPosition(double seconds)
		{
			m_startPos = seconds;
			double now = m_paused ? m_pausedAt : AudioSettings.dspTime;
			if (m_playing && now > m_startDsp) m_startDsp = now;
		}

		internal override void EngineEnable() { if (playOnAwake && clip != null) Play(); }
		public void Play() { PlayScheduled(AudioSettings.dspTime); }
		public void Play(ulong delay) { PlayScheduled(AudioSettings.dspTime + (clip == null ? 0 : (double)delay / 44100.0)); }
		public void PlayScheduled(double time) { m_playing = true; m_paused = false; m_startDsp = time; m_endDsp = double.MaxValue; }
		public void SetScheduledStartTime(double time) { m_startDsp = time; }
		public void SetScheduledEndTime(double time) { m_endDsp = time; }
		/// <summary>No sound: the output is silence.</summary>
		public void GetOutputData(float[] samples, int channel) { Array.Clear(samples, 0, samples.Length); }
		/// <summary>
		/// Both PlayOneShot overloads do nothing in this stub: no play state is set, so isPlaying
		/// and time do not change. Unity plays the clip once on this source, scaled by volumeScale,
		/// without changing the source's clip.
		/// </summary>
		public void PlayOneShot(AudioClip clip) { }
		public void PlayOneShot(AudioClip clip, float volumeScale) { }
		public void Stop() { m_playing = false; m_paused = false; m_startPos = 0; }
		public void Pause() { if (m_playing && !m_paused) { m_paused = true; m_pausedAt = AudioSettings.dspTime; } }
		public void UnPause() { if (m_paused) { m_paused = false; m_startDsp += AudioSettings.dspTime - m_pausedAt; } }

		internal override void CopyEngineState(Component source, Func<object, object> remap)
		{
			var s = (AudioSource)source;
			m_enabled = s.m_enabled; clip = s.clip; volume = s.volume; pitch = s.pitch; loop = s.loop; mute = s.mute; playOnAwake = s.playOnAwake;
			priority = s.priority; panStereo = s.panStereo; spatialBlend = s.spatialBlend; spread = s.spread; dopplerLevel = s.dopplerLevel;
			minDistance = s.minDistance; maxDistance = s.maxDistance; bypassEffects = s.bypassEffects; rolloffMode = s.rolloffMode;
			velocityUpdateMode = s.velocityUpdateMode; outputAudioMixerGroup = s.outputAudioMixerGroup;
		}
	}
}
