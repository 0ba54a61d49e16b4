/*
 * Lists the user's cure items of one type and returns the id of the item the user picks. The item
 * type defaults to the normal type and can be overridden through the display option; the event
 * type also reads an event id. One view is built for each held item of that type whose count is
 * not zero. Tapping a view toggles a single selection, which drives the shadows and whether the
 * Done button's collider is enabled. OnDone closes the modal and passes the selected id to the
 * option's callback.
 */
using System.Collections.Generic;
using UnityEngine;

public class CureItemShowModalController : ModalController {

    public UIGrid gridItem;
    public UIScrollView scrollView;
    public GameObject objNoItem;
    public UISprite spShadow;
    public BoxCollider doneButtonCollider;

    private bool isItemSelect = false;
    private int selectItemId;
    private int eventId;
    private List<CureItemDataView> itemDataViewList = new List<CureItemDataView>();
    private APP_DEFINE.ITEM.CURE_ITEM_TYPE itemType = APP_DEFINE.ITEM.CURE_ITEM_TYPE.NOMAL;

    public CureItemShowModalDisplayOption cureItemModalDispOpt {
        get {
            return this.prefabDispOpt as CureItemShowModalDisplayOption;
        }
    }

    protected override void ViewActionPrep() {
        if (cureItemModalDispOpt.option.ContainsKey("itemType")) {
            itemType = (APP_DEFINE.ITEM.CURE_ITEM_TYPE)(int)cureItemModalDispOpt.option["itemType"];
        }

        if (itemType == APP_DEFINE.ITEM.CURE_ITEM_TYPE.EVENT) {
            eventId = (int)cureItemModalDispOpt.option["eventId"];
        }

        CreateItemList(Cache.user.userCureItemHaving);
    }

    void CreateItemList(IDictionary<int, UserCureItemData> itemHavingData) {

        UtilComponent.SetActive(spShadow, true);
        UtilComponent.SetActive(objNoItem, itemHavingData.Count == 0);

        Transform parentTr = gridItem.transform;
        UtilComponent.DestroyChildren(parentTr);

        foreach (var item in itemHavingData) {
            if (item.Value.itemCount != 0 && item.Value.mstCureItemData.itemType == this.itemType) {
                CureItemDataView cureItem = PrefabBehaviour.Load<CureItemDataView>(PREFAB_PATH.PARTS.ITEM.CURE_ITEM_DATA_VIEW, parentTr, "item");
                // The lambda captures this iteration's cureItem, so each view reports itself when
                // tapped.
                cureItem.InitItem(item.Value, () => OnItem(cureItem));
                itemDataViewList.Add(cureItem);
                cureItem.ViewWillApper(null);
            }
        }
        gridItem.Reposition();
        scrollView.ResetPosition();
        ViewPreped();
    }

    private void OnItem(CureItemDataView itemDataView) {
        // Tapping the item that is already selected clears the selection and every item's shadow,
        // and selectItemId returns to 0.
        if (itemDataView.cureItemData.mstCureItemData.itemId == selectItemId) {
            isItemSelect = false;
            selectItemId = 0;
            for (int i = 0; i < itemDataViewList.Count; i++) {
                UtilComponent.SetActive(itemDataViewList[i].spShadow, false);
            }
        } else {
            isItemSelect = true;
            selectItemId = itemDataView.cureItemData.mstCureItemData.itemId;
            for (int i = 0; i < itemDataViewList.Count; i++) {
                // Every other view loses its flag, while the tapped view keeps the isSelect value
                // it already holds, and that value decides its highlight and shadow.
                if (selectItemId != itemDataViewList[i].cureItemData.mstCureItemData.itemId) {
                    itemDataViewList[i].isSelect = false;
                }
                UtilComponent.SetActive(itemDataViewList[i].spSelect, itemDataViewList[i].isSelect);
                UtilComponent.SetActive(itemDataViewList[i].spShadow, !itemDataViewList[i].isSelect);
            }
        }
        // The full-screen shadow and the Done collider are opposite states: with a selection the
        // shadow hides and Done becomes pressable.
        UtilComponent.SetActive(spShadow, !isItemSelect);
        UtilComponent.SetBoxCollider(doneButtonCollider, isItemSelect);
    }

    /// <summary>
    /// 決定
    /// </summary>
    public void OnDone() {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // The modal is asked to hide before the callback runs, so the callback acts after the
        // close has started.
        this.HideModal();
        cureItemModalDispOpt.selectItemCallback.Invoke(selectItemId);
    }
}
