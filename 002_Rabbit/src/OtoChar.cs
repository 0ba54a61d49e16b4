/*
 * Holds one combatant's hit points and three colour soul values, each kept as a base number and a
 * derived value equal to base times a per-colour rate. SetSouls stores new bases and recomputes
 * the derived values from the current rates. ChangeSoul adds to one rate and recomputes that
 * colour. GetSoul reads the derived values, or a cached integer average of the bases for any other
 * attribute. CopyData rebuilds a character from another one, so the rates must be copied before
 * the derived values are refreshed.
 */
using UnityEngine;

public class OtoChar : ScriptableObject
{
	/// <summary>
	/// パラメータ
	/// </summary>
	/// キャラ名
	public string Name;
	public Color Color = Color.white;
	/// 属性
	public OtoAttribute.ATTRIB attribute = OtoAttribute.ATTRIB.NONE;
	/// キャラのレベル
	public int Level;
	/// キャラのHP最大値
	public int HitPointsMax;
	/// キャラのHP
	public int HitPoints;
	/// キャラの魂パラメータの平均
	protected int SoulAverage;
	/// キャラの赤の魂
	public int SoulRedBase;
	/// キャラの青の魂
	public int SoulBlueBase;
	/// キャラの緑の魂
	public int SoulGreenBase;
	/// キャラの赤の魂補正有り
	public int SoulRed;
	/// キャラの青の魂補正有り
	public int SoulBlue;
	/// キャラの緑の魂補正有り
	public int SoulGreen;

	/// <summary>
	/// 強さ補正値.
	/// </summary>
	public float soulRedRate {get;private set;}
	public float soulBlueRate {get;private set;}
	public float soulGreenRate {get;private set;}

	/// <summary>
	/// 初期化.
	/// </summary>
	public OtoChar()
	{
		// All rates start at 1, so until ChangeSoul is called each derived soul equals its base.
		soulRedRate = 1.0f;
		soulBlueRate = 1.0f;
		soulGreenRate = 1.0f;
	}

	/// <summary>
	/// ステージを再度設定する為のデータコピー.
	/// </summary>
	public void CopyData(OtoChar chara)
	{
		this.HitPoints = chara.HitPoints;
		this.HitPointsMax = chara.HitPointsMax;
		this.SetSouls(chara.SoulRedBase, chara.SoulBlueBase, chara.SoulGreenBase);
		this.soulRedRate = chara.soulRedRate;
		this.soulBlueRate = chara.soulBlueRate;
		this.soulGreenRate = chara.soulGreenRate;

		// SetSouls above used this object's old rates; adding 0 recomputes each derived soul with
		// the rates just copied.
		this.ChangeSoul(OtoAttribute.ATTRIB.RED, 0.0f);
		this.ChangeSoul(OtoAttribute.ATTRIB.BLUE, 0.0f);
		this.ChangeSoul(OtoAttribute.ATTRIB.GREEN, 0.0f);
	}
	/// <summary>
	/// ステージ難易度設定.
	/// 敵に作るか、レベル[0]のプレイヤーを作るのに使った方がいい.
	/// </summary>
	/// <param name="hp">HP.</param>
	/// <param name="hpMax">HP最大値.</param>
	/// <param name="redValue">赤属性度合.</param>
	/// <param name="blueValue">青属性度合.</param>
	/// <param name="greenValue">緑属性度合.</param>
	public void CreateData(int hp, int hpMax, int redValue, int blueValue, int greenValue)
	{
		Name = string.Empty;
		HitPoints = hp;
		HitPointsMax = hpMax;
		this.SetSouls(redValue, blueValue, greenValue);
	}
    /// <summary>
    /// 各ソウルパラメータの設定.
    /// </summary>
    public void SetSouls(int red, int blue, int green)
	{
		SoulRedBase = red;
		SoulBlueBase = blue;
		SoulGreenBase = green;
		// int.MinValue marks the average as stale, so GetSoul recomputes it on the next request
		// for a non-colour attribute.
		SoulAverage = int.MinValue;
		// The cast truncates: base 15 at rate 1.5 gives 22.
		SoulRed =	(int)(red * soulRedRate);
		SoulBlue =	(int)(blue * soulBlueRate);
		SoulGreen = (int)(green * soulGreenRate);
	}
    /// <summary>
    /// 各ソウルパラメータの変更.
    /// </summary>
    /// <param name="addRate">加算する倍率値（追加分のみ）.</param>
    public void ChangeSoul(OtoAttribute.ATTRIB attribute, float addRate)
    {
		switch(attribute)
		{
		case OtoAttribute.ATTRIB.RED:
			// addRate accumulates: two calls adding 0.5 take a rate from 1 to 2. Any other
			// attribute, including NONE, changes nothing.
			this.soulRedRate =	soulRedRate + addRate;
				SoulRed =	(int)(soulRedRate * SoulRedBase);
			break;
		case OtoAttribute.ATTRIB.BLUE:
			this.soulBlueRate =	soulBlueRate + addRate;
				SoulBlue =	(int)(soulBlueRate * SoulBlueBase);
			break;
		case OtoAttribute.ATTRIB.GREEN:
			this.soulGreenRate =	soulGreenRate + addRate;
				SoulGreen =	(int)(soulGreenRate * SoulGreenBase);
			break;
		}
	}
	/// <summary>
	/// 指定属性のソウルを返す.
	/// </summary>
	public int GetSoul(OtoAttribute.ATTRIB attr)
	{
		int soul = 0;
		switch (attr)
		{
		case OtoAttribute.ATTRIB.RED: soul = SoulRed; break;
		case OtoAttribute.ATTRIB.BLUE: soul = SoulBlue; break;
		case OtoAttribute.ATTRIB.GREEN: soul = SoulGreen; break;

		default:
			// The average uses the bases, not the rate-adjusted values; 10, 20 and 31 give 61 / 3
			// = 20 by integer division. A negative result is recomputed on every call.
			if (SoulAverage < 0)
			{
				SoulAverage = (SoulRedBase + SoulBlueBase + SoulGreenBase) / 3;
			}
			soul = SoulAverage;
			break;
		}
		
		return soul;
	}
	/// <summary>
	/// 経過時間によるステータス値の更新.
	/// </summary>
	public void UpdateState(int time)
	{
		// 経過時間によるステータス更新処理は無い
	}
}
