using System;
using UnityEngine;

/// <summary>
/// OtoGame 用ベースステージクラス.
/// </summary>
public class OtoGameBaseStage
{
	public enum STATE
	{
        PLAYING,//戦闘中.
		WON,//勝利.
		LOST,//敗北.
    }
	public enum ATTRIB_EFFECT
	{
		EVEN,//屬性同じ
		STRONGER_OPPONENT,//相手の属性が強い時
		WEAKER_OPPONENT,//敵の属性が弱い時
	}

	/// <summary>
	/// ゲーム本体.
	/// </summary>
	protected OtoGame _game;

	/// <summary>
	/// ゲームの状態.
	/// </summary>
	public STATE State{ get; protected set; }
	/// <summary>
	/// プレイヤー
	/// </summary>
	public OtoChar Player{ get; protected set; }
	/// <summary>
	/// ゲームに使用している敵キャラクター
	/// </summary>
	public OtoChar Enemy{ get; protected set; }
	/// <summary>
	/// ゲーム開始時の敵ボスのHP最大値.
	/// </summary>
	public int TotalHitPoints{ get; protected set; }
	/// <summary>
	/// ゲーム中である？.
	/// </summary>
	public bool IsPlaying{ get { return State == STATE.PLAYING; } }
	/// <summary>
	/// ゲームが終了し、勝利である？.
	/// </summary>
	public bool IsWon{ get { return State == STATE.WON; } }
	/// <summary>
	/// ゲームが終了し、敗北である？.
	/// </summary>
	public bool IsLost{ get { return State == STATE.LOST; } }
	/// <summary>
	/// ダメージされたらＳＥを再生するか.
	/// </summary>
	protected virtual bool alWayzDamageSe { get { return false; }}
	/// <summary>
	/// 画面を揺する時.
	/// </summary>
	protected bool alWayzShake = false;

	/// <summary>
	/// 初期化.
	/// </summary>
	public OtoGameBaseStage()
	{
		Player = ScriptableObject.CreateInstance<OtoChar>();
		Enemy = ScriptableObject.CreateInstance<OtoChar>();
	}
	/// <summary>
	/// 初期化.
	/// </summary>
	/// <param name="player">プレイヤーキャラクター.</param>
	public OtoGameBaseStage(OtoChar player)
	{
		Player = player;
		Enemy = ScriptableObject.CreateInstance<OtoChar>();
	}

	/// <summary>
	/// コンテニュー後にプレイヤーデータを再設定する.
	/// </summary>
	public void ReSetPlayer(OtoChar player)
	{
		Player = player;
		State = STATE.PLAYING;
	}

	/// <summary>
	/// 演奏ゲーム性能オブジェクトを削除.
	/// </summary>
	public virtual void DestroyPlayObjects()
	{
		UnityEngine.Object.Destroy(Player);
		UnityEngine.Object.Destroy(Enemy);
	}

	/// <summary>
	/// 時間経過による状態の更新.
	/// </summary>
	/// <param name="time">経過時間.</param>
	public virtual void UpdateCharaState(int time)
	{
		Player.UpdateState(time);
		Enemy.UpdateState(time);
	}
	/// <summary>
	/// 時間経過によるゲーム状態の更新.
	/// </summary>
	/// <param name="line">Line.</param>
	/// <param name="isInFever">If set to <c>true</c> is in fever.</param>
	/// <param name="quality">Quality 仕分品質.</param>
	public virtual void UpdateGameState(int line, bool isInFever, OtoJudge.QUALITY quality, OtoMarker2 LastMarker, int time)
	{
	}
	/// <summary>
	/// ステージ上の敵に対して攻撃を行った時の処理.
	/// </summary>
	public void OnStageAttack(bool isStrength, OtoJudge.QUALITY quality)
	{
		// Enemy is passed as attacker and Player as defender, so this always takes the boss branch
		// and the result is damage to the player.
		int damagePoint = EffectiveDamagePoint(isStrength, Enemy, Player, quality);
		if (damagePoint > 0)
		{
			if (damagePoint < 0)
			{
				damagePoint = 0;
			}

			if (alWayzShake == true)
			{
			}

			if (alWayzDamageSe == true)
			{
			}
		}

		// ダメージ計算.
		Player.HitPoints -= damagePoint;
		// Clamp so HP never goes below zero, for example 3 HP minus 5 damage leaves 0, not -2.
		if (Player.HitPoints < 0)
		{
			Player.HitPoints = 0;
		}

		// Only an exact zero ends the stage, which the clamp above guarantees once damage reaches
		// the remaining HP.
		if (Player.HitPoints == 0)
		{
			State = STATE.LOST;
		}
	}
	/// <summary>
	/// 錠剤による回復の計算.
	/// </summary>
	/// <returns>回復による増加値.</returns>
	/// <param name="solidPoint">増加するHP.</param>
	public int OnUserHeal(int solidPoint)
	{
		// Cap the heal at the missing HP, for example 80 of 100 HP with a 30 heal adds only 20.
		if (Player.HitPoints + solidPoint > Player.HitPointsMax)
		{
			solidPoint = Player.HitPointsMax - Player.HitPoints;
		}

		Player.HitPoints += solidPoint;
		// Returns the amount actually applied, which may be less than requested, or negative if HP
		// was already above the maximum.
		return solidPoint;
	}
	/// <summary>
	/// 有効ダメージを返す.
	/// </summary>
	/// <returns>有効ダメージ.</returns>
	/// <param name="isStrength">強攻撃判定.</param>
	/// <param name="attacker">攻撃を行うキャラ.</param>
	/// <param name="defender">攻撃を受けるキャラ.</param>
	/// <param name="quality">攻撃品質.</param>
	protected int EffectiveDamagePoint(bool isStrength, OtoChar attacker, OtoChar defender, OtoJudge.QUALITY quality)
	{
		int value;
		// Reference identity, not value equality, decides the side, so only the exact Player
		// instance counts as the attacker.
		bool isPlayerAttacker = object.ReferenceEquals(attacker, Player) == true;
		float performanceBoost = 1.0f;
		// プレイヤー側が攻撃判定か？.
		if(isPlayerAttacker == true)
		{
			// 通常ダメージ値を取得.
			value = PlainEnemyDamagePoint(attacker, defender, OtoAttribute.ATTRIB.NONE);
			// pre: (1.0): if quality is great.
			// pre: (0.5): if quality is good.
			// pre: (0.0): otherwise.
			performanceBoost = PerformancePlayerBoost(isStrength, quality);
		}
		else
		{
			// ボスのダメージ.
			value = PlainPlayerDamagePoint(attacker, defender, OtoAttribute.ATTRIB.NONE);
			performanceBoost = PerformanceBossBoost(isStrength, quality);
		}
		// Truncation toward zero, for example 7 base damage times 0.5 gives 3.5, which becomes 3;
		// a 0.0 boost always yields 0.
		float damage = value * performanceBoost;
		return (int)damage;
	}
	/// <summary>
	/// プレイヤーが受けるダメージを返す.
	/// HITしてない時のダメージ.
	/// </summary>
	/// <returns>ダメージ値（最低1）.</returns>
	/// <param name="enemy">ダメージを与えるキャラ.</param>
	/// <param name="player">このステージの演奏者.</param>
	/// <param name="attribute">属性.</param>
	protected virtual int PlainPlayerDamagePoint(OtoChar enemy, OtoChar player, OtoAttribute.ATTRIB attribute)
	{
		// One tenth of the attacker's soul, at least 1, for example soul 25 gives 2 and soul 5
		// gives 1.
		int damage = (int)(enemy.GetSoul(attribute) * 0.1f);
		if (damage < 1) { damage = 1; }
		return damage;
	}
	/// <summary>
	/// 敵が受けるダメージを返す.
	/// </summary>
	/// <returns>ダメージ値（最低1）.</returns>
	/// <param name="player">ダメージを与える人</param>
	/// <param name="enemy">ダメージを受けるキャラ.</param>
	/// <param name="attribute">Attribute.</param>
	public virtual int PlainEnemyDamagePoint(OtoChar player, OtoChar enemy, OtoAttribute.ATTRIB attribute)
	{
		// One hundredth of the player's soul, at least 1, for example soul 250 gives 2.
		int damage = (int)(player.GetSoul(attribute) * 0.01f);
		if (damage < 1) { damage = 1; }
		return damage;
	}

	/// <summary>
	/// プレイヤーのダメージ補正.
	/// </summary>
	/// <returns>補正された倍率.</returns>
	/// <param name="quality">仕分品質.</param>
	public float PerformancePlayerBoost(bool isStrength, OtoJudge.QUALITY quality)
	{
		switch (quality)
		{
		case OtoJudge.QUALITY.GREAT:	return 1.0f;

		case OtoJudge.QUALITY.GOOD:		return 0.5f;

		case OtoJudge.QUALITY.BAD: return 0.0f;

		case OtoJudge.QUALITY.MISS: return 0.0f;

		case OtoJudge.QUALITY.FLICK_PRESS: return 0.0f;
		}

		// Any quality not listed gives no damage.
		return 0.0f;
	}
	/// <summary>
	/// ボスのダメージ補正
	/// </summary>
	/// <returns>補正された倍率</returns>
	/// <param name="isStrength">強攻撃かどうか.</param>
	/// <param name="quality">仕分品質.</param>
	public float PerformanceBossBoost(bool isStrength, OtoJudge.QUALITY quality)
	{
		// A strong attack punishes worse timing harder: GOOD 0.5, BAD 1.5, MISS 3.0; any other
		// quality gives 0.
		if(isStrength == true)
		{
			switch (quality)
			{
			case OtoJudge.QUALITY.GOOD: return 0.5f;
			case OtoJudge.QUALITY.BAD: return 1.5f;
			case OtoJudge.QUALITY.MISS: return 3.0f;
			}
		}
		else
		{
			switch (quality)
			{
			// A weak attack only hurts on BAD (1.0) or MISS (2.0).
			case OtoJudge.QUALITY.BAD: return 1.0f;
			case OtoJudge.QUALITY.MISS: return 2.0f;
			}
		}

		return 0.0f;
	}
}
