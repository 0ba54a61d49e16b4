/*
 * Holds one sub-tutorial row. Given a non-null row, the constructor turns the integer type and
 * panel columns into enums and parses the params string into an AppData map. The remaining
 * properties read appData each time they are accessed.
 */
using System;

public class MstSubTutorialData
{
    /// <summary>
    /// The parameterless form leaves appData null, so isActive is false and the enum properties and
    /// param keep their default values.
    /// </summary>
    public MstSubTutorialData() {}

    public MstSubTutorialData(AppData appData)
    {
        this.appData = appData;

        // A null row skips all parsing, leaving param null.
        if (isActive == false)
        {
            return;
        }

        // Enum.ToObject accepts any integer, including values that match no named member.
        subTutorialType = (APP_DEFINE.SUB_TUTORIAL.TYPE)Enum.ToObject(typeof(APP_DEFINE.SUB_TUTORIAL.TYPE), this._subTutorialType);
        panelId = (APP_DEFINE.PANEL_ID)Enum.ToObject(typeof(APP_DEFINE.PANEL_ID), _panelId);
        if (!string.IsNullOrEmpty(this._param))
        {
            // Pairs are split on "&" and each key is separated from its value on '='.
            param = AppDataUtil.ConvertToAppData(this._param, "&", string.Empty, '=');
        }
        else{
            // A null or empty params string gives TreeData.Map, so actorId can call ContainsKey on
            // it.
            param = TreeData.Map;
        }
    }

    public AppData appData { get; protected set; }
    public bool isActive { get { return (appData != null); } }
    public int subTutorialId { get { return (int)appData["sub_tutorial_id"]; } }
    public string filePath { get { return (string)appData["file_path"]; } }
    public string text { get { return (string)appData["message"]; } }

    protected virtual int _subTutorialType { get { return (int)appData["prefab_type"]; } }
    protected virtual int _panelId { get { return (int)appData[ "panel_id" ]; } }	
	protected virtual string _param { get { return (string)appData[ "params" ]; } }

    public APP_DEFINE.SUB_TUTORIAL.TYPE subTutorialType { get; protected set; }
    public APP_DEFINE.PANEL_ID panelId { get; protected set; }
    public AppData param { get; protected set; }

    public int actorId
    {
        get
        {
            var defaultActorId = APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID;

            // Falls back to APP_DEFINE.TUTORIAL.DEFAULT_ACTOR_ID when the params carry no
            // actor_id.
            if (param.ContainsKey("actor_id")) {
                defaultActorId = (int)param["actor_id"];
            }

            return defaultActorId;
        }
    }
}
