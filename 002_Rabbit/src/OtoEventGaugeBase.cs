/*
 * Holds the score thresholds that an event gauge fills toward, and turns a score into a fill
 * fraction between two of those thresholds. InitEventGauge copies the thresholds from the stage
 * config, sets the current grade to zero and then calls UpdateGauge with score 0. UpdateGauge is
 * empty here and is meant to be overridden.
 */
using UnityEngine;

public class OtoEventGaugeBase : OtoBeatSyncBehaviour {
	
	public Animator guageAnimator;			//ゲージバックのアニメーション(Animator)
	
	public Texture[] texGuageBgList;		//ゲージ背景テクスチャ
	public UITexture texGaugeBg;			//ゲージ背景ゲージ

	public Texture[] texGuageBarList;		//ゲージバーテクスチャ
	public UITexture texGaugeBar;			//ゲージバー
	
	protected int idxMaxGrade;				//最大グレード値
	protected int idxNowGrade;				//現在のグレード値
	protected int[] needGrades;									//必要グレード
	protected OtoStageConf conf;			//ステージ設定	
	public void InitEventGauge(OtoStageConf conf) {
		this.conf = conf;
		this.idxMaxGrade = this.conf.eventGaugeNeedScores.Length - 1;
		this.idxNowGrade = 0;
		this.needGrades = new int[this.conf.eventGaugeNeedScores.Length];
		for (int i=0; i<this.conf.eventGaugeNeedScores.Length; ++i) {
			this.needGrades[i] = this.conf.eventGaugeNeedScores[i];
		}
		UpdateGauge(0);
	}
	
	public virtual void UpdateGauge(int score) {
	
	}
	
	protected float GetGaugeRate(int score, int idx) {
		int from = 0;
		int to = 0;
		var idxNext = idx+1;
		if (idxNext >= needGrades.Length)
		{
			idxNext = idx;
		}
		// At the last grade, idxNext is clamped to idx. With thresholds {100, 300} and idx 0, from
		// is 100 and to is 300, so a score of 200 gives 0.5.
		if (idxNext > 0) from = needGrades[idx];
		to = needGrades[idxNext];
		if (score >= to) return 1;
		return (float)(score-from) / (float)(to-from);
	}
	
}
