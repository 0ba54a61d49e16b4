/*
 * Holds one brooch row and supplies SkillCompare, an IEqualityComparer keyed on BroochId that can
 * be used in hash sets or Distinct calls.
 */
using System.Collections.Generic;

//================================================================================
/*!
    @brief 「MstBroochData」のマスターデータ
*/
//================================================================================
public class MstBroochData
{
    public class SkillCompare : IEqualityComparer<MstBroochData>
    {
        public SkillCompare()
        {
        }

        public bool Equals(MstBroochData a, MstBroochData b)
        {
            // Two brooches count as equal only when they share a BroochId and the first one's
            // CanEquipDuplicate is false. Two copies of brooch 5 with the flag false are equal,
            // while with it true they are not. Only a's flag is read.
            return !a.CanEquipDuplicate && a.BroochId == b.BroochId;
        }

        public int GetHashCode(MstBroochData obj)
        {
            // Hashing by BroochId alone puts every pair that Equals treats as equal in the same
            // bucket.
            return obj.BroochId;
        }
    }

    public readonly int BroochPassiveSkillId;
    public readonly bool CanEquipDuplicate;

    public MstBroochData(AppData appData)
    {
        BroochId = (int)appData["brooch_id"];
        Name = (string)appData["name"];
        Comment = (string)appData["comment"];
        BroochSkillId = (int)appData["brooch_skill_id"];
        BroochPassiveSkillId = (int)appData["brooch_passive_skill_id"];
        // Only exactly 1 gives true; 0, 2 or any other value gives false.
        CanEquipDuplicate = (int)appData["can_equip_duplicate"] == 1;
    }

    //! ID.
    public int BroochId
    {
        get;
        private set;
    }

    //! 名前.
    public string Name
    {
        get;
        private set;
    }

    //! 説明.
    public string Comment
    {
        get;
        private set;
    }

    //! ブローチスキルID.
    public int BroochSkillId
    {
        get;
        private set;
    }
}
