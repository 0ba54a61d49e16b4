/*
 * Abstract sound-effect player for the rhythm game. Subclasses do the actual playback of one-shot
 * effects and of the looping long-marker sound. This base maps judgement qualities to effect
 * types. It also turns a per-frame on/off flag for the long marker into start or stop calls only
 * when that flag changes.
 */
using static AppData;
using UnityEngine;

public abstract class OtoGameSe
{
	public enum SE_TYPE
	{
		GREAT,
		GOOD,
		BAD,
		MISS,
		SKILL_FIRE,
		TAP,
		MARKER_POMP,
		MARKER_ITEM,
		LONG_START,
		FLICK
	}

	public enum VOICE_TYPE
	{
		NORMAL_SKILL,
		LEADER_SKILL,
		GAME_END_S,
		GAME_END_A,
		GAME_END_B,
		GAME_END_C
	}

	/// <summary>
	/// Last flag given to PlayLongMarkerSound. It starts false, so the first call with true starts
	/// the loop, and repeated calls with the same value do nothing.
	/// </summary>
	private bool wasLongMarkerPlayed;

	public abstract void DeleteSe();

	protected abstract void PlayLongMarker(float volume);

	protected abstract void StopLongMarker();

	public abstract void PlaySe(SE_TYPE seType, float volume);

	public OtoGameSe(OtoStageConf conf)
	{
	}

	public virtual void UpdateGameSe()
	{
	}

	public void PlayLongMarkerSound(bool playFlg, float volume)
	{
		if (this.wasLongMarkerPlayed != playFlg)
		{
			if (playFlg)
			{
				this.PlayLongMarker(volume);
			}
			else
			{
				this.StopLongMarker();
			}
		}
		this.wasLongMarkerPlayed = playFlg;
	}

	public void PlayTapSe(OtoJudge.QUALITY quality, float volume)
	{
		// A volume of exactly zero plays nothing. The switch has no default, so any quality other
		// than these four also plays nothing.
		if (volume == 0f)
		{
			return;
		}
		switch (quality)
		{
		case OtoJudge.QUALITY.GREAT:
			this.PlaySe(SE_TYPE.GREAT, volume);
			break;
		case OtoJudge.QUALITY.GOOD:
			this.PlaySe(SE_TYPE.GOOD, volume);
			break;
		case OtoJudge.QUALITY.BAD:
			this.PlaySe(SE_TYPE.BAD, volume);
			break;
		case OtoJudge.QUALITY.MISS:
			this.PlaySe(SE_TYPE.MISS, volume);
			break;
		}
	}
}
