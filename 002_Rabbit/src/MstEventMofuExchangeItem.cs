/// <summary>
/// Holds one mofu exchange row in properties set only by the constructor.
/// </summary>
public class MstEventMofuExchangeItem
{
    public MstEventMofuExchangeItem(AppData appData)
    {
        ExchangeId = (int)appData["exchange_id"];
        NeedCoin = (int)appData["need_coin"];
        GetItemId = (int)appData["get_item_id"];
        MaxExchangeCount = (int)appData["max_exchnage_count"];
    }

    public int ExchangeId
    {
        get; private set;
    }

    public int NeedCoin
    {
        get; private set;
    }

    public int GetItemId
    {
        get; private set;
    }

    public int MaxExchangeCount
    {
        get; private set;
    }

    public bool IsUnlimited
    {
        // A MaxExchangeCount of zero or less counts as unlimited; 1 or more gives false.
        get { return 0 >= MaxExchangeCount; }
    }
}
