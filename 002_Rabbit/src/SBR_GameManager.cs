/*
 * Thin wrapper over the OtoGame given to the constructor. Every property reads from that game, and
 * _gotFinishNotePerformed also writes to it. It keeps no state of its own, so it always reflects
 * the game's current values.
 */
using UnityEngine;

public class SBR_GameManager
{
	protected OtoGame _otoGame;

	public OtoBeatClock beatClock
	{
		get
		{
			return this._otoGame.beatClock;
		}
	}

	public OtoTimeline timeline
	{
		get
		{
			return this._otoGame.timeline;
		}
	}

	public OtoTensionGauge _excitement
	{
		get
		{
			return this._otoGame._tensionGauge;
		}
	}

	public OtoNoteEvent _finishNote
	{
		get
		{
			return this._otoGame._finishNote;
		}
	}

	public bool _gotFinishNotePerformed
	{
		get
		{
			return this._otoGame._gotFinishNotePerformed;
		}
		set
		{
			this._otoGame._gotFinishNotePerformed = value;
		}
	}

	public bool IsWon
	{
		get
		{
			return this._otoGame.Context.IsWon;
		}
	}

	public OtoStage Stage
	{
		get
		{
			return this._otoGame.Stage;
		}
	}

	public SBR_GameManager(OtoGame otoGame)
	{
		this._otoGame = otoGame;
	}
}
