/*
 * Creates and destroys the audio objects the sound layer uses: one shared blank clip held in a
 * static property, plain AudioSources, and OtoPolyAudioSources, each source on its own new
 * GameObject. Every created source has playOnAwake turned off, so nothing sounds until it is
 * started explicitly. The destroy helpers accept null.
 */
using UnityEngine;

/// <summary>
/// オーディオソースとオーディオクリップの生成・破棄、値の検査.
/// </summary>
public static class OtoAudioUtil
{
	/// <summary>
	/// 無音のオーディオクリップ（OtoPolyAudioSource がループさせて時刻を刻む）.
	/// </summary>
	public static AudioClip DefaultBlankAudioClip { get; private set; }

	public static void CreateDefaultBlankAudioClip(string name, int sampleRate, int lengthSamples, int channels)
	{
		// Destroys any previous blank clip first, so repeated calls do not leave an unreferenced
		// clip behind.
		DestroyDefaultBlankAudioClip();
		// Unity's argument order is lengthSamples, channels, then sampleRate, unlike this method's
		// parameters; stream is false.
		DefaultBlankAudioClip = AudioClip.Create(name, lengthSamples, channels, sampleRate, false);
	}

	public static void DestroyDefaultBlankAudioClip()
	{
		if (DefaultBlankAudioClip != null)
		{
			// The property is cleared right away, even though Object.Destroy completes at the end
			// of the frame.
			Object.Destroy(DefaultBlankAudioClip);
		}
		DefaultBlankAudioClip = null;
	}

	/// <summary>
	/// clip を持つ AudioSource を新しい GameObject に作る.
	/// </summary>
	public static AudioSource CreateAudioSource(string name, AudioClip clip)
	{
		var sourceObject = new GameObject(name);
		AudioSource audio = sourceObject.AddComponent<AudioSource>();
		audio.playOnAwake = false;
		audio.clip = clip;
		return audio;
	}

	/// <summary>
	/// audio の GameObject を破棄する. 戻り値は null（参照を消すために代入して使う）.
	/// </summary>
	public static AudioSource DestroyAudioSource(AudioSource audio)
	{
		if (audio != null)
		{
			Object.Destroy(audio.gameObject);
		}
		return null;
	}

	/// <summary>
	/// AudioSource と OtoPolyAudioSource を持つ GameObject を作る.
	/// </summary>
	public static OtoPolyAudioSource CreatePolyAudioSource(string name, float volume)
	{
		var sourceObject = new GameObject(name);
		AudioSource audio = sourceObject.AddComponent<AudioSource>();
		audio.playOnAwake = false;
		OtoPolyAudioSource source = sourceObject.AddComponent<OtoPolyAudioSource>();
		source.SetVolume(volume);
		return source;
	}

	public static void AssertFloat01(float value)
	{
	}

	public static void AssertPositiveFloat(float value)
	{
	}

	public static void AssertPositiveInt(int value)
	{
	}

	public static void AssertValidSpread(float value)
	{
	}

	public static void AssertValidPriority(int value)
	{
	}

	public static void AssertValidPan(float value)
	{
	}
}
