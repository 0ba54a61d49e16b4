/*
 * Reads the optional reward fields of a care-reward server response and classifies the reward for
 * its visual effect.
 */
namespace Rabbit.MofuGame
{
    /// <summary>
    /// 「ご機嫌度上昇」の映像演出に使う報酬のデータクラス.
    /// </summary>
    public class MofuGameCareRewardData
    {
        /// <summary>
        /// 獲得アイテムのIDを取得する.
        /// </summary>
        public int ItemId { get; private set; }

        /// <summary>
        /// 獲得アイテムの数を取得する.
        /// </summary>
        public int ItemCount { get; private set; }

        /// <summary>
        /// 遊びに来たもふおのIDを取得する.
        /// </summary>
        public int MofuCharaId { get; private set; }

        /// <summary>
        /// プレゼントされた思い出アイテムのIDを取得する.
        /// </summary>
        public int MofuTreasureItemId { get; private set; }

        /// <summary>
        /// Each key is optional; a missing key leaves its property at 0, and RewardType treats 0 as
        /// absent.
        /// </summary>
        public MofuGameCareRewardData(AppData appData)
        {
            if (appData.ContainsKey("mofu_item_id"))
            {
                ItemId = (int)appData["mofu_item_id"];
            }

            if (appData.ContainsKey("mofu_item_count"))
            {
                ItemCount = (int)appData["mofu_item_count"];
            }

            if (appData.ContainsKey("mofu_chara_id"))
            {
                MofuCharaId = (int)appData["mofu_chara_id"];
            }

            if (appData.ContainsKey("mofu_treasure_item_id"))
            {
                MofuTreasureItemId = (int)appData["mofu_treasure_item_id"];
            }
        }

        /// <summary>
        /// 「ご機嫌度上昇」の映像演出に使う報酬の種類を取得する.
        /// </summary>
        public APP_DEFINE.MOFU_GAME.CARE_REWARD_TYPE RewardType
        {
            get
            {
                // A visiting character outranks an item reward. For example, character 3 with
                // treasure 0 and item 7 gives GUEST_VISIT_ONLY, and the item plays no part in the
                // type.
                if (MofuCharaId != 0)
                {
                    if (MofuTreasureItemId != 0)
                    {
                        return APP_DEFINE.MOFU_GAME.CARE_REWARD_TYPE.GUEST_VISIT_AND_GIFT;
                    }
                    return APP_DEFINE.MOFU_GAME.CARE_REWARD_TYPE.GUEST_VISIT_ONLY;
                }
                else if (ItemId != 0)
                {
                    return APP_DEFINE.MOFU_GAME.CARE_REWARD_TYPE.GIFT_ONLY;
                }
                return APP_DEFINE.MOFU_GAME.CARE_REWARD_TYPE.NONE;
            }
        }
    }
}
