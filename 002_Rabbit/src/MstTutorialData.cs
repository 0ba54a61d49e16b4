/*
 * Represents one step of the main tutorial and moves the app to it. Raw columns are read from
 * appData on access. The page id, panel id, available-page list and panel-parameter map are
 * converted on first use and cached in private fields. MoveNext uses the converted ids to send the
 * scene manager either to the start page, when the step names no page or panel, or to the step's
 * own page and panel, and in the second case it then updates the footer's tutorial state.
 */
using System;
using System.Collections.Generic;

public class MstTutorialData
{
    private APP_DEFINE.PAGE_ID _pageID = APP_DEFINE.PAGE_ID.NONE;
    private APP_DEFINE.PANEL_ID _panelID = APP_DEFINE.PANEL_ID.NONE;
    private List<APP_DEFINE.PAGE_ID> _avaialePageIDs;
    /// <summary>
    /// Starts as TreeData.Map; appPanelParam treats an empty map as not yet parsed.
    /// </summary>
    private AppData _appPanelParam = TreeData.Map;

    public MstTutorialData(AppData appData)
    {
        this.appData = appData;
    }

    public AppData appData { get; protected set; }

    public int tutorialStep { get { return (int)appData[ "step_id" ]; } }
    public int nextStep { get { return (int)appData[ "next_step_id" ]; } }
    private int pageIDBase { get { return (int)appData[ "page_id" ]; } }
    private int panelIDBase { get { return (int)appData["panel_id"]; } }
    public string panelParam { get { return (string)appData[ "panel_params" ]; } }
    private string avaibablePageIDBase { get { return (string)appData[ "available_page_id" ]; } }
    public string comment { get { return (string)appData[ "comment" ]; } }

    /// <summary>
    /// The bounds use &lt;= and &gt;=, so step ids beyond either end still count as the first or
    /// the last step.
    /// </summary>
    public bool isFirstStep { get { return (tutorialStep <= APP_DEFINE.TUTORIAL.FIRST_STEP_ID); } }
    public bool isTutorialEnd { get { return (tutorialStep >= APP_DEFINE.TUTORIAL.LAST_STEP_ID); } }
    /// <summary>
    /// True only when both page and panel resolve to NONE, which is the same test MoveNext uses to
    /// choose the start page.
    /// </summary>
    public bool noPageInfo { get { return (pageID == APP_DEFINE.PAGE_ID.NONE && panelID == APP_DEFINE.PANEL_ID.NONE); } }
    
    public AppData appPanelParam
    {
        get
        {
            // Parses only while the cache is empty and panel_params is non-empty; a string that
            // parses to an empty map is parsed again on every access. Pairs are split on "&" and
            // values on '=', with "," passed as the third argument.
            if (_appPanelParam.Count == 0
                && panelParam.Length > 0)
            {
                _appPanelParam = AppDataUtil.ConvertToAppData(panelParam, "&", ",", '=');
            }
            return _appPanelParam;
        }
    }

    public int actorId
    {
        get
        {
            var defaultActorId = APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID;
            
            if (appPanelParam.ContainsKey("actor_id")) {
                defaultActorId = (int)appPanelParam["actor_id"];
            }

            return defaultActorId;
        }
    }
    /// <summary>
    /// Collects the strings stored under key in the panel parameters, whether they are held as a
    /// map (values only, in enumeration order) or as an array. A missing key, or any other shape,
    /// gives an empty list.
    /// </summary>
    public List<string> GetMessageList(string key = "message")
    {
        if (!appPanelParam.ContainsKey(key))
        {
            return new List<string>();
        }
        List<string> list = new List<string>();
        if (appPanelParam[key].IsMap)
        {
            foreach (KeyValuePair<object, object> item in appPanelParam[key])
            {
                var tmpItem = (AppData)item.Value;
                list.Add((string)tmpItem);
            }
        }
        else if (appPanelParam[key].IsArray)
        {
            foreach (AppData item in appPanelParam[key])
            {
                list.Add((string)item);
            }
        }
        return list;
    }

    #region IDへの変換
    public APP_DEFINE.PAGE_ID pageID
    {
        get
        {
            // A 0 column returns NONE without touching the cache; panelID below does the same.
            if (pageIDBase == 0)
            {
                return APP_DEFINE.PAGE_ID.NONE;
            }

            // NONE marks the cache as empty, so the cache is filled the first time a non-zero id
            // is read.
            if (this._pageID == APP_DEFINE.PAGE_ID.NONE)
            {
                this._pageID = (APP_DEFINE.PAGE_ID)Enum.ToObject(typeof(APP_DEFINE.PAGE_ID), pageIDBase);
            }

            return this._pageID;
        }
    }

    public APP_DEFINE.PANEL_ID panelID
    {
        get
        {
            if (panelIDBase == 0)
            {
                return APP_DEFINE.PANEL_ID.NONE;
            }

            if (this._panelID == APP_DEFINE.PANEL_ID.NONE)
            {
                this._panelID = (APP_DEFINE.PANEL_ID)Enum.ToObject(typeof(APP_DEFINE.PANEL_ID), panelIDBase);
            }

            return this._panelID;
        }
    }

    public List<APP_DEFINE.PAGE_ID> avaiablePageIDs
    {
        get
        {
            // An empty column returns a new empty list on each call instead of the cached list.
            if (string.IsNullOrEmpty(avaibablePageIDBase))
            {
                return new List<APP_DEFINE.PAGE_ID>();
            }

            // An empty cached list also counts as unfilled. For example "3,5" gives [(PAGE_ID)3,
            // (PAGE_ID)5], while a non-numeric piece makes int.Parse throw.
            if (_avaialePageIDs == null || _avaialePageIDs.Count == 0)
            {
                //文字列はカンマ区切りで管理されているので分解してListで返す
                var pageIDArray = avaibablePageIDBase.Split(new char[]{','});
                _avaialePageIDs = new List<APP_DEFINE.PAGE_ID>();
                for(var i=0; i <pageIDArray.Length; ++i){
                    var pageIDInt = int.Parse( pageIDArray[i] );
                    var avaibablePageID = (APP_DEFINE.PAGE_ID)Enum.ToObject(typeof(APP_DEFINE.PAGE_ID), pageIDInt);
                    _avaialePageIDs.Add(avaibablePageID);
                }
            }

            return _avaialePageIDs;
        }
    }
    #endregion

    public void MoveNext()
    {
        // NONEの場合はStageSelectにランチする
        if (pageID == APP_DEFINE.PAGE_ID.NONE
            && panelID == APP_DEFINE.PANEL_ID.NONE)
        {
            // Turns off the back-from-file-download flag on APP_DEFINE.START.PANEL before
            // navigating to APP_DEFINE.START.PAGE with it.
            var panelOPTion = APP_DEFINE.START.PANEL;
            panelOPTion.SetBackFromFileDownload(false);
            AppMgrs.scene.Next( APP_DEFINE.START.PAGE, panelOPTion, true );
        }
        else
        {
            // Passes the raw panel_params string here, not the parsed appPanelParam map; the
            // footer calls below run after this navigation.
            AppMgrs.scene.Next( pageID, string.Empty, panelID, panelParam, true );
            
            // フッターメニューの更新
            AppMgrs.scene.footerCtrl.ChangeTutorialPage ( ! Cache.user.param.isTutorialEnd );
            // Hands this step to the footer after its tutorial-page flag has been set to the
            // inverse of the cached user's isTutorialEnd.
            AppMgrs.scene.footerCtrl.TutorialActivatePanel ( this );
        }
    }
}
