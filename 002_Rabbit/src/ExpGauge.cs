/*
 * Animates an experience gauge across a list of LevelExpValue segments, one segment per level, and
 * keeps the level and experience labels in step with it. InitExpRate stores the start and end
 * experience and the list, places the gauge inside the first segment and sets isMoving, after
 * which Update calls UpdateRate every frame. UpdateRate moves nowRate toward rateTo, redraws
 * through DispExpRate, and on reaching the target steps to the next entry and fires the level-up
 * effect, until the list runs out or a max-level entry is reached. EndExpMove runs when the gauge
 * finishes, is skipped or gets an empty list; it snaps the display to endValue, shows
 * levelMaxObject and calls endAction.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ExpGauge:BaseDataView
{
	/// <summary>
	/// How UpdateGauge draws the rate: FILL sets fillAmount, SLICE sets the pixel width to maxWidth
	/// times the rate, and TRANSFORM sets the local x scale to maxWidth times the rate.
	/// </summary>
	public enum GAUGE_SPRITE_TYPE:int
	{
		FILL,
		SLICE,
		TRANSFORM,
	}
	
	/// <summary>
	/// 移動速度.
	/// </summary>
	public float moveSpeed = 1f;

	/// <summary>
	/// アニメーションカーブ.
	/// </summary>
	public AnimationCurve rateCurve;
	
	/// <summary>
	/// カーブを使用するかどうか.
	/// </summary>
	public bool useRateCurve;
	
	/// <summary>
	/// ゲージスプライトのタイプ.
	/// </summary>
	public GAUGE_SPRITE_TYPE gaugeSpriteType;
	
	/// <summary>
	/// 経験値ゲージスプライト.
	/// </summary>
	public UISprite expSprite;
	
	/// <summary>
	/// 最大になるワイズ.
	/// </summary>
	public float maxWidth = 100f;

	/// <summary>
	/// 経験値ゲージアニメータ.
	/// </summary>
	public Animator expGaugeAnimator;
	
	/// <summary>
	/// 演出終了時のトリガーキー.
	/// </summary>
	public string triggerKeyEndAnimation = "isAllEnd";
	
	/// <summary>
	/// 演出開始時のトリガーキー.
	/// </summary>
	public string triggerKeyStartAnimation = "isStart";
	
	/// <summary>
	/// 演出中に左クリックならスキップするかどうか.
	/// </summary>
	public bool tapSkip = true;
	
	/// <summary>
	/// 現在経験値のフォーマット.
	/// </summary>
	public string nowValueFormat = "{0:#,0}";
	
	/// <summary>
	/// 各下記のラベルはフォーマットに応じて必要な方にアタッチ
	/// </summary>
	[Header("下記のラベルはフォーマットに応じて必要な方にアタッチ")]
	public UILabel needNextValueLabel;
	public UILabel nextValueLabel;
	
	/// <summary>
	/// 獲得経験値のフォーマット.
	/// </summary>
	public string getValueFormat = "{0:#,0}";
	
	/// <summary>
	/// 残り経験値のフォーマット.
	/// </summary>
	public string restValueFormat = "{0:#,0}";
	
	/// <summary>
	/// レベルのフォーマット.
	/// </summary>
	public string nowLevelFormat = "{0}";
	
	/// <summary>
	/// 現在経験値UILabel.
	/// </summary>
	public UILabel nowValueLabel;
	
	/// <summary>
	/// 獲得経験値UILabel.
	/// </summary>
	public UILabel getValueLabel;
	
	/// <summary>
	/// 現在レベルUILabel.
	/// </summary>
	public UILabel nowLevelLabel;
	
	/// <summary>
	/// 残り経験値UILabel.
	/// </summary>
	public UILabel restValueLabel;
	
	/// <summary>
	/// レベルアップの時のアニメーター.
	/// </summary>
	public Animator levelUpanimatior;
	
	/// <summary>
	/// レベルアップトリガー
	/// </summary>
	public string levelUpTrigger = "levelUp";
	
	/// <summary>
	/// 開始経験値.
	/// </summary>
	protected int startValue;
	
	/// <summary>
	/// 終了経験値.
	/// </summary>
	protected int endValue;
	
	/// <summary>
	/// 現在経験値算出用の数値.
	/// </summary>
	protected int nowValue;
	
	/// <summary>
	/// 現在レベル.
	/// </summary>
	protected int nowLevel;
	
	/// <summary>
	/// 目標割合.
	/// </summary>
	private float rateTo;

	/// <summary>
	/// 現在割合.
	/// </summary>
	private float nowRate;
	
	/// <summary>
	/// 経験値とレベルのリスト.
	/// </summary>
	private List<LevelExpValue> expValueList;

	/// <summary>
	///経験値リスト中の現在位置.
	/// </summary>
	private int activeIndex;

	/// <summary>
	/// レベルアップアニメーション中かどうか.
	/// </summary>
	private bool isLevelUpAnimation;
	
	/// <summary>
	/// マックスに達した時のオブジェクト.
	/// </summary>
	public GameObject levelMaxObject;
	
	/// <summary>
	/// 経験値計算終了時のアクション.
	/// </summary>
	private Action endAction;
	
	/// <summary>
	/// レベルアップ時のアクション.
	/// </summary>
	private Action levelUpAction;

	/// <summary>
	/// Set only in DispLastValue, when the last list entry is a max level, and cleared by
	/// InitExpRate; it shows levelMaxObject and zeroes the remaining and next labels.
	/// </summary>
	public bool isLevelMax
	{
		get;
		private set;
	}

	/// <summary>
	/// When false, EndExpMove leaves the end-animation trigger alone but still calls endAction.
	/// </summary>
	public bool isUseEndAnimation = true;

	/// <summary>
	/// True from a non-empty InitExpRate until EndExpMove; Update advances the gauge only while it
	/// is set.
	/// </summary>
	public bool isMoving
	{
		get;
		private set;
	}
	
	/// <summary>
	/// 変数を初期化します
	/// </summary>
	public override void Awake ()
	{
		base.Awake();
		// Keeps Update idle until InitExpRate has supplied a list.
		this.isMoving = false;
	}
	
	/// <summary>
	/// 現在レベルのレートを返す.
	/// </summary>
	/// <returns></returns>
	public float GetNowRate()
	{
		return this.nowRate;
	}

	/// <summary>
	/// 経験値割合計算を初期化.
	/// </summary>
	/// <param name="expValueList">経験値リスト</param>
	/// <param name="startValue">開始値</param>
	/// <param name="endValue">終了値</param>
	/// <param name="endAction">終了アクション.</param>
	/// <param name="levelupAction">レベルアップアクション.</param>
	public void InitExpRate(List<LevelExpValue> expValueList, int startValue, int endValue, Action endAction = null, Action levelupAction = null)
	{
		this.startValue = startValue;
		this.endValue = endValue;
		this.endAction = endAction;
		this.levelUpAction = levelupAction;
		this.isLevelMax = false;

		this.expValueList = expValueList;

		// With an empty list there is no segment to animate, so the display goes straight to its
		// final values.
		if(this.expValueList.Count > 0)
		{
			activeIndex = 0;

			nowValue = startValue;
			nowLevel = this.expValueList[activeIndex].level;
			
			SetExpValue(activeIndex);
			
			isMoving = true;
		}
		else
		{
			EndExpMove();
		}
	}
	
	/// <summary>
	/// 与えられた値を節約する関係上格納されていない値などを含める等、経験値リストを整列する.
	/// </summary>
	/// <returns>整列されたリスト</returns>
	/// <param name="expValueList">経験値リスト</param>
	/// <param name="startValue">計算開始の値</param>
	/// <param name="endValue">計算終了の値</param>
	private List<LevelExpValue> CheckExpValueList(List<LevelExpValue> expValueList, int startValue, int endValue)
	{
		var result = new List<LevelExpValue>();
		
		foreach(var list in expValueList)
		{
			result.Add(list);
		}

		//昇順ソート
		result.Sort( (x,y) => x.level - y.level);
		
		return result;
	}
	
	/// <summary>
	/// 経験値のIndex番目の値と割合を設定.
	/// </summary>
	/// <param name="index">リストのインデックス番目</param>
	private void SetExpValue(int index)
	{
		// nowRate is where nowValue sits in the segment and rateTo is where endValue sits, or 1
		// when endValue passes the segment. Example: pre 100, next 200, start 150, end 400 gives
		// nowRate 0.5 and rateTo 1.
		nowRate = GetNowRate(nowValue, expValueList[index]);
		rateTo = GetNextRate(expValueList[index]);
	}
	
	/// <summary>
	/// 経験値から、今のリストの割合を取得.
	/// </summary>
	/// <returns>割合</returns>
	/// <param name="nowValue"></param>
	/// <param name="nowLevelValue"></param>
	protected float GetNowRate(int nowValue, LevelExpValue nowLevelValue)
	{
		// Example: nowValue 150 in a 100 to 200 segment gives 50 / 100 = 0.5. A zero-width segment
		// gives NaN when nowValue equals preExpValue, and that becomes 0; otherwise it gives an
		// infinity, which the later branches clamp to 0 or 1.
		float rate = (float)(nowValue - nowLevelValue.preExpValue) / (float)(nowLevelValue.nextExpValue - nowLevelValue.preExpValue);
		
		if(float.IsNaN(rate))
		{
			rate = 0f;
		}
		else if(rate < 0f)
		{
			rate = 0f;
		}
		else if(rate > 1f)
		{
			rate = 1f;
		}
		
		return rate;
	}
	
	/// <summary>
	/// 現在割合のレベルが、endValueに到達するか確認し、到達している場合は1を返す。
	/// 到達していない場合はendValueの現在経験値の割合を返す.
	/// </summary>
	/// <returns>現在の経験値割合</returns>
	/// <param name="nowLevelValue">経験値リストの中身</param>
	protected float GetNextRate(LevelExpValue nowLevelValue)
	{
		// An endValue at or beyond this segment's upper bound means the gauge fills the whole
		// segment.
		if(endValue >= nowLevelValue.nextExpValue)
		{
			return 1f;
		}
		else
		{
			return GetNowRate(endValue, nowLevelValue);
		}
	}
	
	public void Update()
	{
		if(this.isMoving)
		{
			UpdateRate();
		}
	}
	
	/// <summary>
	/// 割合更新処理.
	/// </summary>
	private void UpdateRate()
	{
		// Handles a target already reached, for example when the start equals the end, by ending
		// without animating.
		if(nowRate >= rateTo)
		{
			SkipGauge();
			return;
		}
		
		//Rate更新.
		nowRate += Time.deltaTime * moveSpeed;
		
		DispExpRate();
		
		//ゲージ計算終了.
		if(nowRate >= rateTo)
		{
			// Overshoot is dropped; the next segment takes its own starting rate from SetExpValue.
			nowRate = rateTo;
			activeIndex ++;
			
			if(activeIndex < expValueList.Count)
			{
				// The effect receives the new entry's level before nowLevel is updated.
				EmitLevelUpEffect(expValueList[activeIndex].level);
				nowLevel = expValueList[activeIndex].level;
				SetExpValue(activeIndex);
				
				// Reaching a max-level entry ends the movement at once, and DispLastValue then
				// jumps to the last entry in the list.
				if(expValueList[activeIndex].isMaxLevel)
				{
					//MAX入ったので.
					SkipGauge();
				}
			}
			else
			{
				EndExpMove();
			}
		}
		
		// The tap check goes through CallbackWaitForFrame and tests isMoving again when it runs,
		// so a tap after the gauge has ended does not run EndExpMove a second time.
		CallbackWaitForFrame(delegate()
		                     {
			if(tapSkip && isMoving && Input.GetMouseButtonUp(0))
			{
				//ゲージアニメーションスキップ.
				SkipGauge();
			}
		}, 5);
	}

	protected void UpdateGauge(float dispRate)
	{
		switch (this.gaugeSpriteType)
		{
			case GAUGE_SPRITE_TYPE.FILL:
				this.expSprite.fillAmount = dispRate;
				break;
			case GAUGE_SPRITE_TYPE.SLICE:
				this.expSprite.width = (int)(maxWidth * dispRate);
				break;
			case GAUGE_SPRITE_TYPE.TRANSFORM:
				Vector3 localScale = this.expSprite.transform.localScale;
				localScale.x = maxWidth * dispRate;
				this.expSprite.transform.localScale = localScale;
				break;
		}
	}

	/// <summary>
	/// ゲージをスキップする。
	/// </summary>
	public void SkipGauge()
	{
		EndExpMove();
	}
	
	/// <summary>
	/// Sets isLevelUpAnimation, which stops DispLastValue from playing the effect again, and calls
	/// levelUpAction once per level crossed.
	/// </summary>
	protected virtual void EmitLevelUpEffect(int level)
	{
		isLevelUpAnimation = true;
		
		if(levelUpanimatior != null)
		{
			this.levelUpanimatior.SetTrigger(levelUpTrigger);
		}
		
		if(levelUpAction != null)
		{
			levelUpAction();
		}
	}
	
	/// <summary>
	/// Only fires the animator trigger; the rate movement itself starts with InitExpRate.
	/// </summary>
	public void StartMoveAnimation()
	{
		if(this.expGaugeAnimator != null)
		{
			this.expGaugeAnimator.SetTrigger(this.triggerKeyStartAnimation);
		}
	}
	
	/// <summary>
	/// ゲージ演出の終了.
	/// </summary>
	protected virtual void EndExpMove()
	{
		// DispLastValue runs first so that isLevelMax is settled before levelMaxObject is toggled,
		// and isMoving is cleared before endAction runs.
		DispLastValue();
		
		UtilComponent.SetActive(levelMaxObject, isLevelMax);
		
		isMoving = false;
		
		if(this.expGaugeAnimator != null && isUseEndAnimation)
		{
			this.expGaugeAnimator.SetTrigger(this.triggerKeyEndAnimation);
		}
		
		if(endAction != null)
		{
			endAction();
		}
	}
	
	/// <summary>
	/// ゲージと経験値の表示を最終値に更新.
	/// </summary>
	private void DispLastValue()
	{
		//値セット.
		var label = string.Format(nowValueFormat, endValue);
		// Writing this first keeps endValue shown when DispExpValue takes its max branch, which
		// leaves this label alone.
		nowValueLabel.SetLabel(label);
		
		if(this.expValueList != null && this.expValueList.Count > 0)
		{
			if(!isLevelUpAnimation)
			{
				//アニメーションせずに最終値になった場合は、レベルアップエフェクト、アニメーションが再生されていないので再生する.
				//リストの一個目を突破しているか.
				if(endValue >= this.expValueList[0].nextExpValue)
				{
					//2個以上あるかどうか.
					if(1 < this.expValueList.Count)
					{
						EmitLevelUpEffect(nowLevel);
					}
				}
			}
			
			//リスト上での最後にアイテム.
			activeIndex = this.expValueList.Count - 1;
			
			//経験値リストに入っているLevelを使う.
			nowLevel = this.expValueList[activeIndex].level;
			
			//最後尾にぶつかった.
			if(this.expValueList[activeIndex].isMaxLevel)
			{
				isLevelMax = true;
				rateTo = 1f;
				nowRate = 1f;
			}
			else
			{
				//最後のレベルの割合表示.
				nowRate = GetNowRate(endValue, this.expValueList[activeIndex]);
			}
		}
		else
		{
			// Without a list the gauge is shown full.
			nowRate = 1f;
		}
		//値戻し.
		rateTo = nowRate;
		// DispExpValue still recomputes nowValue from the rate unless it takes its max branch.
		nowValue = endValue;
		
		DispExpRate(true);
	}
	
	/// <summary>
	/// 経験値表示.
	/// </summary>
	/// <param name="updateNowValue"></param>
	private void DispExpRate(bool updateNowValue = true)
	{
		var rate = nowRate;
		
		// UpdateRate draws before it clamps to rateTo, so the rate is limited to 0 to 1 here.
		if(rate > 1f)
		{
			rate = 1f;
		}
		else if(rate < 0f)
		{
			rate = 0f;
		}

		if (this.expSprite != null)
		{
			// The curve only shapes the drawn fill; the labels use the linear rate.
			var dispRate = !this.useRateCurve ? rate : this.rateCurve.Evaluate(rate);
			UpdateGauge(dispRate);
		}
		
		var nowLevelLabelText = string.Format(nowLevelFormat, nowLevel);
		nowLevelLabel.SetLabel(nowLevelLabelText);
		
		DispExpValue(rate, updateNowValue);
	}
	
	/// <summary>
	/// 経験値表示
	/// </summary>
	/// <param name="rate"></param>
	/// <param name="updateNowValue"></param>
	private void DispExpValue(float rate, bool updateNowValue = true)
	{
		// Past the list end or at max level, the remaining and next labels read 0 and the value
		// math is skipped.
		if(this.expValueList.Count <= activeIndex || isLevelMax)
		{
			//マックス時の表示
			var restValueText = string.Format(restValueFormat, 0);
			restValueLabel.SetLabel(restValueText);
			
			var needNextText = string.Format(MST_MESSAGE.CHARA.NEED_NEXT_EXP_VALUE_FORMAT, 0);
			needNextValueLabel.SetLabel(needNextText);
			
			var next = string.Format(MST_MESSAGE.CHARA.FORMAT_EXP_NEXT, 0);
			nextValueLabel.SetLabel(next);
			
			return;
		}
		
		var expValue = this.expValueList[activeIndex];
		
		if(updateNowValue)
		{
			// Example: pre 100, next 200, rate 0.25 gives floor(50 + 75) = 125.
			nowValue = (int)Mathf.Floor((float)expValue.nextExpValue * rate + (float)expValue.preExpValue * (1f - rate));
		}
		
		//現在の値.
		var userNowLabel = string.Format(nowValueFormat, nowValue);
		nowValueLabel.SetLabel(userNowLabel);
		
		//Startからの到達値.
		var getValue = nowValue - startValue;
		// DispValue shows 0 for negatives, so the gained and remaining labels never go below zero.
		DispValue(getValueLabel, getValue, getValueFormat);
		
		//End側から見た残り
		var restValue = endValue - nowValue;
		DispValue(restValueLabel, restValue, restValueFormat);
		
		//次のレベルまでに必要な経験値
		var needNext = expValue.nextExpValue - endValue;
		DispValue(needNextValueLabel, needNext, MST_MESSAGE.CHARA.NEED_NEXT_EXP_VALUE_FORMAT);
		DispValue(nextValueLabel, needNext, MST_MESSAGE.CHARA.FORMAT_EXP_NEXT);
	}
	
	private void DispValue(UILabel label, int value, string strFormat)
	{
		if(value <= 0)
		{
			value = 0;
		}
		
		label.SetLabel(string.Format(strFormat, value));
	}
}
