/*
 * Debug menu that links play options to UI sliders and toggles in both directions. Awake and
 * InitDebugToolMenu load the current MusicOptionData and Cache values into the sliders through
 * SetDefaultValue. The Change handlers turn slider positions back into those options. CloseMenu
 * runs the stored callback, sends each display toggle's state to OtoGameRunner, then hides the
 * menu.
 */
using UnityEngine;
using System;

public class DebugGameToolMenu : MonoBehaviour {

    public UISlider gameSpeedSlider;
    public UISlider markerSpeedSlider;
    public UISlider AutoPlaySlider;
    public UISlider skillRateSlider;

    // 表示情報切り替えToggle
    public UIToggle gameStageActivate;
    public UIToggle gameScreenActivate;
    public UIToggle gameScoreActivate;
    public UIToggle gameComboActivate;

    /// <summary>
    /// Set only by InitDebugToolMenu, so a menu that was only woken closes without a callback.
    /// </summary>
    private System.Action callback;

    private void Awake()
    {
        SetDefaultValue();
    }

    public void InitDebugToolMenu(System.Action action)
    {
        this.callback = action;
        SetDefaultValue();

    }

    private void SetDefaultValue()
    {
        if (gameSpeedSlider)
        {
            var speed = MusicOptionData.gameSpeed;

            float resultValue = 1f;

            // Inverse of ChangeGameSpeed. Speeds above 1 fill the upper half, so speed 3 gives
            // (3+1)/4 = 1. Speeds up to 1 fill the lower half, so speed 1 gives 0.5 and speed 0.75
            // gives 0.
            if (speed > 1)
            {
                resultValue = (speed + 1f) / 4;
            }
            else
            {
                resultValue = 2f * speed - 1.5f;
            }
            

            gameSpeedSlider.value = resultValue;
        }

        if (markerSpeedSlider)
        {
            markerSpeedSlider.value = Cache.kvsOption.markerSpeed;
        }

        if (AutoPlaySlider)
        {
            // Each value sits at or just above a third, so ChangeAutoPlay's multiply-by-3
            // truncation returns the same quality. Any other quality shows as 0.
            switch (MusicOptionData.autoPlayQuality)
            {
                // かなり　細かい
                case OtoJudge.QUALITY.GREAT:
                    AutoPlaySlider.value = 1f;
                    break;
                // 少しガバガバ
                case OtoJudge.QUALITY.GOOD:
                    AutoPlaySlider.value = 0.6666667f;
                    break;
                // かなりガバガバ
                case OtoJudge.QUALITY.BAD:
                    AutoPlaySlider.value = 0.33333334f;
                    break;

                // 基本　人の動き
                default:
                    AutoPlaySlider.value = 0f;
                    break;
            }
        }

        if (skillRateSlider)
        {
            // Skill rate is stored as a whole number, so rate 5 appears at slider position 0.5.
            skillRateSlider.value = MusicOptionData.skillEmitRate / 10f;
        }
    }

    public void ChangeGameSpeed(float value)
    {
        // Slider 0.5 means speed 1. The right half reaches speed 3 (0.75 gives 1 + 0.25*4 = 2),
        // and the left half only goes down to 0.75 (0 gives 1 - 0.25).
        float fixValue = value - 0.5f;

        float resultValue = 1f;
        
        if (fixValue >= 0)
        {
            resultValue = 1 + (fixValue * 4);
        }
        else
        {
            resultValue = 1 + (fixValue * 0.5f);
        }

        MusicOptionData.gameSpeed = resultValue;
    }

    public void ChangeMarkerSpeed(float value)
    {

        Cache.kvsOption.markerSpeed = value;
    }

    /// <summary>
    /// スライダーの値を判定値に変換
    /// </summary>
    /// <param name="value"></param>
    public void ChangeAutoPlay(float value)
    {
        // Truncation splits the slider into thirds: below 1/3 is IGNORED, below 2/3 is BAD, below
        // 1 is GOOD, and only exactly 1 reaches GREAT.
        int intValue = (int)(value * 3);

        switch (intValue)
        {
            case 0:
                MusicOptionData.autoPlayQuality = OtoJudge.QUALITY.IGNORED;
                break;
            case 1:
                MusicOptionData.autoPlayQuality = OtoJudge.QUALITY.BAD;
                break;
            case 2:
                MusicOptionData.autoPlayQuality = OtoJudge.QUALITY.GOOD;
                break;
            case 3:
                MusicOptionData.autoPlayQuality = OtoJudge.QUALITY.GREAT;
                break;
        }

        // Perfect tap mode is on for any auto play quality and off only for IGNORED.
        OtoGameRunner.Instance.Game.Stage.Conf.isPerfectTapMode = (MusicOptionData.autoPlayQuality != OtoJudge.QUALITY.IGNORED);
    }


    public void ChangeSkillEmitRate(float value)
    {
        // Truncates to 0-10, so 0.55 becomes 5.
        int intValue = (int)(value * 10);

        MusicOptionData.skillEmitRate = intValue;
        Debug.Log(MusicOptionData.skillEmitRate);
    }

    public void CloseMenu()
    {

        // The callback runs before the toggles are applied and before the menu is hidden.
        if (callback != null)
        {
            callback();
        }
        SetGameObjectActivate();
        gameObject.SetActive(false);
    }

    /// <summary>
    /// UIToggleのそれぞれのisCheckを判定して各項目を切り替える
    /// </summary>
    private void SetGameObjectActivate()
    {
        // Each toggle is checked on its own, so an unassigned toggle leaves that display as it
        // was.
        if (gameStageActivate != null)
        {
            OtoGameRunner.Instance.OnDebugActivateStage(gameStageActivate.value);
        }

        if (gameScreenActivate != null)
        {
            OtoGameRunner.Instance.OnDebugActivateScreen(gameScreenActivate.value);
        }

        if (gameScoreActivate != null)
        {
            OtoGameRunner.Instance.OnDebugActivateScore(gameScoreActivate.value);
        }

        if (gameComboActivate != null)
        {
            OtoGameRunner.Instance.OnDebugActivateCombo(gameComboActivate.value);
        }

    }

    /// <summary>
    /// Smartリダイレクト機能のデバッグ用メソッド
    /// </summary>
    public void OnSmartTestRedirect() {
		UnityEngine.Debug.LogError("[NOSMART]");
		UnityEngine.Debug.LogError("[NOSMART]hoho");
		UnityEngine.Debug.LogError("hoho");

	}

    /// <summary>
    /// SmartException機能のデバッグ用メソッド
    /// </summary>
    public void OnSmartTestAppExceptionInner() {
		try {
			throw new Exception("inner hogehoge");
		} catch (Exception e) {
			// The caught exception becomes the inner exception of an AppException that carries an
			// error code.
			throw new AppException(APP_DEFINE.ERROR.FE11101, e);
		}
	}

	public void OnSmartTestAppException() {
		throw new AppException(APP_DEFINE.ERROR.FE11301);
	}
}
