using UnityEngine;
using System;

/// <summary>
/// 演奏ゲーム用の各種パラメータ.
/// 主に計算に使用する数値を設定.
/// </summary>
[System.Serializable]
public class OtoGameParameters : ScriptableObject
{
    /// <summary>
    /// 基本加点倍率.
    /// </summary>
    public float BaseScoreFactor = 22.0f / 1000.0f;
	/// <summary>
	/// MostGood判定の仕訳点倍率.
	/// 通常モード.
	/// </summary>
	public float QualityFactorPerfect = 1.0f;
	/// <summary>
	/// Good判定の仕訳点倍率.
	/// 通常モード.
	/// </summary>
	public float QualityFactorGood = 0.8f;
	/// <summary>
	/// Bad判定の仕訳点倍率.
	/// 通常モード.
	/// </summary>
	public float QualityFactorBad = 0.5f;
	//------
	/// <summary>
	/// MostGood判定の仕訳点倍率.
	/// スライド音符の場合.
	/// </summary>
	public float SlideQualityFactorPerfect = 0.5f;
	/// <summary>
	/// Good判定の仕訳点倍率.
	/// スライド音符の場合.
	/// </summary>
	public float SlideQualityFactorGood =	0.3f;
	/// <summary>
	/// Bad判定の仕訳点倍率.
	/// スライド音符の場合.
	/// </summary>
	public float SlideQualityFactorBad =	0.2f;
	/// <summary>
	/// MiSs判定の仕訳点倍率.
	/// スライド音符の場合.
	/// </summary>
	public float SlideQualityFactorMiss =	0.0f;
	//------
	/// <summary>
	/// MostGood判定の仕訳点倍率.
	/// フィーバー時.
	/// </summary>
	public float FeverQualityFactorPerfect = 2.0f;
	/// <summary>
	/// Good判定の仕訳点倍率.
	/// フィーバー時.
	/// </summary>
	public float FeverQualityFactorGood = 1.0f;
	/// <summary>
	/// Bad判定の仕訳点倍率.
	/// フィーバー時.
	/// </summary>
	public float FeverQualityFactorBad = 0.2f;
	//------
	/// <summary>
	/// MostGood判定の仕訳点倍率.
	/// スライド音符でかつフィーバー時.
	/// </summary>
	public float SlideFeverQualityFactorPerfect = 1.0f;
	/// <summary>
	/// Good判定の仕訳点倍率.
	/// スライド音符でかつフィーバー時.
	/// </summary>
	public float SlideFeverQualityFactorGood = 0.5f;
	/// <summary>
	/// Bad判定の仕訳点倍率.
	/// スライド音符でかつフィーバー時.
	/// </summary>
	public float SlideFeverQualityFactorBad = 0.1f;
	/// <summary>
	/// MiSs判定の仕訳点倍率.
	/// スライド音符でかつフィーバー時.
	/// </summary>
	public float SlideFeverQualityFactorMiss = 0.0f;

	/// <summary>
	/// コンボ上昇による獲得スコア倍率上昇量.
	/// 0-9	    1.0倍
	/// 10-29	1.1倍
	/// 30-49	1.2倍
	/// 50-69	1.3倍
	/// 70-99	1.4倍
	/// 100-	1.5倍
	/// </summary>
	protected int AddScoreCombo = 50;
	/// <summary>
	/// The combo table above is implemented in ComboAddScoreFactor, not from these two fields.
	/// </summary>
	protected float AddScoreFactor = 0.001f;
	/// <summary>
	/// 属性一致によって得られる獲得スコア倍率上昇量
	/// </summary>
	public float sameAttributeBonus = 1.2f;

	public float ExcitementGreat = 4f;
	public float ExcitementGood = 2f;
	/// <summary>
	/// With no initializer this defaults to 0, so BAD neither raises nor lowers excitement unless
	/// set on the asset.
	/// </summary>
	public float ExcitementBad;
	public float ExcitementMiss = -1f;

	public enum ExciteType {
		NORMAL = 0,    // アクセル低下
		WEEK,          // アクセル大幅低下
		STRONG,        // アクセル上昇
		SAME,          // アクセル大幅上昇
		/// <summary>
		/// The ExciteType values are the meanings listed above, and their order and numbers must
		/// stay as they are.
		/// </summary>
		CLITICAL,      // アクセル大幅上昇
	}

	//ボスの速度アップのために使用
	public int NowAddScoreCombo;

	/// <summary>
	/// スペシャルマーカー生成開始までのマーカー枚数.
	/// </summary>
	public int makeSPMarkerNum = 5;
	/// <summary>
	/// スペシャルマーカー生成確率.
	/// </summary>
	public int makeSPMarkerProbab = 50;
	/// <summary>
	/// マーカー移動スピードの基準値.
	/// 0->1.0 を１秒の基準値とする
	/// </summary>
	public float markerSpeedBase = 0.5f;
    
	/// <summary>
	/// 敵へ送る攻撃ポイントの倍率.
	/// </summary>
	public float AttackFactor = 4.0f;

	/// <summary>
	/// ボス強攻撃.
	/// Great.
	/// </summary>
	public float BossAttGreat = 0.0f;
	/// <summary>
	/// ボス強攻撃.
	/// Good.
	/// </summary>
	public float BossAttGood = 4.0f;
	/// <summary>
	/// ボス強攻撃.
	/// Bad.
	/// </summary>
	public float BossAttBad = 12.0f;
	/// <summary>
	/// ボス弱攻撃.
	/// Miss.
	/// </summary>
	public float BossAttMiss = 20.0f;

	/// <summary>
	/// フィーバーモードの持続時間.
	/// </summary>
	public float FeverDuration = 10.0f;
	/// <summary>
	/// ＨＰが0になったら終了する防御状態時間.
	/// </summary>
	public float DefenceDuration = 8.0f;
    
    /// <summary>
    /// 攻撃ゲージの速度値.
    /// </summary>
    public float AttGaugeSpeedBase = 5.0f;
    
    /// <summary>
    /// ターゲットマーカーの大きさ（初期値）.
    /// </summary>
    public float TargetMarkerOuterScale = 1.0f;
    /// <summary>
    /// All marker scales default to 1.0, and the Bigger and Smaller rates multiply these values.
    /// </summary>
    public float TargetMarkerInnerScale = 1.0f;
    public float NormalMarkerOuterScale = 1.0f;
    public float NormalMarkerInnerScale = 1.0f;
    /// <summary>
    /// 大きいマーカーの倍率.
    /// </summary>
    public float BiggerMarkerScaleRate = 2.0f;
    /// <summary>
    /// 小さいマーカーの倍率.
    /// </summary>
    public float SmallMarkerScaleRate = 0.5f;

    /// <summary>
    /// フリック可能となる円Max値.
    /// </summary>
    public float FlickMarkerInnerScale = 3;
	/// <summary>
	/// フリック可能となる円Max値.
	/// </summary>
	public float FlickMarkerOuterScale = 3;

    /// <summary>
    /// 得点の最大値.
    /// </summary>
    public int ScoreMax = 99999999;
    /// <summary>
    /// LIVE_STAGE:必要スコアとなるパーセンテージ.
    /// </summary>
    public float LiveStageNormaPercent = 70.0f;
    /// <summary>
    /// LIVE_STAGE:必要スコア.
    /// </summary>
    public int LiveStageNormaScore;
    /// <summary>
    /// BadAsComboモードで、クリティカル音符で判定されたスロットの占有率.
    /// </summary>
    public float CriticalMarkerOccurrence = 0.125f;
    /// <summary>
    /// ExpModeのアイテムボックス達成率（1個目のみ）.
    /// </summary>
    public float ItemBoxAchievement1 = 0.25f;
    /// <summary>
    /// ExpModeのアイテムボックス達成率（2個目のみ）.
    /// </summary>
    public float ItemBoxAchievement2 = 0.5f;
    /// <summary>
    /// ExpModeのアイテムボックス達成率（3個目のみ）.
    /// </summary>
    public float ItemBoxAchievement3 = 0.75f;

    /// <summary>
    /// MasterComboBonusのスコア.
    /// </summary>
    public int MasterComboBonus;
    /// <summary>
    /// FullComboBonusのスコア.
    /// </summary>
    public int FullComboBonus;

	/// <summary>
	/// 仕分値を返す.
	/// </summary>
	/// <returns>仕分値.</returns>
	/// <param name="isFever">フィーバー中かどうか.</param>
	public float GetFactor(OtoJudge.QUALITY quality, bool isFever, bool isSlide)
	{
		// A quality not listed in a table, such as MISS, falls through to 0.0, so the Slide...Miss
		// fields are never read here.
		if (isFever == true)
		{
			if (isSlide == false)
			{
				switch(quality)
				{
				// In fever, non-slide notes use the fever table, for example GREAT 2.0 against 1.0
				// outside fever.
				case OtoJudge.QUALITY.GREAT:	return this.FeverQualityFactorPerfect;
				case OtoJudge.QUALITY.GOOD:		return this.FeverQualityFactorGood;
				case OtoJudge.QUALITY.BAD:		return this.FeverQualityFactorBad;

				}
			}
			else
			{
				switch(quality)
				{
				case OtoJudge.QUALITY.GREAT:	return this.SlideFeverQualityFactorPerfect;
				case OtoJudge.QUALITY.GOOD:		return this.SlideFeverQualityFactorGood;
				case OtoJudge.QUALITY.BAD:		return this.SlideFeverQualityFactorBad;
				}
			}
		}
		else
		{
			if (isSlide == false)
			{
				switch(quality)
				{
				case OtoJudge.QUALITY.GREAT:	return this.QualityFactorPerfect;
				case OtoJudge.QUALITY.GOOD:		return this.QualityFactorGood;
				case OtoJudge.QUALITY.BAD:		return this.QualityFactorBad;
				}
			}
			else
			{
				switch(quality)
				{
				case OtoJudge.QUALITY.GREAT:	return this.SlideQualityFactorPerfect;
				case OtoJudge.QUALITY.GOOD:		return this.SlideQualityFactorGood;
				case OtoJudge.QUALITY.BAD:		return this.SlideQualityFactorBad;
				}
			}
		}

		return 0.0f;
	}

	/// <summary>
	/// 獲得スコアに掛ける倍率.
	/// </summary>
	/// 0-9	    1.0倍
	/// 10-29	1.1倍
	/// 30-49	1.2倍
	/// 50-69	1.3倍
	/// 70-99	1.4倍
	/// 100-	1.5倍
	public float ComboAddScoreFactor
	{
		get
		{
			// Each bound is exclusive, for example a combo of 10 gives 1.1 and a combo of 9 gives
			// 1.0.
			if (this.NowAddScoreCombo < 10)
			{
				return 1.0f;
			}
			else if (this.NowAddScoreCombo < 30)
			{
				return 1.1f;
			}
			else if (this.NowAddScoreCombo < 50)
			{
				return 1.2f;
			}
			else if (this.NowAddScoreCombo < 70)
			{
				return 1.3f;
			}
			else if (this.NowAddScoreCombo < 100)
			{
				return 1.4f;
			}
			// 100 and above all give 1.5, and a negative combo falls into the first band as 1.0.
			return 1.5f;
		}
	}
}
