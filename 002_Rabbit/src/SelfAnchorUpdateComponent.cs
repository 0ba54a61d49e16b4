/*
 * Reruns NGUI anchor updates on request, for one widget and for a list of widgets.
 */
using UnityEngine;
using System.Collections.Generic;

public class SelfAnchorUpdateComponent : ContentsBehaviour {

    public UIWidget uiWidegt = null;
    public List<UIWidget> uiWidegtList;


    public void UpdateAllAnchor() {
        if(uiWidegt != null) {
            uiWidegt.UpdateAnchors();
        }

        // Null entries are skipped, so removed widgets can stay in the list.
        foreach(var wght in uiWidegtList) {
            if(wght != null) {
                wght.UpdateAnchors();
            }
        }
    }

    public void UpdateIndexAnchor(int index) {

        // An index at or past the list's count is ignored.
        if(uiWidegtList.Count <= index) {
            return;
        }

        uiWidegtList[index].UpdateAnchors();
    }
}
