/*
 * Moves up a grade gauge one grade at a time. Each call shows the current grade's background and
 * bar textures and fills the bar by progress toward the next grade. A full bar moves to the next
 * grade and fires the rank-up animation.
 */
using UnityEngine;

public class OtoEventGuerrillaGradeGauge : OtoEventGaugeBase
{


    public override void UpdateGauge(int score)
    {
        if(idxNowGrade >= idxMaxGrade) {
            return;
        }

        if(texGuageBgList.Length > idxNowGrade) {
            texGaugeBg.mainTexture = texGuageBgList[idxNowGrade];
        }

        if(texGuageBarList.Length > idxNowGrade) {
            texGaugeBar.mainTexture = texGuageBarList[idxNowGrade];
        }

        // On the last listed grade the rate stays 1, so the bar shows full and the grade keeps
        // advancing until idxMaxGrade stops it.
        float rate = 1.0f;

        int idxNext = idxNowGrade + 1;

        if(idxNext < needGrades.Length) {
            rate = GetGaugeRate(score, idxNowGrade);
        }
        
        
        texGaugeBar.fillAmount = rate;

        if(rate >= 1.0f) {
            idxNowGrade++;
            guageAnimator.SetTrigger("rank_up");
            guageAnimator.SetInteger("rank_no", idxNowGrade);
        }
    }
}
