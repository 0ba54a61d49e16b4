/*
 * Wraps one gacha entry for display and eligibility checks. It combines the server's per-user
 * state (free and bonus flags, single and multi pull counts, owned count) with the static
 * BaseGachaData and its master group, which is looked up from Cache.mst. The limit properties and
 * both IsAbleExecute checks read baseGachaData, so they need the first constructor with a non-null
 * base. The group-only constructor is enough for sorting through CompareTo.
 */
using UnityEngine;
using System;

public class GachaData
{
	public GachaData(AppData appData, BaseGachaData baseGachaData)
	{
		this.appData = appData;
				// Flags arrive as integers, and only 1 counts as true.
				this.isOneFree = (int)this.appData["one_free_flg"] == 1;
				this.isBonus = (int)this.appData["bonus_flg"] == 1;
				this.onceCount = (int)this.appData["once_count"];
				this.multipleCount = (int)this.appData["multiple_count"];
		this.baseGachaData = baseGachaData;
		if(baseGachaData != null)	
			this.mGachaGroup = Cache.mst.gachaGroup[baseGachaData.gachaGroupId];
	}
	
	/// <summary>
	/// Sets only the group and leaves appData and baseGachaData null.
	/// </summary>
	public GachaData(MstGachaGroupData mGachaGroup)
	{
		this.mGachaGroup = mGachaGroup;
	}


    public AppData appData { get; protected set; }

    public bool isOneFree { get; private set; }

    public bool isBonus { get; private set; }

    public int onceCount { get; private set; }

    public int multipleCount { get; private set; }

    public int haveCount {
        get {
			// A server-sent have_count wins; otherwise the count is derived from the gacha type
			// and the user's parameters.
			if(appData.ContainsKey("have_count")) 	return (int)appData["have_count"];
		
			return APP_DEFINE.GACHA.GetHaveCount(baseGachaData.gachaType, Cache.user.param);
		}
    }

    public int maxMultiCount {
        get {
            if(baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.FREE) {
                //現時点の所持ジェムで引ける上限数、もしくはガチャ側の上限額か
                int max = ((int)Cache.user.param.gachaPt / baseGachaData.coin);
                if(max > baseGachaData.multipleCount) {
                    max = baseGachaData.multipleCount;
                }

                return max;
            }
            else {
                return (int)baseGachaData.multipleCount;
            }
        }
    }

    public int maxMultiCoin {
        get {
            if(baseGachaData.gachaType == APP_DEFINE.GACHA.GACHA_TYPE.FREE) {
                // The cost follows the capped count, e.g. 8 pulls × 30 = 240.
                return maxMultiCount * baseGachaData.coin;
            }
            else {
                return (int)baseGachaData.multipleCoin;
            }
        }
    }

    public BaseGachaData baseGachaData { get; protected set; }

    public MstGachaGroupData mGachaGroup { get; protected set; }

    public int CompareTo(GachaData b) {
        // A missing group sorts before a present one, and two missing groups compare equal.
        if(mGachaGroup == null || b.mGachaGroup == null) {
            if(mGachaGroup != null)	return 1;
            if(b.mGachaGroup != null)	return -1;
            else return 0;
        }
        var a = mGachaGroup;
        var _b = b.mGachaGroup;

        // Groups sort by ascending sortId, with gachaGroupId breaking ties.
        if(a.sortId > _b.sortId)	return 1;
        if(a.sortId < _b.sortId)	return -1;

        return a.gachaGroupId.CompareTo(_b.gachaGroupId);
    }

    /// <summary>
    /// 単発ガチャ引けるかどうか(単純な計算なので実行直前、結果受け取り時に改めてチェックを行う必要あり )
    /// </summary>
    /// <returns></returns>
    public bool IsAbleExecuteSingleGacha() {
        if(baseGachaData.coin < 0)		return false;//コインが-1なら回せないガチャ
        if(baseGachaData.maxGachaCount < 0)		return true;//回数が-1なら無制限にできるガチャ
        // For example, onceCount 2 with a limit of 3 passes, but 3 with 3 does not.
        return onceCount < baseGachaData.maxGachaCount;
    }

    /// <summary>
    /// 複数回ガチャ引けるかどうか(単純な計算なので実行直前、結果受け取り時に改めてチェックを行う必要あり )
    /// </summary>
    /// <returns></returns>
    public bool IsAbleExecuteMultipleGacha() {
        if(baseGachaData.multipleCoin < 0)		return false;//コインが-1なら回せないガチャ
        if(baseGachaData.multipleMaxGachaCount < 0)		return true;//回数が-1なら無制限にできるガチャ
        return  multipleCount < baseGachaData.multipleMaxGachaCount;
    }
}
