/*
 * Three display-option types describe the daily event screens. The page option gives its page id,
 * no background, and a new top panel as its first panel. The top panel has no back button and may
 * be returned to from a file download. The select panel carries a stage group id and a week id,
 * passed directly or read from AppData keys. Both panel titles are looked up in
 * MST_MESSAGE.PANEL_NAME_DICT by the panel's own id, so each id needs a name entry there.
 */
using UnityEngine;

//===========================================================================
/// 【イベントage】ページ
/// 
///
//===========================================================================
public class DailyEventDisplayOption : PageDisplayOption
{
    public DailyEventDisplayOption() {}
    public DailyEventDisplayOption(AppData appData)
    {

    }

    public override APP_DEFINE.PAGE_ID PageId
    {
        get { return APP_DEFINE.PAGE_ID.DAILY_EVENT;}
    }

    public override PanelDisplayOption FirstPanelDisplayOption
    {
        // A fresh top-panel option is built on every read, so no instance is shared between
        // navigations.
        get { return new DailyEventTopPanelDisplayOption(); }
    }

    public override APP_DEFINE.BG_TYPE BgType
    {
        get { return global::APP_DEFINE.BG_TYPE.NONE; }
    }
}
//===========================================================================
/// 【イベントage】トップパネル
/// 
///
//===========================================================================
public class DailyEventTopPanelDisplayOption : PanelDisplayOption
{
    public DailyEventTopPanelDisplayOption() {}
    public DailyEventTopPanelDisplayOption(AppData param) : base(param) {}

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.DAILY_EVENT_TOP; }
    }

    public override string Title
    {
        // The title comes from the name table keyed by DAILY_EVENT_TOP, so that id must have a
        // registered name.
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }

    public override bool ActiveBackButton
    {
        get { return false; }
    }

    /// <summary>
    /// Returning true lets this panel be the place the app goes back to after a file download.
    /// </summary>
    public override bool CanBackFromFileDownload
    {
        get { return true; }
    }
}


//===========================================================================
/// 【イベントage】本編選択パネル
/// 
///
//===========================================================================
public class DailyEventSelectPanelDisplayOption : PanelDisplayOption
{
    /// <summary>
    /// The select panel controller reads lessonsName[weekId - 1], so weekId is one-based there;
    /// stageGroupId keys the daily stage and stage group tables.
    /// </summary>
    public int stageGroupId;
    public int weekId;

    public DailyEventSelectPanelDisplayOption(int stageGroupId, int weekId)
    {
        this.stageGroupId = stageGroupId;
        this.weekId = weekId;
    }

    /// <summary>
    /// Each key is read only when present; a missing key leaves its field at 0, which the select
    /// panel would then use as a table key or index.
    /// </summary>
    public DailyEventSelectPanelDisplayOption(AppData param) : base(param)
    {
        //AppDataのKeyを調べてセット
        if (param.ContainsKey("stage_group_id"))
        {
            this.stageGroupId = (int)param["stage_group_id"];
        }
        if (param.ContainsKey("week_id"))
        {
            this.weekId = (int)param["week_id"];
        }
    }
    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.DAILY_EVENT_SELECT; }
    }

    public override string Title
    {
        // Looked up by DAILY_EVENT_SELECT, so the name table needs that entry as well.
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }

    public override bool ActiveBackButton
    {
        get { return true; }
    }
}
