/// <summary>
/// Holds one care reward row, copying its columns into properties that only the constructor sets.
/// </summary>
public class MstEventMofuCareReward
{
    public MstEventMofuCareReward(AppData appData)
    {
        Id = (int)appData["id"];
        RarityId = (int)appData["rarity_id"];
        NeedPoint = (int)appData["need_point"];
        // Only exactly 1 in repeat_terms gives true; 0 or 2 give false.
        RepeatTerms = (int)appData["repeat_terms"] == 1;
        RepeatValue = (int)appData["repeat_value"];
    }

    public int Id
    {
        get; private set;
    }

    public int RarityId
    {
        get; private set;
    }

    public int NeedPoint
    {
        get; private set;
    }

    public bool RepeatTerms
    {
        get; private set;
    }

    public int RepeatValue
    {
        get; private set;
    }
}
