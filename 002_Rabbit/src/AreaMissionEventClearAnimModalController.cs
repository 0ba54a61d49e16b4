/*
 * Carries an optional item and end callback into a modal that plays a clear animation. Prep keeps
 * the callback and labels the item view only when both the view and the item exist. Appearing
 * fires StartAnim. AnimEventFinishAnimation hides the modal, fires EndAnim, then runs the stored
 * callback if one was given.
 */
using System;
using UnityEngine;

public class AreaMissionEventClearAnimModalDisplayOption : ModalDisplayOption {

  public ItemApiData itemData;
  public Action endCallback;

  public AreaMissionEventClearAnimModalDisplayOption(ItemApiData itemData = null, Action endCallback = null) : base(string.Empty, false) {
    this.itemData = itemData;
    this.endCallback = endCallback;
  }
}

public class AreaMissionEventClearAnimModalController : ModalController {
  public ItemInfoDataView itemInfoDataView;
  private Action endCallback;

  protected override void ViewActionPrep () {
    var modalDispOption = modalDispOpt as AreaMissionEventClearAnimModalDisplayOption;
    this.endCallback = modalDispOption.endCallback;
    
    if (itemInfoDataView != null && modalDispOption.itemData != null) {
      itemInfoDataView.SetItemLabel(modalDispOption.itemData);
    }
    ViewPreped();
  }

  protected override void ViewActionWillApper () {
    base.ViewActionWillApper();
    animatorModal.SetTrigger("StartAnim");
  }

  public void AnimEventFinishAnimation () {
    AppMgrs.scene.HideModal(false);
    animatorModal.SetTrigger("EndAnim");
    if (this.endCallback != null) endCallback();
  }
}
