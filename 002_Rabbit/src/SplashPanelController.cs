/*
 * Runs the startup logo sequence and then moves to the title page. A finished forward tween moves
 * to the next logo and starts a reverse tween. The reverse tween's finish is ignored, so each
 * following logo needs NextSplashState, either from a tap or from Update. A coroutine waits for
 * audio to load and then picks the login voice id that the later logo steps play. Without external
 * storage permission, none of this starts and only a modal that reboots the app is shown.
 */
using System.Collections;
using System;
using UnityEngine;

/// <summary>
/// Plays the logo sequence IOS, HEALTH, JALRIVIA, BRIRATIA; each fade-in finish shows the next logo,
/// then the panel fades back out.
/// </summary>
public class SplashPanelController : PanelController {

	/// <summary>
	/// Seconds the JALRIVIA and BRIRATIA logos stay on screen before Update advances them, compared
	/// against elapsedTime.
	/// </summary>
	public int viewTime = 3;
	public GameObject splashHealth;
	public GameObject splashJalrivia;
    public GameObject splashBriratia;

    public UISpriteAnimation spAnimKinako;
    public UISpriteAnimation spAnimPurine;
    public TweenAlpha twAlpha;

    private SPLASH_STATE splashNowState;
    /// <summary>
    /// True while the reverse tween plays, so TweenFinished ignores that tween's finish.
    /// </summary>
    private bool isTwReberse = false;
    private DateTime startTime;
    /// <summary>
    /// Seconds since the last logo change. TweenFinished resets it, and it controls both isSkip and
    /// the automatic advance.
    /// </summary>
    private float elapsedTime;

    /// <summary>
    /// Starts true so the first advance is allowed. It is cleared at each logo change and set again
    /// after SPLASH_WAIT_SECONDS, so a tap cannot move on too soon.
    /// </summary>
    private bool isSkip = true;
    /// <summary>
    /// Random.Range with int arguments excludes the maximum, so default voice ids fall between 101
    /// and 107.
    /// </summary>
    private const int MIN_VOICE_COUNT = 1;
    private const int MAX_VOICE_COUNT = 8;
    private const int DEFAULT_VOICE_ID = 100;

    protected override void ViewActionWillApper() {
        // The panel still reports that it appeared, but no tween, voice selection or state change
        // starts.
        if (!AndroidPath.CheckExternalPermission()) {
            ViewDidApper();
            ShowAndroidPermissionModal();
            return;
        }

        StartCoroutine(CheckedInitialize());

        FirstChangeSplashState();
        ViewDidApper();
    }

    public void Update() {
        elapsedTime += Time.deltaTime;
        if ( elapsedTime >= APP_CONFIG.SPLASH_WAIT_SECONDS ) {
            isSkip = true;
        }
        // The JALRIVIA and BRIRATIA logos advance on their own after viewTime seconds; the earlier
        // states need NextSplashState.
        if (splashNowState == SPLASH_STATE.JALRIVIA || splashNowState == SPLASH_STATE.BRIRATIA) {
            if (elapsedTime >= viewTime) {
                NextSplashState();
            }
        }
    }

    private enum SPLASH_STATE {
        IOS = 0,
        HEALTH,
        JALRIVIA,
        BRIRATIA,
    }

    private void FirstChangeSplashState() {
        isTwReberse = false;
        twAlpha.SetOnFinished(TweenFinished);
        twAlpha.PlayForward();
    }

    public void NextSplashState() {

        // Later logos play voices, so advancing waits until audio is loaded.
        if( !FileManager.Instance.IsAudioLoaded ) {
            return;
        }

        if (isSkip) {
            isTwReberse = false;
            twAlpha.SetOnFinished(TweenFinished);
            twAlpha.PlayForward();
        }
    }

    public void TweenFinished() {

        // 逆トゥイーンの場合移行しない
        if ( isTwReberse) {
            return;
        }

        // 初期化
        startTime = DateTime.Now;
        // Because this is reset before the switch, the BRIRATIA branch also restarts the viewTime
        // count that Update checks.
        elapsedTime = 0; // tweenが非表示でも動作しています。タップで移行しますので、落ちることはありません。

        switch (splashNowState) {

            // health初回遷移
            case SPLASH_STATE.IOS:
                splashNowState = SPLASH_STATE.HEALTH;
                UtilComponent.SetActive( splashHealth, true);
                break;

            // health再トゥイーン
            case SPLASH_STATE.HEALTH:
                UtilComponent.SetActive(splashHealth, false);
                splashNowState = SPLASH_STATE.JALRIVIA;
                AppMgrs.audio.PlayVoice(String.Format(APP_DEFINE.LOGO_VOICE.PRILATOR_VOICE_FORMAT, Cache.playLoginVoiceId));
                UtilComponent.SetActive(splashJalrivia, true);
                break;

            // bandai再トゥイーン
            case SPLASH_STATE.JALRIVIA:
				UtilComponent.SetActive(splashJalrivia, false);
				splashNowState = SPLASH_STATE.BRIRATIA;
                // The BRIRATIA voice starts only if no voice is still playing, for example the
                // JALRIVIA one, so the two never overlap.
                if(!AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.VOICE).IsPlaying) {
    			    AppMgrs.audio.PlayVoice(String.Format(APP_DEFINE.LOGO_VOICE.BRIRATIA_VOICE_FORMAT, Cache.playLoginVoiceId));
                }
                UtilComponent.SetActive(splashBriratia, true);
				break;

            // geechs再トゥイーン
            case SPLASH_STATE.BRIRATIA:
                // Update can advance again after viewTime while the state stays BRIRATIA. The flag
                // makes the move to the title page happen only once, and returning here skips the
                // reverse tween.
                if ( !Cache.isStartUpFlg ) {
                    Cache.isStartUpFlg = true;
                    AppMgrs.scene.Next(new TitlePageDisplayOption(), true);
                }
                return;
        }

        // Every logo change except the last ends with a reverse tween and blocks skipping until
        // SPLASH_WAIT_SECONDS have passed again.
        isTwReberse = true;
        isSkip = false;
        twAlpha.PlayReverse();
    }

    private IEnumerator CheckedInitialize() {
        //音声の読み込み
        while ( !FileManager.Instance.IsAudioLoaded ) {
            yield return null;
        }

        UpdateLoginVoiceId();
	}

    private void UpdateLoginVoiceId() {
        //新キュー時の値が格納される。
        int minVoiceId = MIN_VOICE_COUNT;
        int maxVoiceId = MAX_VOICE_COUNT;
        int voiceId = DEFAULT_VOICE_ID;
        // When the master data is available, a list from the user's open step supplies the voice
        // ids. With no list or no master data, one of the default ids from 101 to 107 is used.
        if (MasterSqlite.Instance.IsEnable) {
            var titleVoiceIds = Cache.mst.GetTitleVoiceIds(Cache.kvsUser.myUserOpenStep);
            if (titleVoiceIds == null) {
                voiceId += UnityEngine.Random.Range(minVoiceId, maxVoiceId);
            } else {
                // The index ranges from 0 to Count - 1, so any listed id can be chosen.
                int index = UnityEngine.Random.Range(minVoiceId-1, titleVoiceIds.Count);
                voiceId = titleVoiceIds[index];
            }
        } else {
            voiceId += UnityEngine.Random.Range(minVoiceId, maxVoiceId);
        }
        Cache.playLoginVoiceId = voiceId;
        
    }

    private void ShowAndroidPermissionModal() {
        DialogManager.Show<MessageDialogController>().SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE).SetMessage(MESSAGE_DEFINE.ERROR.ANDROID_PERMISSION_ERROR).SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (object[] args) => {
            AppMgrs.app.Reboot();
        });
    }

    private void OnApplicationPause(bool pause) {

        // In the IOS state the tween is left as it is during a pause. In every later state the
        // tween stops while the app is paused and resumes when it returns.
        if ( splashNowState == SPLASH_STATE.IOS ) {
            return;
        }

        twAlpha.enabled = !pause;
    }
}
