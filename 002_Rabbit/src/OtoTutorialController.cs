/*
 * Drives the tutorial through named states, showing the tutor avatar in dialog states and
 * scheduling practice music in the play states. _onAwake turns state names and the three trigger
 * parameters into ids, and Update advances the machine. _onStateTransition clears stale triggers
 * and keeps the background music going before the base class runs the matching action from
 * _stateActionsDefinition. Each trigger records the frame in which it was raised, so it lasts only
 * for that frame.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class OtoTutorialController : OtoStateMachine
{
	public GameObject TutorAvatar;

	public UILabel FukidashiLabel;

	public OtoPolyAudioSource Audio;

	public AudioClip BgmClip;

	public AudioClip BgmClipTapMarker;

	public AudioClip BgmClipLongMarker;

	/// <summary>
	/// Audio times at which the scheduled tap and long marker clips end. They are set on entering
	/// the play states and reset to 0 in the initial state.
	/// </summary>
	[NonSerialized]
	public double TapMarkerBgmEndsAt;

	[NonSerialized]
	public double LongMarkerBgmEndsAt;

	public int StateInitial { get; protected set; }
	public int StatePlayingTapMarker { get; protected set; }
	public int StatePlayingLongMarker { get; protected set; }
	public int StateFin { get; protected set; }

	/// <summary>
	/// Parameter id from _addParam. The property below reads and writes the flag through the base
	/// class.
	/// </summary>
	protected int _paramGoNext;
	protected bool _goNext
	{
		get { return _getBool(_paramGoNext); }
		set { _setBool(_paramGoNext, value); }
	}

	protected int _paramYubifuBgmEnded;
	protected bool _yubifuBgmEnded
	{
		get { return _getBool(_paramYubifuBgmEnded); }
		set { _setBool(_paramYubifuBgmEnded, value); }
	}

	protected int _paramJudgedAsCool;
	protected bool _judgedAsCool
	{
		get { return _getBool(_paramJudgedAsCool); }
		set { _setBool(_paramJudgedAsCool, value); }
	}

	/// <summary>
	/// Frame numbers in which each trigger was last raised; _onStateTransition compares them with
	/// Time.frameCount.
	/// </summary>
	protected int _goNextReceivedAt;
	protected int _yubifuBgmEndedAt;
	protected int _judgedAsCoolAt;

	public void GoNext()
	{
		// The flag counts only for the frame of this call; a transition in a later frame clears
		// it.
		_goNext = true;
		_goNextReceivedAt = Time.frameCount;
	}

	public void Pause()
	{
		Audio.Pause();
	}

	public void Resume()
	{
		Audio.Resume();
	}

	protected override void _onAwake()
	{
		StateInitial = _hash("Base.Initial");
		StatePlayingTapMarker = _hash("Base.Playing Tap Marker");
		StatePlayingLongMarker = _hash("Base.Playing Long Marker");
		StateFin = _hash("Base.Fin");

		_paramGoNext = _addParam("GoNext");
		_paramYubifuBgmEnded = _addParam("YubifuBgmEnded");
		_paramJudgedAsCool = _addParam("JudgedAsCool");
	}

	public void Update()
	{
		UpdateState();
	}

	protected override void _onDisable()
	{
		Disable();
	}

	public void Disable()
	{
		if (Audio) Audio.Stop();
		if (TutorAvatar) TutorAvatar.SetActive(false);
	}

	protected override void _onStateTransition(int state, int prevState)
	{
		// A trigger raised in this same frame is kept so the machine can act on it, and any older
		// one is cleared.
		if (_goNextReceivedAt != Time.frameCount) _goNext = false;
		if (_yubifuBgmEndedAt != Time.frameCount) _yubifuBgmEnded = false;
		if (_judgedAsCoolAt != Time.frameCount) _judgedAsCool = false;

		// Outside the initial and final states, when less than 0.5 remains of the playing clip,
		// BgmClip is queued after that clip's end with a gap of Audio.InSeconds(1), so music keeps
		// running.
		if (state != StateInitial && state != StateFin)
		{
			double now = Audio.Now;
			double clipEndTime = Audio.ClipEndTime;
			double rest = clipEndTime - now;
			if (Audio.IsPlaying(now) && rest < 0.5)
			{
				double begin = clipEndTime + Audio.InSeconds(1);
				double end = begin + Audio.InSeconds(BgmClip.samples);
				Audio.PlayClipDuring(begin, end, BgmClip);
			}
		}

		// The base transition runs after the flags are cleaned, so state actions see only triggers
		// from this frame.
		base._onStateTransition(state, prevState);
	}

	protected override Dictionary<string, Action<int, int>> _stateActionsDefinition()
	{
		var actions = new Dictionary<string, Action<int, int>>();

		actions["Base.Initial"] = (state, prevState) =>
		{
			// Clears every trigger, frame stamp and end time so a restart leaves nothing from an
			// earlier run, then starts the audio with the background clip.
			TutorAvatar.SetActive(false);
			_goNext = false;
			_goNextReceivedAt = 0;
			_yubifuBgmEnded = false;
			_yubifuBgmEndedAt = 0;
			_judgedAsCool = false;
			_judgedAsCoolAt = 0;
			TapMarkerBgmEndsAt = 0;
			LongMarkerBgmEndsAt = 0;
			Audio.Play();
			Audio.PlayClip(BgmClip);
		};

		// Dialog actions return early when state equals prevState, so their work, such as showing
		// the avatar, happens only on entry.
		actions["Dialog Intro.0"] = (state, prevState) => { if (state == prevState) return; TutorAvatar.SetActive(true); };
		actions["Dialog Intro.1"] = (state, prevState) => { if (state == prevState) return; };
		actions["Dialog Intro.2"] = (state, prevState) => { if (state == prevState) return; };
		actions["Dialog Intro.3"] = (state, prevState) => { if (state == prevState) return; };

		actions["Base.Playing Tap Marker"] = (state, prevState) =>
		{
			if (state != prevState)
			{
				TutorAvatar.SetActive(false);

				// The practice clip is placed after the end of the clip already queued, with the
				// same Audio.InSeconds(1) gap. Its end is kept for the check below.
				var clip = BgmClipTapMarker;
				double now = Audio.ClipEndTime;
				double begin = now + Audio.InSeconds(1);
				double end = begin + Audio.InSeconds(clip.samples);
				Audio.PlayClipDuring(begin, end, clip);
				TapMarkerBgmEndsAt = end;
			}
			else 
			{
				// Once playback passes the clip's end, both YubifuBgmEnded and JudgedAsCool are
				// raised together in this frame.
				if (TapMarkerBgmEndsAt < Audio.Now)
				{
					_yubifuBgmEnded = true;
					_yubifuBgmEndedAt = Time.frameCount;

					_judgedAsCool = true;
					_judgedAsCoolAt = Time.frameCount;
				}
			}
		};

		actions["Dialog Tapped Cool.0"] = (state, prevState) => { if (state == prevState) return; TutorAvatar.SetActive(true); };
		actions["Dialog Tapped Cool.1"] = (state, prevState) => { if (state == prevState) return; };
		actions["Dialog Tapped Cool.2"] = (state, prevState) => { if (state == prevState) return; };
		actions["Dialog Tapped Cool.3"] = (state, prevState) => { if (state == prevState) return; };
		actions["Dialog Tapped Cool.4"] = (state, prevState) => { if (state == prevState) return; };

		actions["Dialog Tapped Bad.0"] = (state, prevState) => { if (state == prevState) return; TutorAvatar.SetActive(true); };

		actions["Base.Playing Long Marker"] = (state, prevState) =>
		{
			if (state != prevState)
			{
				TutorAvatar.SetActive(false);

				// Same scheduling and end check as the tap marker state, using the long marker
				// clip.
				var clip = BgmClipLongMarker;
				double now = Audio.ClipEndTime;
				double begin = now + Audio.InSeconds(1);
				double end = begin + Audio.InSeconds(clip.samples);
				Audio.PlayClipDuring(begin, end, clip);
				LongMarkerBgmEndsAt = end;
			}
			else 
			{
				if (LongMarkerBgmEndsAt < Audio.Now)
				{
					_yubifuBgmEnded = true;
					_yubifuBgmEndedAt = Time.frameCount;

					_judgedAsCool = true;
					_judgedAsCoolAt = Time.frameCount;
				}
			}
		};

		actions["Dialog Hold Cool.0"] = (state, prevState) => { if (state == prevState) return; TutorAvatar.SetActive(true); };
		actions["Dialog Hold Cool.1"] = (state, prevState) => { if (state == prevState) return; };

		actions["Dialog Hold Bad.0"] = (state, prevState) => { if (state == prevState) return; TutorAvatar.SetActive(true); };

		actions["Base.Fading Out"] = (state, prevState) => { if (state == prevState) return; };
		// Disable stops the audio and hides the avatar. Its null checks let it also run from
		// _onDisable.
		actions["Base.Fin"] = (state, prevState) => { if (state == prevState) return; Disable(); };

		return actions;
	}
}
