using UnityEngine;

public class PastEventPanelDisplayOption : PanelDisplayOption
{
    protected string _panelTitle;

    public PastEventPanelDisplayOption(APP_DEFINE.EVENT.REWARD_TYPE rewardType)
    {
        SetRewardType(rewardType);
    }
    /// <summary>
    /// Built from app data, the panel always uses the reward type whose value is 1.
    /// </summary>
    public PastEventPanelDisplayOption(AppData appData) : base(appData)
    {
        SetRewardType(IntExtension.ToEnum<APP_DEFINE.EVENT.REWARD_TYPE>(1));
    }

    public APP_DEFINE.EVENT.REWARD_TYPE rewardType {get; private set;}
    public override APP_DEFINE.PANEL_ID PanelId {get {return APP_DEFINE.PANEL_ID.PAST_EVENT_LIST;}}
    /// <summary>
    /// Types other than ranking and exchange leave the title null.
    /// </summary>
    public override string Title {get {return _panelTitle;}}
    public override bool ActiveBackButton {get {return true;}}
    public override bool HasBackAction {get {return true;}}
    public override bool CanBackFromFileDownload {get {return true;}}

    private void SetRewardType (APP_DEFINE.EVENT.REWARD_TYPE rewardType)
    {
        this.rewardType = rewardType;

        switch(this.rewardType)
        {
        case APP_DEFINE.EVENT.REWARD_TYPE.RANKING:
            _panelTitle = MST_MESSAGE.PAST_EVENT.PAST_EVENT_REWARD;
            break;
        case APP_DEFINE.EVENT.REWARD_TYPE.EXCHANGE:
            _panelTitle = MST_MESSAGE.PAST_EVENT.PAST_EVENT_EXCHANGE;
            break;
        default:
            break;
        }
    }
}
