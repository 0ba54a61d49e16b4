/*
 * Drives the hall live screen from a HallLiveModel: Init subscribes to the model's streams, and
 * the button handlers forward clicks to the model. A live runs through the LIVE_STATE handlers.
 * The blackout-on handler schedules Reposition, blackout-off schedules StartLive, and START plays
 * the chosen music and watches it with WaitLiveCoroutine. OnLiveExit runs when that watch ends or
 * when the stop dialog is confirmed, and it schedules EndLive. OnLiveEnd tears down the pending
 * work in _disposables and restores the idle UI.
 */
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using Rabbit.Helper.Hall.TopAndPreview;
using Rabbit.Model.Hall;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class HallLivePresenter : MonoBehaviour
    {
        [SerializeField]
        GameObject _root;
        [SerializeField]
        UILabel _headerTitleLabel;
        [SerializeField]
        GameObject _pauseButtonImage;
        [SerializeField]
        GameObject _playButtonImage;
        [SerializeField]
        LiveCommandButton[] _liveCommandButtons;
        [SerializeField]
        ParticleSystem _blackout;
        [SerializeField]
        UISprite[] _switcherSprites;
        
        /// <summary>
        /// Holds the timers and coroutine subscription of the current live so OnLiveEnd can cancel
        /// them together, while AddTo(this) timers live as long as the GameObject.
        /// </summary>
        CompositeDisposable _disposables = new CompositeDisposable();
        /// <summary>
        /// Seconds of music playback that WaitLiveCoroutine waits for before it starts checking
        /// whether the track has ended.
        /// </summary>
        const float _bufferTime = 0.2f;
        /// <summary>
        /// Total real time spent paused, accumulated on each resume and reset to zero in
        /// OnLiveExit.
        /// </summary>
        float _pauseTime;
        float _startPauseTime;
        HallLiveModel _hallLiveModel;
        IDisposable coroutineDisposable;
        /// <summary>
        /// Loop flag the music source had before OnLiveStart turned looping off, restored in
        /// OnLiveExit.
        /// </summary>
        bool isPreLoop = true;
        AppAudioSource playSource;
        
        public void Init(HallLiveModel hallLiveModel)
        {
            _hallLiveModel = hallLiveModel;
            _headerTitleLabel.text = MST_MESSAGE.HALL.HEADER_HALL_LIVE;
            _pauseTime = 0;
            _startPauseTime = 0;

            _hallLiveModel.Active.Subscribe(OnActive).AddTo(this);
            _hallLiveModel.OnLiveStateChanged.Subscribe(OnLiveStateChanged).AddTo(this);
            _hallLiveModel.OnPauseAsObservable.Subscribe(OnPause).AddTo(this);
            // SkipLatestValueOnSubscribe ignores the value current at subscription, so buttons
            // only react to later changes; each value is a situation/valid pair.
            _hallLiveModel.CommandValid.SkipLatestValueOnSubscribe().Subscribe(e => OnCommandValidChanged(e.Item1, e.Item2)).AddTo(this);
            _hallLiveModel.OnCommandButtonPressed.Subscribe(e => OnLiveCommandButtonStateChanged(e)).AddTo(this);
        }

        public void OnClickBackButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL, null);
            _hallLiveModel.Close();
        }

        public void OnClickStartButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            _hallLiveModel.PrepareLive();
        }

        public void OnClickPauseButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE, null);
            _hallLiveModel.TogglePause();
        }

        public void OnClickStopButton()
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL, null);
            _hallLiveModel.StopLive();
        }

        public void OnClickCommandButton(LiveCommandButton liveCommandButton)
        {
           _hallLiveModel.SetLiveMotion(liveCommandButton.Situation,false);
        }

        public void OnLiveCommandButtonStateChanged(SITUATION situation)
        {
            // BEFORE_LIVE releases every button; any other situation must match exactly one
            // button, since Single throws on zero or several matches.
            if (situation == SITUATION.BEFORE_LIVE)
            {
                _liveCommandButtons.Foreach(e =>
                {
                    e.SetSprite(false);
                });
            }
            else
            {
                var button = _liveCommandButtons.Single(e => e.Situation == situation);
                button.SetSprite(true);
                AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.HALL_LIVE_SWITCHER, null);
            }
        }

        void OnCommandValidChanged(SITUATION situation, bool valid)
        {
            // A motion or random command marks only the matching non-effect button as pushed and
            // enables or disables all of them together; LIVE_EFFECT only toggles the effect
            // button, and other situations change nothing.
            switch (situation)
            {
                case SITUATION.UNLOCK_MOTION1:
                case SITUATION.UNLOCK_MOTION2:
                case SITUATION.UNLOCK_MOTION3:
                case SITUATION.LIVE_RANDOM:
                    _liveCommandButtons.Where(e => e.Situation != SITUATION.LIVE_EFFECT).Foreach(e =>
                    {
                        var isPush = situation == e.Situation;
                        e.SetSprite(isPush);
                        e.SetEnabled(valid);
                    });
                    break;
                case SITUATION.LIVE_EFFECT:
                    _liveCommandButtons.Where((e) => e.Situation == situation)
                    .Foreach(e =>
                    {
                        e.SetEnabled(valid);
                    });
                    break;
            }

        }

        void OnActive(bool active)
        {
            _root.SetActive(active);
            
            // Opening the screen silences the BGM; closing it stops any live music and returns to
            // the hall BGM.
            if (active)
            {
                AppMgrs.audio.StopBgm();
            }
            else
            {
                AppMgrs.audio.StopMusic();
                AppMgrs.audio.PlayBgm(APP_DEFINE.BGM_ID.HALL, null);
            }
        }

        void OnPause(bool pause)
        {
            if (pause)
            {
                _pauseButtonImage.SetActive(false);
                _playButtonImage.SetActive(true);
                AppMgrs.audio.PauseMusic();
                // Real time is used so the measurement is unaffected by Time.timeScale.
                _startPauseTime = Time.realtimeSinceStartup;
            }
            else
            {
                _pauseButtonImage.SetActive(true);
                _playButtonImage.SetActive(false);
                AppMgrs.audio.ResumeMusic();
                // For example pausing at 10.0 s and resuming at 12.5 s adds 2.5 s to _pauseTime.
                _pauseTime += Time.realtimeSinceStartup - _startPauseTime;
            }
            
            _liveCommandButtons.Foreach(e =>
            {
                // Pausing clears the pushed look and disables all commands; resuming re-enables
                // them but leaves every sprite released.
                if (pause)
                {
                    e.SetSprite(false);
                }
                e.SetEnabled(!pause);
            });
        }

        void OnLiveStateChanged(LIVE_STATE state)
        {
            switch (state)
            {
                case LIVE_STATE.BLACK_OUT_ON:
                    OnBlackOutOn();
                    break;
                case LIVE_STATE.BLACK_OUT_OFF:
                    OnBalckOutOff();
                    break;
                case LIVE_STATE.START:
                    OnLiveStart(_hallLiveModel.MusicID);
                    break;
                case LIVE_STATE.EXIT:
                    OnLiveExit();
                    break;
                case LIVE_STATE.STOP:
                    OnLiveStop();
                    break;
                case LIVE_STATE.END:
                    OnLiveEnd();
                    break;
            }
        }

        void OnBlackOutOn()
        {
            // Hides the UI and starts the blackout particles; the model is repositioned only once
            // the blackout's full duration has elapsed.
            _hallLiveModel.SetAnimating(true);
            _hallLiveModel.SetActiveEffect(false);
            _root.SetActive(false);
            _blackout.Play();
            Observable.Timer(TimeSpan.FromSeconds(0.5)).First().Subscribe(_ => AppMgrs.audio.PlayBgm(APP_DEFINE.BGM_ID.GACHA_AUDIENCE, null)).AddTo(this);
            // Added to _disposables so that OnLiveEnd cancels the reposition if the live ends
            // first.
            Observable.Timer(TimeSpan.FromSeconds(_blackout.duration)).First().Subscribe(_ => _hallLiveModel.Reposition()).AddTo(_disposables);
        }

        void OnBalckOutOff()
        {
            _hallLiveModel.SetLiveMotion(SITUATION.BEFORE_LIVE, false);
            _switcherSprites.Foreach(e =>
            {
                // Forces each switcher sprite to be redrawn after the motion is reset to
                // BEFORE_LIVE.
                e.MarkAsChanged();
            });
            _blackout.Stop();
            // StartLive is delayed 0.5 s after the blackout stops.
            Observable.Timer(TimeSpan.FromSeconds(0.5)).First().Subscribe(_ => _hallLiveModel.StartLive()).AddTo(this);
        }
        
        void OnLiveStart(int musicID)
        {
            AppMgrs.audio.StopBgm();
            AppMgrs.audio.StopMusic();
            AppMgrs.audio.PlayMusic(musicID);
            this.playSource = AppMgrs.audio.GetSource<AppAudioSource>(AUDIO_TYPE.MUSIC);
            // Looping is switched off so the track can actually end, which WaitLiveCoroutine
            // depends on to finish.
            this.isPreLoop = this.playSource.IsLoop;
            this.playSource.IsLoop = false;
            // FromCoroutine emits once when WaitLiveCoroutine completes, and that emission ends
            // the live through OnLiveExit.
            this.coroutineDisposable = Observable.FromCoroutine(WaitLiveCoroutine).Subscribe(l => OnLiveExit()).AddTo(_disposables);
        }
        
        void OnLiveStop()
        {
            DialogManager.Show<ButtonStandardDialogController>(false)
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                .SetMessage(MST_MESSAGE.HALL.HALL_LIVE_STOP_MESSAGE, 0)
                .SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, args =>
                {
                    // Disposing the wait subscription first stops the coroutine, so it cannot call
                    // OnLiveExit a second time after the dialog's call.
                    if (this.coroutineDisposable != null)
                    {
                        this.coroutineDisposable.Dispose();
                    }
                    OnLiveExit();
                }, 0);
        }

        void OnLiveExit()
        {
            // playSource is null if no live has started yet, so the loop flag is restored only
            // when there is one.
            if (null != this.playSource)
            {
                this.playSource.IsLoop = this.isPreLoop;
            }

            DialogManager.HideAll();
            _hallLiveModel.SetAnimating(true);
            _hallLiveModel.SetLiveMotion(SITUATION.AFTER_LIVE, false);
            AppMgrs.audio.StopMusic();
            AppMgrs.audio.PlayBgm(APP_DEFINE.BGM_ID.GACHA_AUDIENCE, null);
            _pauseTime = 0;
            _blackout.Play();
            // EndLive is called after one blackout duration; the timer is in _disposables so
            // OnLiveEnd's Clear cancels it if still pending.
            Observable.Timer(TimeSpan.FromSeconds(_blackout.duration)).Subscribe(_ => _hallLiveModel.EndLive()).AddTo(_disposables);
        }

        void OnLiveEnd()
        {
            _blackout.Stop();
            // Clear rather than Dispose, so the same CompositeDisposable can collect the next
            // live's subscriptions.
            _disposables.Clear();
            Reset();
            AppMgrs.audio.PlayBgm(APP_DEFINE.BGM_ID.HALL, null);
            _hallLiveModel.Close();
        }

        void Reset()
        {
            _root.SetActive(false);
            _pauseButtonImage.SetActive(true);
            _playButtonImage.SetActive(false);
            _liveCommandButtons.Foreach(e => e.SetEnabled(true));
        }
        
        IEnumerator WaitLiveCoroutine()
        {
            // Waits frame by frame until a clip is assigned, then until playback has passed
            // _bufferTime.
            while (this.playSource.Source.clip == null)
		    {
				yield return null;
		    }
		    while (this.playSource.Time < _bufferTime)
		    {
				yield return null;
		    }
		    float clipLength = this.playSource.Source.clip.length;
		    // Keeps waiting while the source plays, or while Time is still between 0.1 s and the
		    // clip length, as during a pause. For a 180 s clip paused at 60 s, IsPlaying is false
		    // but 60 lies in that range, so the wait continues.
		    while (this.playSource.IsPlaying || ((this.playSource.Time > 0.1f) && (this.playSource.Time < clipLength)))
		    {
				yield return null;
		    }
        }
    }
}
