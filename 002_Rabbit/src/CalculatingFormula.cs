/*
 * Computes display values for enhancement, skill growth, selling, recovery and exchange from
 * master data and the user's holdings. Experience follows a cubic curve from level 1 to the max
 * level. Material experience gets a same-attribute rate and a percentage bonus. Skill levels are
 * read from cumulative thresholds in the skill master. Every method returns a plain number and
 * keeps no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// 合成・売却・回復などの表示用の計算式
/// 値はマスターデータ（キャラ・レアリティ・プリン・スキル・回復アイテム）から求める。確定値はサーバーが返す
/// </summary>
public static class CalculatingFormula
{
	/// <summary>
	/// 素材とベースのメイン属性が同じ時の経験値倍率
	/// </summary>
	private const float SAME_ATTRIBUTE_EXP_RATE = 1.5f;

	#region 経験値・レベル
	/// <summary>
	/// レベルに到達するのに必要な累計経験値
	/// Lv1で0、最大レベルでmax_expになる3次曲線。levelCalcNumは最大レベルの3乗（省略時はここで求める）
	/// </summary>
	public static double GetNeedExp(MstCharaData mstChara, int lv, double levelCalcNum = double.MinValue)
	{
		// double.MinValue marks the argument as omitted; GetNextExp computes the cube once and
		// passes it to all its calls.
		if (levelCalcNum == double.MinValue) { levelCalcNum = Math.Pow(mstChara.maxLv, 3); }
		// Levels of 1 and below need 0. A cube of 1 or less, which a max level of 1 gives, also
		// returns 0.
		if (lv <= 1 || levelCalcNum <= 1) { return 0; }
		// Example: with maxLv 50 and maxExp 100000, lv 10 gives 100000 × 999 / 124999 ≈ 799.2,
		// rounded up to 800. At lv 50 the result is exactly 100000.
		return Math.Ceiling(mstChara.maxExp * (Math.Pow(lv, 3) - 1) / (levelCalcNum - 1));
	}

	/// <summary>
	/// 経験値を加えた後のレベル（"level"）と次のレベルまでの経験値（"exp"、最大レベルでは0）
	/// </summary>
	public static IDictionary<string, int> GetNextExp(UserCharaData charaData, int addExp = 0)
	{
		MstCharaData mstChara = charaData.mstChara;
		double levelCalcNum = Math.Pow(mstChara.maxLv, 3);
		double maxExp = GetNeedExp(mstChara, mstChara.maxLv, levelCalcNum);
		// The total is capped at the max-level exp, so a large addition stops at the top level.
		double totalExp = Math.Min((double)charaData.exp + addExp, maxExp);

		// The level starts at the current level clamped to 1..maxLv and only climbs, so the result
		// is never below that.
		int level = Math.Max(1, Math.Min(charaData.lv, mstChara.maxLv));
		while (level < mstChara.maxLv && GetNeedExp(mstChara, level + 1, levelCalcNum) <= totalExp)
		{
			level++;
		}

		int nextExp = 0;
		if (level < mstChara.maxLv)
		{
			// The value is truncated to int. At max level this branch is skipped and exp stays 0.
			nextExp = (int)(GetNeedExp(mstChara, level + 1, levelCalcNum) - totalExp);
		}

		return new Dictionary<string, int>() { { "level", level }, { "exp", nextExp } };
	}

	/// <summary>
	/// 素材で得られる経験値の合計（キャンペーンのボーナス値は％）
	/// </summary>
	public static int GetExp(int baseMainAttributeId, List<SelectCharaData> materials, int bonusValue)
	{
		int sumExp = 0;
		foreach (SelectCharaData material in materials)
		{
			if (material.PuddingItemData != null)
			{
				// Pudding exp is per item and multiplied by its stock. A material with neither a
				// pudding nor a character adds nothing.
				sumExp += GetPuddingItemExp(material.PuddingItemData, baseMainAttributeId, bonusValue) * material.StockCount;
			}
			else if (material.UserCharaData != null)
			{
				sumExp += GetCharaExp(material.UserCharaData, baseMainAttributeId, bonusValue);
			}
		}
		return sumExp;
	}

	/// <summary>
	/// 素材キャラ1枚の経験値（レアリティの経験値＋素材のレベル分の加算＋キャラ固有の経験値）
	/// </summary>
	private static int GetCharaExp(UserCharaData material, int baseMainAttributeId, int bonusValue)
	{
		MstCharaData mstChara = material.mstChara;
		MstCharaRareData rare = mstChara.mstCharaRare;
		// Example: rareExp 100, rareExpAddValue 10 at lv 5 and powerupExp 20 give 100 + 40 + 20 =
		// 160 before the rates.
		double exp = rare.rareExp + rare.rareExpAddValue * (material.lv - 1) + mstChara.powerupExp;
		return ApplyExpRate(exp, mstChara.mainAttributeId == baseMainAttributeId, bonusValue);
	}

	/// <summary>
	/// プリン1個の経験値（レアリティの経験値＋プリン固有の経験値）
	/// </summary>
	public static int GetPuddingItemExp(MstPuddingItemData puddingItem, int baseMainAttributeId, int bonusValue)
	{
		double exp = puddingItem.MstCharaRare.rareExp + puddingItem.PowerupExp;
		return ApplyExpRate(exp, puddingItem.MainAttributeId == baseMainAttributeId, bonusValue);
	}

	private static int ApplyExpRate(double exp, bool isSameAttribute, int bonusValue)
	{
		if (isSameAttribute) { exp *= SAME_ATTRIBUTE_EXP_RATE; }
		// Example: 100 exp with the same attribute becomes 150, and a 20% bonus then gives 150 ×
		// 120 / 100 = 180. Any fraction is floored.
		exp = exp * (100 + bonusValue) / 100;
		return (int)Math.Floor(exp);
	}

	/// <summary>
	/// 強化に必要なゴールド（素材毎の価格＋レアリティの価格×ベースのレベル）
	/// </summary>
	public static int GetNeedGold(int baseLv, List<SelectCharaData> materials)
	{
		int sumGold = 0;
		foreach (SelectCharaData material in materials)
		{
			if (material.PuddingItemData != null)
			{
				MstPuddingItemData pudding = material.PuddingItemData;
				// Both the pudding's own price and the rarity price × base level are multiplied by
				// the stock count.
				sumGold += (pudding.PowerupMaterialPrice + pudding.MstCharaRare.rareExpMaterialPrice * baseLv) * material.StockCount;
			}
			else if (material.UserCharaData != null)
			{
				MstCharaData mstChara = material.UserCharaData.mstChara;
				sumGold += mstChara.powerupMaterialPrice + mstChara.mstCharaRare.rareExpMaterialPrice * baseLv;
			}
		}
		return sumGold;
	}

	/// <summary>
	/// 能力値の上昇量（現在のレベルから指定レベルまで、初期値から最大値へレベルに比例して上がる）
	/// </summary>
	public static int GetGrowthTypeAttribute(UserCharaData charaData, APP_DEFINE.CARD.ATTRIBUTE attribute, int nextLevel)
	{
		MstCharaData mstChara = charaData.mstChara;
		int startValue = 0;
		int maxValue = 0;
		switch (attribute)
		{
			case APP_DEFINE.CARD.ATTRIBUTE.RED:
				startValue = mstChara.startAttributeRedValue;
				maxValue = mstChara.maxAttributeRedValue;
				break;
			case APP_DEFINE.CARD.ATTRIBUTE.GREEN:
				startValue = mstChara.startAttributeGreenValue;
				maxValue = mstChara.maxAttributeGreenValue;
				break;
			case APP_DEFINE.CARD.ATTRIBUTE.BULE:
				startValue = mstChara.startAttributeBlueValue;
				maxValue = mstChara.maxAttributeBlueValue;
				break;
		}
		// Example: start 100, max 1000 and maxLv 50 give 265 at lv 10 and 448 at lv 20, so the
		// gain is 183. An attribute outside the three cases leaves both values 0 and gives 0.
		return GetAttributeValue(mstChara, startValue, maxValue, nextLevel) - GetAttributeValue(mstChara, startValue, maxValue, charaData.lv);
	}

	private static int GetAttributeValue(MstCharaData mstChara, int startValue, int maxValue, int lv)
	{
		// A max level of 1 or less returns maxValue and avoids dividing by zero.
		if (mstChara.maxLv <= 1) { return maxValue; }
		lv = Math.Max(1, Math.Min(lv, mstChara.maxLv));
		// The level is clamped to 1..maxLv, then the value grows linearly and is floored.
		return startValue + (int)Math.Floor((double)(maxValue - startValue) * (lv - 1) / (mstChara.maxLv - 1));
	}
	#endregion

	#region アピールスキル
	/// <summary>
	/// 素材で得られるアピールスキル経験値（同じスタイルのキャラとプリンはレアリティのスキル経験値、さらに素材固有のスキル経験値）
	/// </summary>
	public static int GetAppealSkillExp(int baseCharaStyleId, List<SelectCharaData> materials)
	{
		int sumExp = 0;
		foreach (SelectCharaData material in materials)
		{
			if (material.PuddingItemData != null)
			{
				MstPuddingItemData pudding = material.PuddingItemData;
				sumExp += (pudding.MstCharaRare.appealSkillExp + pudding.PowerupSkillExp) * material.StockCount;
			}
			else if (material.UserCharaData != null)
			{
				MstCharaData mstChara = material.UserCharaData.mstChara;
				// Characters give the rarity skill exp only when their style matches the base;
				// powerupSkillExp is added either way.
				if (mstChara.charaStyleId == baseCharaStyleId) { sumExp += mstChara.mstCharaRare.appealSkillExp; }
				sumExp += mstChara.powerupSkillExp;
			}
		}
		return sumExp;
	}

	/// <summary>
	/// スキル経験値を加えた後のスキルレベル（各レベルのexpはそのレベルに必要な累計経験値）
	/// </summary>
	public static int GetNextSkillLevel(int skillId, int currentLv, int currentExp, int addExp)
	{
		// An unknown skill keeps the current level.
		if (!Cache.mst.skill.ContainsKey(skillId)) { return currentLv; }
		int totalExp = currentExp + addExp;
		int level = currentLv;
		foreach (MstSkillData skillData in Cache.mst.skill[skillId].Values.OrderBy(e => e.lv))
		{
			// Levels are scanned upward and the highest one whose exp is reached wins, so the
			// level never drops below currentLv. Example: thresholds 0, 100 and 300, with
			// currentExp 50 and addExp 200, make 250 and give lv 2.
			if (skillData.lv > level && skillData.exp <= totalExp) { level = skillData.lv; }
		}
		return level;
	}

	/// <summary>
	/// スキルを最大レベルにするのに足りないスキル経験値（0以上）
	/// </summary>
	public static int GetNeedExpForSkillLevelMax(int skillId, int currentExp)
	{
		if (!Cache.mst.skill.ContainsKey(skillId) || Cache.mst.skill[skillId].Count == 0) { return 0; }
		// The exp of the highest level is the total needed to reach the max.
		int maxExp = Cache.mst.skill[skillId].Values.OrderBy(e => e.lv).Last().exp;
		return Math.Max(0, maxExp - currentExp);
	}

	/// <summary>
	/// 次のアピールスキルレベルまでのスキル経験値（最大レベルでは0）
	/// </summary>
	public static int GetNextAppealSkillLevelExp(UserCharaData charaData)
	{
		int skillId = charaData.mstChara.appealSkillId;
		if (!Cache.mst.skill.ContainsKey(skillId)) { return 0; }
		// The first level above the current one gives the threshold. If none is left, or the skill
		// is unknown, the result is 0.
		MstSkillData next = Cache.mst.skill[skillId].Values.Where(e => e.lv > charaData.appealSkillLv).OrderBy(e => e.lv).FirstOrDefault();
		if (next == null) { return 0; }
		return Math.Max(0, next.exp - charaData.appealSkillExp);
	}
	#endregion

	#region 売却
	/// <summary>
	/// 売却で得られるゴールドの合計（キャラの売却価格＋レアリティの価格×(レベル-1)×係数）
	/// </summary>
	public static int GetSaleSumPrice(List<SelectCharaData> materials)
	{
		int sumPrice = 0;
		foreach (SelectCharaData material in materials)
		{
			if (material.UserCharaData == null) { continue; }
			MstCharaData mstChara = material.UserCharaData.mstChara;
			// The floor is applied per character before summing. Materials without a character are
			// skipped, and a level 1 character adds only salePrice.
			sumPrice += mstChara.salePrice + (int)Math.Floor(mstChara.mstCharaRare.rarePrice * (material.UserCharaData.lv - 1) * MST_CONFING.SALE_PRICE_CONST_1);
		}
		return sumPrice;
	}

	/// <summary>
	/// 売却で得られるスカウトポイントの合計（最大レベルのキャラは最大レベル用のポイント）
	/// </summary>
	public static int GetSaleScoutPoint(List<SelectCharaData> materials)
	{
		int sumPoint = 0;
		foreach (SelectCharaData material in materials)
		{
			if (material.UserCharaData == null) { continue; }
			MstCharaData mstChara = material.UserCharaData.mstChara;
			MstCharaRareData rare = mstChara.mstCharaRare;
			// Characters at or above max level give maxLvScoutPoint instead of normalScoutPoint.
			sumPoint += (material.UserCharaData.lv >= mstChara.maxLv) ? rare.maxLvScoutPoint : rare.normalScoutPoint;
		}
		return sumPoint;
	}
	#endregion

	#region 回復・交換
	/// <summary>
	/// 回復アイテム1個の回復量（イベント用はイベントの最大スタミナ、通常はHPの最大値を基準にする）
	/// </summary>
	public static int CureLifeParam(MstCureItemData cureItem)
	{
		int maxLife = Cache.user.param.hpMax;
		// Event cure items use the event's maxStamina when that event is in the master; all others
		// use the user's hpMax.
		if (cureItem.eventId > 0 && Cache.mst.mstEventData.ContainsKey(cureItem.eventId))
		{
			maxLife = Cache.mst.mstEventData[cureItem.eventId].maxStamina;
		}

		switch (cureItem.cureType)
		{
			case APP_DEFINE.ITEM.CURE_TYPE.MAX:
				return maxLife;
			case APP_DEFINE.ITEM.CURE_TYPE.PERCENT:
				// This uses integer division with a minimum of 1. Example: maxLife 120 and
				// cureValue 30 give 36, while maxLife 2 and 30 give 0, which is raised to 1.
				return Math.Max(1, maxLife * cureItem.cureValue / 100);
		}
		// Other cure types return cureValue as a fixed amount.
		return cureItem.cureValue;
	}

	/// <summary>
	/// 所持している必要アイテムで交換できる回数（必要アイテム毎の所持数÷必要数の最小値）
	/// </summary>
	public static int ExchangeCount(MstEventExchangeItemData exchangeItemData)
	{
		int count = int.MaxValue;
		foreach (Dictionary<int, ItemApiData> items in exchangeItemData.needItemData.Values)
		{
			foreach (ItemApiData item in items.Values)
			{
				// Items with a quantity of zero or less are ignored, which also avoids dividing by
				// zero.
				if (item.itemQuantity <= 0) { continue; }
				count = Math.Min(count, ItemUtility.GetHaveItemCount(item) / item.itemQuantity);
			}
		}
		// Example: holding 7 of an item needing 3 and 10 of one needing 2 gives min(2, 5) = 2.
		// With no counted items the result is 0.
		return count == int.MaxValue ? 0 : count;
	}
	#endregion
}
