/*
 * Grade gauge for medleys. It can move one grade up or down per update, or be pinned at the top
 * grade.
 */
using UnityEngine;

public class OtoEventMedleyGradeGauge : OtoEventGaugeBase
{
    bool isGaugeMax; //メドレー用に常時最大表示オプションを追加

    public void InitMedleyEventGauge(OtoStageConf conf, int score, bool isGaugeMax = false)
    {
        this.isGaugeMax = isGaugeMax;

        InitEventGauge(conf);

        //ゲージはMAX
        for (int i = 0; i < needGrades.Length; i++)
        {
            // Keeps the last grade whose requirement is strictly below the score. For example,
            // needGrades {0,100,200} with score 150 gives index 1.
            if (needGrades[i] < score)
            {
                idxNowGrade = i;
            }
        }

        if (this.isGaugeMax)
            idxNowGrade = needGrades.Length - 1; //ゲージは常に最大値にしておく。

        guageAnimator.SetInteger("rank_no", idxNowGrade);
    }


    public override void UpdateGauge(int score)
    {
        if (isGaugeMax) //メドレー用に常時最大表示オプション
        {
            return;
        }

        float rate = GetGaugeRate(score, idxNowGrade);

        // Moves at most one grade per call, so a large jump in score takes several updates to
        // show.
        if (rate >= 1 && idxNowGrade != idxMaxGrade)
        {
            idxNowGrade++;
            guageAnimator.SetInteger("rank_no", idxNowGrade);
        }
        else if (rate < 0 && idxNowGrade != 0)
        {
            idxNowGrade--;
            guageAnimator.SetInteger("rank_no", idxNowGrade);
        }
    }
}
