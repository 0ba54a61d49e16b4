using UnityEngine;

public class PastEventPageDisplayOption : PageDisplayOption
{
    public APP_DEFINE.EVENT.REWARD_TYPE rewardType {get; private set;}

    public PastEventPageDisplayOption(APP_DEFINE.EVENT.REWARD_TYPE rewardType) 
    {
        this.rewardType = rewardType;
    }
    /// <summary>
    /// This constructor leaves rewardType at its default enum value.
    /// </summary>
    public PastEventPageDisplayOption(AppData appData) {}
    public override APP_DEFINE.PAGE_ID PageId {get {return APP_DEFINE.PAGE_ID.PAST_EVENT;}}
    public override PanelDisplayOption FirstPanelDisplayOption {get {return new PastEventPanelDisplayOption(rewardType);}}
}
