/*
 * Drives the grade display: one fill gauge, icon and alpha animation per grade, filled in score
 * order from C up to SS. _initGradeGauge must run first. It resets every element, loads the five
 * score thresholds from the stage configuration and draws the zero-score state. After that,
 * UpdateGradeGauge fills only the gauge of the grade currently in progress. When that gauge
 * reaches 1, it dims the previous icon, lights the new one, moves the lighting object onto it,
 * recolors the lights and moves on to the next grade.
 */
using UnityEngine;

/**
  *  頂点ゲージクラス
  */
public class OtoGradeGauge : OtoBeatSyncBehaviour
{
    public Transform tranGradeLightingObj;
    // Sprite では更新ができない...
    public TweenScale[] twscaleGradeObjects;
    public UISprite[] sprtGradeGauges;
    public OtoAnimatedAlphaPlural[] gradeAlphas;
    public SpriteRenderer[] sprtGradeLightingObj;
    public Color[] colorLightGrade;

    /// <summary>
    /// Score thresholds sharing their index with the gauges and icons, from C at 0 to SS at 4.
    /// </summary>
    private int[] needGrades;

    public float alphaGradeActive = 0.8f;
    public float alphaGradeUpping = 0.4f;
    public float alphaGradeUnActive = 0.5f;

    /// <summary>
    /// Index of the grade now filling. Once it reaches the gauge count, UpdateGradeGauge does
    /// nothing.
    /// </summary>
    private int idxNowGrade;

    //==============================
    //  public
    //==============================
    public void _initGradeGauge(OtoStageConf conf)
    {
        for(int lp = 0; lp < twscaleGradeObjects.Length; lp++)
        {
            ActivateGradeIcon(twscaleGradeObjects[lp], false);
        }
        for (int lp = 0; lp < sprtGradeGauges.Length; lp++)
        {
            sprtGradeGauges[lp].fillAmount = 0;
        }
        for (int lp = 0; lp < gradeAlphas.Length; lp++)
        {
            gradeAlphas[lp].AlphaTo(alphaGradeUpping);
        }
        idxNowGrade = 0;

        needGrades = new int[5];
        needGrades[0] = conf.needScoreC;
        needGrades[1] = conf.needScoreB;
        needGrades[2] = conf.needScoreA;
        needGrades[3] = conf.needScoreS;
        needGrades[4] = conf.needScoreSS;

        UpdateGradeGauge(0);
    }

    public void UpdateGradeGauge(int score)
    {
        if (idxNowGrade >= sprtGradeGauges.Length)
        {
            return;
        }

        float fill = GetGradeRate(score, idxNowGrade);
        sprtGradeGauges[idxNowGrade].fillAmount = fill;

        // At most one grade completes per call, so a score that jumps past several thresholds
        // takes several calls to catch up.
        if (fill >= 1)
        {
            if (idxNowGrade > 0)
            {
                ActivateGradeIcon(twscaleGradeObjects[idxNowGrade - 1], false);
                gradeAlphas[idxNowGrade - 1].AlphaTo(alphaGradeUnActive);
            }

            ActivateGradeIcon(twscaleGradeObjects[idxNowGrade], true);
            if (tranGradeLightingObj != null)
            {
                tranGradeLightingObj.position = twscaleGradeObjects[idxNowGrade].transform.position;
            }
            Color colorSearchLight = colorLightGrade[idxNowGrade];
            foreach (SpriteRenderer searchLight in sprtGradeLightingObj)
            {
                searchLight.color = colorSearchLight;
            }

            gradeAlphas[idxNowGrade].AlphaTo(alphaGradeActive);

            idxNowGrade++;
        }
    }

    //==============================
    //  private
    //==============================
    private void ActivateGradeIcon(TweenScale scaler, bool isActive)
    {
        if (scaler != null)
        {
            scaler.Play(isActive);
        }
    }

    private float GetGradeRate(int score, int idx)
    {
        int prev = 0;
        int need = 0;

        if (idx >= needGrades.Length)
        {
            return 1.0f;
        }
        if (idx > 0)
        {
            prev = needGrades[idx-1];
        }
        need = needGrades[idx];

        if (score >= need)
        {
            return 1.0f;
        }
        // Fill is measured from the previous threshold. With C at 1000 and B at 3000, a score of
        // 2000 at idx 1 gives (2000-1000)/(3000-1000) = 0.5.
        return((float)(score - prev) / (float)(need - prev));
    }
}
