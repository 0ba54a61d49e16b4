/*
 * Plays a one-shot clear animation. Init stores the options, hides the header and footer if asked,
 * labels the reward item when both a view and data exist, and fires the "StartAnim" trigger.
 * OnEndAnimation then undoes this setup using the stored flags.
 */
using System;
using UnityEngine;

public class AreaMissionEventClearAnimController : ContentsBehaviour
{
    public Animator mainAnimator;
    public ItemInfoDataView itemInfoDataView;
    public bool isAction;
    protected Action endAction;
    protected bool isHideHeaderFooter { get; private set; }
    protected bool isActiveObject { get; private set; }

    public void Init(bool isHideHeaderFooter, bool isActiveObject = true, ItemApiData itemData = null, Action endAction = null)
    {
        this.isHideHeaderFooter = isHideHeaderFooter;
        this.isAction = true;
        this.endAction = endAction;
        this.isActiveObject = isActiveObject;
        if (this.isHideHeaderFooter) {
            AppMgrs.scene.HideHeaderFooter(true, true);
        }
        if (itemInfoDataView != null && itemData != null) {
            itemInfoDataView.SetItemLabel(itemData);
        }
        mainAnimator.SetTrigger("StartAnim");
    }
    public void OnEndAnimation()
    {
        // The callback runs before isAction is cleared and before the header and footer return, so
        // it still sees the animation as running.
        if (endAction != null) endAction();
        this.isAction = false;
        if (isHideHeaderFooter) {
            AppMgrs.scene.ApearHeaderFooter(true, true);
        }
        if (!isActiveObject) {
            UtilComponent.SetActive(this.gameObject, false);
        }
    }
}
