/*
 * Holds one stage's result. It stores score parts as ObscuredInt values from the anti-cheat
 * library, along with judgement counts, coloured and per-id item counts, and cheat-check data.
 * GetSaveAppData writes these into a TreeData map and InitFromReserveData reads the same keys
 * back, so the two must stay in step. Score adds the base, AddScore and the ResultCheckCheatSum
 * parts. CheckCheatData compares Score with a sum rebuilt from key-masked values and, on a
 * mismatch, flags the result and overwrites its score. AddEventSkillData adds percentage bonuses
 * to the score and item counts, while IsConsistent and the ToServer properties derive checks from
 * the counts.
 */
using System;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

#region Score

public sealed class OtoStageResult
{
	/// <summary>
	/// NOT_EVALUATED_YET is first, so it is the enum's default value.
	/// </summary>
	public enum RANK {
		NOT_EVALUATED_YET,
		GOD,
		S,
		A,
		B,
		C,
		D,
	};

	public OtoStageConf.STAGE_TYPE StageType;
	public ObscuredInt ScoreBase;
	public ObscuredInt AddScore;
	public ObscuredInt ResultAddScore; // スコア補正
	public ObscuredInt BonusScoreByEventSkill;
	public ObscuredInt FullComboBonus;
	public ObscuredInt PerfectComboBonus;
	public ObscuredInt PinsBonus;
	public bool StageGivenUp;

	public int NumEssentialNotes;
	public int NumOptionalNotes;
	public int NumAppealSkillEmitt;

	public int NumGreatPerformance;
	public int NumGoodPerformance;
	public int NumBadPerformance;
	public int NumMissed;

    public int itemCountRed;
    public int itemCountBlue;
    public int itemCountGreen;

    public int addCountRed;
    public int addCountBlue;
    public int addCountGreen;

	private Dictionary<int,int> _dictAddItemIdCount = new Dictionary<int, int>();

	/// <summary>
	/// XOR key; CheckCheatData unmasks each entry of cheatCheckValues with it.
	/// </summary>
	public ObscuredInt cheatCheckKey;
	public List<int> cheatCheckValues;
	public bool isCheat;
	/// <summary>
	/// Per-id item counts; each entry produces a bonus entry in _dictAddItemIdCount.
	/// </summary>
	public Dictionary<int,int> dictItemIdCount;

	/// <summary>
	/// Added to the rebuilt sum in CheckCheatData.
	/// </summary>
	public int prevScore;

	public int totalGoodCount;

	public int encoreReachScore;

	public bool isTuning
	{
		get { switch (StageType) {
				case OtoStageConf.STAGE_TYPE.TUNING:
				case OtoStageConf.STAGE_TYPE.TUNING_CONFILM:
				case OtoStageConf.STAGE_TYPE.TUNING_REALTIME:
					return true;
			}
			return false; }
	}

	/// <summary>
	/// FullComboBonus and PerfectComboBonus are not part of Score.
	/// </summary>
	public ObscuredInt Score { get { return (ScoreBase + AddScoreSum + ResultCheckCheatSum); } }
	public ObscuredInt AddScoreSum { get { return AddScore; } }
	/// <summary>
	/// Leaves out ResultAddScore and PinsBonus as well as the combo bonuses.
	/// </summary>
	public ObscuredInt ScoreWithOutCoomboBonus { get { return ScoreBase + AddScore + BonusScoreByEventSkill; } }
	public ObscuredInt ResultCheckCheatSum { get { return ResultAddScore + PinsBonus + BonusScoreByEventSkill; } }
	/// <summary>
	/// Unlike masterComboToServer, this ignores StageGivenUp.
	/// </summary>
	public bool IsPerfectCombo { get { return IsFullCombo && NumGoodPerformance == 0; } }

	public Dictionary<int, int> dictAddItemIdCount { get { return _dictAddItemIdCount; } }

	public ObscuredInt NumMaxCombo;
	public ObscuredInt combo;
	public bool IsFullCombo;
	/// <summary>
	/// Sum of the GREAT, GOOD and BAD counts; misses are excluded.
	/// </summary>
	public int NumSucceeded { get { return NumGreatPerformance + NumGoodPerformance + NumBadPerformance; } }

	public void InitFromReserveData( AppData appData )
	{
		// The keys read here must match those GetSaveAppData writes, including the differently
		// named ones such as MaxCombo, BonusScore, FullCombo and cheatCheckValue.
		AppDataDump.DumpData (appData);
		int stageType = (int)appData ["StageType"];
		// Converts the stored int back to STAGE_TYPE; Enum.ToObject also accepts values that have
		// no named member.
		StageType = (OtoStageConf.STAGE_TYPE)System.Enum.ToObject (typeof(OtoStageConf.STAGE_TYPE), stageType);
		ScoreBase = (int)appData ["ScoreBase"];
		NumMaxCombo = (int)appData ["MaxCombo"];
		combo = (int)appData ["combo"];
		AddScore = ( int )appData[ "AddScore" ];
		ResultAddScore = ( int )appData[ "ResultAddScore" ];
		FullComboBonus = ( int )appData[ "FullComboBonus" ];
		PerfectComboBonus = ( int )appData[ "PerfectComboBonus" ];
		PinsBonus = ( int )appData[ "PinsBonus" ];
		BonusScoreByEventSkill = ( int )appData["BonusScore"];
		StageGivenUp = ( bool )appData[ "StageGivenUp" ];
		NumEssentialNotes = ( int )appData[ "NumEssentialNotes" ];
		NumOptionalNotes = ( int )appData[ "NumOptionalNotes" ];
		NumGreatPerformance = ( int )appData[ "NumGreatPerformance" ];
		NumAppealSkillEmitt = ( int )appData[ "NumAppealSkillEmitt" ];
		NumGoodPerformance = ( int )appData[ "NumGoodPerformance" ];
		totalGoodCount = ( int )appData[ "totalGoodCount" ];
		NumBadPerformance = ( int )appData[ "NumBadPerformance" ];
		NumMissed = ( int )appData[ "NumMissed" ];
		IsFullCombo = ( bool )appData[ "FullCombo" ];
        itemCountRed = (int)appData["itemCountRed"];
        itemCountBlue = (int)appData["itemCountBlue"];
        itemCountGreen = (int)appData["itemCountGreen"];
        addCountRed = (int)appData["addCountRed"];
        addCountBlue = (int)appData["addCountBlue"];
        addCountGreen = (int)appData["addCountGreen"];
		isCheat = ( bool )appData[ "isCheat" ];
		prevScore = ( int )appData[ "prevScore" ];

		cheatCheckKey = (int)appData[ "cheatCheckKey" ];
		cheatCheckValues = new List<int> ();
        // The saved check values may arrive as an array or as a map; both branches keep only the
        // values, in enumeration order.
        if (appData.ContainsKey("cheatCheckValue"))
        {
            AppDebug.Log("------ cheatCheckValue.Load -------");
            if (appData["cheatCheckValue"].IsArray)
            {
                foreach (object arryValue in appData["cheatCheckValue"])
				{
					int value = (int)(arryValue as AppData);
					cheatCheckValues.Add( value );
					AppDebug.Log( "add:" + value + ":" + arryValue );
				}
            }
            else {
				foreach( KeyValuePair<object , object > arryValuePair in appData[ "cheatCheckValue" ] ) {
					int value = ( int )( arryValuePair.Value as AppData );
					cheatCheckValues.Add ( value );
					AppDebug.Log( "add:" + value + ":" + arryValuePair.Value );
				}
            }
        }

		dictItemIdCount = new Dictionary<int, int> ();
		if (appData.ContainsKey ("dictItemIdCount")) {
			foreach (KeyValuePair<object , object > arryValuePair in appData[ "dictItemIdCount" ] ) {
				// Map keys are strings, so item ids are parsed back from the ToString form used
				// when saving; a non-numeric key makes int.Parse throw.
				int key = int.Parse((string)arryValuePair.Key);
				int value = ( int )( arryValuePair.Value as AppData );

				dictItemIdCount.Add( key, value );
			}
		}

		// Replaced even when the key is absent, so a restored result never keeps earlier bonus
		// entries.
		_dictAddItemIdCount = new Dictionary<int, int> ();
		if (appData.ContainsKey ("dictAddItemIdCount")) {
			foreach (KeyValuePair<object , object > arryValuePair in appData[ "dictAddItemIdCount" ] ) {
				int key = int.Parse((string)arryValuePair.Key);
				int value = ( int )( arryValuePair.Value as AppData );

				_dictAddItemIdCount.Add( key, value );
			}
		}

	}

	public AppData GetSaveAppData()
	{
		// Builds a new map; the enum and ObscuredInt fields are stored as plain ints.
		TreeData reserveData = TreeData.Map;

		reserveData[ "StageType" ] = (TreeData)(int)StageType;
		reserveData[ "ScoreBase" ] = (TreeData)(int)ScoreBase;
		reserveData[ "MaxCombo" ] = (TreeData)(int)NumMaxCombo;
		reserveData[ "combo" ] = (TreeData)(int)combo;
		reserveData[ "AddScore" ] = (TreeData)(int)AddScore;
		reserveData[ "ResultAddScore" ] = (TreeData)(int)ResultAddScore;
		reserveData[ "FullComboBonus" ] = (TreeData)(int)FullComboBonus;
		reserveData[ "PerfectComboBonus" ] = (TreeData)(int)PerfectComboBonus;
		reserveData[ "PinsBonus" ] = (TreeData)(int)PinsBonus;
		reserveData[ "BonusScore" ] = (TreeData)(int)BonusScoreByEventSkill;
		reserveData[ "StageGivenUp" ] = (TreeData)( bool )StageGivenUp;
		reserveData[ "NumEssentialNotes" ] = (TreeData)( int )NumEssentialNotes;
		reserveData[ "NumOptionalNotes" ] = (TreeData)( int )NumOptionalNotes;
		reserveData[ "NumGreatPerformance" ] = (TreeData)( int )NumGreatPerformance;
		reserveData[ "NumAppealSkillEmitt" ] = (TreeData)( int )NumAppealSkillEmitt;
		reserveData[ "NumGoodPerformance" ] = (TreeData)( int )NumGoodPerformance;
		reserveData[ "NumBadPerformance" ] = (TreeData)( int )NumBadPerformance;
		reserveData[ "totalGoodCount" ] = (TreeData)( int )totalGoodCount;
		reserveData[ "NumMissed" ] = (TreeData)( int )NumMissed;
		reserveData[ "FullCombo" ] = (TreeData)( bool )IsFullCombo;
		reserveData [ "isCheat" ] = ( TreeData )( bool )isCheat;
        reserveData["itemCountRed"] = (TreeData)(int)itemCountRed;
        reserveData["itemCountBlue"] = (TreeData)(int)itemCountBlue;
        reserveData["itemCountGreen"] = (TreeData)(int)itemCountGreen;
        reserveData["addCountRed"] = (TreeData)(int)addCountRed;
        reserveData["addCountBlue"] = (TreeData)(int)addCountBlue;
        reserveData["addCountGreen"] = (TreeData)(int)addCountGreen;
		reserveData [ "prevScore" ] = ( TreeData )( int )prevScore;

		reserveData[ "cheatCheckKey" ] = (TreeData)( int )cheatCheckKey;

		// cheatCheckValue is always written, as an empty array when cheatCheckValues is null, so a
		// reload takes the array branch and produces an empty list.
		TreeData arryData = TreeData.Array;

		if ( cheatCheckValues != null ) {
			foreach (int n in cheatCheckValues) {
				TreeData d = (TreeData)n;
				arryData[ -1 ] = d;
			}
		}
		reserveData [ "cheatCheckValue" ] = arryData;


		// A null dictionary is left out of the map, and InitFromReserveData then creates an empty
		// one.
		if( dictItemIdCount != null ) {
			TreeData tDict = TreeData.Map;

			foreach( KeyValuePair<int, int > n in dictItemIdCount ) {
				tDict[ n.Key.ToString() ] = (TreeData)n.Value;
			}

			AppDebug.Log("------ dictItemIdCount.Save -------");
			AppDataDump.DumpData( tDict );

			reserveData[ "dictItemIdCount" ] = tDict;

		}

		if (_dictAddItemIdCount != null) {
			TreeData tDict = TreeData.Map;

			foreach( KeyValuePair<int, int > n in _dictAddItemIdCount ) {
				tDict[ n.Key.ToString() ] = (TreeData)n.Value;
			}

			reserveData[ "dictAddItemIdCount" ] = tDict;
		}		

		return reserveData;
	}

	public bool IsConsistent
	{
		get {
			// Example: 100 essential notes with 90 GREAT, 5 GOOD, 0 BAD and 5 missed pass a (100
			// <= 95 + 5). A full combo flag would still fail c, because there are 5 misses.
			var a = NumEssentialNotes <= NumSucceeded + NumMissed;
			var b = NumMaxCombo <= NumSucceeded;
			// Holds trivially when IsFullCombo is false; otherwise the max combo must cover every
			// essential note and there must be no misses.
			var c = !IsFullCombo || IsFullCombo && ( int )NumMaxCombo >= NumEssentialNotes && NumMissed == 0;

			return a && b && c;
		}
	}

	public int fullComboToServer {
		get {
			// A stage that was given up never reports a full combo.
			if ( IsFullCombo && StageGivenUp == false ) return 1; else return 0;
		}
	}

	public int masterComboToServer {
		get {
			if ( fullComboToServer == 1 && NumGoodPerformance == 0 ) return 1;
			return 0;
		}
	}

	public void CheckCheatData(int checkKey, List<int> checkValue )
	{
		cheatCheckKey = checkKey;
		cheatCheckValues = checkValue;
		CheckCheatData ();
	}

	public void CheckCheatData()
	{
		// When the config flag is off the check is skipped, so isCheat keeps whatever value it
		// already had.
		if (MST_CONFING.isCheckScoreCheat == false) {
			return;
		}

		// With no check values nothing is compared and the result stands.
		if( cheatCheckValues != null && cheatCheckValues.Count > 0 ){
			int checkScore = ResultCheckCheatSum;

			foreach (int n in cheatCheckValues) {
				// Score already contains ResultCheckCheatSum, so the test passes exactly when the
				// unmasked values plus prevScore equal ScoreBase + AddScore. Example: key 3 with
				// values [6, 9] unmasks to 5 and 10; with prevScore 0, ScoreBase + AddScore must
				// be 15.
				int d = n ^ cheatCheckKey;
				checkScore = checkScore + d;
			}

			checkScore = checkScore + prevScore;

			AppDebug.Log ( "------------------" );
			AppDebug.Log ( "cheatCheckKey=" + cheatCheckKey );
			AppDebug.Log( "ResultAddScore:" + ResultAddScore + ", BonusByEvent:" + BonusScoreByEventSkill + ",Values.Count=" + cheatCheckValues.Count );
			AppDebug.Log( "PinsBonus:" + PinsBonus + ", prevScore:" + prevScore);
			AppDebug.Log( "Score=" + Score + ",  checkScore=" + checkScore);

			if (Score != checkScore) {
				SetCheatData ();
			}
		}
	}

	private void SetCheatData()
	{
		// Sets the main score parts to int.MinValue so Score no longer reflects play, and marks
		// the result as cheated.
		isCheat = true;
		ScoreBase = int.MinValue;
		AddScore = int.MinValue;
		BonusScoreByEventSkill = int.MinValue;
	}

	public void AddEventSkillData( Dictionary<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, int> eventSkillData, Dictionary<int, int> targetSkillData )
	{
		// A null eventSkillData does nothing; past this point targetSkillData must be non-null,
		// because its Count and keys are read.
		if (eventSkillData == null) {
			return;
		}

		if ( eventSkillData.ContainsKey( APP_DEFINE.EVENT.EVENT_SKILL_TYPE.SCORE_UP ) ) {
			// The value is a percentage of the current Score, which already includes any earlier
			// BonusScoreByEventSkill, and the product is truncated toward zero. Example: Score
			// 200000 with value 15 adds 30000.
			Decimal rate = GetEventPointRate( ( Decimal )( eventSkillData[ APP_DEFINE.EVENT.EVENT_SKILL_TYPE.SCORE_UP ] ) );
			int addBonus = (int)( ( Decimal )Score * rate );
			BonusScoreByEventSkill = BonusScoreByEventSkill + addBonus;
		}

		if (eventSkillData.ContainsKey (APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP) || targetSkillData.Count > 0) {
			// General item rate from GET_ITEM_COUNT_UP, or 0 when absent; it is added to every
			// item-specific rate below.
			int addEventSkillRate = 0;
			if ( eventSkillData.ContainsKey( APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP ) ) {
				addEventSkillRate = eventSkillData[ APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP ];
			}
		
            // Coloured counts are boosted only on normal stages of an event that has stage ratio
            // data; otherwise they and the addCount fields are left unchanged.
            if (MusicInterface.Instance.stageKind == APP_DEFINE.LIVE.STAGE_KIND.NORMAL) {
                if (MusicInterface.Instance.playEventId > 0) {
                    MstStageRatioData mstStageRatioData = Cache.mst.GetStageRatioData( MusicInterface.Instance.playEventId, MusicInterface.Instance.mstStageData.stage_group_id );
                    if (mstStageRatioData != null) {
                        int redEventSkillRate = ( !( targetSkillData.ContainsKey( mstStageRatioData.getItemIdRed ) ) ? 0 : targetSkillData[ mstStageRatioData.getItemIdRed ] ) + addEventSkillRate;
                        // Example: itemCountRed 37 with an item rate of 10 and a general rate of 5
                        // gives 37 * 0.15 = 5.55, truncated to 5, so the count becomes 42.
                        addCountRed = ( int )( ( ( Decimal )( itemCountRed ) * GetEventPointRate( ( Decimal )( redEventSkillRate ) ) ) );
						itemCountRed = itemCountRed + addCountRed;
						
						int blueEventSkillRate = ( !( targetSkillData.ContainsKey( mstStageRatioData.getItemIdBlue ) ) ? 0 : targetSkillData[ mstStageRatioData.getItemIdBlue ] ) + addEventSkillRate;
                        addCountBlue = ( int )( ( ( Decimal )( itemCountBlue ) * GetEventPointRate( ( Decimal )( blueEventSkillRate ) ) ) );
						itemCountBlue = itemCountBlue + addCountBlue;
						
						int greenEventSkillRate = ( !( targetSkillData.ContainsKey( mstStageRatioData.getItemIdGreen ) ) ? 0 : targetSkillData[ mstStageRatioData.getItemIdGreen ] ) + addEventSkillRate;
                        addCountGreen = ( int )( ( ( Decimal )( itemCountGreen ) * GetEventPointRate( ( Decimal )( greenEventSkillRate ) ) ) );
						itemCountGreen = itemCountGreen + addCountGreen;
					}
				}
			}

			if (dictItemIdCount == null) {
				dictItemIdCount = new Dictionary<int, int> ();
			}

			// Per-id counts are not changed; only their bonuses go into _dictAddItemIdCount. Its
			// Add throws if an id is already present, so that dictionary must not already hold
			// these ids.
			foreach (KeyValuePair<int, int> itemIdCount in dictItemIdCount) {
				int itemId = itemIdCount.Key;
				int count = itemIdCount.Value;

				int eventSkillRate = ( !( targetSkillData.ContainsKey( itemId ) ) ? 0 : targetSkillData[ itemId ] );

				int addValue = (int)((Decimal)(count) * GetEventPointRate( ( Decimal )( addEventSkillRate + eventSkillRate ) ));
				_dictAddItemIdCount.Add (itemId, addValue);
			}

		}
	}


	/// <summary>
	/// Turns a percentage into a decimal fraction: 15 becomes 0.15.
	/// </summary>
	private Decimal GetEventPointRate( Decimal value )
	{
		return ( value / ( new Decimal( 100 ) ) );
	}
}

#endregion
