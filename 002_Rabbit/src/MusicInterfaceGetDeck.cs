/*
 * Builds the player's deck data for a stage. GetDeckData fills the soul totals, skill list and
 * base attribute of an OtoStageConf and calls back synchronously, while the static helpers collect
 * event skills per effect kind for the deck and the friend. CheckPinsAddValues must run before the
 * soul totals are set, because those totals add the pins bonuses it stores on the config. Event
 * skill filtering reads the current event id, stage kind and stage data from
 * MusicInterface.Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MusicInterfaceGetDeck
{

    /// <summary>
    /// Friend skills are added first, then deck skills in ToSlotIndex order from highest to lowest,
    /// so each effect kind's list follows that order. An effect kind with no skills gets no key.
    /// </summary>
    public static Dictionary<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, List<MstEventSkillData>> GetEventSkillDatas(UserDeckData userDeck, FriendParamData friendParam, bool isDisplayAll = false)
    {
        Dictionary<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, List<MstEventSkillData>> eventSkillDatas = new Dictionary<APP_DEFINE.EVENT.EVENT_SKILL_TYPE, List<MstEventSkillData>>();

        // The friend counts only when flagged as a friend and when its main center character
        // exists in master data.
        if (friendParam != null && friendParam.isFriend && Cache.mst.chara.ContainsKey(friendParam.mainCenterCharaId))
        {
            MstCharaData friendMainCharaData = Cache.mst.chara[friendParam.mainCenterCharaId];
            List<MstEventSkillData> friendMstEventSkills = GetEventSkill(friendMainCharaData, isDisplayAll);
            if (friendMstEventSkills != null)
            {
                foreach (MstEventSkillData friendMstEventSkill in friendMstEventSkills)
                {
                    if (!eventSkillDatas.ContainsKey(friendMstEventSkill.effectKind))
                    {
                        eventSkillDatas.Add(friendMstEventSkill.effectKind, new List<MstEventSkillData>());
                    }
                    eventSkillDatas[friendMstEventSkill.effectKind].Add(friendMstEventSkill);
                }
            }
        }

        // Sorting happens before filtering. Slot numbers 5, 1, 4, 2 and 3 map to indexes 4, 3, 2,
        // 1 and 0 and are processed in that order. Unknown numbers map to -1 and come last, and
        // empty keys and null characters are dropped.
        userDeck.slotNoList                                                     // slotIndex, slotNo
                .OrderByDescending(pair => ToSlotIndex(pair.Value))
                .Where(pair => !string.IsNullOrEmpty(pair.Key))
                .Select(pair => userDeck.slotList[pair.Key])
                .Where(userCharaData => userCharaData != null)
                .Select(userCharaData => GetEventSkill(userCharaData.mstChara, isDisplayAll))
                .Where(mstEventSkills => mstEventSkills != null)
                .SelectMany(mstEventSkills => mstEventSkills)
                .Foreach(mstEventSkill =>
                {
                    if (!eventSkillDatas.ContainsKey(mstEventSkill.effectKind))
                    {
                        eventSkillDatas.Add(mstEventSkill.effectKind, new List<MstEventSkillData>());
                    }
                    eventSkillDatas[mstEventSkill.effectKind].Add(mstEventSkill);
                });

        return eventSkillDatas;
    }

    /// <summary>
    /// Maps a slot number from 1 to 5 onto an index; any other value returns -1.
    /// </summary>
    private static int ToSlotIndex(int slotNo)
    {
        int idx = -1;
        switch (slotNo)
        {
            case 1: idx = 3; break;
            case 2: idx = 1; break;
            case 3: idx = 0; break;
            case 4: idx = 2; break;
            case 5: idx = 4; break;
        }

        return idx;
    }

    /// <summary>
    /// Returns null for a null character and the raw list for the current event when isDisplayAll
    /// is set. Otherwise it returns only the kinds that are valid for the current stage. A
    /// character with no skills for the event gives an empty list.
    /// </summary>
    public static List<MstEventSkillData> GetEventSkill(MstCharaData charaData, bool isDisplayAll = false)
    {
        if (charaData == null)
        {
            return null;
        }

        var eventSkills = new List<MstEventSkillData>();
        var charaEventSkills = new List<MstEventSkillData>();// イベントスキル対象カード所持
        if (Cache.mst.GetEventSkillCharaDatas(charaData.charaId).ContainsKey(MusicInterface.Instance.playEventId))
        {
            charaEventSkills = Cache.mst.GetEventSkillCharaDatas(charaData.charaId)[MusicInterface.Instance.playEventId];
        }

        if (isDisplayAll || charaEventSkills == null)
        {
            return charaEventSkills;
        }

        var playStageKind = MusicInterface.Instance.stageKind;
        foreach (MstEventSkillData eventSkill in charaEventSkills)
        {
            if (eventSkill == null)
            {
                continue;
            }
            bool check = false;
            // Kinds not named below leave check false and are dropped.
            switch(eventSkill.effectKind)
            {
                case APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_EVENT_POINT_UP:
                case APP_DEFINE.EVENT.EVENT_SKILL_TYPE.SCORE_UP:
                case APP_DEFINE.EVENT.EVENT_SKILL_TYPE.CHANGE_SE:
                case APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_EXCHANGE_ITEM_UP:
                    // true 対象
                    if(playStageKind == APP_DEFINE.LIVE.STAGE_KIND.EVENT && MusicInterface.Instance.mstStageData is MstEventStageData mstEventStageData)
                    {
                        // These kinds are kept only on an event stage whose MstEventStageData
                        // event id also has skill data for this character.
                        check = Cache.mst.GetEventSkillCharaDatas(charaData.charaId).ContainsKey(mstEventStageData.eventId);
                    }
                    break;
                // The loop only runs when the character has data for playEventId, so these kinds
                // are kept whenever they are present.
                case APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP:
                case APP_DEFINE.EVENT.EVENT_SKILL_TYPE.TARGET_ITEM_COUNT_UP:
                    // 存在する対象
                    check = Cache.mst.GetEventSkillCharaDatas(charaData.charaId).ContainsKey(MusicInterface.Instance.playEventId);
                    break;
            }
            if (check)
            {
                eventSkills.Add(eventSkill);
            }
        }
        return eventSkills;
    }

    /// <summary>
    /// Creates the OtoChar on first use so that SetSouls has a target. The callback is invoked
    /// directly and must not be null.
    /// </summary>
    public void GetDeckData(System.Action<OtoStageConf> callback, OtoStageConf conf, UserDeckData deckdata, FriendParamData friend)
    {
        if(conf.CharPlayer == null)
        {
            conf.CharPlayer = ScriptableObject.CreateInstance<OtoChar>();
        }

        // Pinsによって加算される属性値をここで先に格納する
        CheckPinsAddValues(ref conf, ref deckdata);

        // フレンドだった場合はフレンドデータから魂の数を取得する
        if (friend == null)
        {
            conf.CharPlayer.SetSouls(
                deckdata.sumAttributeRedValue + conf.pinsAddValueRed,
                deckdata.sumAttributeBlueValue + conf.pinsAddValueBlue,
                deckdata.sumAttributeGreenValue + conf.pinsAddValueGreen);
        }
        else
        {
            // Example: deck red 100, friend main center red 30 and pins red 10 give a red soul
            // count of 140.
            conf.CharPlayer.SetSouls(
                deckdata.sumAttributeRedValue + friend.mainCenterCharaRedValue + conf.pinsAddValueRed,
                deckdata.sumAttributeBlueValue + friend.mainCenterCharaBlueValue + conf.pinsAddValueBlue,
                deckdata.sumAttributeGreenValue + friend.mainCenterCharaGreenValue + conf.pinsAddValueGreen);
        }

        // NOTE:デッキのスキルリストを作成
        conf.SkillList = OtoSkillUtility.CreateSkillList(deckdata, friend);

        conf.StageAttribute = new OtoAttribute();
        // The stage attribute is reset and stageSoul is set to a fixed 10 on every call.
        conf.stageSoul = 10;

        // 終了
        callback(conf);
    }

    private void CheckPinsAddValues(ref OtoStageConf conf, ref UserDeckData deckdata)
    {
        // The indexer lookup expects the user's pinsId to exist in the pins master.
        var pinsData = Cache.mst.mstPins[Cache.user.param.pinsId];
        var effectNum = UtilComponent.ConvertEnumVaule<APP_DEFINE.PINS.EFFECT_KIND>(pinsData.effectKind);

        switch (effectNum)
        {
            // Each single-colour kind assigns one bonus from that colour's deck total: shout goes
            // to red, beat to green and melody to blue. The other two fields keep their current
            // values.
            case APP_DEFINE.PINS.EFFECT_KIND.ATTRIBUTE_SHOUT_UP:
                conf.pinsAddValueRed = pinsData.AddParam(deckdata.sumAttributeRedValue);
                break;
            case APP_DEFINE.PINS.EFFECT_KIND.ATTRIBUTE_BEAT_UP:
                conf.pinsAddValueGreen = pinsData.AddParam(deckdata.sumAttributeGreenValue);
                break;
            case APP_DEFINE.PINS.EFFECT_KIND.ATTRIBUTE_MELODY_UP:
                conf.pinsAddValueBlue = pinsData.AddParam(deckdata.sumAttributeBlueValue);
                break;
            case APP_DEFINE.PINS.EFFECT_KIND.ATTRIBUTE_ALL_UP:
                // ALL_UP adds all three bonuses with += once per slot whose character profile id
                // equals effectCondition, on top of whatever conf already holds. Two matching
                // slots therefore add each bonus twice.
                foreach (var data in deckdata.slotList)
                {
                    var userCharaData = data.Value;
                    if(userCharaData != null && userCharaData.mstProfile.charaProfileId == pinsData.effectCondition)
                    {
                        conf.pinsAddValueRed += pinsData.AddParam(deckdata.sumAttributeRedValue);
                        conf.pinsAddValueGreen += pinsData.AddParam(deckdata.sumAttributeGreenValue);
                        conf.pinsAddValueBlue += pinsData.AddParam(deckdata.sumAttributeBlueValue);
                    }
                }
                break;
        }
    }
}
