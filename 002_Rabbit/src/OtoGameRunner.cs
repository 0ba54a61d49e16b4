/*
 * Runs one play session as a state machine. _onAwake registers state names and boolean parameters
 * with the OtoStateMachine base, and each Update reads the BGM clock and line input before letting
 * the base run the action mapped to the current state in _stateActionsDefinition. Initial loads
 * the stage, timeline, event list and audio player in a coroutine, and Fading In waits for that
 * load. Playing starts the countdown and BGM once and then feeds clock and input to OtoGame each
 * frame, while Paused and Resuming show the pause dialogs and the resume countdown. Fading Out and
 * Fin build the OtoStageResult and hand it on. Dialog buttons and app-pause callbacks do not
 * switch states themselves; they set parameters such as PauseClicked, OkClicked and CancelClicked
 * through _setBool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OtoGameRunner : OtoStateMachine
{
    /// <summary>
    /// Selects which dialog ShowDialog builds. PAUSE is 0 and CONTINUE_CONFILM is 1; the explicit 2
    /// on TUNING_CANCEL equals the value it would get by position anyway.
    /// </summary>
    protected enum MODAL_TYPE
    {
        PAUSE,
        CONTINUE_CONFILM,
        TUNING_CANCEL = 2,
    }

    public float accWidthRate;

    public float depthZ = 5000f;
    public float maxHeightRate = 1f;
    public float accHeightRate = 1f;
    public float depthRate = 1f;
    public float changeTiming = 0.9f;
    public float moveZRate = 1.083333f;
    public float addYRate = 1.2f;
    public float displayStartDistance = 0.7f;
    public Dictionary<int, Dictionary<float, Vector3>> dictOfDisancePoint = new Dictionary<int, Dictionary<float, Vector3>>();
    public Dictionary<int, Dictionary<float, int>> dictOfDisanceVertex = new Dictionary<int, Dictionary<float, int>>();
    /// <summary>
    /// Created fresh in iInitialize, so Game returns null before that coroutine runs;
    /// SaveGameState, OnApplicationQuit and PlayAndroidSe all reach through Game.
    /// </summary>
    protected OtoGame _game;
    public OtoGame Game { get { return _game; } }
    /// <summary>
    /// Gate for Update: it stays false until _onStart has stored SamplesPerFrame, so no clock or
    /// input is read before then.
    /// </summary>
    private bool _didStart;

    protected OtoStage _stage;
    protected OtoStageConf _conf;

    [SerializeField]
    protected int _now;
    protected int _nowSub;
    /// <summary>
    /// Per-line input for the current frame. StartGameBGM fills it with one OtoInput.Null() per
    /// TimeLineSub entry, and the next Update replaces it with real input.
    /// </summary>
    protected OtoInput[] _lineInput;

    /// <summary>
    /// Set when Fading Out is entered straight from Paused. It is copied into the stage result and
    /// stops game-state updates during the fade.
    /// </summary>
    protected bool _givenUp;

    public Camera _UICamera;
    public Camera _UITuningCamera;

    //audio
    OtoAudioPlayer audioPlayer;
    public AudioSource seAudioSource;
    public AudioSource skillSeAudioSource;

    protected OtoEventList _eventList;
    /// <summary>
    /// Logs an error but still returns null when it is read before iInitialize or RestartGame has
    /// built the list.
    /// </summary>
    public OtoEventList eventList
    {
        get
        {
            if (_eventList == null)
            {
                AppDebug.LogError("_EVENT LIST IS NULL!!");
            }
            return _eventList;
        }
    }

    /// <summary>
    /// Computed once in iInitialize from the timeline. RestartGame and StartGameBGM reuse it for
    /// the event-list capacity and for StartStage.
    /// </summary>
    protected int _numExpectedOnlineNotes;

    /// <summary>
    /// Ensures StartGame runs only on the first Playing frame after Fading In, not on later entries
    /// into Playing.
    /// </summary>
    bool countDownCalled = false;

    //dialog
    public OtoPauseMenu pauseMenu;

    GameObject shutter_instance;

    public OtoScreenCover _screenCover;
    public GameObject gmoPauseButton;
    public  Animator startAnimator;
    public  OtoStartCountDown countDownLabel;
	protected GameObject _count1;
	protected GameObject _count2;
	protected GameObject _count3;
    protected OtoAnimationKicker _count1Kicker;
    protected OtoAnimationKicker _count2Kicker;
    protected OtoAnimationKicker _count3Kicker;
    protected int _count1AnimIndex;
    protected int _count2AnimIndex;
    protected int _count3AnimIndex;

    public GameObject postRecPrefab;

    public Transform AnchorTran;
    public Transform rightEnd;
    public Transform leftEnd;

    int defaultQualityLv;
    int defaultVsyncCount;


    /// <summary>
    /// True only while the base reports the Playing state; Paused and Resuming both count as not
    /// playing.
    /// </summary>
    public bool isPlaying
    {
        get
        {
            return (State == StatePlaying);
        }
    }

    //----------------
    //statemachine
    //----------------

    public int StateInitial{get;protected set;}
    public int StateFadingIn{get;protected set;}
    public int StateFadingOut{get;protected set;}
    public int StatePlaying{get;protected set;}
    public int StatePaused{get;protected set;}
    public int StateResuming{get;protected set;}
    public int StateFin{get;protected set;}

    protected int _paramGameFinished;
    protected bool _gameFinished
    {
        get{return _getBool(_paramGameFinished);}
        set{_setBool(_paramGameFinished,value);}
    }
    protected int _paramWokeUpFromHibernation;
    protected bool _wokeUpFromHibernation
    {
        get{return _getBool(_paramWokeUpFromHibernation);}
        set{_setBool(_paramWokeUpFromHibernation,value);}
    }
    protected int _paramApplicationPaused;
    protected bool _applicationPaused
    {
        get{return _getBool(_paramApplicationPaused);}
        set{_setBool(_paramApplicationPaused,value);}
    }
    protected int _paramPauseClicked;
    protected bool _pauseClicked
    {
        get{return _getBool(_paramPauseClicked);}
        set{_setBool(_paramPauseClicked,value);}
    }
    protected int _paramOkClicked;
    protected bool _okClicked
    {
        get{return _getBool(_paramOkClicked);}
        set{_setBool(_paramOkClicked,value);}
    }
    protected int _paramCancelClicked;
    protected bool _cancelClicked
    {
        get{return _getBool(_paramCancelClicked);}
        set{_setBool(_paramCancelClicked,value);}
    }
    protected int _paramCountdownEnded;
    protected bool _countdownEnded
    {
        get{return _getBool(_paramCountdownEnded);}
        set{_setBool(_paramCountdownEnded,value);}
    }
    protected int _paramScreenIsCovered;
    protected bool _screenIsCovered
    {
        get{return _getBool(_paramScreenIsCovered);}
        set{_setBool(_paramScreenIsCovered,value);}
    }
    protected int _paramScreenIsUncovered;
    protected bool _screenIsUncovered
    {
        get{return _getBool(_paramScreenIsUncovered);}
        set{_setBool(_paramScreenIsUncovered,value);}
    }

    /// <summary>
    /// Only Paused counts as a dialog state, so _onStateTransition closes any open dialog on a
    /// change into every other state.
    /// </summary>
    protected bool _isDialogShowingState(int state)
    {
        return (state == StatePaused) ;
    }

    /// <summary>
    /// Requests a pause and returns whether it was accepted. Nothing happens until StartGameBGM has
    /// set isGameStarted and the player reports bgmStarted. After that, the request passes if the
    /// clock is at 0 or below, or if music is playing and the game is not finished. An app pause
    /// counts as playing even when the player says otherwise. Example: _now = 5000, the BGM is
    /// playing and GameFinished is false, so PauseClicked is set and true is returned.
    /// </summary>
    public bool Pause(bool isApplicationPause)
    {
        bool res = false;
        if (isGameStarted && audioPlayer.bgmStarted)
        {
            bool playing = isApplicationPause || audioPlayer.IsPlaying(_now);
            if (_now <= 0 || (playing && !_gameFinished))
            {
                _pauseClicked = true;
                _pauseClickedAt = Time.frameCount;
                res = true;
            }
        }
        return res;
    }

    //------------------------
    //app state machine
    //------------------------

	static protected OtoGameRunner _instance;

	/// <summary>
	/// Set in _onAwake and cleared in _onDestroy; the assert fires for reads outside that window.
	/// </summary>
	public static OtoGameRunner Instance
	{
		get
		{
            OtoDebug.Assert(_instance != null, "OtoGameRunner.Instance: is available only after Awake()");
            
			return _instance;
		}
    }

    public int AudioFrequency
    {
        get;
        protected set;
    }

    public int SamplesPerFrame
    {
        get;
        protected set;
    }

    /// <summary>
    /// Both clocks come from the audio player, so they read null until iInitialize has created it.
    /// </summary>
    public OtoClock Clock
    {
        get
        {
            return audioPlayer == null ? null : audioPlayer.bgmClock;
        }
    }

    public OtoBeatClock BeatClock
    {
        get
        {
            return audioPlayer == null ? null : audioPlayer.beatClock;
        }
    }

    protected int _paramPauseAccepted;
    protected int _paramOkAccepted;
    protected int _paramCancelAccepted;

    /// <summary>
    /// Runs once at wake-up. It publishes the singleton, resets gameSpeed to 1 and registers state
    /// hashes and parameter ids before any state action can run.
    /// </summary>
    protected override void _onAwake()
    {
        AppDebug.Log("runner.Awake" + Time.realtimeSinceStartup);

        Rabbit.LocalNotification.LocalNotificationManager.GetInstance().UnregisterAll();

        _instance = this;

        _didStart = false;

        MusicOptionData.gameSpeed = 1;


        // These strings must match the keys in _stateActionsDefinition, or the action for a state
        // is never paired with its hash.
        StateInitial = _hash("Base.Initial");
        StateFadingIn = _hash("Base.Fading In");
        StateFadingOut = _hash("Base.Fading Out");
        StatePlaying = _hash("Base.Playing");
        StatePaused = _hash("Base.Paused");
        StateResuming = _hash("Base.Resuming");
        StateFin = _hash("Base.Fin");

        // Each _addParam returns the id that the matching bool property passes to _getBool and
        // _setBool.
        _paramGameFinished = _addParam("GameFinished");
        _paramWokeUpFromHibernation = _addParam("WokeUpFromHibernation");
        _paramApplicationPaused = _addParam("ApplicationPaused");
        _paramPauseClicked = _addParam("PauseClicked");
        _paramOkClicked = _addParam("OkClicked");
        _paramCancelClicked = _addParam("CancelClicked");
		_paramCountdownEnded = _addParam("CountdownEnded");
        _paramScreenIsCovered = _addParam("ScreenIsCovered");
        _paramScreenIsUncovered = _addParam("ScreenIsUncovered");

        // 48000 feeds _samplesPerFrame, the event list, the stage initialisation and
        // StartGameBGM's sample-to-seconds conversion.
        AudioFrequency = 48000;
        bgmStarted = false;

        // 結果格納用
        stgResult = null;

        // ゲームスタートが開始されたかどうかのフラグ
        isGameStarted = false;

        // カウントダウンが呼び出されました
        countDownCalled = false;

        // 初期値ロードが終わったかどうかだぜ
        isEndInitial = false;

        // フェードが開始された(２重とかしなくするため
        isStartFadeIn = false;
        
        // The pause button stays hidden until iInitialize decides, from the stage type, whether it
        // may be shown.
        if (null != gmoPauseButton)
        {
            gmoPauseButton.SetActive(false);
        }


    }
    /// <summary>
    /// Set by StartGameBGM. Pause, GetScreenShot and the muting in OnApplicationPause all check it.
    /// </summary>
    protected bool isGameStarted;
    OtoStageResult stgResult;
    /// <summary>
    /// Set at the very end of iInitialize; _actionFadingIn does nothing until it is true.
    /// </summary>
    bool isEndInitial;
    bool isStartFadeIn;

    /// <summary>
    /// Clears the singleton so that Instance asserts after this runner is gone.
    /// </summary>
    protected override void _onDestroy()
    {
        _instance = null;
    }

	//メインカメラのオン、オフ
	public void SetMainCameraActivate(bool isMain){

		// Keeps exactly one of the two UI cameras active; a camera that is not assigned is
		// skipped.
		if(_UICamera != null)_UICamera.gameObject.SetActive(isMain);
		if(_UITuningCamera != null)_UITuningCamera.gameObject.SetActive(!isMain);
	}

    /// <summary>
    /// Stores the current quality level and vSync count so CheckResult can restore them, then
    /// switches vSync off and asks for 60 fps during play.
    /// </summary>
    protected override IEnumerator _onStart()
    {
		_didStart = false;


        defaultQualityLv = QualitySettings.GetQualityLevel();
        defaultVsyncCount = QualitySettings.vSyncCount;
        QualitySettings.vSyncCount = 0;

        //30で遊んでる人の処理落ち対策
        Application.targetFrameRate = 60;

        // With AudioFrequency 48000 and TargetFrameRate 60.0, _samplesPerFrame gives 800.0, stored
        // here as 800.
        SamplesPerFrame = (int)_samplesPerFrame;
		// Setting _didStart only after SamplesPerFrame is stored keeps Update from starting with a
		// zero sample count.
		_didStart  = true;
        // Registers GetScreenShot as the callback that NoticeScreenShot invokes; EndGame stops
        // this check.
        NoticeScreenShot.instance.CheckScreenShot( GetScreenShot );
        yield break;
	}

    /// <summary>
    /// Pauses the audio directly while playing and flags ApplicationPaused. _actionPaused then sees
    /// that flag and skips its own _pause call, so the player is not paused twice.
    /// </summary>
    private void GetScreenShot()
    {
        AppDebug.Log("GetScreenShot");

        if (State == StatePlaying && isGameStarted)
        {
            _applicationPaused = true;
            _pause();
        }
    }

    /// <summary>
    /// Does its work only on the very first entry, when the previous state is StateInvalid. It
    /// resets every click timestamp and parameter, then starts the loading coroutine.
    /// </summary>
    protected void _actionInitial(int state,int prevState)
    {
        AppDebug.Log("_actionInitial" + Time.realtimeSinceStartup);

        bool toExecute = (prevState == StateInvalid);
        if (!toExecute) { return; }

        _okClickedAt = 0;
        _cancelClickedAt = 0;
        _pauseClickedAt = 0;
        _prevPauseButtonPress = false;
        _givenUp = false;

        _gameFinished = false;
        _wokeUpFromHibernation = false;
        _applicationPaused = false;
        _pauseClicked = false;
        _okClicked = false;
        _cancelClicked = false;

        _countdownEnded = false;
        // The screen starts covered and not uncovered; _onStateTransition later refreshes both
        // flags from _screenCover.
        _screenIsCovered = true;
        _screenIsUncovered = false;
        
        _conf = OtoStage.Instance.Conf;
        
        AppDebug.Log("game.InitializeStage" + Time.realtimeSinceStartup);

        AppDebug.Log("_stage.UI._initializeFeverMovie" + Time.realtimeSinceStartup);
        // Loading spreads over several frames, and its end is signalled through isEndInitial
        // rather than by this method.
        StartCoroutine(iInitialize());
    }

    /// <summary>
    /// Loads in a fixed order: stage, OtoGame, timeline, event list, progress slider, audio player,
    /// and finally the marker manager. Each later step depends on an earlier one, and the coroutine
    /// yields between steps to spread the cost over frames.
    /// </summary>
    IEnumerator iInitialize()
    {

        _stage = OtoStage.Instance;

        _stage.Initialize(AudioFrequency);





        _game = new OtoGame();
        _game.InitializeStage(AudioFrequency);


        // ゲームスタートボタン初期はオフに
        if( null != gmoPauseButton )
        {
            gmoPauseButton.SetActive( false );
            // Tuning stages keep the pause button hidden; every other stage type shows it.
            switch( Game.Conf.StageType )
            {
                case OtoStageConf.STAGE_TYPE.TUNING:
                case OtoStageConf.STAGE_TYPE.TUNING_REALTIME:
                    // チューニングはボタン押せない
                    gmoPauseButton.SetActive( false );
                    break;
                default:
                    gmoPauseButton.SetActive( true );
                    break;
            }
        }

        // The timeline is produced by a separate coroutine, so this loop checks once per frame
        // until _game.timeline is no longer null.
        StartCoroutine(_game.MakeTimeLine());
        OtoTimeline timeline = null;
        // ゲーム中全期間のタイムスタンプ generate
        while (true)
        {
            timeline = _game.timeline;
            if (timeline == null)
            {
                yield return null;
            }
            else
            {
                break;
            }
        }

        // The beat count is truncated to an integer before multiplying by 4. For example, 120.5
        // beats gives 480 expected notes and 484 ongoing-event slots.
        _numExpectedOnlineNotes = (int)timeline.OnlineDurationInBeats * 4;
        int numExpectedOngoingEvents = _numExpectedOnlineNotes + 4;
        

        
        var sequence = _conf.ExpandedMusicalScore;
        var ongoingEventsCapacity = numExpectedOngoingEvents;
        // Builds the event list from the expanded musical score and then the common timing events;
        // RestartGame repeats these same three steps.
        _eventList = new OtoEventList(AudioFrequency, ongoingEventsCapacity);
        _eventList.ReadEventSequence(sequence, _conf);
        _eventList.ReadCommonEvent(_conf.ExpandedTimingScore);
        yield return null;

        // The progress slider needs the event list's end time and fever range, so it can only be
        // set up after the list is read.
        _stage.UI.InitializeProceedSlider(_eventList.endTime, _eventList.feverStart, _eventList.feverEnd);
        yield return null;





        // InitMusicPlayer takes the finished event list. WaitBGMMake waits each frame for this
        // assignment before starting the run.
        audioPlayer = new OtoAudioPlayer();
        audioPlayer.InitMusicPlayer(eventList, _conf.BgmClip, SamplesPerFrame);

        // Applies gameSpeed, which _onAwake set to 1; HideDialog reapplies the same pitch whenever
        // a dialog closes.
        audioPlayer.SetPitch(MusicOptionData.gameSpeed);
        // ピッチ初期値セット


        yield return null;

        AppDebug.Log("MarkerStart" + Time.realtimeSinceStartup);

        // ローディング中に、ターゲットマーカーは作られるのを保障しよう
        while (true)
        {
            // Waits until the stage has at least one sub target marker before the marker manager
            // is built from the event list.
            if (_game.Stage.TargetMarkerSub == null || _game.Stage.TargetMarkerSub.Count <= 0)
            {
                yield return null;
            }
            else
            {
                // マーカーマネージャー作成
                _game.MakeMarkerManager(_eventList, 38);
                break;
            }
        }

        AppDebug.Log("MarkerEnd" + Time.realtimeSinceStartup);

        // Marks loading as done so that _actionFadingIn can start the fade.
        isEndInitial = true;
    }

    /// <summary>
    /// Initializes the android se.
    /// </summary>
    protected void _initializeAndroidSe()
    {
        AppDebug.Log("_initializeAndroidSe");

        // One long-hold loop name is made for each entry in the stage config. The pool size adds 7
        // because seven fixed sounds are loaded below: Perfect, Good, Bad, Miss, LongStart, Flick
        // and Skill.
        OtoGame.SeNameLong = new string[_conf.SeLongMarkerHolding.Length];

        AndroidBinding.DeleteAndroidSe();
        AndroidBinding.InitAndroidSe(7 + OtoGame.SeNameLong.Length );

        // The folder is built from the temp path, the Android SE folder and a path formatted with
        // the chosen seType.
        var se_folder = APP_DEFINE.FILE.TEMP_PATH + APP_DEFINE.FILE.MUSIC.androidSeFolder + string.Format(APP_DEFINE.FILE.MUSIC.changeSePath, MusicInterface.Instance.seType);




        AppDebug.Log("filePath:" + se_folder);
        AndroidBinding.LoadOpenSLSe("PerfectSe", se_folder + "SE_Tap_Perfect.wav");
        AndroidBinding.LoadOpenSLSe("GoodSe"   , se_folder + "SE_Tap_Good.wav");
        AndroidBinding.LoadOpenSLSe("BadSe"    , se_folder + "SE_Tap_Bad.wav");
        AndroidBinding.LoadOpenSLSe("MissSe"   , se_folder + "SE_Tap_Miss.wav");

        AppDebug.Log("_conf.SeLongMarkerHolding.Length" +  _conf.SeLongMarkerHolding.Length );
        for( int iSeLong = 0 ; iSeLong < OtoGame.SeNameLong.Length ; iSeLong++)
        {
            // Names start at 0 while the file numbers start at 1: index 0 becomes SE_LONG_0 and
            // loads SE_Slide_Loop_1.wav.
            OtoGame.SeNameLong[iSeLong] = "SE_LONG_" + iSeLong;

            AndroidBinding.LoadAndroidSe(OtoGame.SeNameLong[iSeLong], se_folder + "SE_Slide_Loop_" + (iSeLong + 1) + ".wav");
            AppDebug.Log(OtoGame.SeNameLong[iSeLong] + ":" + se_folder + "SE_Slide_Loop_" + (iSeLong + 1) + ".wav");


        }
        AndroidBinding.LoadOpenSLSe("LongStart" , se_folder + "SE_Slide_Loop_start.wav");
        AndroidBinding.LoadOpenSLSe("FlickSe"   , se_folder + "SE_Flick_Fire.wav");
        AndroidBinding.LoadOpenSLSe("SkillSe"   , se_folder + "SE_Skill_Fire.wav");
        AppDebug.Log("_initializeAndroidSe.End");
    }

    /// <summary>
    /// Runs every frame once _onStart has finished. The clock is read first so that the input query
    /// and every state action in the same frame use the same _now.
    /// </summary>
    public void Update()
    {
        if (!_didStart) { return; }

        _now = UpdateBgmClock();
        _lineInput = OtoInputPort.Instance.In(_now);
        UpdateState();
    }
    
    /// <summary>
    /// Rebuilds the event list from the score and restarts the stage, audio and BGM from time 0
    /// with no context. It is used by the tuning-realtime loop and its confirm button.
    /// </summary>
    void RestartGame()
    {
        AppDebug.Log("RestartGame");

        var numExpectedOngoingEvents = _numExpectedOnlineNotes + 4;
        var sequence = _conf.ExpandedMusicalScore;
        var ongoingEventsCapacity = numExpectedOngoingEvents;

        // The old list is simply dropped and replaced; nothing is carried over from the previous
        // run.
        if (null != _eventList)
        {
            _eventList = null;
        }


        _eventList = new OtoEventList(AudioFrequency, ongoingEventsCapacity);
        _eventList.ReadEventSequence(sequence, _conf);
        _eventList.ReadCommonEvent(_conf.ExpandedTimingScore);

        _game.StartStage(BeatClock, _eventList, _numExpectedOnlineNotes, false);
        _game.Run(null);

        audioPlayer.ResetMusicPlayer();

        StartGameBGM(0, null);
    }


    /// <summary>
    /// Reacts only when the app goes to the background. In Playing it requests a pause and mutes
    /// the BGM; in Resuming it stops and hides the three countdown animations.
    /// </summary>
    void OnApplicationPause(bool paused)
    {
        if (paused)
        {
            // Once the music has begun and the game is finished, a background switch no longer
            // triggers a pause.
            if (0 < _now && _gameFinished)
            {
                return;
            }
            if (State == StatePlaying)
            {
                Pause(true);
                if (isGameStarted)
                {
                    // The volume is reset to 0 here; OnPushedResume later restores it from the
                    // music volume option.
                    audioPlayer.volume = 0;
                }
            }
            else if (State == StateResuming)
            {
                _count3Kicker.Stop(_count3AnimIndex);
                _count2Kicker.Stop(_count2AnimIndex);
                _count1Kicker.Stop(_count1AnimIndex);
                _count3.SetActive(false);
                _count2.SetActive(false);
                _count1.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Saves the break state on quit; it reads Game, so it assumes iInitialize has created it.
    /// </summary>
    public void OnApplicationQuit()
    {
        OtoDebug.Log(name + ".OnApplicationQuit()" + Game.isMarkerJudged);
        SaveGameState();
    }

    /// <summary>
    /// Records GAME_START only when a marker has been judged and the saved state is not already
    /// GAME_END, so a finished result is never overwritten.
    /// </summary>
    public void SaveGameState()
    {
        if (Game.isMarkerJudged && Cache.kvsUser.musicBreakData.breakState != MusicBreakData.BREAK_STATE.GAME_END)
        {
            Cache.kvsUser.musicBreakData.breakState = MusicBreakData.BREAK_STATE.GAME_START;
            Cache.kvsUser.musicBreakData.Save();
        }
    }

    /// <summary>
    /// Runs around the base transition. Except on the very first call, it first copies the
    /// screen-cover state into parameters and checks the UI pause button; afterwards it closes
    /// dialogs when the state changes into a non-dialog state.
    /// </summary>
    protected override void _onStateTransition(int state,int prevState)
    {
        bool toExecute = (prevState != StateInvalid);
        if (toExecute)
        {
            _screenIsCovered = _screenCover.Covered;
            _screenIsUncovered = _screenCover.Uncovered;

            var stage = OtoStage.Instance;
            if (stage.UI != null)
            {
                // Acts only on the frame where the button goes from released to pressed, so
                // holding it does not keep requesting pauses.
                if (!_prevPauseButtonPress && stage.UI.PauseButtonIsPressed)
                {
                    Pause(false);
                }
                _prevPauseButtonPress = stage.UI.PauseButtonIsPressed;
            }
        }

        base._onStateTransition(state, prevState);
        if (state != prevState && !_isDialogShowingState(state))
        {
            HideDialog();
        }


    }


    /// <summary>
    /// Called while in Fading In. It waits for loading to finish and starts the fade only once,
    /// using isStartFadeIn as the guard.
    /// </summary>
    protected void _actionFadingIn(int state,int prevState)
    {
        if (isEndInitial && !isStartFadeIn)
        {
            AppDebug.Log("_actionFadingIn" + Time.realtimeSinceStartup);

            _screenCover.FadeIn();

            if( _conf.isTuningMode )
            {
                // Tuning skips the start trigger in StartGame and jumps the start animator
                // straight to tuningState instead.
                startAnimator.Play( tuningState );
            }
            isStartFadeIn = true;
        }
    }

    /// <summary>
    /// Animator names used by StartGame and _actionFadingIn; they must match states or triggers in
    /// the start animator.
    /// </summary>
    public string startTrigger = "start";
    public string tuningState = "BgCamera.Started";

    /// <summary>
    /// Runs every Playing frame. What it does first depends on how Playing was entered; then,
    /// unless an app pause is flagged, it advances the game and checks whether the run has
    /// finished.
    /// </summary>
    protected void _actionPlaying(int state,int prevState)
    {
        if (prevState == StateFadingIn)
        {
            if (!countDownCalled)
            {
                countDownCalled = true;
                StartGame();
            }
        }
        else if (prevState == StateResuming)
        {
            // Coming back from Resuming clears the countdown flag so that the next resume waits
            // for a new countdown.
            _countdownEnded = false;

            audioPlayer.Resume();
            _debugBgmClock("Resume");

            _game.Stage.UI.ResumeFeverMovie();
        }

        // While a screenshot pause is flagged, game updates and appearance updates are skipped for
        // this frame.
        if (!_applicationPaused)
        {
            UpdateGameState(_now, _lineInput);

            OtoGameContext context = _game.Context;
            if (context != null)
            {
                var confType = _game.Conf.StageType;

                // Tuning-realtime runs never set GameFinished here. A finished run either shows
                // the tuning dialog or restarts at once, so play loops until the player gives up.
                if (confType == OtoStageConf.STAGE_TYPE.TUNING_REALTIME)
                {
                    if(context.IsFinished)
                    {
                        if( _game.isTuningMode )
                        {

                            // _checkedRestart keeps this dialog from opening again on each
                            // following frame while the finished context stays finished.
                            if( !_checkedRestart )
                            {
                                _checkedRestart = true;

                                // Dialogのインスタンスを作成
                                var dialog = DialogManager.Show<OtoTuningDialog>( false ).SetData( new object[] { MusicInterface.Instance.mstStageData } );
                                dialog.SetDecideAction( delegate(object[] args)
                                    {
                                        OnPushedTuningGiveup();
                                    });

                                dialog.SetCancelAction( delegate(object[] args)
                                    {
                                        OnPushedTuningConfilm();
                                    });
                            }
                        }
                        else
                        {
                            RestartGame();
                        }
                    }
                }
                else
                {
                    // For every other stage type, GameFinished simply follows the context each
                    // frame.
                    _gameFinished = context.IsFinished;
                }
            }

            _game.UpdateAppearance(_now);
        }
    }

    /// <summary>
    /// Restarts the tuning run and clears _checkedRestart, so the next time the run finishes the
    /// dialog opens again.
    /// </summary>
    private void OnPushedTuningConfilm()
    {
        HideDialog();
        RestartGame();

        _checkedRestart = false;
    }
    
    /// <summary>
    /// Sets the pause request as well as the give-up request, in the same way a pause-menu give-up
    /// would look.
    /// </summary>
    private void OnPushedTuningGiveup()
    {

        _pauseClicked = true;
        _pauseClickedAt = Time.frameCount;

        OnPushedGiveUpConfilm();
    }


    /// <summary>
    /// Called once from _actionPlaying. It plays the start trigger for non-tuning stages, then
    /// waits for the audio player before running.
    /// </summary>
    void StartGame()
    {
        // live は開始の演出
        if( ! _conf.isTuningMode )
        {
            startAnimator.SetTrigger(startTrigger);
        }

        StartCoroutine(WaitBGMMake());
    }

    /// <summary>
    /// The audio player is created late in iInitialize, so this loops once per frame until it
    /// exists.
    /// </summary>
    IEnumerator WaitBGMMake()
    {
        // BGMが再生されるまで、待つ必要がある!!
        while (audioPlayer == null)
        {
            AppDebug.Log("WaitForBgmMake");
            yield return null;
        }

        // 実際に再生された
        int time = 0;
        OtoGameContext context = null;

        AppDebug.Log(_conf.StageType);

        // Tuning shows its tutorial, Training and Live show the live tutorial, and any other stage
        // type runs straight away.
        switch (_conf.StageType)
        {
            case OtoStageConf.STAGE_TYPE.TUNING:
                // チューニング
                var messageList = new List<string>();
                messageList.Add( MST_MESSAGE.TUTORIAL.TUNING_START );
                messageList.Add( MST_MESSAGE.TUTORIAL.TUNING_END );
                DisplayTuningSubTutorial( messageList, time, context );
                break;

            case OtoStageConf.STAGE_TYPE.TRAINING:
            case OtoStageConf.STAGE_TYPE.LIVE:
                DisplayLiveSubTutorialPage1( time, context );
                break;

            default:
                _runGame( time, context );
                break;
        }
    }

    // 解説を表示する
    void DisplayTuningSubTutorial( List<string> messageList, int time, OtoGameContext context )
    {
        //ライブキャリブレーションオートチャートでは再生しない
        APP_DEFINE.PANEL_ID panelID = APP_DEFINE.PANEL_ID.LIVE_CALIBRATION;

        // Shown only the first time. The panel is marked as seen before the dialog opens, and the
        // run starts either at once or when the dialog's decide button is pressed.
        bool isLooked = Cache.kvsUser.IsLookedPanel( panelID );
        if( isLooked )
        {
            // 見てる

            // スタート
            _runGame( time, context );
            return;
        }
        else
        {
            // 見てない
            Cache.kvsUser.SetPanelLooked( panelID );

            DialogManager.Show<TutorialPresidentMusicDialogController>(false)
                .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
                .SetData(new object[] { APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID, messageList })
                .SetDecideButton(string.Empty, APP_DEFINE.SE_ID.DONE, delegate (object[] args)
                {
                    // 完了
                    _runGame( time, context );
                }, 0);
        }
    }

    // 解説を表示する
    void DisplayLiveSubTutorialPage1( int time, OtoGameContext context )
    {
        //ライブ演奏、練習演奏の初回にチュートリアル的な画面を表示して、それ以降は無しで良い（練習ボタン連打対策）
        APP_DEFINE.PANEL_ID panelID = APP_DEFINE.PANEL_ID.LIVE_PLAYING;

        // The same one-time check as the tuning tutorial, under the LIVE_PLAYING panel id.
        bool isLooked = Cache.kvsUser.IsLookedPanel( panelID );
        if( isLooked )
        {
            // 見てる

            // スタート
            _runGame( time, context );
            return;
        }
        else
        {
            // 見てない
            Cache.kvsUser.SetPanelLooked( panelID );

            // A single tutorial image uses the single-image dialog; any other count uses the list
            // dialog.
            List<string> imageList = APP_DEFINE.LIVE.liveTutorialImages;
            DialogController dialog = null;
            if (imageList.Count == 1)
            {
                dialog = DialogManager.Show<ImageDialogController>(false).SetData(new object[] { imageList[0] });
            }
            else
            {
                dialog = DialogManager.Show<ImageListDialogController>(false).SetData(new object[] { imageList });
            }
            // Both the decide and the cancel button start the run, so closing the tutorial either
            // way begins play.
            dialog.SetDecideButton(string.Empty, APP_DEFINE.SE_ID.DONE, delegate (object[] args)
                {
                    _runGame( time, context );
                }, 0)
                .SetCancelButton(string.Empty, APP_DEFINE.SE_ID.CANCEL, delegate (object[] args)
                {
                    _runGame( time, context );
                }, 0);
        }
    }


    /// <summary>
    /// Runs every Paused frame. It pauses the audio when coming from Playing, opens the pause
    /// dialog on entry, and keeps the stage visuals updated.
    /// </summary>
    protected void _actionPaused(int state,int prevState)
    {
        // The flag is read and cleared together. A true value means GetScreenShot has already
        // paused the audio, so _pause is skipped below.
        bool callerParam = _applicationPaused;
        _applicationPaused = false;

        if (prevState == StatePlaying)
        {
            Resources.UnloadUnusedAssets();

            if (!callerParam)
            {
                _pause();
            }
        }

        // Only on entry: the fever movie is paused and the pause dialog for the stage type is
        // shown.
        if (state != prevState)
        {
            _debugBgmClock("Pause");

            _game.Stage.UI.PauseFeverMovie();

            ShowPauseDialog();
        }

        _game.UpdateAppearance(_now);
    }


    /// <summary>
    /// On entry it clears OkClicked and starts a countdown, or resumes at once in tuning mode. The
    /// CountdownEnded parameter set by ResumeFromCountDown signals that the countdown has finished.
    /// </summary>
    protected void _actionResuming(int state,int prevState)
    {
        if (state != prevState)
        {
            _okClicked = false;

            if( ! _conf.isTuningMode )
            {
                countDownLabel.SetCountDown( ResumeFromCountDown, true);
                
            }
            else
            {
                ResumeFromCountDown();
            }
            
        }

        _game.UpdateAppearance(_now);
    }


    /// <summary>
    /// Callback at the end of the countdown; it frees unused assets and then raises CountdownEnded.
    /// </summary>
    private void ResumeFromCountDown()
    {
        Resources.UnloadUnusedAssets();
        _countdownEnded = true;

    }

    /// <summary>
    /// Arriving from Paused means the player gave up. On entry the result is built, and unless the
    /// player gave up the game keeps updating during the fade.
    /// </summary>
    protected void _actionFadingOut(int state,int prevState)
    {
        if (prevState == StatePaused)
        {
            _givenUp = true;
        }

        if (state != prevState)
        {
            CheckResult();
        }

        if (!_givenUp)
        {
            UpdateGameState(_now, _lineInput);
        }

        _game.UpdateAppearance(_now);
    }

    /// <summary>
    /// Restores the quality level and vSync saved in _onStart, fills a new result from the give-up
    /// flag and stage type, lets OtoGame conclude into it, and then waits for effects before
    /// showing it.
    /// </summary>
    private void CheckResult()
    {
        QualitySettings.SetQualityLevel(defaultQualityLv);
        QualitySettings.vSyncCount = defaultVsyncCount;

        stgResult = new OtoStageResult();
        stgResult.StageGivenUp = _givenUp;
        stgResult.StageType = _conf.StageType;
        _game.ConcludeStage(stgResult);
        StartCoroutine(IEgetResult());
    }

    /// <summary>
    /// Samples of audio per rendered frame, used as SamplesPerFrame. With 48000 Hz and 60.0 fps it
    /// gives 800.0.
    /// </summary>
    public double _samplesPerFrame
    {
        get
        {
            return AudioFrequency / TargetFrameRate;
        }
    }

    public double TargetFrameRate
    {
        get
        {
            if (OtoStage.Instance.Conf.IsSlowDevice)
            {
                return 60.0;
            }
            return 60.0;
        }
    }

    /// <summary>
    /// Checks once per frame while the UI's isLastEmitted flag stays true, then branches on stage
    /// type.
    /// </summary>
    IEnumerator IEgetResult()
    {
        //最後のハートエフェクトが来るまで待つ
        while (Game.Stage.UI.isLastEmitted)
        {
            yield return null;
        }

        // Both tuning types fade out directly without a result screen; TUNING first stores its
        // tuning result.
        if ( Game.Conf.StageType == OtoStageConf.STAGE_TYPE.TUNING )
        {
            Game.SetTuningResult( );
            ExecFadeOut();

        }
        else if (Game.Conf.StageType == OtoStageConf.STAGE_TYPE.TUNING_REALTIME)
        {
            ExecFadeOut();
        }
        else
        {
            // Other stages save GAME_END together with the result and event skill data, so
            // SaveGameState will not overwrite this record later.
            Cache.kvsUser.musicBreakData.breakState = MusicBreakData.BREAK_STATE.GAME_END;
            stgResult.AddEventSkillData(MusicInterface.Instance.eventSkillEffectValues, MusicInterface.Instance.targetEventItemSkillValues);
            Cache.kvsUser.musicBreakData.stageResultInfo = stgResult;
            Cache.kvsUser.musicBreakData.Save();

            // A give-up outside sample mode clears the saved break data again right after saving
            // it.
            if (_givenUp && !MusicInterface.Instance.isSampleMode)
            {
                Cache.kvsUser.musicBreakData.Reset();
            }


            // The result display receives DisplayEndSkillEffect and ExecFadeOut as callbacks, so
            // the fade-out starts from that display rather than from here.
            var dispResult = InstantiateObjects("OtoItems/Objects/", "dispResult", _stage.UIRoot);
            dispResult.SetActive(true);
            dispResult.GetComponent<OtoDispResult>().InitResult(stgResult, DisplayEndSkillEffect, ExecFadeOut);
        }
    }

    private void DisplayEndSkillEffect()
    {
        Game.EmitResultComboSkillEffect(stgResult);
    }

    /// <summary>
    /// Fades the BGM over the same length as the screen-cover fade, then tells the stage the game
    /// ended and starts the screen fade.
    /// </summary>
    private void ExecFadeOut()
    {
        audioPlayer.FadeOutBgm(_screenCover.FadeOutLength);

        if (_game.Stage != null)
        {
            _game.Stage.EndGame(stgResult);
        }
        _screenCover.FadeOut();
    }

    /// <summary>
    /// On entry only: TUNING stages hand off to the realtime calibration object together with the
    /// conclusion scene name, and every other type goes through EndGame.
    /// </summary>
    protected void _actionFin(int state,int prevState)
    {
        if (state != prevState)
        {

            var isTuning = _conf.StageType == OtoStageConf.STAGE_TYPE.TUNING;
            if( isTuning )
            {
                var calibration = Instantiate( Resources.Load<PlayCalibration>( "OtoItems/Objects/playGameTuningRealtime") );
                calibration.ExecCalibration(OtoGameLauncher.Instance.ConclusionSceneName);
            }
            else
            {
                EndGame();
            }

        }
    }



    /// <summary>
    /// Setting Transform.parent keeps the world position, so the local position and scale are saved
    /// first and restored afterwards to keep them unchanged under the new parent.
    /// </summary>
    void SetParent(Transform parent, Transform item)
	{
		// 親でコントロールしてるから、座標領域が変わる
		Vector3 localPos = item.localPosition;
		Vector3 localScale = item.localScale;

		item.parent = parent;

		item.localPosition = localPos;
		item.localScale = localScale;

	}


    /// <summary>
    /// Tears down the stage, the screenshot check and the BGM, frees memory, and then launches the
    /// conclusion with the stored result.
    /// </summary>
    void EndGame()
    {
        AppDebug.Log("EndGame");

        _game.DestroyStage();
        NoticeScreenShot.instance.StopCheckScreenShot();
        audioPlayer.DeleteBgm();
		Resources.UnloadUnusedAssets();
        System.GC.Collect();

        OtoGameLauncher.Instance.LaunchConclusion(stgResult);
    }

    /// <summary>
    /// Pairs each state name with its action. Keys must match the strings hashed in _onAwake, and a
    /// duplicate key would throw when Add is called.
    /// </summary>
    protected override System.Collections.Generic.Dictionary<string, System.Action<int,int>> _stateActionsDefinition()
    {
        var actions = new System.Collections.Generic.Dictionary<string, System.Action<int,int>>();
        actions.Add("Base.Initial"   , _actionInitial);
        actions.Add("Base.Fading In" , _actionFadingIn);
        actions.Add("Base.Fading Out", _actionFadingOut);
        actions.Add("Base.Playing"   , _actionPlaying);
        actions.Add("Base.Paused"    , _actionPaused);
        actions.Add("Base.Resuming"  , _actionResuming);
        actions.Add("Base.Fin"       , _actionFin);

        return actions;
    }

	/// <summary>
	/// Restores the BGM pitch to gameSpeed whenever a dialog closes, and destroys the pause menu
	/// object if one is held.
	/// </summary>
	public void HideDialog()
	{
		if (audioPlayer != null) {
			audioPlayer.SetPitch(MusicOptionData.gameSpeed);
		}

        if (pauseMenu != null) { Destroy(pauseMenu.gameObject); Resources.UnloadUnusedAssets(); pauseMenu = null; }
    }

    /// <summary>
    /// Builds one dialog and wires its two buttons back into this runner's handlers.
    /// </summary>
    protected void ShowDialog(MODAL_TYPE modalType)
    {
        var uiRoot = _stage.UI.UIRoot2D;
        if (uiRoot == null)    uiRoot = FindObjectOfType<UIRoot>().transform;

        switch (modalType)
        {
            case MODAL_TYPE.PAUSE:
                // Pauses the game itself before the menu is shown; OnPushedResume undoes this.
                Game.PauseGame(true);

                // In sample mode, cancel gives up at once; otherwise it goes through the
                // confirmation dialog.
                if (_conf.isSampleMode) {
                    var dialog_pause_sample = DialogManager.Show<OtoPauseMenu>(false).SetData(new object[] { MusicInterface.Instance.mstStageData });
                    dialog_pause_sample.SetDecideAction(delegate (object[] args)
                    {
                        OnPushedResume();
                    });

                    dialog_pause_sample.SetCancelAction(delegate (object[] args)
                    {
                        OnPushedGiveUpConfilm();
                    });
                } else {
                    var dialog_pause          = DialogManager.Show<OtoPauseMenu>(false).SetData(new object[] { MusicInterface.Instance.mstStageData });
                    dialog_pause.SetDecideAction(delegate (object[] args)
                    {
                        OnPushedResume();
                    });

                    dialog_pause.SetCancelAction(delegate (object[] args)
                    {
                        OnPushedGiveUp();
                    });
                }
                break;

            // Decide confirms the give-up; cancel returns to the pause menu through
            // OnPushedGiveUpCancel.
            case MODAL_TYPE.CONTINUE_CONFILM:
                var dialog_confilm     = DialogManager.Show<OtoGiveUpConfirmDialog>(false).SetData(new object[] { MusicInterface.Instance.mstStageData });
                dialog_confilm.SetDecideAction(delegate (object[] args)
                {
                    OnPushedGiveUpConfilm();
                });

                dialog_confilm.SetCancelAction(delegate (object[] args)
                {
                    OnPushedGiveUpCancel();
                });
                break;

            case MODAL_TYPE.TUNING_CANCEL:

                // When the tuning-finished dialog has already been opened by _actionPlaying, no
                // second tuning dialog is shown.
                if( _checkedRestart )
                {
                    break;
                }

                var dialog = DialogManager.Show<OtoTuningDialog>( false ).SetData( new object[] { MusicInterface.Instance.mstStageData } );
                dialog.SetDecideAction( delegate(object[] args)
                    {
                        OnPushedGiveUpConfilm();
                    });

                dialog.SetCancelAction( delegate(object[] args)
                    {
                        OnPushedResume();
                    });
                break;
        }
    }

    /// <summary>
    /// ポーズメニューを表示
    /// </summary>
    public void ShowPauseDialog()
    {
        // Tuning stages get the tuning dialog and every other stage gets the normal pause menu.
        MODAL_TYPE type;
        if (_stage.IsTuningMode)
        {
            type = MODAL_TYPE.TUNING_CANCEL;
        }
        else
        {
            type = MODAL_TYPE.PAUSE;
        }
            

        ShowDialog( type );
    }

    /// <summary>
    /// 中断して終了確認
    /// </summary>
    public void ShowConfirmationDialog()
    {
        ShowDialog(MODAL_TYPE.CONTINUE_CONFILM);
    }

    /// <summary>
    /// Plays a one-shot on this object's AudioSource at the tap volume, limited to the range 0 to
    /// 1; a missing clip is ignored.
    /// </summary>
    public void PlaySe(AudioClip clip)
    {
        if (clip)
        {
            // slider設定
            float volume = Cache.kvsOption.tapVolume;
            // For example, a stored tapVolume of 1.4 plays at 1.0, and -0.2 plays at 0.
            volume = Mathf.Clamp01(volume);

            GetComponent<AudioSource>().PlayOneShot(clip, volume);
        }
    }

    /// <summary>
    /// Unpauses the game, raises OkClicked, drops PauseClicked, and copies the current option
    /// volumes back into the config and player. This also undoes the mute from OnApplicationPause.
    /// </summary>
    public void OnPushedResume()
    {
        Game.PauseGame(false);

        HideDialog();

        AppDebug.Log("Ok");
        _okClicked = true;
        _okClickedAt = Time.frameCount;
        _pauseClicked = false;
        Game.Conf.BgmVolume = Cache.kvsOption.musicVolume;
        audioPlayer.volume = Game.Conf.BgmVolume;
        Game.Conf.TapVolume = Cache.kvsOption.tapVolume;
        // The general SE volume is taken from the tap volume option, the same as TapVolume.
        Game.Conf.SeVolume = Cache.kvsOption.tapVolume;
        Game.Conf.SkillSeVolume = Cache.kvsOption.skillSeVolume;
    }

    /// <summary>
    /// These two handlers swap between the pause menu and the give-up confirmation, closing the
    /// current dialog first.
    /// </summary>
    public void OnPushedGiveUp()
    {
        HideDialog();

        ShowDialog(MODAL_TYPE.CONTINUE_CONFILM);
    }
    public void OnPushedGiveUpCancel()
    {
        HideDialog();

        ShowDialog(MODAL_TYPE.PAUSE);
    }

    /// <summary>
    /// Raises CancelClicked and records its frame; in tuning mode it also hides the stage slider
    /// when the stage and UI exist.
    /// </summary>
    public void OnPushedGiveUpConfilm()
    {
        HideDialog();


        AppDebug.Log("Cancel");
        _cancelClicked = true;
        _cancelClickedAt = Time.frameCount;

        // チューニングならスライダーを消す
        if( _game.isTuningMode )
        {
            if( _game.Stage != null )
            {
                if( _game.Stage.UI != null )
                {
                    _game.Stage.UI.ActivateSlider( false );
                }
            }
        }

    }

    /// <summary>
    /// The pause button state from the previous transition call, used to detect a new press.
    /// </summary>
    protected bool _prevPauseButtonPress;
    
    /// <summary>
    /// Frame numbers taken from Time.frameCount when each request is raised; _actionInitial resets
    /// them to 0.
    /// </summary>
    protected int _pauseClickedAt;
    protected int _okClickedAt;
    protected int _cancelClickedAt;

    /// <summary>
    /// Returns 0 until the audio player exists, so early frames see _now = 0.
    /// </summary>
    protected int UpdateBgmClock()
    {
        int bgmTime = 0;
        if (audioPlayer != null)
        {
            bgmTime = audioPlayer.UpdateBgmClock();
        }
        return bgmTime;
    }

    /// <summary>
    /// Set while the tuning-finished dialog is open; cleared by OnPushedTuningConfilm.
    /// </summary>
    private bool _checkedRestart = false;

    /// <summary>
    /// Seeks the event list to the start time, then waits for the assist-item start effect before
    /// counting down. Tuning runs all four countdown steps at once and starts the BGM immediately,
    /// while other stages let the countdown label call them in order.
    /// </summary>
    protected void _runGame( int time, OtoGameContext context )
    {
        _eventList.Seek(time);
        OtoStage.Instance.UI.AssistItemGameStartEffect( _conf, delegate
            {
                if( _conf.isTuningMode )
                {
                    
                    ActionCount3();
                    ActionCount2();
                    ActionCount1();
                    ActionCount0();
                    
                    StartGameBGM(time, context);
                }
                else
                {                
                    countDownLabel.SetCountDownActions( ActionCount3, ActionCount2, ActionCount1, ActionCount0);

                    countDownLabel.SetCountDown(StartGameBGM, time, 1.5f, context, true);
                }
            } );
    }

    /// <summary>
    /// Countdown steps 3 down to 0; each one starts the next stage or screen effect.
    /// </summary>
    private void ActionCount3()
    {
        OtoStage stage = OtoStage.Instance;
        stage.StartTensionGimic0();
    }

    private void ActionCount2()
    {
        OtoStage stage = OtoStage.Instance;
        if (stage.UI.Screen != null)
        {
            stage.UI.Screen.StartGame1();
        }

        if (stage.UI.tapEffectItem != null)
        {
            stage.UI.tapEffectItem.InitAnimator();
        }
    }

    private void ActionCount1()
    {
        OtoStage stage = OtoStage.Instance;
        stage.StartTensionGimic1();

        if (stage.UI.Screen != null)
        {
            stage.UI.Screen.StartGame2();
        }
    }

    /// <summary>
    /// The final step emits the countdown effect now and the game-start effect 2 seconds later.
    /// </summary>
    private void ActionCount0()
    {
        OtoStage stage = OtoStage.Instance;
        stage.StartTensionGimic2();

        _stage.UI.EmitGameCountDownEffect();
        StartCoroutine(WaitAndEmitCountDownEffect());
    }

    IEnumerator WaitAndEmitCountDownEffect()
    {
        yield return new WaitForSeconds(2);
        _stage.UI.EmitGameStartEffect();
    }


    /// <summary>
    /// Marks the game as started, starts the BGM and the stage, and resets the line input. With CRI
    /// audio the BGM always starts at 0; otherwise it starts at time converted from samples to
    /// seconds.
    /// </summary>
    void StartGameBGM(int time, OtoGameContext context)
    {
        isGameStarted = true;
        Resources.UnloadUnusedAssets();

        AppDebug.Log("StartGameBGM:" + time);
        if (MusicOptionData.useCriAudio)
        {
            // cri の場合は OtoEventList を使わないので timeline は必要
            audioPlayer.StartBgm(0.0, _game.timeline.OnlineDurationInBeats);
            
            _game.StartStage(BeatClock, _eventList, _numExpectedOnlineNotes, true);
            _game.Run(context);
        }
        else
        {
            // For example, time 96000 at 48000 Hz starts the BGM 2.0 seconds in; the usual time of
            // 0 starts it from the beginning.
            double startPoint = (double)time / AudioFrequency;
            audioPlayer.StartBgm(startPoint, _game.timeline.OnlineDurationInBeats);

            _game.StartStage(BeatClock, _eventList, _numExpectedOnlineNotes, true);
            _game.Run(context);
        }

        // Blank input for each sub timeline, so nothing left over from before the start is seen as
        // a tap.
        _lineInput = new OtoInput[_game.Conf.TimeLineSub.Length];
        for (int iLinSub = 0; iLinSub < _lineInput.Length; iLinSub++)
        {
            _lineInput[iLinSub] = OtoInput.Null();
        }
    }

    /// <summary>
    /// Latches bgmStarted the first time the clock passes 0, then passes the clock and input to
    /// OtoGame.
    /// </summary>
    protected void UpdateGameState(int now,OtoInput[] lineInput)
    {
        if (!bgmStarted && now > 0) {
            bgmStarted = true;
        }
        _game.UpdateGameState(now, lineInput);
    }

    /// <summary>
    /// Runs the callback after waitTime seconds through a coroutine on this runner.
    /// </summary>
    public void WaitCallBack(float waitTime, System.Action CallBack)
    {
        StartCoroutine(ExecWaitCallBack(waitTime, CallBack));
    }

    IEnumerator ExecWaitCallBack(float waitTime, System.Action CallBack)
    {
        yield return new WaitForSeconds(waitTime);
        CallBack();
    }

    /// <summary>
    /// Uses the config tap volume when no volume is given.
    /// </summary>
    public void PlayAndroidSe(string seName)
    {
        PlayAndroidSe(seName, Game.Conf.TapVolume);
    }
    
    public void PlayAndroidSe(string seName, float volume)
    {
        StartCoroutine(_PlayAndroidSe(seName, volume));
    }

    /// <summary>
    /// Plays the sound at once, then yields until the end of the frame.
    /// </summary>
    IEnumerator _PlayAndroidSe(string seName, float volume)
    {
        AndroidBinding.PlayAndroidSe(seName, volume);
        yield return new WaitForEndOfFrame();
    }

    /// <summary>
    /// Pauses only the audio player; the game itself is paused separately through Game.PauseGame.
    /// </summary>
    protected void _pause()
    {
        audioPlayer.Pause();
    }

    /// <summary>
    /// Debug toggles for parts of the stage; each skips an object that is not set.
    /// </summary>
    public void OnDebugActivateScreen(bool isActive)
    {
        if (_game.Stage.UI.ScreenRoot != null) _game.Stage.UI.ScreenRoot.SetActive(isActive);
    }

    public void OnDebugActivateStage(bool isActive)
    {
        if (_game.Stage.Anchors.BackGround != null) _game.Stage.Anchors.BackGround.gameObject.SetActive(isActive);
    }

    public void OnDebugActivateScore(bool isActive)
    {
        if (_game.Stage.UI.ScoreCounterRoot != null) _game.Stage.UI.ScoreCounterRoot.SetActive(isActive);
        if (_game.Stage.Anchors.AddScoreRoot != null) _game.Stage.Anchors.AddScoreRoot.gameObject.SetActive(isActive);
    }
    public void OnDebugActivateCombo(bool isActive)
    {
        if (_game.Stage.Anchors.ComboCounter != null) _game.Stage.Anchors.ComboCounter.gameObject.SetActive(isActive);
    }

    /// <summary>
    /// Runner-side flag set by UpdateGameState; Pause checks the audio player's own bgmStarted
    /// instead.
    /// </summary>
    [HideInInspector]
    public bool bgmStarted = false;

    /// <summary>
    /// With the Conditional attribute, calls to this method are dropped when the DEBUG symbol is
    /// not defined.
    /// </summary>
    [System.Diagnostics.Conditional("DEBUG")]
    protected void _debugBgmClock(string caller)
    {
        AppDebug.Log(caller);
    }
}
