/*
 * Page controller for the gacha page. It parks the current and standby result views under
 * poolAssetRoot and restores the header's default user-parameter view before the page disappears.
 */
using UnityEngine;
using DG.Tweening;
using Rect = UnityEngine.Rect;
using Vector3 = UnityEngine.Vector3;
using static APP_DEFINE;

public class GachaPageController : PageController
{
    public TransitionComponent pageTransition;
    public Transform poolAssetRoot;

    public GachaResultDataView currentGachaResultDataView;
    public GachaResultDataView standbyGachaResultDataView;

    private int gachaPanelId = 0;
    private GachaPanelController gachaPanelController;

    /// <summary>
    /// Both views are moved under poolAssetRoot and stored as the current and standby references,
    /// replacing any earlier pair.
    /// </summary>
    public void PoolGachaResultDataView(GachaResultDataView current, GachaResultDataView standby)
    {
        // スタンバイのはず
        current.transform.parent = poolAssetRoot;
        standby.transform.parent = poolAssetRoot;
        currentGachaResultDataView = current;
        standbyGachaResultDataView = standby;
    }

    protected override void ViewActionWillDisappear()
    {
        AppMgrs.scene.headerCtrl.SetDefaultUserParamView();
        base.ViewActionWillDisappear();
    }
}
