/*
 * Row that shows an event type name; OnCheckBox passes the label's current text, not the Init
 * argument, to the stored callback.
 */
using System;
using UnityEngine;

public class DebugEventCategoryDataView : BaseDataView
{
    public UILabel lblEventCategoryLabel;

    System.Action<string> callback;

    public void Init (string eventType, System.Action<string> callback = null)
    {
        this.callback = callback;
        UtilComponent.SetLabel (lblEventCategoryLabel, eventType);
    }

    public void OnCheckBox()
    {
        callback(this.lblEventCategoryLabel.text);
    }
}
