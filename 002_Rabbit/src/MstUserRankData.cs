/// <summary>
/// Copies one user-rank row's rank, exp, friend_max and life_max into read-only properties at
/// construction; a missing key throws there.
/// </summary>
public class MstUserRankData
{
    public MstUserRankData(AppData appData)
    {
        rank = (int)appData["rank"];
        exp = (int)appData["exp"];
        friend_max = (int)appData["friend_max"];
        life_max = (int)appData["life_max"];
    }

    public int rank { get; private set; }
    public int exp { get; private set; }
    public int friend_max { get; private set; }
    public int life_max { get; private set; }
}
