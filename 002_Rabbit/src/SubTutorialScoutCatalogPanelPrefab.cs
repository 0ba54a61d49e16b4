/*
 * Shows the scout sub-tutorial image and ignores the targets passed to InitLoadPagePrefab.
 * EndAction plays the cancel sound and hides the prefab by setting state to HIDE.
 */
using UnityEngine;

public class SubTutorialScoutCatalogPanelPrefab : SubTutorialLoadPagePrefab
{
    public GameImageView subTutorialView;

    public override void InitLoadPagePrefab(GameObject mainTarget, GameObject[] subTargets)
    {
        var scoutPickUpSubTutrial = APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_SUB_TUTORIAL];
        subTutorialView.LoadImageName(scoutPickUpSubTutrial, false);
    }

    public void EndAction()
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.CANCEL);
        state = STATE.HIDE;
    }
}
