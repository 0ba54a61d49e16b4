/*
 * Debug modal for granting event items. It fills a popup with one event per event type, and on
 * confirm sends the chosen event id and a positive count to test/event/index, closing itself once
 * the request succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

public class DebugGiftEventItemModalController : ModalController {

    public UIInput textInput;
    public UILabel itemCount;

    public UILabel lblSelectEvent;

    public UIPopupList popUpList;

    IDictionary<string, MstEventData> eventData = new Dictionary<string, MstEventData>();

    string presetString = "イベント";

	protected override void ViewActionPrep () {

        // Events are walked newest openDate first. Each is added, then removed again if an event
        // already kept has the same eventType and another id, so only the newest of each type
        // stays: of two TOUR events, the newer is kept. Titles are the keys, so Add throws if two
        // events share one.
        foreach (var item in Cache.mst.mstEventData.OrderByDescending(a => a.Value.openDate))
        {
            eventData.Add(item.Value.title, item.Value);
            foreach (var lastData in eventData)
            {
                if (item.Value.eventType == lastData.Value.eventType && item.Value.eventId != lastData.Value.eventId)
                {
                    eventData.Remove(item.Value.title);
                    break;
                }
            }
        }

        UtilComponent.SetLabel(lblSelectEvent, this.presetString);

        popUpList.items.Clear();
        foreach (var data in eventData.Keys)
        {
            popUpList.items.Add(data);
        }

        ViewPreped();
	}

    public void OnGiftEventPoint()
    {
        int inputCount;
        // Needs a positive integer and a label no longer showing presetString, which marks that no
        // event is chosen; otherwise the hint modal below is shown.
        if (int.TryParse(textInput.value, out inputCount) && inputCount > 0 && lblSelectEvent.text != presetString){
            
            IDictionary<System.Object, System.Object> changeDictionary = new Dictionary<System.Object, System.Object>();
            changeDictionary.Add("event_id", eventData [lblSelectEvent.text].eventId);
            changeDictionary.Add ("item_count", int.Parse(textInput.label.text));
            ApiAccess apiAccess = new ApiAccess("test/event/index", changeDictionary, ApiSuccessGiftEventItem);
            AppMgrs.access.AccessSet (apiAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);
            return;
        }

        ModalDisplayOption messageModalDispOpt = new ModalDisplayOption (PREFAB_PATH.MODAL.MESSAGE_MODAL, false);
        messageModalDispOpt.option ["message"] = "付与したいアイテム数を\n入力してください！";
        AppMgrs.scene.ShowModal(messageModalDispOpt, false, true);
    }

    void ApiSuccessGiftEventItem (Access access, AppData resultData)
    {
        this.HideModal (null, false);
    }
}
