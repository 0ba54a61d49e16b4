/*
 * Computes the values and pairwise comparison results that order character cards in several lists:
 * owned cards, attribute-focused views, the gallery, scout candidates and a multi-catalog. Each
 * public Get...SortParam method turns a chosen sort type and order flag into an ordered chain of
 * SortSetting entries. It then walks that chain and returns the first non-zero comparison, so
 * later entries only break ties. Per-type comparisons go to GetParam, GetGalleryParam or
 * GetScoutCharaParam, depending on the data type. Colour-rank sorts go through GetAttributeParam
 * and its lookup tables. A negative result ranks a ahead of b.
 */
using UnityEngine;
using System.Collections.Generic;

public class SortLogic
{
	/// <summary>
	/// SortLogic has no fields and every method is static, so an instance carries nothing.
	/// </summary>
	public SortLogic()
	{
	}

	//ソートに必要な情報を取得
	public static int GetSortInfoValue(APP_DEFINE.SORT.CARD_SORT_TYPE sortType, UserCharaData userCharaData)
	{
		var value = 0;
		// Maps a sort type to the owned-card field it compares on. Any type not listed, such as
		// NEW or RARE, falls to the default and yields the level.
		switch (sortType) 
		{
		case APP_DEFINE.SORT.CARD_SORT_TYPE.TRUST:
			value = userCharaData.trust;
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
			value = userCharaData.redValue;
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
			value = userCharaData.greenValue;
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
			value = userCharaData.blueValue;
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.AROUSAL_COUNT:
			//UR以上の場合はURカウントを参照
			if (userCharaData.mstChara.isRarityOverUR)
			{
				value = userCharaData.arousalUrCount;
			}
			else
			{
				value = userCharaData.arousalCount;
			}
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_TOTAL_VALUE:
			value = userCharaData.totalValue;
			break;

		default:
			value = userCharaData.lv;
			break;
		}
		return value;
	}

	//ソートに必要な情報を取得
	public static int GetSortInfoValue(APP_DEFINE.SORT.CARD_SORT_TYPE sortType, MstCharaData mstCharaData, bool isMax = false)
	{
		var value = 0;
		// Works from master data alone, with no per-user values. When isMax is true it asks for
		// the highest reachable value; otherwise it returns the starting value. TRUST and
		// AROUSAL_COUNT give 0 in both modes, and unlisted types give 1.
		if (isMax)
		{
			switch (sortType)
			{
				case APP_DEFINE.SORT.CARD_SORT_TYPE.TRUST: 
					value = 0;
					break;
				case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
				case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
				case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
				case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_TOTAL_VALUE:
					value = GetMaxAttributeValue(sortType, mstCharaData);
					break;
				case APP_DEFINE.SORT.CARD_SORT_TYPE.AROUSAL_COUNT:
					value = 0;
					break;
				default:
					value = 1;
					break;
			}
		}
		else
		{
			switch (sortType)
			{
				case APP_DEFINE.SORT.CARD_SORT_TYPE.TRUST:
					value = 0;
					break;
				case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
					value = mstCharaData.startAttributeRedValue;
					break;
				case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
					value = mstCharaData.startAttributeGreenValue;
					break;
				case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
					value = mstCharaData.startAttributeBlueValue;
					break;
				case APP_DEFINE.SORT.CARD_SORT_TYPE.AROUSAL_COUNT:
					value = 0;
					break;
				case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_TOTAL_VALUE:
					// Sums the three starting values, e.g. red 10, green 20 and blue 30 give 60.
					value = mstCharaData.startAttributeRedValue + mstCharaData.startAttributeGreenValue + mstCharaData.startAttributeBlueValue;
					break;
				default:
					value = 1;
					break;
			}
		}
		return value;
	}

	//総突破回数、総突破アイテム回数、全属性の一番強化出来る値を取得
	static int GetMaxAttributeValue(APP_DEFINE.SORT.CARD_SORT_TYPE _type, MstCharaData _mstCharaData)
	{
		int value = 0;
		//持っている限界突破による増加分は最大値扱いにする
		MstCharaStyleData mstCharaStyle = Cache.mst.charaStyle[_mstCharaData.charaStyleId];
		// The bonus is the per-step increase times the step count for the card's tier. For
		// example, arousalUrStatusUpValue 5 and maxUrArousalCount 4 give 20 for a card over UR.
		int arousalAddValue = _mstCharaData.isRarityOverUR ? mstCharaStyle.arousalUrStatusUpValue * mstCharaStyle.maxUrArousalCount : mstCharaStyle.arousalStatusUpValue * mstCharaStyle.maxArousalCount;

		switch (_type)
		{
			// The bonus is added only when the main attribute id matches the colour being asked
			// for: 1 under ATTRIBUTE_RED, 2 under GREEN and 3 under BLUE. Any other colour gets
			// just its master maximum.
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
				value = _mstCharaData.maxAttributeRedValue;
				if (_mstCharaData.mainAttributeId == 1)
				{
					value += arousalAddValue;
				}
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
				value = _mstCharaData.maxAttributeGreenValue;
				if (_mstCharaData.mainAttributeId == 2)
				{
					value += arousalAddValue;
				}
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
				value = _mstCharaData.maxAttributeBlueValue;
				if (_mstCharaData.mainAttributeId == 3)
				{
					value += arousalAddValue;
				}
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.AROUSAL_COUNT:
				value = 0;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_TOTAL_VALUE:
				// The total always includes the bonus once, whatever the main attribute. For
				// example, maxima of 100, 80 and 60 plus a bonus of 20 give 260.
				value = _mstCharaData.maxAttributeRedValue + _mstCharaData.maxAttributeGreenValue + _mstCharaData.maxAttributeBlueValue + arousalAddValue;
				break;
		}
		// AROUSAL_COUNT and every type outside the colour and total cases return 0.
		return value;
	}

	//ソート参照先のタイプを取得
	public static APP_DEFINE.SORT.CARD_SORT_TYPE GetSortType(string sortString)
	{
		// Linear search that compares the string with each value of sortNameDic and returns the
		// key of the first match. A string matching nothing maps to NEW, and a null sortString
		// throws on the Equals call.
		foreach (var sortName in APP_DEFINE.SORT.sortNameDic)
		{
			if (sortString.Equals(sortName.Value))
			{
				return sortName.Key;
			}
		}
		return APP_DEFINE.SORT.CARD_SORT_TYPE.NEW;
	}

	//ソート比較値を取得
	public static int GetSortParam(APP_DEFINE.SORT.CARD_SORT_TYPE prioritySortType, APP_DEFINE.SORT.CARD_SORT_TYPE firstSortType, bool isSortOrder, CharaListInfo a, CharaListInfo b)
	{
		APP_DEFINE.SORT.CARD_SORT_TYPE secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;
		APP_DEFINE.SORT.CARD_SORT_TYPE thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;
		APP_DEFINE.SORT.CARD_SORT_TYPE fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;
		// Tie-breakers depend on the first type. RARE is followed by ATTRIBUTE, ID and LEVEL, and
		// AROUSAL_COUNT by ATTRIBUTE, RARE and ID. Anything else is followed by RARE, ID and a NOT
		// slot.
		switch (firstSortType)
		{
			case APP_DEFINE.SORT.CARD_SORT_TYPE.RARE:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ID;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.LEVEL;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.AROUSAL_COUNT:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ID;
				break;
			default:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ID;
				// NOT has no case in GetParam, so this slot always compares as 0 and passes the
				// tie on to the NEW fallback.
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;
				break;
		}

		// The priority entry always uses the default order, so with priority DECK the in-deck
		// cards stay on top even in a reversed list. Only the chosen type and its tie-breakers
		// follow isSortOrder.
		SortLogic.SortSetting[] _sortSetingArr =
		{
			new SortLogic.SortSetting(prioritySortType, true),
			new SortLogic.SortSetting(firstSortType, isSortOrder),
			new SortLogic.SortSetting(secondSortType, isSortOrder),
			new SortLogic.SortSetting(thirdSortType, isSortOrder),
			new SortLogic.SortSetting(fourthSortType, isSortOrder),
		};

		return GetSortParam(_sortSetingArr, a, b);
	}

	/// <summary>
	/// Immutable description of one link in a comparison chain: the type to compare, and whether to
	/// keep its natural direction (false flips the sign). It also holds a colour that, among the
	/// methods here, only the ATTRIBUTE case of GetMultiCatalogParam reads.
	/// </summary>
	public class SortSetting
	{
		public readonly APP_DEFINE.SORT.CARD_SORT_TYPE sortType;
		public readonly bool isOrderDefault;
		public readonly APP_DEFINE.CARD.ATTRIBUTE targetAttribute;

		public SortSetting(APP_DEFINE.SORT.CARD_SORT_TYPE sortType, 
						   bool isOrderDefault = true, 
						   APP_DEFINE.CARD.ATTRIBUTE targetAttribute = APP_DEFINE.CARD.ATTRIBUTE.RED)
		{
			this.sortType = sortType;
			this.isOrderDefault = isOrderDefault;
			this.targetAttribute = targetAttribute;
		}
	}

	//ソート比較値を取得
	public static int GetSortParam(SortSetting[] sortSetingArr, CharaListInfo a, CharaListInfo b)
	{
		var result = 0;
		// Settings are evaluated in array order, and the loop stops at the first non-zero result,
		// so earlier entries dominate.
		foreach(var setting in sortSetingArr)
		{
			if (setting.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.DECK)
			{
				// Flagged cards score -1 and others 1, so the difference is -2, 0 or 2. With a in
				// the deck and b not, -1 - 1 = -2 ranks a first; isOrderDefault false flips it to
				// 2.
				int ad = a.isDeck ? -1 : 1;
				int bd = b.isDeck ? -1 : 1;
				result = ad - bd;
				if (!setting.isOrderDefault)
				{
					result = result * -1;
				}
			}
			else if (setting.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.OSIMEN)
			{
				// Same scheme with the lock flag, so locked cards come first in default order.
				int ai = a.myCharaData.isLock? -1 : 1;
				int bi = b.myCharaData.isLock ? -1 : 1;
				result = ai - bi;
				if (!setting.isOrderDefault)
				{
					result = result * -1;
				}
			}
			else
			{
				result = GetParam(setting, a.myCharaData, b.myCharaData);
			}

			if( result != 0 )
			{
				break;
			}
		}
		//最終判定はレアリティと生成IDの降順で固定
		if (result == 0)
		{
			// A full tie, or an empty array, falls back to NEW in default order. The larger unique
			// id then comes first regardless of isSortOrder.
			result = GetParam(new SortSetting(APP_DEFINE.SORT.CARD_SORT_TYPE.NEW), 
			                  a.myCharaData, 
			                  b.myCharaData);
		}
		return result;
	}

	//ソート比較値を取得
	private static int GetParam(SortSetting sortSetting, UserCharaData a, UserCharaData b)
	{
		var result = 0;
		APP_DEFINE.SORT.CARD_SORT_TYPE setType = sortSetting.sortType;

		// Cases written as -(a - b) put larger values first, and plain differences put smaller
		// values first. NOT, DECK, OSIMEN, SECRET and SCOUT_POINT have no case and leave 0.
		switch( setType )
		{
		case APP_DEFINE.SORT.CARD_SORT_TYPE.NEW:
			{
				// charaUniqueId is parsed as a long, so a non-numeric id throws a FormatException.
				// The comparison yields only -1, 0 or 1.
				var ai = long.Parse(a.charaUniqueId);
				var bi = long.Parse(b.charaUniqueId);
				//	大きい方が他より先にくる
				if (ai<bi)
				{
					result = 1;
				}
				else if (ai>bi)
				{
					result = -1;
				}
			}
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ID:
			result = a.mstChara.charaId - b.mstChara.charaId;
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID:
			result = a.mstChara.charaStyleId - b.mstChara.charaStyleId;
			break;
		// For example, rareId 5 against 3 gives -(5 - 3) = -2, so the rarer card comes first. With
		// isOrderDefault false, the flip at the end turns this into 2.
		case APP_DEFINE.SORT.CARD_SORT_TYPE.RARE:
			// charaでBC側に合わせると逆順指定時の動作に不草があったのでその不草用の対応を入れてみる
			// 不思議な演算ですが、ちゃんとsortOrder(isSortOrder)で加味してソートされるかをチェック済み
			result = -(a.mstChara.rareId - b.mstChara.rareId);	//	大きい方が先にくる
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.LEVEL:
			result = -(a.lv - b.lv);	//	大きい方が先にくる
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.TRUST:
			result = -(a.trust - b.trust);	//	大きい方が先にくる
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
			result = -(a.redValue - b.redValue);
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
			result = -(a.blueValue - b.blueValue);
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
			result = -(a.greenValue - b.greenValue);
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE:
			result = a.mstChara.mainAttributeId - b.mstChara.mainAttributeId;	//	小さい方が他より先にくる
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.AROUSAL_COUNT:
			// Goes through GetSortInfoValue, so over-UR cards are compared by arousalUrCount and
			// others by arousalCount.
			result = -(GetSortInfoValue(sortSetting.sortType, a) - GetSortInfoValue(sortSetting.sortType, b));	//	大きい方が先にくる
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID:
			result = a.charaId - b.charaId;
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.INSERT_STORAGE:
			// 大昔に入手したキャラなどのビジュアルを参照するため、取得時に永続で増えていくUniqueIdを使用
			long ais = 0;
			long bis = 0;
			// Storage ids are used only when both sides are UserCharaStorageData; otherwise both
			// sides use charaUniqueId, so the two kinds of id are never compared with each other.
			// Order is ascending, the reverse of NEW.
			if (a as UserCharaStorageData != null && b as UserCharaStorageData != null)
			{
				var _a = a as UserCharaStorageData;
				var _b = b as UserCharaStorageData;
				ais = long.Parse(_a.id);
				bis = long.Parse(_b.id);
			}
			else
			{
				ais = long.Parse(a.charaUniqueId);
				bis = long.Parse(b.charaUniqueId);
			}
			if (ais < bis)
			{
				result = -1;
			}
			else if (ais > bis)
			{
				result = 1;
			}
			break;
		case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_TOTAL_VALUE:
			result = -(a.totalValue - b.totalValue);	//	大きい方が先にくる
			break;
		}
		// The flip runs after every case and simply negates whatever that case produced.
		if (!sortSetting.isOrderDefault)
		{
			result = result * -1;
		}
		return result;
	}

	//属性ソート比較値を取得
	public static int GetAttributeSortParam(APP_DEFINE.SORT.CARD_SORT_TYPE prioritySortType, APP_DEFINE.CARD.ATTRIBUTE targetAttribute, bool isSortOrder, CharaListInfo a, CharaListInfo b)
	{
		// The chain is fixed: the priority entry, then a NOT placeholder whose slot is taken by
		// the target-colour comparison, then ATTRIBUTE, RARE, STYLE_ID and LEVEL. All of these use
		// default order.
		APP_DEFINE.SORT.CARD_SORT_TYPE firstSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;
		APP_DEFINE.SORT.CARD_SORT_TYPE secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE;
		APP_DEFINE.SORT.CARD_SORT_TYPE thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;
		APP_DEFINE.SORT.CARD_SORT_TYPE fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID;
		APP_DEFINE.SORT.CARD_SORT_TYPE fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.LEVEL;

		SortLogic.SortSetting[] _sortSetingArr =
		{
			new SortLogic.SortSetting(prioritySortType, true),
			new SortLogic.SortSetting(firstSortType),
			new SortLogic.SortSetting(secondSortType),
			new SortLogic.SortSetting(thirdSortType),
			new SortLogic.SortSetting(fourthSortType),
			new SortLogic.SortSetting(fifthSortType),
		};

		// firstRestrict marks array position 0 and restrict marks position 1. Each flag is cleared
		// on first use, so each special branch runs exactly once.
		bool restrict = true;
		bool firstRestrict = true;
		var result = 0;
		foreach (var setting in _sortSetingArr)
		{
			if (firstRestrict)
			{
				firstRestrict = false;
				if (setting.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.DECK)
				{
					int ad = a.isDeck ? -1 : 1;
					int bd = b.isDeck ? -1 : 1;
					result = ad - bd;
					if (!setting.isOrderDefault)
					{
						result = result * -1;
					}
				}
				else if (setting.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.OSIMEN)
				{
					int ai = a.myCharaData.isLock ? -1 : 1;
					int bi = b.myCharaData.isLock ? -1 : 1;
					result = ai - bi;
					if (!setting.isOrderDefault)
					{
						result = result * -1;
					}
				}
				else 
				{
					// Any priority type other than DECK or OSIMEN is skipped, leaving result at 0.
					continue;
				}
			}
			else if (restrict)
			{
				// The second entry's own sortType is ignored; the cards are ranked by the target
				// colour's table through GetAttributeParam. A targetAttribute other than GREEN,
				// BULE or RED leaves result at 0.
				restrict = false;
				if (targetAttribute == APP_DEFINE.CARD.ATTRIBUTE.GREEN)
				{
					result = GetAttributeParam(a.myCharaData.mstChara.mainAttributeId, 
					                           b.myCharaData.mstChara.mainAttributeId, 
					                           (int)APP_DEFINE.CARD.ATTRIBUTE.GREEN);
				} 
				else if (targetAttribute == APP_DEFINE.CARD.ATTRIBUTE.BULE)
				{
					result = GetAttributeParam(a.myCharaData.mstChara.mainAttributeId, 
					                           b.myCharaData.mstChara.mainAttributeId, 
					                           (int)APP_DEFINE.CARD.ATTRIBUTE.BULE);
				}
				else if (targetAttribute == APP_DEFINE.CARD.ATTRIBUTE.RED)
				{
					result = GetAttributeParam(a.myCharaData.mstChara.mainAttributeId, 
					                           b.myCharaData.mstChara.mainAttributeId, 
					                           (int)APP_DEFINE.CARD.ATTRIBUTE.RED);
				}
			} 
			else
			{
				result = GetParam(setting, a.myCharaData, b.myCharaData);
			}

			if (result != 0)
			{
				break;
			}
		}

		//最終判定はレアリティと生成IDの降順で固定
		if (result == 0)
		{
			// Same NEW fallback as in GetSortParam: the larger unique id comes first whatever the
			// order flag.
			result = GetParam(new SortSetting(APP_DEFINE.SORT.CARD_SORT_TYPE.NEW), 
			                  a.myCharaData, 
			                  b.myCharaData);
		}

		return result;
	}

	//冊子ソート比較値を取得
	public static int GetGallerySortParam(APP_DEFINE.SORT.CARD_SORT_TYPE prioritySortType, APP_DEFINE.SORT.CARD_SORT_TYPE firstSortType, bool isSortOrder, ViewCharaData a, ViewCharaData b)
	{
		// The defaults give the chain ID, STYLE_ID, RARE, CHARA_ID, SECRET. The switch overrides
		// slots for some first types, and any type it does not list keeps these defaults.
		APP_DEFINE.SORT.CARD_SORT_TYPE secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ID;
		APP_DEFINE.SORT.CARD_SORT_TYPE thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID;
		APP_DEFINE.SORT.CARD_SORT_TYPE fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;
		APP_DEFINE.SORT.CARD_SORT_TYPE fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID;
		APP_DEFINE.SORT.CARD_SORT_TYPE sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;

		switch (firstSortType)
		{
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ID:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID;
				sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.RARE:
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID;
				sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE:
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID;
				sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				break;
			// For a colour first type, the other two colours follow in rotating red, green, blue
			// order, then CHARA_ID and SECRET. The sixth slot keeps its SECRET default, e.g. RED,
			// GREEN, BLUE, CHARA_ID, SECRET, SECRET.
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				break;
		}

		SortLogic.SortSetting[] _sortSetingArr =
		{
			new SortLogic.SortSetting(prioritySortType, true),
			new SortLogic.SortSetting(firstSortType, isSortOrder),
			new SortLogic.SortSetting(secondSortType, isSortOrder),
			new SortLogic.SortSetting(thirdSortType, isSortOrder),
			new SortLogic.SortSetting(fourthSortType, isSortOrder),
			new SortLogic.SortSetting(fifthSortType, isSortOrder),
			new SortLogic.SortSetting(sixthSortType, isSortOrder),
		};

		var result = 0;
		foreach (var setting in _sortSetingArr)
		{
			// Colour types compare the rank of the main attribute id, not stat values, and these
			// branches do not apply isSortOrder. Everything else goes to GetGalleryParam, which
			// does apply it; DECK or OSIMEN as priority compare there as 0.
			if (setting.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN)
			{
				result = GetAttributeParam(a.MCharaData.mainAttributeId, 
				                           b.MCharaData.mainAttributeId, 
				                           (int)APP_DEFINE.CARD.ATTRIBUTE.GREEN);
			}
			else if (setting.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE)
			{
				result = GetAttributeParam(a.MCharaData.mainAttributeId, 
				                           b.MCharaData.mainAttributeId, 
				                           (int)APP_DEFINE.CARD.ATTRIBUTE.BULE);
			}
			else if (setting.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED)
			{
				result = GetAttributeParam(a.MCharaData.mainAttributeId, 
				                           b.MCharaData.mainAttributeId, 
				                           (int)APP_DEFINE.CARD.ATTRIBUTE.RED);
			} 
			else
			{
				result = GetGalleryParam(setting, a, b);
			}

			if (result != 0)
			{
				break;
			}
		}

		// There is no NEW fallback here, so a full tie returns 0.
		return result;
	}

	//ゲーム属性のソート結果を返す
	static int GetAttributeParam(int aMainAttributeId, int bMainAttributeId, int mainAttributeId)
	{
		// Looks up each main attribute id in the rank table for the chosen colour and subtracts
		// the two ranks, so a lower rank comes first. A mainAttributeId argument outside 1 to 3
		// leaves both ranks 0 and returns 0.
		int aValue = 0;
		int bValue = 0;

		switch (mainAttributeId)
		{
			case 1:
				aValue = APP_DEFINE.FRIEND.sortRedAttributeValueDic[aMainAttributeId];
				bValue = APP_DEFINE.FRIEND.sortRedAttributeValueDic[bMainAttributeId];
				break;
			case 2:
				aValue = APP_DEFINE.FRIEND.sortGreenAttributeValueDic[aMainAttributeId];
				bValue = APP_DEFINE.FRIEND.sortGreenAttributeValueDic[bMainAttributeId];
				break;
			case 3:
				aValue = APP_DEFINE.FRIEND.sortBlueAttributeValueDic[aMainAttributeId];
				bValue = APP_DEFINE.FRIEND.sortBlueAttributeValueDic[bMainAttributeId];
				break;
		}

		return aValue - bValue;
	}

	//ソート比較値を取得
	static int GetGalleryParam(SortSetting sortSetting, ViewCharaData a, ViewCharaData b)
	{
		var result = 0;

		APP_DEFINE.SORT.CARD_SORT_TYPE setType = sortSetting.sortType;
		switch (setType)
		{
			// All cases here compare ascending; RARE, for instance, puts the lower rareId first,
			// unlike GetParam. ID compares the profile id, while charaId has its own CHARA_ID
			// case.
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ID:
				result = a.MCharaData.mstProfile.charaProfileId - b.MCharaData.mstProfile.charaProfileId;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.RARE:
				result = a.MCharaData.rareId - b.MCharaData.rareId;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID:
				result = a.MCharaData.charaStyleId - b.MCharaData.charaStyleId;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID:
				result = a.MCharaData.charaId - b.MCharaData.charaId;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE:
				result = a.MCharaData.mainAttributeId - b.MCharaData.mainAttributeId;	////	小さい方が他より先にくる
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET:
				// Secret entries score 1 and others -1. A non-secret a against a secret b gives -1
				// - 1 = -2, so the non-secret card comes first in default order.
				int ad = a.IsSecret ? 1 : -1;
				int bd = b.IsSecret ? 1 : -1;
				result = ad - bd;
				break;
		}

		if (!sortSetting.isOrderDefault)
		{
			//階段の前後を入れ替える
			result = result * -1;
		}
		return result;
	}

	//スカウトキャラソート比較値を取得
	public static int GetScoutSortParam(APP_DEFINE.SORT.CARD_SORT_TYPE firstSortType, bool isSortOrder, MstScoutCharaData a, MstScoutCharaData b, ScoutDetailData scoutData)
	{
		// The defaults are STYLE_ID, RARE, ATTRIBUTE, STYLE_ID, RARE, and any type the switch does
		// not list keeps them. There is no priority slot, so the chosen type itself leads the
		// chain.
		APP_DEFINE.SORT.CARD_SORT_TYPE secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID;
		APP_DEFINE.SORT.CARD_SORT_TYPE thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;
		APP_DEFINE.SORT.CARD_SORT_TYPE fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE;
		APP_DEFINE.SORT.CARD_SORT_TYPE fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID;
		APP_DEFINE.SORT.CARD_SORT_TYPE sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;

		switch (firstSortType)
		{
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ID:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.RARE:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;
				break;
			// SCOUT_POINT gets the same tail as ID: STYLE_ID, RARE, ATTRIBUTE, SECRET.
			case APP_DEFINE.SORT.CARD_SORT_TYPE.SCOUT_POINT:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE:
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.RARE;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.NOT;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ID;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID;
				sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ID;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID;
				sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
				secondSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED;
				thirdSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN;
				fourthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.ID;
				fifthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID;
				sixthSortType = APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET;
				break;
		}

		SortLogic.SortSetting[] _sortSetingArr =
		{
			new SortLogic.SortSetting(firstSortType, isSortOrder),
			new SortLogic.SortSetting(secondSortType, isSortOrder),
			new SortLogic.SortSetting(thirdSortType, isSortOrder),
			new SortLogic.SortSetting(fourthSortType, isSortOrder),
			new SortLogic.SortSetting(fifthSortType, isSortOrder),
			new SortLogic.SortSetting(sixthSortType, isSortOrder),
		};

		var result = 0;
		foreach (var setting in _sortSetingArr)
		{
			// As in the gallery comparer, colour types go through GetAttributeParam without
			// applying isSortOrder. scoutData is passed on for the SCOUT_POINT case.
			if (setting.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN)
			{
				result = GetAttributeParam(a.mChara.mainAttributeId, 
				                           b.mChara.mainAttributeId, 
				                           (int)APP_DEFINE.CARD.ATTRIBUTE.GREEN);
			}
			else if (setting.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE)
			{
				result = GetAttributeParam(a.mChara.mainAttributeId, 
				                           b.mChara.mainAttributeId, 
				                           (int)APP_DEFINE.CARD.ATTRIBUTE.BULE);
			}
			else if (setting.sortType == APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED)
			{
				result = GetAttributeParam(a.mChara.mainAttributeId, 
				                           b.mChara.mainAttributeId, 
				                           (int)APP_DEFINE.CARD.ATTRIBUTE.RED);
			} 
			else
			{
				result = GetScoutCharaParam(setting, a, b, scoutData);
			}

			if (result != 0)
			{
				break;
			}
		}

		// There is no fallback, so a full tie returns 0.
		return result;
	}

	//ソート比較値を取得
	static int GetScoutCharaParam(SortSetting sortSetting, MstScoutCharaData a, MstScoutCharaData b, ScoutDetailData scoutData)
	{
		var result = 0;
		MstCharaData aChara = a.mChara;
		MstCharaData bChara = b.mChara;

		APP_DEFINE.SORT.CARD_SORT_TYPE setType = sortSetting.sortType;
		switch (setType)
		{
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ID:
				result = aChara.mstProfile.charaProfileId - bChara.mstProfile.charaProfileId;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.RARE:
				result = aChara.rareId - bChara.rareId;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.STYLE_ID:
				result = aChara.charaStyleId - bChara.charaStyleId;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.SCOUT_POINT:
				// Starts from each cost and applies every held pick-up that lists the card,
				// checking the secret id set for secret cards and the normal set otherwise.
				// Discounts are divided by 100 and compound with integer division: cost 300 with
				// discount 10 gives 270, and a further 50 gives 270 - 135 = 135.
				int aPoint = a.cost;
				int bPoint = b.cost;
				foreach (var pickUpData in scoutData.holdingPickUpDatas.Values)
				{
					//キャラ対象
					if ((!a.isSecret && pickUpData.scoutPickUpCharaIdsDict.ContainsKey(a.charaId)) ||
						(a.isSecret && pickUpData.scoutPickUpSecretCharaIdsDict.ContainsKey(a.charaId)))
					{
						aPoint -= aPoint * pickUpData.discount / 100;
					}
					//キャラ対象
					if ((!b.isSecret && pickUpData.scoutPickUpCharaIdsDict.ContainsKey(b.charaId)) ||
						(b.isSecret && pickUpData.scoutPickUpSecretCharaIdsDict.ContainsKey(b.charaId)))
					{
						bPoint -= bPoint * pickUpData.discount / 100;
					}
				}

				// The lower effective cost comes first in default order.
				result = aPoint - bPoint;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE:
				result = aChara.mainAttributeId - bChara.mainAttributeId; //	小さい方が他より先にくる
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.SECRET:
				// Same scoring as in GetGalleryParam, so non-secret cards come first in default
				// order.
				int ad = a.isSecret ? 1 : -1;
				int bd = b.isSecret ? 1 : -1;
				result = ad - bd;
				break;
		}

		if (!sortSetting.isOrderDefault)
		{
			//階段の前後を入れ替える
			result = result * -1;
		}
		return result;
	}

	//キャラフィルターに一致するキャラのリスト取る
	public static List<MstCharaData> CharaFilter(int charaFilterId)
	{
		// Scans every cached master chara and keeps those whose style lists charaFilterId. The
		// list follows the enumeration order of Cache.mst.chara and is empty when nothing matches.
		List<MstCharaData> result = new List<MstCharaData>();

		foreach (var item in Cache.mst.chara)
		{
			MstCharaData mstCharaData = item.Value;
			if (mstCharaData.mstCharaStyle.charaFilterIds.Contains(charaFilterId))
			{
				result.Add(mstCharaData);
			}
		}

		return result;
	}

	//ソート比較値を取得
	public static int GetMultiCatalogParam(SortSetting sortSetting, MstMultiCatalogCharaData a, MstMultiCatalogCharaData b)
	{
		var result = 0;
		// Both master entries are looked up by CharaId before the switch, whatever the sort type.
		MstCharaData aChara = Cache.mst.chara[a.CharaId];
		MstCharaData bChara = Cache.mst.chara[b.CharaId];

		switch (sortSetting.sortType)
		{
			// Ranks by the maximum reachable value from GetMaxAttributeValue, largest first;
			// totals of 260 against 240 give -20.
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_RED:
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_BLUE:
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_GREEN:
			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE_TOTAL_VALUE:
				result = -(GetMaxAttributeValue(sortSetting.sortType, aChara) - GetMaxAttributeValue(sortSetting.sortType, bChara));
				break;

			case APP_DEFINE.SORT.CARD_SORT_TYPE.CHARA_ID:
				result = a.CharaId - b.CharaId;
				break;
			case APP_DEFINE.SORT.CARD_SORT_TYPE.RARE:
				result = -(aChara.rareId - bChara.rareId);
				break;

			case APP_DEFINE.SORT.CARD_SORT_TYPE.ATTRIBUTE:
				// Ranks by the setting's target colour. A targetAttribute outside the three leaves
				// 0 for the tie-breakers.
				switch (sortSetting.targetAttribute)
				{
					case APP_DEFINE.CARD.ATTRIBUTE.GREEN:
						result = GetAttributeParam(aChara.mainAttributeId, 
						                           bChara.mainAttributeId, 
						                           (int)APP_DEFINE.CARD.ATTRIBUTE.GREEN);
						break;
					case APP_DEFINE.CARD.ATTRIBUTE.BULE:
						result = GetAttributeParam(aChara.mainAttributeId, 
						                           bChara.mainAttributeId, 
						                           (int)APP_DEFINE.CARD.ATTRIBUTE.BULE);
						break;
					case APP_DEFINE.CARD.ATTRIBUTE.RED:
						result = GetAttributeParam(aChara.mainAttributeId, 
						                           bChara.mainAttributeId, 
						                           (int)APP_DEFINE.CARD.ATTRIBUTE.RED);
						break;
				}
				break;
		}



		// Ties fall through to the entry Id in ascending order, then to the secret flag with
		// non-secret first.
		if (result == 0)
		{
			result = a.Id - b.Id;
		}

		if (result == 0)
		{
			int ad = a.IsSecret ? 1 : -1;
			int bd = b.IsSecret ? 1 : -1;
			result = ad - bd;
		}


		// The flip comes after the tie-breakers, so reverse order also reverses the Id and secret
		// tie-breaks.
		if (!sortSetting.isOrderDefault)
		{
			result = result * -1;
		}
		return result;
	}
}
