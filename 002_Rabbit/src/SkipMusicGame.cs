/*
 * Simulates a whole play of a stage without playing it and produces a stage result. SkipGame
 * builds the event list, the game, the tension gauge and a player character from the stage config.
 * It then walks every note event, picks a judge quality at random from cumulative percentage rates
 * or uses a fixed quality, and rewards each tap through the game. Each tap adds to fields for
 * colour and fever scores, colour item counts and taps per gimmick level. CheckResult then
 * concludes the stage, stores the result on the launcher, saves the break data and logs the
 * totals. The steps must run in this order because each one reads the fields the previous one set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SkipMusicGame{

	private OtoGame game;
	private OtoEventList eventList;
	private OtoTensionGauge tensionGauge;
	private OtoChar player;

    //GREAT固定用
	private OtoJudge.QUALITY defaultQuality;
	/// <summary>
	/// Fever window in event time; a tap at either bound or between them counts as fever, and with
	/// no fever period both stay 0.
	/// </summary>
	private int feverStartTime = 0;
	private int feverEndTime = 0;
	//DL特別演出
	private int feverScore = 0;
	private int redScore = 0;
	private int blueScore = 0;
	private int greenScore = 0;
	private int feverTapCount = 0;
	private int redTapCount = 0;
	private int blueTapCount = 0;
	private int greenTapCount = 0;
	private Dictionary<int,int> gimicLevelTapCount = null;
	/// <summary>
	/// nowIndex and lastTime are the search cursor for GetAttribute; they are not reset by
	/// InitGame, so they carry over between SkipGame calls on the same instance.
	/// </summary>
	private int nowIndex = 0;
	//リトライ用連打音ズレ直し
	private int lastTime = 0;
	private OtoAttribute.ATTRIB attribute = OtoAttribute.ATTRIB.NONE;
    //テンションゲインレート(毎回の増減量)
    private float tensionIncreaseRate = 1f;

    /// <summary>
    /// Quality comes from the rate table; a note whose draw falls past the cumulative total keeps
    /// MISS, the default quality of InitGame.
    /// </summary>
    public void SkipGame(OtoStageConf playConfig, Dictionary<OtoJudge.QUALITY, float> tapPerformanceRate, bool isMoveToResult = true) {
        InitGame(playConfig);
        StartSkip(tapPerformanceRate);
        CheckResult();
        if (isMoveToResult) MoveToResult();
    }

    /// <summary>
    /// The rate table passed on is empty, so no draw matches and every note is judged with the
    /// given quality.
    /// </summary>
    public void SkipGame(OtoStageConf playConfig, OtoJudge.QUALITY quality, bool isMoveToResult = true) {
        var tapPerformanceRate = new Dictionary<OtoJudge.QUALITY, float>();
        InitGame(playConfig, quality);
        StartSkip(tapPerformanceRate);
        CheckResult();
        if (isMoveToResult) MoveToResult();
    }
    
    private void MoveToResult()
    {
        AppMgrs.app.LoadLevel("Main", false);
    }

	private void InitGame(OtoStageConf playConfig, OtoJudge.QUALITY quality = OtoJudge.QUALITY.MISS)	{
		//EventList
		eventList = new OtoEventList (48000, 1);
		eventList.ReadEventSequence (playConfig.ExpandedMusicalScore, playConfig);
		eventList.ReadCommonEvent (playConfig.ExpandedTimingScore);

		//OtoGame
		game = new OtoGame ();
		game.InitializeForSkip (playConfig.GameParams, eventList, playConfig);

		//OtoTensionGauge
		float numEssentialNotesRatio = 1f;
		float numEssentialNotes = eventList.NumEssentialNotes;
		float numEssentialNotesDall = numEssentialNotes * numEssentialNotesRatio;//DALL向け係数
		numEssentialNotesDall = (float)Math.Floor(numEssentialNotesDall);
		tensionGauge = new OtoTensionGauge(numEssentialNotesDall);
		//OtoTensionGaugeBase初期化
		tensionGauge.Reset ();

		//OtoChar player
		player = ScriptableObject.CreateInstance <OtoChar>();
		player.CopyData (playConfig.CharPlayer);

		//対象曲 フィーバータイムの有無設定
		feverStartTime = 0;
		feverEndTime = 0;
		// When several fever periods exist, the last one's span is kept.
		foreach(OtoPeriodEvent tmpOtoPeriodEvent in eventList.getPeriodEvents) {
			switch(tmpOtoPeriodEvent.eventType) {
				case OtoPeriodEvent.EVENT_TYPE.FEVER:
					feverStartTime = tmpOtoPeriodEvent.Spans.From;
					feverEndTime = tmpOtoPeriodEvent.Spans.To;
					break;
				default:
					continue;
			}
		}
        defaultQuality = quality;
	}

	private void StartSkip(Dictionary<OtoJudge.QUALITY, float> tapPerformanceRate){
		//DL特別演出
		feverScore = 0;
		redScore = 0;
		blueScore = 0;
		greenScore = 0;
		feverTapCount = 0;
		redTapCount = 0;
		blueTapCount = 0;
		greenTapCount = 0;
		gimicLevelTapCount = new Dictionary<int, int>();

		// One judge object is reused for all events; its perform type, flick bonus and quality are
		// set again for each event.
		OtoJudge judge = new OtoJudge ();
		float allRatio = 0f;//全体
		float ratio = 0;//抽選結果
		if(tapPerformanceRate == null){
			tapPerformanceRate = new Dictionary<OtoJudge.QUALITY, float>();
		}
		foreach (OtoEvent tmpEvent in eventList.getEvents) {
			judge.performedType = OtoTimeSpan.PERFORM_TYPE.NORMAL;
			judge.flickBonus = 1f;
          
            judge.quality = defaultQuality;

		    // Rates add up in dictionary order: with GREAT 70 and GOOD 20, a draw of 65 gives
		    // GREAT, 85 gives GOOD, and 95 keeps the default quality.
		    ratio = UnityEngine.Random.Range(0f, 100f);//0～100の乱数
		    allRatio = 0f;
		    foreach(KeyValuePair<OtoJudge.QUALITY, float> rateKvp in tapPerformanceRate){
		    	//累積で計算
		    	allRatio += rateKvp.Value;
		    	if(ratio <= allRatio){
		    		//累積%に収まってる
		    		judge.quality = rateKvp.Key;
		    		//終わり
		    		break;
		    	}
		    }

		    // A slide taps at its start as a normal tap and at its end as a flick when it is a
		    // flick slide; a plain note taps at its start only when sustained, always at its end,
		    // and its item is then collected with the drawn quality.
		    if(tmpEvent is OtoSlideNoteEvent){
				OtoSlideNoteEvent tmp = (OtoSlideNoteEvent)tmpEvent;
				judge.performedType = OtoTimeSpan.PERFORM_TYPE.NORMAL;
				TapEvent(judge, tmp.Spans.From);
				if(tmp.isFlick){
					judge.performedType = OtoTimeSpan.PERFORM_TYPE.FLICK;
					judge.flickBonus = 1f;
				} else {
					judge.performedType = OtoTimeSpan.PERFORM_TYPE.NORMAL;
				}
				TapEvent(judge, tmp.Spans.To);
			} else if (tmpEvent is OtoNoteEvent) {
				OtoNoteEvent tmp = (OtoNoteEvent)tmpEvent;
				if(tmp.isSustained) {
					TapEvent(judge, tmp.Spans.From);
				}
				if(tmp.isFlick) {
					judge.performedType = OtoTimeSpan.PERFORM_TYPE.FLICK;
					judge.flickBonus = 1f;
				}
				TapEvent(judge, tmp.Spans.To);
                
				if(tmp.itemId != 0) {
					game.GetEventIDItem(tmp.itemId, tmp.itemIndex, judge.quality);
				}
			}
		}
	}

	private void TapEvent(OtoJudge judge, int time){
		//属性
		OtoAttribute.ATTRIB attrib = GetAttribute(time);

		//フィーヴァー中チェック
		bool isFever = false;
		if(feverStartTime <= time && time <= feverEndTime) {
			isFever = true;
		}

		// The score gained by this tap is the difference of the context score before and after
		// Reward, and that difference feeds the fever and colour totals.
		int lastScore = game.Context.Score;
		int calculatedScore;
		game.Reward(player, judge, attrib, isFever, out calculatedScore);
		//アイテム獲得確率(通常獲得率アップ)
		int itemGetProbability = MusicInterface.Instance.colorItemProbability;//１０倍でくるので、注意
		
		//アイテム獲得率を考慮して加算
		bool isItemGetCheck = false;
		if(itemGetProbability > 0){
			// Range(0, 1000) gives 0 to 999 and the value is in tenths of a percent, so a value of
			// 10 passes 10 draws in 1000.
			isItemGetCheck = UnityEngine.Random.Range(0, 1000) < itemGetProbability;
		}
		//タップ精度の判定
		switch(judge.quality) {
			// Only GREAT and GOOD keep a passed item draw; any other quality cancels it.
			case OtoJudge.QUALITY.GREAT:
			case OtoJudge.QUALITY.GOOD:
				break;
			case OtoJudge.QUALITY.BAD:
				isItemGetCheck = false;
				break;
			case OtoJudge.QUALITY.MISS:
				isItemGetCheck = false;
				break;
			default:
				isItemGetCheck = false;
				break;
		}
		//アイテム
		if(isItemGetCheck){
			
			//アイテム個数(色素)を増やす
			switch(attrib){
				// A tap with no colour attribute gets no item even when the draw passed.
				case OtoAttribute.ATTRIB.RED:
					game.Context.itemCountRed++;
					break;
				case OtoAttribute.ATTRIB.BLUE:
					game.Context.itemCountBlue++;
					break;
				case OtoAttribute.ATTRIB.GREEN:
					game.Context.itemCountGreen++;
					break;
			}
		}
		int tapScore = game.Context.Score - lastScore;

		//DL向け特殊演出
		if (isFever) {
			// Fever taps count only toward the fever total, not toward their colour.
			feverScore += tapScore;
			feverTapCount++;
		} else {
			switch(attrib) {
				case OtoAttribute.ATTRIB.RED:
					redScore += tapScore;
					redTapCount++;
					break;
				case OtoAttribute.ATTRIB.BLUE:
					blueScore += tapScore;
					blueTapCount++;
					break;
				case OtoAttribute.ATTRIB.GREEN:
					greenScore += tapScore;
					greenTapCount++;
					break;

			}
		}

		//DL向けギミック記録
		//ギミックレベル突入数を数える
		int tmpGimicLevel = 1;
		// The tap is charged to the gimmick level in force before the level is recomputed, and the
		// next level is taken from the gauge ratio before this tap raises the gauge.
		if(gimicLevelTapCount.ContainsKey(game.gimicLevel) == true) {
			tmpGimicLevel = gimicLevelTapCount[game.gimicLevel] + 1;
		}
		gimicLevelTapCount[game.gimicLevel] = tmpGimicLevel;

		//ギミックタップ数の制御
		game.gimicLevel = game.GetGimicLevel(tensionGauge.Ratio);

		//テンションゲイン
		//NoteManager.cs(404行付近)からMusicDirectorの処理を移植
		//通常のゲージ計算
		tensionGauge.Increase(judge.quality, tensionIncreaseRate);

	}

	/// <summary>
	/// アプリケーション側で持つように変更
	/// </summary>
	/// <returns>The attribute.</returns>
	/// <param name="time">Time.</param>
	private OtoAttribute.ATTRIB GetAttribute( int time ){
		
		// The scan starts from the last match and restarts at 0 when time goes backwards; it skips
		// FEVER and NONE periods and stops at the first colour period containing time. If no
		// period contains it, nowIndex keeps its earlier value, so the earlier period decides the
		// colour.
		if(lastTime > time) {
			nowIndex = 0;
		}
		for(int i = nowIndex; i < eventList.getPeriodEvents.Count; i++ ) {
			var evt = eventList.getPeriodEvents[i];
			if(evt.eventType == OtoPeriodEvent.EVENT_TYPE.FEVER || evt.eventType == OtoPeriodEvent.EVENT_TYPE.NONE) {
				continue;
			}
			if(time < evt.Spans.From || time > evt.Spans.To) {
				continue;
			}
			nowIndex = i;
			break;
		}
		attribute = OtoAttribute.ATTRIB.NONE;
		// Any period type other than RED, BLUE or GREEN gives NONE.
		switch(eventList.getPeriodEvents[nowIndex].eventType) {
			case OtoPeriodEvent.EVENT_TYPE.RED: attribute = OtoAttribute.ATTRIB.RED; break;
			case OtoPeriodEvent.EVENT_TYPE.BLUE: attribute = OtoAttribute.ATTRIB.BLUE; break;
			case OtoPeriodEvent.EVENT_TYPE.GREEN: attribute = OtoAttribute.ATTRIB.GREEN; break;
		}
		lastTime = time;
		return attribute;
	}

	private void CheckResult(){
		//StageResult
		OtoStageResult stageResult = new OtoStageResult ();
		// The result is placed on the launcher before AddEventSkillData, which adds to that same
		// object.
		game.ConcludeStage (stageResult);
		OtoGameLauncher.Instance.StageResult = stageResult;

		//WEB.SendLiveResult相当
		stageResult.AddEventSkillData(
			MusicInterface.Instance.eventSkillEffectValues, 
			MusicInterface.Instance.targetEventItemSkillValues);

		Cache.kvsUser.musicBreakData.Save();

		//追加
		string gimicCountDebug = "{";
		foreach(KeyValuePair<int,int> gimicLevelTap in gimicLevelTapCount) {
			gimicCountDebug += "[lv"+gimicLevelTap.Key+":"+gimicLevelTap.Value+"],";
		}
		gimicCountDebug += "}";
		AppDebug.Log("score="+stageResult.Score+", combo="+stageResult.NumMaxCombo +"\n, "+
				"RedScore[Sum="+redScore+", Cnt="+redTapCount+"], "+
				"GreenScore[Sum="+greenScore+", Cnt="+greenTapCount+"], "+
				"BlueScore[Sum="+blueScore+", Cnt="+blueTapCount+"], "+
				"FeverScore[Sum="+feverScore+", Cnt="+feverTapCount+"]\n"+
				gimicCountDebug
				);
	}

}
