/*
 * Button that moves to a configured page and panel through the scene manager, playing its sound
 * effect first.
 */
using UnityEngine;

public class JumpComponent : ButtonComponent
{
    [SerializeField] APP_DEFINE.PAGE_ID pageId;
    [SerializeField] string pageParam;
    [SerializeField] APP_DEFINE.PANEL_ID panelId;
    [SerializeField] string panelParam;
    [SerializeField] bool isFade = true;

    public override void Done()
    {
        // Nothing happens when both targets are NONE or a scene transition is already in progress.
        if(pageId == APP_DEFINE.PAGE_ID.NONE && panelId == APP_DEFINE.PANEL_ID.NONE)
        {
            return;
        }

        if(AppMgrs.scene.isProcess)
        {
            return;
        }

        AppMgrs.audio.PlaySe(seId);
        AppMgrs.scene.Next(pageId, pageParam, panelId, panelParam, isFade);
    }
}
