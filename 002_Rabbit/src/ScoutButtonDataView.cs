/*
 * Turns the gacha button into a link to the scout catalog. Its label shows the catalog text, and
 * OnScoutCatlog plays the done sound and moves to the catalog page.
 */
using UnityEngine;

public class ScoutButtonDataView : GachaBaseButtonDataView
{
    protected override void CreateGachaButton(BaseGachaData data, APP_DEFINE.GACHA.GACHA_STATUS status)
    {
        UtilComponent.SetLabel(lblGacheExcute, MST_MESSAGE.SCOUT_CATALOG.NEXT_TO_CATALOG);
    }

    public void OnScoutCatlog() {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        AppMgrs.scene.Next(new ScoutCatalogPageDisplayOption(),true);
    }
}
