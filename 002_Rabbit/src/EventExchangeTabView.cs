/*
 * Tab header for the exchange screen: sets its name label and shows or hides its clear icon.
 */
using UnityEngine;

public class EventExchangeTabView : MonoBehaviour {

    [SerializeField]
    UILabel lblTabName;
    [SerializeField]
    GameObject clearIcon;

    public void SetName(string name)
    {
        UtilComponent.SetLabel(lblTabName, name);
    }

    public void SetClearIcon(bool isActibe)
    {
        UtilComponent.SetActive(clearIcon, isActibe);
    }
}
