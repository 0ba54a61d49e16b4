/*
 * Shows a floating score. ScoreInit picks the normal or bonus format and colour, sets the label,
 * and starts a coroutine that plays the score clip; once nothing is playing, the coroutine passes
 * this view to the callback.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// スコア表示View.
/// </summary>
public class RunGameScoreView : BaseDataView
{
    #region SerializeField
    [SerializeField] new Animation animation;
    [SerializeField] string scoreFormat = "+{0}";
    [SerializeField] string bonusScoreFormat = "+BONUS {0}";
    [SerializeField] UILabel lblScore;
    [SerializeField] Color scoreColor;
    [SerializeField] Color bonusScoreColor;
    #endregion

    #region Constants
    const string ANIMATION_NAME = "score";
    #endregion

    #region Private
    Action<RunGameScoreView> callback;
    #endregion


    #region Public
    public void ScoreInit(int score, bool isBonus, Action<RunGameScoreView> callback)
    {
        var displayText = string.Empty;
        var color = new Color();
        // With the default formats, score 250 shows "+250", or "+BONUS 250" when isBonus; the
        // chosen colour goes to the label's effectColor, not its text colour.
        if (isBonus)
        {
            displayText = string.Format(bonusScoreFormat, score);
            color = bonusScoreColor;
        }
        else
        {
            displayText = string.Format(scoreFormat, score);
            color = scoreColor;
        }

        UtilComponent.SetLabel(lblScore, displayText);
        lblScore.effectColor = color;

        // The callback is stored before the coroutine starts because PlayAnimation calls it when
        // playback ends.
        this.callback = callback;
        StartCoroutine(PlayAnimation());

    }
    #endregion

    #region Private
    IEnumerator PlayAnimation()
    {
        animation.Play(ANIMATION_NAME);

        while(animation.isPlaying)
        {
            yield return null;
        }
        callback(this);
    }
    #endregion
}
