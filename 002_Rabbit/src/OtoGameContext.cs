using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds per-play counters for score, combo, judgment tallies, item counts and encore values, most
/// of which ResetContext zeroes together.
/// </summary>
public class OtoGameContext
{
	public int Time;
	public bool IsFinished;
	public bool IsOver;
	public bool IsLost;
	public bool IsWon;

    /// <summary>
    /// 演奏の得点
    /// </summary>
	public int Score;
	public int bonusScore;
    public int flatScore;   // 一般距離加算点数

    /// <summary>
    /// 演奏時の得点
    /// </summary>
    public int addScore;
	public int ComboCount;
	public int MaxComboCount;
	public int NumAppealSkillEmitt;

    public int NumGreatPerformance;
    public int NumGoodPerformance;
    public int NumBadPerformance;
    public int NumMissed;
    public int NumIgnored;
    public bool IsFullCombo;

    public int itemCountRed;
    public int itemCountBlue;
    public int itemCountGreen;

    public int encoreScoreValue;
    public int prevEncoreScoreValue;

    public int encoreReachScore;

    public int totalGoodCount;
	
    public Dictionary<int, int> dictItemIdCount;

    /// <summary>
    /// Time, the finish and win flags, bonusScore, flatScore, addScore, encoreScoreValue and
    /// prevEncoreScoreValue are not touched here and keep their prior values.
    /// </summary>
    public void ResetContext()
    {
        Score = 0;
        ComboCount = 0;
        MaxComboCount = 0;
        NumAppealSkillEmitt = 0;

        NumGreatPerformance = 0;
        NumGoodPerformance = 0;
        NumBadPerformance = 0;
        NumMissed = 0;
        NumIgnored = 0;
        IsFullCombo = false;

        itemCountRed = 0;
        itemCountBlue = 0;
        itemCountGreen = 0;
        encoreReachScore = 0;
        totalGoodCount = 0 ;

        // A fresh dictionary replaces the old one, so references held elsewhere keep the earlier
        // counts; the field is null until the first reset.
        dictItemIdCount = new Dictionary<int,int>();
    }
}
