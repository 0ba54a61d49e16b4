/*
 * Copies one brooch record from appData into read-only properties in the constructor. It holds the
 * brooch id, the equip lock status, the skill level and, when the key is present, the skill
 * experience.
 */
using UnityEngine;

public class BroochApiData {

    public enum EQUIP_LOCK_STATUS:int
    {
        /// 解除可能
        REMOVABLE = 0,
        /// アイテムによる解放
        ITEM_RELASE = 1,
        /// 解除不可
        UNREMOVABLE = 2,
    }
    /// BROOCHマスタId
    public int BroochId { get; private set; }
    /// 着脱可能状態
    public EQUIP_LOCK_STATUS EquipLockStatus { get; private set; }
    /// ブローチスキルレベル
    public int BroochSkillLv { get; private set; }
    /// ブローチスキル経験値
    public int BroochSkillExp { get; private set; }

    public BroochApiData(AppData appdata)
    {
        this.BroochId = (int)appdata["brooch_id"];
        // The int is cast straight to EQUIP_LOCK_STATUS with no range check, so a value outside
        // 0–2 is kept as an unnamed enum value.
        this.EquipLockStatus = (BroochApiData.EQUIP_LOCK_STATUS)(int)appdata["equip_lock_status"];
        this.BroochSkillLv = (int)appdata["brooch_skill_lv"];
        //キーがないケースが存在するためチェックが必要な感じ
        if (appdata.ContainsKey("brooch_skill_exp"))
        {
            this.BroochSkillExp = (int)appdata["brooch_skill_exp"];
        }
    }
}
