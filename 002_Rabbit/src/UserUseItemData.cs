/// <summary>
/// Item record whose itemCount is read from "item_count" once at construction, defaulting to 0 when
/// that key is absent.
/// </summary>
public class UserUseItemData : UserItemData
{
    public UserUseItemData(AppData appData) : base(appData)
    {
        this.itemCount = 0;
        if (this.appData.ContainsKey("item_count"))
        {
            this.itemCount = (int)this.appData["item_count"];
        }
    }

    public override int itemCount { get; protected set; }
}
