/*
 * Unity-audio implementation that takes one AudioClip per effect type from the stage
 * configuration. PlaySe sets the volume on the AudioSource registered for that type and plays the
 * clip with PlayOneShot. The long marker plays or pauses a separate looping source.
 * MakeAudioSource builds a named GameObject whose AudioSource does not play on awake and is routed
 * to an optional mixer group.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class OtoGameSeBasic : OtoGameSe
{
	private Dictionary<SE_TYPE, AudioSource> audioSourceItems;

	private Dictionary<SE_TYPE, AudioClip> audioClipItems;

	private AudioSource audioSourceLongHolding;

	private const float SE_VOLUME_RATE = 1f;

	public OtoGameSeBasic(OtoStageConf conf) : base(conf)
	{
		audioSourceItems = new Dictionary<SE_TYPE, AudioSource>();
		audioClipItems = new Dictionary<SE_TYPE, AudioClip>();
		audioClipItems.Add(SE_TYPE.GREAT, conf.SeTapGreat);
		audioClipItems.Add(SE_TYPE.GOOD, conf.SeTapGood);
		audioClipItems.Add(SE_TYPE.BAD, conf.SeTapBad);
		audioClipItems.Add(SE_TYPE.MISS, conf.SeMissed);
		audioClipItems.Add(SE_TYPE.SKILL_FIRE, conf.SeSkillFire);
	}

	protected AudioSource MakeAudioSource(string sourceName, bool isLoog = false, AudioMixerGroup mixcerGroup = null)
	{
		GameObject gameObject = new GameObject("Se.Source." + sourceName);
		AudioSource audioSource = gameObject.AddComponent<AudioSource>();
		audioSource.loop = isLoog;
		audioSource.playOnAwake = false;
		audioSource.outputAudioMixerGroup = mixcerGroup;
		return audioSource;
	}

	public override void DeleteSe()
	{
		// Only the clip table is dropped. The null check lets a second call pass without effect.
		if (audioClipItems != null)
		{
			audioClipItems.Clear();
			audioClipItems = null;
		}
	}

	protected override void PlayLongMarker(float volume)
	{
		audioSourceLongHolding.Play();
		audioSourceLongHolding.volume = volume * 1f;
	}

	protected override void StopLongMarker()
	{
		audioSourceLongHolding.Pause();
		// The volume is zeroed on stop. PlayLongMarker sets it again after Play, so the loop is
		// heard again only through that path.
		audioSourceLongHolding.volume = 0f;
	}

	public override void PlaySe(SE_TYPE seType, float volume)
	{
		// Types with no registered source are skipped. The volume is set on the shared source
		// before PlayOneShot uses it.
		if (audioSourceItems.ContainsKey(seType))
		{
			audioSourceItems[seType].volume = volume * 1f;
			audioSourceItems[seType].PlayOneShot(audioClipItems[seType]);
		}
	}
}
