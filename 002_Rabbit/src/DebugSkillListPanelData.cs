/*
 * Holds one skill's level table, the level currently shown, its maximum level, the characters that
 * use the skill and an expected value for each level. The constructor sets maxLv to the number of
 * level entries and fills expecteds for levels 1 to maxLv through GetExpectedValue. That method
 * multiplies an estimated trigger count, an activation factor, a finish parameter and an effect
 * factor. SetDrowLv and IncrementDrowLv keep the shown level at or below maxLv.
 */
using System.Collections.Generic;

public class DebugSkillListPanelData
{
    /// <summary>
    /// Display text for a character's rareId. GetMatchCharaDataString needs rareId 1 to 4, because
    /// any other id makes the indexer throw KeyNotFoundException.
    /// </summary>
    private Dictionary<int, string> rarity = new Dictionary<int, string>()
    {
        {1,"N"},
        {2,"R" },
        {3,"SR" },
        {4,"SSR" }
    };
    public int id { get; private set; }
    public int drowLv { get; private set; }
    public int maxLv { get; private set; }

    public List<MstCharaData> idMatchChara { get; private set; }

    public Dictionary<int, MstSkillData> skills { get; private set; }
    public Dictionary<int, int> expecteds { get; private set; }


    public DebugSkillListPanelData(int id, int drowLv, Dictionary<int, MstSkillData> skills)
    {
        this.id = id;
        this.drowLv = drowLv;
        this.skills = skills;
        // Levels are taken to be keyed 1 to Count; with three entries, expecteds gets keys 1, 2
        // and 3, and each one reads skills[level].
        maxLv = this.skills.Count;

        idMatchChara = new List<MstCharaData>();
        // expectted init
        expecteds = new Dictionary<int, int>();
        for (int level = 1; level < maxLv + 1; level++)
        {
            expecteds.Add(level, GetExpectedValue(level));
        }
    }

    public void SetIdMatchCharaData(MstCharaData charaData)
    {
        idMatchChara.Add(charaData);
    }


    /// <summary>
    /// LvのOverの最大Lvを取る処理です。
    /// </summary>
    /// <param name="setLv"></param>
    public void SetMaxLv(int setLv)
    {
        // The cap uses the current maxLv, so this call can only lower or keep it, and expecteds is
        // not rebuilt.
        setLv = LvOverCheck(setLv);
        maxLv = setLv;
    }

    public void SetDrowLv(int setLv)
    {
        setLv = LvOverCheck(setLv);
        drowLv = setLv;
    }

    /// <summary>
    /// Only the upper bound is enforced; values below 1 pass through unchanged.
    /// </summary>
    private int LvOverCheck(int setLv)
    {
        if (setLv > maxLv)
        {
            setLv = maxLv;
        }
        return setLv;
    }

    public void IncrementDrowLv()
    {
        // Wraps past the top: with maxLv 3, level 3 becomes 4 and is then reset to 1.
        drowLv += 1;

        if (drowLv > maxLv)
        {
            SetDrowLv(1);
        }
    }

    /// <summary>
    /// どのキャラがキープしているのか文字列を出力する
    /// </summary>
    /// <returns>キャラ名の出力</returns>
    public string GetMatchCharaDataString()
    {
        string matchCharaText = string.Empty;

        AppDebug.Log("idMatchChara.Count" + idMatchChara.Count);
        // Entries are joined with a newline and none follows the last one; with no characters the
        // result is an empty string.
        for (int i = 0; i < idMatchChara.Count; i++)
        {
            matchCharaText = matchCharaText + "ID:" + idMatchChara[i].charaId + "  " + idMatchChara[i].name + "  Rarity:" + rarity[idMatchChara[i].rareId];
            if (i < idMatchChara.Count - 1)
            {
                matchCharaText += "\n";
            }
        }

        return matchCharaText;
    }

    /// <summary>
    /// 期待値の算出処理です。
    /// </summary>
    /// <returns>期待値の返却</returns>
    public int GetExpectedValue(int level)
    {
        int expectedValue = 1;

        int triggerCount = ReturnTrrigerCount(skills[level].activateType, (int)skills[level].activateValue);
        // Integer division by 10000 turns any ratio below 10000 into 0, which ZeroCheck then makes
        // 1; a ratio of 20000 gives 2.
        int activeRate = skills[level].activeRatio / 10000;
        int finishNum = skills[level].finishParam;
        int effectNum = skills[level].effectParam;

        // Zero values become 1 so an unset parameter leaves the product unchanged. triggerCount is
        // not checked, so a type with no estimate gives 0.
        activeRate = ZeroCheck(activeRate);
        finishNum = ZeroCheck(finishNum);
        effectNum = ZeroCheck(effectNum);

        // For example, PERFECT_COUNT every 30 with activeRatio 10000, finishParam 5 and
        // effectParam 300 gives 450 / 30 = 15, then 15 × 1 × 5 = 75, then 75 × 300 = 22500.
        expectedValue = triggerCount * activeRate * finishNum;

        //効果の種類によって数字の増加に倍率をかける処理です。
        if (skills[level].effectKind == MstSkillData.EFFECT_KIND.EFFECT_JUDGE_UP)
        {
            // Judge-up skills use a fixed multiplier per param instead of effectNum; an unlisted
            // param logs an error and keeps the unscaled value.
            switch (skills[level].effectParam)
            {
                case 1:
                    expectedValue *= 1;
                    break;
                case 2:
                    expectedValue *= 10;
                    break;
                case 3:
                    expectedValue *= 100;
                    break;
                case 10:
                    expectedValue *= 100;
                    break;
                case 11:
                    expectedValue *= 150;
                    break;
                default:
                    AppDebug.LogError("ExpectedValue値出力エラーです。値：" + skills[level].effectParam);
                    break;
            }
        }
        else
        {
            expectedValue = expectedValue * effectNum;
        }

        return expectedValue;
    }

    /// <summary>
    /// どれくらい発動が望めるかどうかを決める処理です。
    /// </summary>
    /// <param name="activeType"></param>
    /// <param name="activeParam"></param>
    /// <returns></returns>
    private int ReturnTrrigerCount(MstSkillData.ACTIVATE_TYPE activeType, int activeParam)
    {
        int triggerCount = 0;

        // Fixed per-play estimates: 90 is the base for time triggers, 450 for perfect and combo
        // counts, and 400 for attribute and fever phases.
        int passTimes = 90;
        int normalGameMaxTime = 450;
        int runningTime = 400;  //出演時間
        int attributeTypeNumber = 3;  //属性種類
        int feverRunningTime = 6;  // フィーバータイム短くなっているはずなので、6倍以下は適当に選んでます

        switch (activeType)
        {
            case MstSkillData.ACTIVATE_TYPE.GAME_START:
                triggerCount = 1;
                break;
            case MstSkillData.ACTIVATE_TYPE.PERFECT_COUNT:
                // activeParam must be non-zero for the count and time types, since integer
                // division by 0 throws DivideByZeroException. A combo trigger every 50 gives 450 /
                // 50 = 9.
                triggerCount = normalGameMaxTime / activeParam;
                break;
            case MstSkillData.ACTIVATE_TYPE.COMBO_COUNT:
                triggerCount = normalGameMaxTime / activeParam;
                break;
            case MstSkillData.ACTIVATE_TYPE.PASS_TIME:
                triggerCount = passTimes / activeParam;
                break;
            case MstSkillData.ACTIVATE_TYPE.ATTRIBUTE_EVENT:
                // 400 / 3 = 133 and 400 / 6 = 66; NONE and any unlisted type keep 0.
                triggerCount = runningTime / attributeTypeNumber;
                break;
            case MstSkillData.ACTIVATE_TYPE.FEVER_EVENT:
                triggerCount = runningTime / feverRunningTime;
                break;
            case MstSkillData.ACTIVATE_TYPE.FULL_COMBO:
                triggerCount = 1;
                break;
            case MstSkillData.ACTIVATE_TYPE.PERFECT_COMBO:
                triggerCount = 1;
                break;
        }
        return triggerCount;
    }


    private int ZeroCheck(int checkNo)
    {
        if (checkNo == 0)
        {
            return 1;
        }
        return checkNo;
    }

}
