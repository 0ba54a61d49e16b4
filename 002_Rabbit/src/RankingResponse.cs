/*
 * Builds the ranking view from a response: the player's own rank and score, the top ranking list,
 * the list around the player, and a brooch table. Both lists use that table to resolve each
 * entry's set brooches. The brooch table must be built first, because each RankingData constructor
 * looks brooches up in it.
 */
using System.Collections.Generic;

/// <summary>
/// レスポンスのランキングデータを整形して持つ
/// </summary>
public sealed class RankingResponse
{
    public int MyRank { get; private set; }
    public int MyScore { get; private set; }

    public List<RankingData> RankingData { get; private set; }
    public List<RankingData> MyAroundRankingData { get; private set; }

    /// <summary>
    /// ランキング上に表示される指輪情報
    /// </summary>
    public Dictionary<string, UserBroochData> RankingUserBrooch { get; private set; }

    public RankingResponse(AppData response)
    {
        MyRank = (int)response["my_rank"];
        MyScore = (int)response["my_score"];

        //ランキングに乗っているキャラの、指輪のデータ一覧
        if (response.ContainsKey("ranking_user_brooch"))
        {
            RankingUserBrooch = new Dictionary<string, UserBroochData>();
            foreach (KeyValuePair<object, object> broochResponse in response["ranking_user_brooch"])
            {
                var brooch = new UserBroochData((AppData)broochResponse.Value);
                // Keyed by each brooch's own BroochUniqueId rather than by the map key; when an id
                // repeats, the last brooch is kept.
                RankingUserBrooch[brooch.BroochUniqueId] = brooch;
            }
        }

        //ランキング情報
        if (response.ContainsKey("rankig_data"))
        {
            // Stays null when the key is absent, while MyAroundRankingData below is always at
            // least an empty list.
            RankingData = new List<RankingData>();
            foreach (KeyValuePair<object, object> rankingResponse in response["rankig_data"])
            {
                var rankingData = new RankingData((AppData)rankingResponse.Value, RankingUserBrooch);
                RankingData.Add(rankingData);
            }

        }

        MyAroundRankingData = new List<RankingData>();
        //自分周辺のランキング情報
        if (response.ContainsKey("my_around_rankig_data"))
        {
            foreach (KeyValuePair<object, object> myRankingResponse in response["my_around_rankig_data"])
            {
                var rankingData = new RankingData((AppData)myRankingResponse.Value, RankingUserBrooch);
                MyAroundRankingData.Add(rankingData);
            }

        }
    }
}
