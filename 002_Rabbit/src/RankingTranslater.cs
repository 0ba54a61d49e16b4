using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Turns a comma-separated string of brooch unique ids into the matching brooch objects from a
/// lookup table.
/// </summary>
public static class RankingTranslater
{
    /// <summary>
    /// 指輪データをレスポンス用に整形する
    /// </summary>
    /// <param name="mainCenterCharaSetBroochUniqueId"></param>
    /// <param name="rankingUserBrooch"></param>
    /// <returns></returns>
    public static List<UserBroochData> ToUserBroochs(string mainCenterCharaSetBroochUniqueId,
                                                     Dictionary<string, UserBroochData> rankingUserBrooch)
    {
        if (string.IsNullOrEmpty(mainCenterCharaSetBroochUniqueId))
        {
            return new List<UserBroochData>(0); 
        }

        // Empty pieces and ids missing from the table are dropped, and order is kept; for "a,,b,c"
        // with only a and c in the table, the result is [a, c].
        return mainCenterCharaSetBroochUniqueId
            .Split(',')
            .Where((broochUniqueId) => !string.IsNullOrEmpty(broochUniqueId))
                .Where(rankingUserBrooch.ContainsKey)
                    .Select((broochUniqueId) => rankingUserBrooch[broochUniqueId])
                        .ToList();
    }
}
