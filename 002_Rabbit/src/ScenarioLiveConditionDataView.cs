/*
 * Extends the condition row with a status badge. SetStatus picks one of three background color and
 * text pairs set in the inspector.
 */
using UnityEngine;

public class ScenarioLiveConditionDataView : ConditionsDataView
{

    public UISprite spStatusBg;
    public Color clearColor;//クリア済背景色
    public Color notClearColor;//未クリア背景色
    public Color clearedColor;//クリア前背景色

    public UILabel lblStatusText;
    public string clearText;
    public string notClearText;
    public string clearedText;

    /// <summary>
    /// 達成状況度表示
    /// </summary>
    /// <param name="status">達成状況ID</param>
    public void SetStatus(APP_DEFINE.STORY.MISSION_STATUS status)
    {
        // 背景色マテリアルの設定
        switch (status)
        {
            // A status other than these three leaves both the badge color and its text unchanged.
            case APP_DEFINE.STORY.MISSION_STATUS.CLEAR:
                UtilComponent.SetSprite(this.spStatusBg, this.clearColor);
                UtilComponent.SetLabel(this.lblStatusText, this.clearText);
                break;
            case APP_DEFINE.STORY.MISSION_STATUS.NOT_CLEAR:
                UtilComponent.SetSprite(this.spStatusBg, this.notClearColor);
                UtilComponent.SetLabel(this.lblStatusText, this.notClearText);
                break;
            case APP_DEFINE.STORY.MISSION_STATUS.CLEARED:
                UtilComponent.SetSprite(this.spStatusBg, this.clearedColor);
                UtilComponent.SetLabel(this.lblStatusText, this.clearedText);
                break;
        }
    }
}
