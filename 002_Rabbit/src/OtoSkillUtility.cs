/*
 * Works out which skills and brooches are in effect for a deck, an optional friend support and a
 * song. CreateSkillList turns the center, friend and slot appeal skills into MstSkillData entries
 * tagged with a position index. CreateBroochSkillList gathers one skill copy per brooch.
 * GetActiveBroochSkillList keeps the brooch-combo skills whose song list contains the song.
 * GetActiveBroochIdList joins those brooch ids with the deck's equipped passive brooches and the
 * friend's passive-skill brooches, and IsSkillCondition checks attribute and profile requirements
 * against a character.
 */
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// スキルに関するユーティリティクラス。
/// </summary>
public static class OtoSkillUtility
{
    /// <summary>
    /// 現在の編成や楽曲から有効になっているブローチとスキルのIDを取得する
    /// </summary>
    /// <param name="deckData"></param>
    /// <param name="support"></param>
    /// <param name="musicId"></param>
    /// <returns></returns>
    public static IEnumerable<int> GetActiveBroochIdList(UserDeckData deckData, FriendParamData support, int musicId)
    {
        // A null deck yields null rather than an empty sequence, so callers must check before
        // enumerating.
        if (deckData == null)
        {
            return null;
        }

        IEnumerable<int> passiveIdList = Enumerable.Empty<int>();
        if (support != null && support.isFriend)
        {
            // A friend's brooch counts here only if its master brooch has a BroochPassiveSkill
            // entry; a support that is not a friend adds nothing.
            passiveIdList = support.BroochList
                .Select(e => Cache.mst.Brooch[e.BroochData.BroochId])
                .Where(e => Cache.mst.BroochPassiveSkill.ContainsKey(e.BroochPassiveSkillId))
                .Select(e => e.BroochId);
        }

        // The result is deferred LINQ and is not deduplicated, so one id can appear more than once
        // across the combo, equipped passive and friend lists.
        return GetActiveBroochSkillList(CreateSkillList(deckData, support), CreateBroochSkillList(deckData, support), musicId)
            .Select(e => e.BroochId)
            .Concat(deckData.GetEquipPassiveBroochIds())
            .Concat(passiveIdList);
    }

    /// <summary>
    /// スキル一覧からブローチコンボの条件を満たしたスキルを取得
    /// </summary>
    public static IEnumerable<MstBroochSkillData> GetActiveBroochSkillList(List<MstSkillData> userSkills, List<MstBroochSkillData> broochSkillList, int musicId)
    {
        if (userSkills == null)
        {
            return null;
        }
        if (broochSkillList == null)
        {
            return null;
        }

        return
            broochSkillList
                .Where(e => e.Skill.activateType == MstSkillData.ACTIVATE_TYPE.BROOCH_COMBO_COUNT)
                .Where(e =>
                {
                    // active_param holds comma-separated music ids, and the skill is kept only if
                    // musicId is among them. For example, "101,205" with musicId 205 passes, while
                    // an empty value keeps nothing.
                    string syncStr = e.Skill.appData["active_param"];
                    IEnumerable<int> needSong = null;
                    
                    if (!string.IsNullOrEmpty(syncStr))
                    {
                        needSong = StringExtension.Split<int>(syncStr, new[] { ',' });
                    }
                    if (needSong != null && needSong.Contains(musicId))
                    {
                        
                        return true;
                    }
                    return false;
                });
    }

    /// <summary>
    /// ブローチのMstBroochSkillDataを作る
    /// </summary>
    public static List<MstBroochSkillData> CreateBroochSkillList(UserDeckData deckData, FriendParamData support)
    {
        // Own brooches count only for characters placed in some deck slot. Brooches whose skill id
        // is missing from the BroochSkill master are dropped.
        var list = new List<MstBroochSkillData>();
        if (deckData == null)
        {
            return list;
        }

        // 装備しているブローチ群から、有効なブローチとMstBroochSkillDataを取得
        Cache.user.userCharaBrooch
            .Where(e => deckData.slotList.Any(l => l.Value != null && l.Value.charaUniqueId == e.Key))
            .Select(e => e.Value)
            .SelectMany(e => e.GetMstBroochData())
            .Where(e => Cache.mst.BroochSkill.ContainsKey(e.BroochSkillId))
            .Select(e =>
            {
                // Each brooch gets its own copy, so brooches sharing a skill id keep their own BroochId.
                var mstSkill = Cache.mst.BroochSkill[e.BroochSkillId].Clone();
                // The stamped BroochId is what GetActiveBroochIdList later selects to map an
                // active skill back to its brooch.
                mstSkill.BroochId = e.BroochId;
                
                return mstSkill;
            })
            .Foreach(list.Add);

        // フレンド編成の場合
        if (support != null && support.isFriend && support.BroochList != null)
        {
            // Friend brooches are resolved through the Brooch master by id and then handled like
            // the user's own.
            support.BroochList
                .Select(e => Cache.mst.Brooch[e.BroochData.BroochId])
                .Where(e => Cache.mst.BroochSkill.ContainsKey(e.BroochSkillId))
                .Select(e =>
                {
                    // The same per-brooch copy applies to friend brooches.
                    var mstSkill = Cache.mst.BroochSkill[e.BroochSkillId].Clone();
                    mstSkill.BroochId = e.BroochId;

                    return mstSkill;
                })
                .Foreach(list.Add);
        }
        
        return list;
    }

    /// <summary>
    /// スキルのMstSkillDataを作る
    /// </summary>
    public static List<MstSkillData> CreateSkillList(UserDeckData deckData, FriendParamData support)
    {
        var skillList = new List<MstSkillData>();

        if (deckData == null)
        {
            return skillList;
        }

        // センター
        var centerChara = deckData.centerCharaData;
        if (centerChara != null && centerChara.centerSkill != null)
        {
            // The deck's center skill gets deck index 2 and is marked as not an appeal skill.
            skillList.Add(AddSkillList(centerChara.centerSkill.appData, 2, false));
        }

        // サポート
        if (support != null)
        {
            // Both friend skills get deck index 3, the center skill as non-appeal and the appeal
            // skill as appeal.
            if (support.isFriend && support.mainCenterCharaCenterSkill != null)
            {
                skillList.Add(AddSkillList(support.mainCenterCharaCenterSkill.appData, 3, false));
            }
            if (support.isFriend && support.mainCenterCharaApealSkill != null)
            {
                skillList.Add(AddSkillList(support.mainCenterCharaApealSkill.appData, 3, true));
            }
        }

        // アピール  かつ センターしか判別できないスキルを除く
        // センターを基準（2）にして、前３、後ろ３という数え方をしている為、順番を補正している
        deckData.slotList.Select((kvp, index) => new { Value = kvp.Value, index })
            .Foreach(slot =>
            {
                 var chara = slot.Value;
                 // Slots 0 to 2 keep their index, and slots from 3 on shift up by one. So slot 3
                 // becomes 4 and slot 5 becomes 6, and no slot skill is given index 3.
                 var deckindex = slot.index < 3 ? slot.index : slot.index + 1;


                 if (chara != null && chara.appealSkill != null)
                 {
                     skillList.Add(AddSkillList(chara.appealSkill.appData, deckindex, true));
                 }
            });

        return skillList;
    }

    /// <summary>
    /// Skillのリストを作る。
    /// </summary>
    private static MstSkillData AddSkillList(AppData appData, int deckIndex, bool isAppealSkill)
    {
        var skillData = new MstSkillData(appData);
        skillData.deckIndex = deckIndex;
        skillData.isAppealSkill = isAppealSkill;
        skillData.CheckAddPinsAppealSkillUpRetio();
        return skillData;
    }

    /// <summary>
    /// スキルの発動条件を満たしているか
    /// </summary>
    public static bool IsSkillCondition(MstSkillConditionData condition, MstCharaData chara)
    {
        if (condition == null || chara == null)
        {
            return false;
        }

        // An id of 0 or less means no requirement, so a condition with both ids at 0 passes any
        // character. Attribute 2 against a character whose main attribute is 3 fails.
        var attrOk = condition.NeedCharaAttributeId <= 0 || condition.NeedCharaAttributeId == chara.mainAttributeId;
        var profOk = condition.NeedCharaProfileId <= 0 || condition.NeedCharaProfileId == chara.charaProfileId;
        
        return attrOk && profOk;
    }
}
