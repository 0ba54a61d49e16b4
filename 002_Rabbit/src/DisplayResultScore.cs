/*
 * Plays the result screen as a chain of stages driven by callbacks and coroutines: judgement
 * counters, then combo badges, then score and max combo counting together, then bonuses added onto
 * the score, then the rank, then the caller's callback. InitResultScore must run first, because it
 * stores the results and the end callback that every later stage reads. Only the Miss counter's
 * completion callback starts the chain after the judgement counts, so without countUpMiss nothing
 * further plays. SkipResultScore sets isSkip, which later stages check to cut waits short and jump
 * counters to their end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// リザルトスコア表示用クラス
/// </summary>
public class DisplayResultScore : ContentsBehaviour {
	/// <summary>ラベル表示用CountUpLabel(Perfect)</summary>
	public CountUpLabel countUpPerfect;
	/// <summary>ラベル表示用CountUpLabel(Good)</summary>
	public CountUpLabel countUpGood;
	/// <summary>ラベル表示用CountUpLabel(Bad)</summary>
	public CountUpLabel countUpBad;
	/// <summary>ラベル表示用CountUpLabel(Miss)</summary>
	public CountUpLabel countUpMiss;
	/// <summary>ラベル表示用CountUpLabel(Score)</summary>
	public CountUpLabel countUpScore;
	/// <summary>ハイスコアアニメ表示用アニメーター</summary>
	public Animator highScoreAnimator;
	/// <summary>コンボボーナス表示用ラベル</summary>
	public UILabel lblComboBonus;
	/// <summary>コンボボーナス表示用アニメーター</summary>
	public Animator fullComboScoreBonusAnimator;
	/// <summary>ラベル表示用CountUpLabel(Combo)</summary>
	public CountUpLabel countUpCombo;
	/// <summary>ランクアニメーター表示用UIダイアログ</summary>
	public AnimatorDeleater rankAnimator;
	/// <summary>フルコンダイアログ表示用アニメーター</summary>
	public Animator fullComboAnimator;
	/// <summary>PerfectComboダイアログ表示用アニメーター</summary>
	public Animator perfectComboAniamtor;
	/// <summary>リザルトランク表示用UITexture</summary>
	public UITexture[] spRanks;
	/// <summary>リザルトランク用Texture</summary>
	public Texture[] rankTextures;

	/// <summary>ハイスコアアニメキー</summary>
	public string keyHighScore = "isHighScore";
	/// <summary>コンボボーナス加点アニメFullCombo開始時間</summary>
	public float waitComboBonustime = 0.5f;
	/// <summary>コンボボーナス表示フォーマット</summary>
	public string strFormatComboBonus = "{0:D4}";
	/// <summary>フルコンダイアログ用アニメキー</summary>
	public string keyFullCombo = "isFullCombo";
	/// <summary>PerfecComboダイアログ用アニメキー</summary>
	public string keyPerfectCombo = "isPerfectCombo";
	/// <summary>PinsBonusダイアログ用アニメキー</summary>
	public string keyPinsBonus = "isPinsBonus";
	/// <summary>アクティブフラグキー</summary>
	public string boolKeyActive = "isActive";

	/// <summary>ファンクション表示Wait時間</summary>
	private float waitTime2 = 0.2f;
	/// <summary>コンボ数、スコア表示Wait時間</summary>
	private float waitTime3 = 0.3f;

	/// <summary>ステージ終了データ</summary>
	private OtoStageResult stageResult;
	/// <summary>WebAPIの終了データ</summary>
	private PlayResultApiData apiResult;
	/// <summary>Skip情報</summary>
	private bool isSkip;
	/// <summary>スコア表示終了フラグ</summary>
	private bool isEndCountScore;
	/// <summary>コンボ数表示終了フラグ</summary>
	private bool isEndCountCombo;
	/// <summary>終了デリゲード</summary>
	private Action endAction;

	/// <summary>
	/// 初期化
	/// </summary>
	/// <param name="stageResult">Stage result.</param>
	/// <param name="apiResult">Api result.</param>
	public void InitResultScore(
		OtoStageResult stageResult
		, PlayResultApiData apiResult
		, Action action) {
		this.stageResult = stageResult;
		this.apiResult = apiResult;
		this.endAction = action;
		// Clears any skip left over from an earlier run, since later stages read this flag.
		isSkip = false;

		// Perfect数のマックス値設定
		if (countUpPerfect) {
			countUpPerfect.InitCountUp(0, stageResult.NumGreatPerformance);
		}

		// Good数のマックス値設定
		if (countUpGood) {
			countUpGood.InitCountUp(0, stageResult.totalGoodCount);
		}

		// Bad数のマックス値設定
		if (countUpBad) {
			countUpBad.InitCountUp(0, stageResult.NumBadPerformance);
		}

		// Miss数のマックス値設定
		if (countUpMiss) {
			// Only the Miss counter gets a completion callback, so finishing it is what starts the
			// combo badge animations.
			countUpMiss.InitCountUp(0, stageResult.NumMissed, EndComboCountUp);
		}
	}

	/// <summary>
	/// リザルトスキップ時呼び出し
	/// </summary>
	public void SkipResultScore() {
		isSkip = true;
		// Counters are skipped only while active; the score and combo counters are started later,
		// so DisplayScoreInfo checks isSkip itself to skip them then.
		if (countUpPerfect != null && countUpPerfect.isActive) {
			countUpPerfect.SkipCountUp();
		}
		if (countUpGood != null && countUpGood.isActive) {
			countUpGood.SkipCountUp();
		}
		if (countUpBad != null && countUpBad.isActive) {
			countUpBad.SkipCountUp();
		}
		if (countUpMiss != null && countUpMiss.isActive) {
			countUpMiss.SkipCountUp();
		}
		if (countUpScore != null && countUpScore.isActive) {
			countUpScore.SkipCountUp();
		}
		if (countUpCombo != null && countUpCombo.isActive) {
			countUpCombo.SkipCountUp();
		}
		// Speeds up the rank animation for a skip; rankAnimator has no null check here, unlike the
		// counters.
		rankAnimator.SetAnimeSpeed(5f);
	}

	/// <summary>
	/// 
	/// コンボ回数カウントアップ終了
	/// 
	/// </summary>
	private void EndComboCountUp() {
		StartCoroutine(PlayComboIconAnimation());
	}

	/// <summary>
	/// フルコンボアニメ＋発光ダイアログアニメ（フルコンボ、パーフェクトコンボ）
	/// </summary>
	/// <returns>The fullcombo animation.</returns>
	private IEnumerator PlayComboIconAnimation() {
		float now = 0.0f;
		float waitTime = 0.0f;

		// Each badge gets its own 0.3 s wait before it turns on. With both a full and a perfect
		// combo the waits are 0.3 + 0.3 + 0.2 = 0.8 s before the score starts. A skip ends a wait
		// early, but the badges are still turned on.
		if (stageResult.IsFullCombo) {
			now = 0.0f;
			waitTime = waitTime3;
			while (now < waitTime) {
				now += Time.deltaTime;
				if (isSkip) {
					break;
				}
				yield return null;
			}
			fullComboAnimator.SetBool(boolKeyActive, true);
		}

		if (stageResult.IsPerfectCombo) {
			now = 0.0f;
			waitTime = waitTime3;
			while (now < waitTime) {
				now += Time.deltaTime;
				if (isSkip) {
					break;
				}
				yield return null;
			}
			perfectComboAniamtor.SetBool(boolKeyActive, true);
		}

		// The extra waitTime2 pause before the score runs only after a full combo; with no combo
		// the score starts after a single frame.
		if (stageResult.IsFullCombo) {
			// 待機時間をおいてスコアのカウントを呼び出す
			now = 0.0f;
			waitTime = waitTime2;
			while (now < waitTime) {
				now += Time.deltaTime;
				if (isSkip) {
					break;
				}
				yield return null;
			}
		}

		yield return null;

		DisplayScoreInfo();
	}

	/// <summary>
	/// Displaies the score info.
	/// </summary>
	private void DisplayScoreInfo() {
		// ハイスコアの表示
		if (apiResult.isUpdateHighScore) {
			if (highScoreAnimator != null) {
				highScoreAnimator.SetTrigger(keyHighScore);
			}
			// The score label is white on a new high score and black otherwise. This uses
			// countUpScore before the null check below.
			UtilComponent.SetWidgetColor(countUpScore.countUpLabel, Color.white);
		} else {
			UtilComponent.SetWidgetColor(countUpScore.countUpLabel, Color.black);
		}

		// Both flags are cleared before either counter starts, so CheckEndResult waits for this
		// run's two completions.
		isEndCountScore = false;
		isEndCountCombo = false;

		// スコアのカウントアップ
		if (countUpScore) {
			// Counts only up to the score without bonuses; IECountUpSkillBonusScore adds the
			// bonuses from this counter's completion callback.
			countUpScore.InitCountUp(0, (int)stageResult.ScoreWithOutCoomboBonus, EndCountUpScore);
			if (isSkip) {
				countUpScore.SkipCountUp();
			}
		}

		// コンボ数のカウントアップ
		if (countUpCombo) {
			countUpCombo.InitCountUp(0, (int)stageResult.NumMaxCombo, EndCountUpCombo);
			if (isSkip) {
				countUpCombo.SkipCountUp();
			}
		}
	}

	/// <summary>
	/// 
	/// スコアカウントアップ終了
	/// 
	/// </summary>
	void EndCountUpScore() {
		StartCoroutine(IECountUpSkillBonusScore());
	}

	/// <summary>
	/// ボーナススコア表示
	/// </summary>
	/// <returns>The count up skill bonus score.</returns>
	private IEnumerator IECountUpSkillBonusScore() {
		bool isCountEnd = false;
		AppDebug.Log($"IECountUpSkillBonusScore::{stageResult.Score}, {stageResult.ScoreWithOutCoomboBonus}, {stageResult.FullComboBonus}, {stageResult.PerfectComboBonus}, {stageResult.PinsBonus}");
		// nowScore holds the value shown between bonus stages. For example, a base of 9000, full
		// combo bonus 500, perfect combo bonus 300 and Score 10000 count 9000→9500, 9500→9800,
		// then 9800→10000.
		int nowScore = (int)stageResult.ScoreWithOutCoomboBonus;
		if ((int)stageResult.FullComboBonus > 0) {
			UtilComponent.SetLabel(lblComboBonus, string.Format(strFormatComboBonus, stageResult.FullComboBonus));
			if (fullComboScoreBonusAnimator != null) {
				fullComboScoreBonusAnimator.SetTrigger(keyFullCombo);
			}

			// The bonus label and animation show for waitComboBonustime before the score starts
			// counting.
			yield return new WaitForSeconds(waitComboBonustime);

			int newScore = nowScore + (int)stageResult.FullComboBonus;
			// Restarts the same score counter from the current value; the lambda sets isCountEnd,
			// and the loop polls it once per frame.
			countUpScore.InitCountUp(nowScore, newScore, () => {
				isCountEnd = true;
			});
			while (!isCountEnd) {
				yield return null;
			}
			nowScore = newScore;
		}
		if ((int)stageResult.PerfectComboBonus > 0) {
			// The previous stage left the flag true, so it is cleared before this stage waits on
			// it.
			isCountEnd = false;
			UtilComponent.SetLabel(lblComboBonus, string.Format(strFormatComboBonus, stageResult.PerfectComboBonus));
			if (fullComboScoreBonusAnimator != null) {
				fullComboScoreBonusAnimator.SetTrigger(keyPerfectCombo);
			}

			yield return new WaitForSeconds(waitComboBonustime);

			int newScore = nowScore + (int)stageResult.PerfectComboBonus;
			countUpScore.InitCountUp(nowScore, newScore, () => {
				isCountEnd = true;
			});
			while (!isCountEnd) {
				yield return null;
			}
			nowScore = newScore;
		}
		if ((int)stageResult.PinsBonus > 0) {
			isCountEnd = false;
			UtilComponent.SetLabel(lblComboBonus, string.Format(strFormatComboBonus, stageResult.PinsBonus));
			if (fullComboScoreBonusAnimator != null) {
				fullComboScoreBonusAnimator.SetTrigger(keyPinsBonus);
			}

			yield return new WaitForSeconds(waitComboBonustime);

			// The last stage counts to stageResult.Score itself rather than to nowScore plus
			// PinsBonus, so the final figure is the stored total.
			countUpScore.InitCountUp(nowScore, (int)stageResult.Score, () => {
				isCountEnd = true;
			});
			while (!isCountEnd) {
				yield return null;
			}
		}
		yield return null;

		// The score and combo counters can finish in either order; whichever sets its flag second
		// passes CheckEndResult.
		isEndCountScore = true;
		CheckEndResult();
	}

	/// <summary>
	/// 
	/// コンボカウントアップ終了
	/// 
	/// </summary>
	void EndCountUpCombo() {
		isEndCountCombo = true;
		CheckEndResult();
	}

	/// <summary>
	/// スコアとコンボ数の終了確認
	/// </summary>
	void CheckEndResult() {
		// Both counts must be done. Each completion calls this, so the rank stage starts once,
		// after the later of the two finishes.
		if(isEndCountCombo && isEndCountScore) {
			EndResultScore();
		}
	}

	/// <summary>
	/// 
	/// ハイスコア＋コンボ数表示終了
	/// 
	/// </summary>
	private void EndResultScore() {
		AppDebug.Log("EndResultScore");
		// Passes SetResultGrade as the callback, with a 0.5 s wait, or 0 after a skip.
		CallbackWaitForSeconds(SetResultGrade, !isSkip ? 0.5f : 0.0f);
	}

	/// <summary>
	/// 
	/// ランク表示
	/// 
	/// </summary>
	private void SetResultGrade() {
		AppDebug.Log("SetResultGrade");
		// gradeIdx picks the texture for every rank sprite and is passed to the rank animator, so
		// it must be a valid index into rankTextures.
		int nIdx = apiResult.gradeIdx;
		foreach(UITexture ui in spRanks) {
			ui.mainTexture = rankTextures[nIdx];
			ui.MakePixelPerfect();
		}
		AppDebug.Log("rankAnimator.Init");
		// EndResultRank is registered as the completion handler, which hands control back to the
		// caller.
		rankAnimator.Init("rank" ,nIdx , EndResultRank);

		// A grade index of 3 or more plays the good result sound; 0 to 2 plays the bad one.
		if(nIdx >= 3) {
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.LIVE_RESULT_GOOD);
		} else {
			AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.LIVE_RESULT_BAD);
		}
	}

	/// <summary>
	/// 
	/// ランク表示終了
	/// 
	/// </summary>
	/// <param name="animatorObj">Object.</param>
	void EndResultRank(GameObject animatorObj) {
		AppDebug.Log("EndResultRank");
		// Invokes the callback given to InitResultScore without a null check, so a callback must
		// be supplied there.
		endAction();
	}
}
