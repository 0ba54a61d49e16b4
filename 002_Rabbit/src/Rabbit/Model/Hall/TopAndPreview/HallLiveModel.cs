/*
 * Drives a hall live show as a state model that views observe. Each method changes the stage,
 * roof, avatar and effect models together and then announces the change through subjects:
 * live-state steps (blackout on, blackout off, start, stop, exit, end), pause, mode changes and
 * command presses. CommandValid tells which command button may be pressed. While a motion or
 * effect plays, a per-frame subscription keeps recomputing it. Those subscriptions live in two
 * CompositeDisposables, which pausing, closing or starting another command clear, so only one poll
 * per group is active.
 */
using System.Linq;
using System;
using UnityEngine;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
	public class HallLiveModel
	{
		#region リアクティブプロパティ

		readonly ReactiveProperty<bool> _active = new ReactiveProperty<bool>();

		/// <summary>
		/// コマンドボタンの押下可能状態
		/// </summary>
		readonly ReactiveProperty<Tuple<SITUATION, bool>> _commandValid = new ReactiveProperty<Tuple<SITUATION, bool>>();

        #endregion

		#region Observable プロパティ

        /// <summary>ポーズ状態の設定</summary>
        readonly Subject<bool> _onPause = new Subject<bool>();
		/// <summary>ライブ状態の通知</summary>
		readonly Subject<LIVE_STATE> _liveState = new Subject<LIVE_STATE>();
        /// <summary>モードの変更を通知</summary>
        readonly Subject<MODE> _onModeChanged = new Subject<MODE>();
		/// <summary>コマンドボタン押下の発行</summary>
		readonly Subject<SITUATION> _onCommandButtonPressSubject = new Subject<SITUATION>();

		#endregion

		#region default フィールド

        // モデル
        readonly MusicListModel _musicListModel;
        readonly StageModel _stageModel;
        readonly NormalAvatarModel[] _normalAvatarModels;
        readonly StageRoofModel _stageRoofModel;
        readonly EffectModel _effectModel;

        /// <summary>手動の入力ガードをしているか</summary>
        readonly InputGuardModel _inputGuardModel;

		/// <summary>ポーズ状態</summary>
		bool _pause;

		/// <summary>
		/// Holds the per-frame poll for the running one-shot effect; clearing it stops that poll so
		/// CommandValid is no longer overwritten.
		/// </summary>
		readonly CompositeDisposable _liveEffectDisposables = new CompositeDisposable();
		/// <summary>
		/// Holds the per-frame poll for the running stage motion, kept apart from the effect poll
		/// so an effect and a motion can be tracked at once.
		/// </summary>
		readonly CompositeDisposable _liveMotionDisposables = new CompositeDisposable();

		#endregion

		#region Constructor

		public HallLiveModel(
			MusicListModel musicListModel,
			StageModel stageModel,
			StageRoofModel stageRoofModel,
			NormalAvatarModel[] normalAvatarModels,
			EffectModel effectModel,
			InputGuardModel inputGuardModel
		)
		{
			_musicListModel = musicListModel;
			_stageModel = stageModel;
			_normalAvatarModels = normalAvatarModels;
			_stageRoofModel = stageRoofModel;
			_effectModel = effectModel;
			_inputGuardModel = inputGuardModel;
		}

		#endregion

		#region Properties

		public int MusicID { get { return _musicListModel.SelectedMusicId.Value; } }

		public IReadOnlyReactiveProperty<bool> Active { get { return _active; } }

		public IReadOnlyReactiveProperty<Tuple<SITUATION, bool>> CommandValid { get { return _commandValid; } }

        public IObservable<bool> OnPauseAsObservable { get { return _onPause; } }

		public IObservable<LIVE_STATE> OnLiveStateChanged { get { return _liveState; } }

		public IObservable<SITUATION> OnCommandButtonPressed { get { return _onCommandButtonPressSubject; } }

        public IObservable<MODE> OnModeChangedAsObservable { get { return _onModeChanged; } }
        
		#endregion

		#region Methods

		public void SetAnimating(bool animating)
		{
			_inputGuardModel.Guard.Value = animating;
		}

		public void PrepareLive()
		{
			// ブラックアウトを開始
			_liveState.OnNext(LIVE_STATE.BLACK_OUT_ON);
		}

		public void Reposition()
		{
			_stageModel.RepositionIdols();
			_liveState.OnNext(LIVE_STATE.BLACK_OUT_OFF);
		}

		public void BeforeLiveMotion()
		{
			_stageModel.SetLiveMotion(SITUATION.BEFORE_LIVE, false);
		}

		/// <summary>
		/// Lifts the input guard, clears pause, turns on stage effects and particles across stage,
		/// roof and avatars, enables commands, starts the looping live motion, then emits
		/// HALL_LIVE_START and START.
		/// </summary>
		public void StartLive()
		{
			SetAnimating(false);
			_pause = false;

			// スポットライト稼働
			_stageModel.SetActiveEffect(true);
			_stageModel.SetActiveParticle(true);
			_stageRoofModel.SetActiveParticle(true);
			_normalAvatarModels.Foreach(e => e.SetActiveParticle(true));

			_commandValid.Value = Tuple.Create(SITUATION.NONE, true);

			_stageModel.SetLiveMotion(SITUATION.LIVE, true);
            // 自動再生ボタンを通常再生「する」の表示に
            _onModeChanged.OnNext(MODE.HALL_LIVE_START);
            // ブラックアウトオフ (演奏開始)
            _liveState.OnNext(LIVE_STATE.START);
		}

		public void ExitLive()
		{
			_liveState.OnNext(LIVE_STATE.EXIT);
		}

		public void StopLive()
		{
			_liveState.OnNext(LIVE_STATE.STOP);
		}

		public void EndLive()
		{
			// Puts the idols back before END is emitted, so listeners see reset positions.
			_stageModel.ResetIdolPositions();
			_pause = false;
			_liveState.OnNext(LIVE_STATE.END);
		}

		/// <summary>
		/// Pausing switches to the looping standby motion and shuts off effects and particles;
		/// resuming restores the live motion and particles. In both cases the polls are cleared, so
		/// CommandValid settles at (NONE, false) while paused and (NONE, true) after, instead of
		/// being rewritten next frame.
		/// </summary>
		public void TogglePause()
		{
			_pause = !_pause;

			if (_pause)
			{
				_stageModel.SetLiveMotion(SITUATION.STANDBY, true);
				_stageModel.SetActiveEffect(false);
				_stageModel.SetActiveParticle(false);
                _effectModel.EndEffect();

				_stageRoofModel.SetActiveParticle(false);
				_normalAvatarModels.Foreach(e => e.SetActiveParticle(false));

				_effectModel.Clear();
			}
			else
			{
				_stageModel.SetLiveMotion(SITUATION.LIVE, true);
				_stageModel.SetActiveEffect(true);
				_stageModel.SetActiveParticle(true);
				_stageRoofModel.SetActiveParticle(true);
				_normalAvatarModels.Foreach(e => e.SetActiveParticle(true));
			}

			_commandValid.Value = Tuple.Create(SITUATION.NONE, !_pause);
			_liveEffectDisposables.Clear();
			_liveMotionDisposables.Clear();

			_onPause.OnNext(_pause);
		}

		public void Open()
		{
			_active.Value = true;
			_musicListModel.Active.Value = true;
		}

		/// <summary>
		/// Besides hiding, stops all particles and effects, emits HALL_LIVE_END and drops both
		/// polls, so no per-frame update keeps writing CommandValid after closing.
		/// </summary>
		public void Close()
		{
			_active.Value = false;
			_musicListModel.Active.Value = false;
			_stageModel.SetActiveEffect(false);
			_stageModel.SetActiveParticle(false);
			_stageRoofModel.SetActiveParticle(false);
			_normalAvatarModels.Foreach(e => e.SetActiveParticle(false));

            // 自動再生ボタンを通常再生しない表示に
            _onModeChanged.OnNext(MODE.HALL_LIVE_END);

			_liveEffectDisposables.Clear();
			_liveMotionDisposables.Clear();
		}

		public void SetActiveEffect(bool active)
		{
			_effectModel.Active.Value = active;
		}

		/// <summary>
		/// Plays a command and tracks when buttons may be pressed again. The unlock motions and
		/// LIVE_RANDOM also emit a press and disable buttons at once. LIVE_EFFECT does nothing when
		/// no effect is queued. Any other situation only starts the motion and its poll.
		/// </summary>
		public void SetLiveMotion(SITUATION situation, bool loop)
		{
			switch (situation)
			{
				// アンロックモーションの再生
				case SITUATION.UNLOCK_MOTION1:
				case SITUATION.UNLOCK_MOTION2:
				case SITUATION.UNLOCK_MOTION3:
				case SITUATION.LIVE_RANDOM:
					{
						_liveMotionDisposables.Clear();
						_stageModel.SetLiveMotion(situation, loop);
						// The poll first runs on a later frame, so the false set below stays in
						// effect until then; afterwards buttons re-enable once IsLiveMotion turns
						// false.
						Observable.EveryUpdate()
							.Subscribe(_ =>
							{
								_commandValid.Value = Tuple.Create(situation, !_stageModel.IsLiveMotion());
							})
							.AddTo(_liveMotionDisposables);

						_onCommandButtonPressSubject.OnNext(situation);
						_commandValid.Value = Tuple.Create(situation, false);
					}
					break;
				// エフェクトの追加
				case SITUATION.LIVE_EFFECT:
					{
						if (_effectModel.Empty())
						{
							// Returns before the press event and before clearing the previous
							// effect poll, so an empty effect model leaves CommandValid as it was.
							break;
						}

						_liveEffectDisposables.Clear();
						_onCommandButtonPressSubject.OnNext(situation);
						_effectModel.PlayOneShot();
						// No immediate disable here: the first poll, on the next frame, sets
						// (LIVE_EFFECT, false) while the effect is still Animating.
						Observable.EveryUpdate()
							.Subscribe(_ =>
							{
								_commandValid.Value = Tuple.Create(situation, !_effectModel.Animating);
							})
							.AddTo(_liveEffectDisposables);
					}
					break;
				// Same motion handling as the unlock case, but no press event is emitted and
				// buttons are not disabled until the first poll.
				default:
					{
						_liveMotionDisposables.Clear();
						_stageModel.SetLiveMotion(situation, loop);
						Observable.EveryUpdate()
							.Subscribe(_ =>
							{
								_commandValid.Value = Tuple.Create(situation, !_stageModel.IsLiveMotion());
							})
							.AddTo(_liveMotionDisposables);
					}
					break;
			}
		}

		#endregion
	}
}
