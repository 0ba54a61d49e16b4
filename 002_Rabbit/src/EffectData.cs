/*
 * Tracks one running skill effect: its type and value, which parts of play it touches, and when it
 * ends. An instance is filled by CopyFromEffectData and started with StartEffect. After that the
 * game calls CheckSkillEnd repeatedly, ExecSkill each time the effect is used, and GetScore or
 * GetQuality to apply it. A multi-effect skill is split into instances whose mainEffectData points
 * at one main instance. Children read nowEffecting from that main and end once it goes inactive.
 */
using System.Collections.Generic;

/// <summary>
/// スキルの効果時間、発動条件などを管理するためのクラス
/// </summary>
public class EffectData
{
	/// <summary>
	/// ゲーム内で参照する有効なスキルのマスターデータ
	/// </summary>
	public MstSkillData mySkillData { get; private set; }

	/// <summary>
	/// スキルの効果タイプ
	/// </summary>
	public MstSkillData.EFFECT_TYPE effectType;

	/// <summary>
	/// スキルの効果値
	/// </summary>
	public float effectValue;
	
	/// <summary>
	/// 複数効果スキルの本体のデータ
	/// </summary>
	public EffectData mainEffectData { get; set; }

	/// <summary>
	/// 判定系のスキルのみ使う、置き換える判定のデータ
	/// </summary>
	public Dictionary<OtoJudge.QUALITY, OtoJudge.QUALITY> judgeEffectData { get; private set; }

	/// <summary>
	/// スキルの効果が適応される種類のフラグ
	/// </summary>
	public bool isQualityEffect;
	public bool isContinueComboEffect;
	public bool isScoreUpEffect;
	public bool isGameParamEffect;

	/// <summary>
	/// 終了条件タイプ
	/// </summary>
	public MstSkillData.FINISH_TYPE finishType;
	/// <summary>
	/// スキルの終了条件の値
	/// </summary>
	public float finishValue;

	/// <summary>
	/// 実行回数終了条件用現在の終了条件の値
	/// </summary>
	public float execFinishValue;

	/// <summary>
	/// 属性条件用の対象属性
	/// </summary>
	public OtoAttribute.ATTRIB targetAttribute;

	/// <summary>
	/// 重複不可フラグ
	/// </summary>
	public bool isCantDuplication;

	/// <summary>
	/// 重複の判定用
	/// </summary>
	public int checkDuplicateValue { get; private set; }
	
	/// <summary>
	/// アイコン検索キー
	/// </summary>
	private SkillIconSearchKey _iconSearchKey;
	public SkillIconSearchKey iconSearchKey { get { return _iconSearchKey; } }

	/// <summary>
	/// 実行前ならみんな発動中な感じ、
	/// 実行後はskillの終了条件に合わせてtrue、false
	/// </summary>
	public bool isActive { get; private set; }

	private bool _nowEffecting;//メインのみ使うこっちが使われてたら子の値
	public bool nowEffecting
	{
		get
		{
			if (isMainEffect)
			{
				return _nowEffecting;
			}
			else
			{
				return mainEffectData.nowEffecting;
			}
		}
		// The setter always writes this instance's own field, so setting it on a child does not
		// change what that child's getter returns.
		set
		{
			_nowEffecting = value;
		}
	}

	/// <summary>
	/// 発動ガードフラグ（一度オンにしたら、スキルイベントの判定が終わるまでそれをバトル側で復元）
	/// </summary>
	public bool reserveExec { get; set; }
	/// <summary>
	/// 発動してるか
	/// </summary>
	public bool isExeced { get; private set; }

	/// <summary>
	/// 終了条件用経過時間
	/// </summary>
	private float endTimeNow;
	/// <summary>
	/// 終了時間
	/// </summary>
	private float effectEndtime;
	/// <summary>
	/// 終了条件用発動してもいいカウント
	/// </summary>
	private int nowExecCount;

	/// <summary>
	/// メインフラグ
	/// </summary>
	public bool isMainEffect
	{
		get
		{
			// True only when mainEffectData references this very instance, which
			// CopyFromEffectData arranges when no main is passed; a null mainEffectData makes it
			// false.
			return mainEffectData == this;
		}
	}

	/// <summary>
	/// 終了条件用参照値、ゲーム側から取得したい
	/// </summary>
	public float restExecValue
	{
		get
		{
			float returnFloat = 0f;
			// Example: EXEC_COUNT with execFinishValue 3 and nowExecCount 1 gives 2. SECONDS with
			// effectEndtime 10 and endTimeNow 12.5 gives -2.5, which is clamped to 0 below. Finish
			// types not listed, such as ATTRIBUTE_EVENT, stay at 0.
			switch (finishType)
			{
				case MstSkillData.FINISH_TYPE.EXEC_COUNT:
					returnFloat = execFinishValue - nowExecCount;
					break;
				case MstSkillData.FINISH_TYPE.SECONDS:
					returnFloat = effectEndtime - endTimeNow;
					break;
				case MstSkillData.FINISH_TYPE.FEVER_EVENT:
					// FEVER_EVENT and NONE return a fixed 99 directly and skip the clamp.
					return 99;
				case MstSkillData.FINISH_TYPE.NONE:
					return 99;
			}
			if (returnFloat < 0f)
			{
				returnFloat = 0f;
			}
			return returnFloat;
		}
	}

	/// <summary>
	/// 属性変化イベントスキル
	/// </summary>
	public bool isChangeEventSkill
	{
		get
		{
			switch (effectType)
			{
				case MstSkillData.EFFECT_TYPE.FLICK_TO_NORMAL:
				case MstSkillData.EFFECT_TYPE.LONG_TO_NORMAL:
				case MstSkillData.EFFECT_TYPE.SLIDE_TO_NORMAL:
				case MstSkillData.EFFECT_TYPE.LONG_SLIDE_TO_NORMAL:
				case MstSkillData.EFFECT_TYPE.ALL_TO_NORMAL:
					return true;
				default:
				return false;
			}
		}
	}

	public EffectData()
	{
    }

	/// <summary>
	/// Builds a placeholder with no effect: it is active, has NONE type and finish, and all values
	/// are zero. mainEffectData stays null here.
	/// </summary>
	public EffectData(MstSkillData skillData)
	{
		// skillダミー用
		isActive = true;

		mySkillData = skillData;
		mainEffectData = null;
		effectType = MstSkillData.EFFECT_TYPE.NONE;
		effectValue = 0;
		reserveExec = false;
		isScoreUpEffect = false;
		isQualityEffect = false;
		isGameParamEffect = false;
		isContinueComboEffect = false;
		_iconSearchKey = new SkillIconSearchKey();
		_iconSearchKey.effectType = MstSkillData.EFFECT_TYPE.NONE;
		_iconSearchKey.finishType = MstSkillData.FINISH_TYPE.NONE;
		nowExecCount = 0;
		finishType = MstSkillData.FINISH_TYPE.NONE;
		finishValue = 0;
		execFinishValue = 0;
		isCantDuplication = false;
		endTimeNow = 0;
		effectEndtime = 0;
		checkDuplicateValue = 0;
		targetAttribute = OtoAttribute.ATTRIB.NONE;
	}
	
	/// <summary>
	/// 検索キー発行
	/// </summary>
	public void SetSerchKey()
	{
		// Copies the current effect and finish types into the icon key, so call this after those
		// fields are set. Until then the key holds the NONE values from the constructor.
		_iconSearchKey.effectType = effectType;
		_iconSearchKey.finishType = finishType;
	}

	/// <summary>
	/// 重複チェック用ID発行
	/// </summary>
	public void SetDuplicateValue(int value)
	{
		checkDuplicateValue = value;
	}

	/// <summary>
	/// 判定の置き換え系,ガードはサーバ側でやる
	/// </summary>
	public void SetJudgeEffectValue()
	{
		if (effectType != MstSkillData.EFFECT_TYPE.JUDGE_UP)
		{
			return;
		}
		judgeEffectData = new Dictionary<OtoJudge.QUALITY, OtoJudge.QUALITY>();
		// effectValue is truncated to int. A value outside 10 to 15 leaves the dictionary empty,
		// which makes GetQuality fall back to its additive rule.
		switch ((int)effectValue)
		{
			case 10://miss→good/bad→good
				judgeEffectData.Add(OtoJudge.QUALITY.BAD, OtoJudge.QUALITY.GOOD);
				judgeEffectData.Add(OtoJudge.QUALITY.MISS, OtoJudge.QUALITY.GOOD);
				break;
			
			case 11://bad→great/miss→great
				judgeEffectData.Add(OtoJudge.QUALITY.BAD, OtoJudge.QUALITY.GREAT);
				judgeEffectData.Add(OtoJudge.QUALITY.MISS, OtoJudge.QUALITY.GREAT);
				break;
			
			case 12://bad→good
				judgeEffectData.Add(OtoJudge.QUALITY.BAD, OtoJudge.QUALITY.GOOD);
				break;
			
			case 13://bad→great
				judgeEffectData.Add(OtoJudge.QUALITY.BAD, OtoJudge.QUALITY.GREAT);
				break;
			
			case 14://miss→good
				judgeEffectData.Add(OtoJudge.QUALITY.MISS, OtoJudge.QUALITY.GOOD);
				break;
			
			case 15://miss→great
				judgeEffectData.Add(OtoJudge.QUALITY.MISS, OtoJudge.QUALITY.GREAT);
				break;
		}
	}

	/// <summary>
	/// 完璧スコアを効果値に応じてアップさせる
	/// </summary>
	/// <param name="basePoint"></param>
	/// <returns></returns>
	public int GetScore(int basePoint)
	{
		switch (effectType)
		{
			case MstSkillData.EFFECT_TYPE.SCORE_UP_SOLID:
				//完璧スコア倍率アップ.固定値
				return (int)(effectValue);
		}

		// Otherwise effectValue is a percentage of basePoint, truncated toward zero: basePoint
		// 1000 with effectValue 15 gives 150. SCORE_UP_SOLID returns effectValue itself and
		// ignores basePoint.
		return (int)(basePoint * effectValue * 0.01f);
	}


	/// <summary>
	/// 判定置き換えと判定キープ
	/// </summary>
	/// <param name="quality"></param>
	/// <returns></returns>
	public OtoJudge.QUALITY GetQuality(OtoJudge.QUALITY quality)
	{
		switch (effectType)
		{
			// BAD and MISS are reported as IGNORED; better qualities pass through unchanged.
			case MstSkillData.EFFECT_TYPE.COMBO_CONTINUE:
				//コンボキープ
				if (quality == OtoJudge.QUALITY.BAD || quality == OtoJudge.QUALITY.MISS)
				{
					return OtoJudge.QUALITY.IGNORED;
				}
				break;
			case MstSkillData.EFFECT_TYPE.JUDGE_UP:
				//判定置き換え
				if (judgeEffectData != null && judgeEffectData.Count > 0)
				{
					//新仕様
					if (judgeEffectData.ContainsKey(quality))
					{
						return judgeEffectData[quality];
					}
				}
				else
				{
					//旧仕様、サーバのバトルデータにない場合のみだろうから
					int value = (int)effectValue;
					// The fallback adds effectValue to the quality's numeric value. A non-positive
					// quality is left alone, and if the sum stays below GREAT the original quality
					// is returned, not the shifted one.
					int qualityInt = (int)quality;
					if (qualityInt > 0)
					{
						qualityInt += value;
						if (qualityInt >= (int)OtoJudge.QUALITY.GREAT)
						{
							return OtoJudge.QUALITY.GREAT;
						}
					}
				}
				break;
		}

		return quality;
	}

	/// <summary>
	/// 終了条件チェック
	/// </summary>
	/// <param name="attribute"></param>
	/// <param name="isFever"></param>
	public void CheckSkillEnd(OtoAttribute.ATTRIB attribute, bool isFever)
	{
		if (!isActive)
		{
			// 有効化されていないスキルは終了条件チェックをしない。
			return;
		}

		//子要素なら親が終わってたら終わり
		if (!isMainEffect)
		{
			// A child whose main is inactive is ended, but the checks below still run for it.
			if (!mainEffectData.isActive)
			{
				EndSkill();
			}
		}

		//リザーブが溜まってたら発動
		if (reserveExec)
		{
			// A reserved execution is applied before the finish check, so an EXEC_COUNT effect
			// whose last use is consumed here ends in the same call.
			ExecSkill();
		}
		//効果終了か否かのチェック
		switch (finishType)
		{
			case MstSkillData.FINISH_TYPE.EXEC_COUNT:
				//〇回実行後は終了するパターン
				if (nowExecCount >= execFinishValue)
				{
					EndSkill();
				}
				break;
			case MstSkillData.FINISH_TYPE.ATTRIBUTE_EVENT:
				//属性が変わったら終了するパターン
				if (targetAttribute != attribute)
				{
					EndSkill();
				}
				break;
			case MstSkillData.FINISH_TYPE.FEVER_EVENT:
				//フィーバーが終わったら終了する
				if (!isFever)
				{
					EndSkill();
				}
				break;
			case MstSkillData.FINISH_TYPE.SECONDS:
				//継続時間タイプ
				endTimeNow += UnityEngine.Time.deltaTime;
				if (endTimeNow >= effectEndtime)
				{			
					EndSkill();
				}
				break;
		}
	}

	/// <summary>
	/// Deactivates the effect and resets the counters. effectEndtime and execFinishValue are kept,
	/// and StartEffect later recomputes them from finishValue.
	/// </summary>
	private void EndSkill()
	{
		isActive = false;
		nowEffecting = false;
		nowExecCount = 0;
		endTimeNow =0f;
	}

	/// <summary>
	/// 効果開始を通知
	/// </summary>
	public void StartEffect()
	{
		// finishValue becomes both the count limit and the end time; which one matters depends on
		// finishType.
		isActive = true;
		execFinishValue = finishValue;
		endTimeNow = 0f;
		nowExecCount = 0;
		effectEndtime = (float)finishValue;
		isExeced = false;
	}

	/// <summary>
	/// 処理実行を通知
	/// </summary>
	public void ExecSkill()
	{
		isExeced = true;

		reserveExec = false;

		// Only EXEC_COUNT counts uses. Reaching the limit sets isActive false directly instead of
		// going through EndSkill, so nowEffecting and nowExecCount are not reset here. Example:
		// with execFinishValue 2, the second call ends it.
		if (finishType == MstSkillData.FINISH_TYPE.EXEC_COUNT)
		{
			nowExecCount++;
			if (nowExecCount >= execFinishValue)
			{
				isActive = false;
			}
		}
	}

	/// <summary>
	/// 同じスキルが発動した時の延長
	/// </summary>
	public void DuplicateEffect(EffectData effect)
	{
		// Adds the other effect's finishValue to both the end time and the count limit, whatever
		// the finishType, and leaves elapsed time and uses as they are. A 5-second effect that is
		// 3 seconds in and extended by 5 runs until 10.
		effectEndtime += effect.finishValue;
		execFinishValue += effect.finishValue;
	}	
	
	/// <summary>
	/// ディープコピー的な処理をする子要素の時はメインを指定する
	/// </summary>
	/// <param name="effect"></param>
	public void CopyFromEffectData(EffectData effect, EffectData mainEffect = null)
	{
		isActive = effect.isActive;
		mySkillData = effect.mySkillData;
		effectType = effect.effectType;
		effectValue = effect.effectValue;
		// The judge table dictionary is shared with the source, not duplicated.
		judgeEffectData = effect.judgeEffectData;
		// Without a main, the copy becomes its own main. With one, it becomes a child that follows
		// that main's nowEffecting and lifetime.
		if (mainEffect == null)
		{
			mainEffectData = this;
		}
		else
		{
			mainEffectData = mainEffect;
		}
		nowEffecting = false;
		isScoreUpEffect = effect.isScoreUpEffect;
		isQualityEffect = effect.isQualityEffect;
		isGameParamEffect = effect.isGameParamEffect;
		isContinueComboEffect = effect.isContinueComboEffect;
		_iconSearchKey = effect._iconSearchKey;
		finishType = effect.finishType;
		finishValue = effect.finishValue;
		execFinishValue = effect.execFinishValue;
		isCantDuplication = effect.isCantDuplication;
		// nowExecCount and effectEndtime are not copied and keep this instance's values;
		// StartEffect is what sets them.
		endTimeNow = effect.endTimeNow;
		checkDuplicateValue = effect.checkDuplicateValue;
		targetAttribute = effect.targetAttribute;
	}
}
