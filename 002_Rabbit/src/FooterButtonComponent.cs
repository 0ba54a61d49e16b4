/*
 * Footer button that shows its name label only when the manual screen width exceeds 1000, then
 * re-anchors its icon sprite.
 */
using UnityEngine;

public class FooterButtonComponent : ButtonAnimationComponent
{
    [Header("--Footer--")]
    public GameObject objButtonName;
    public UISprite spIcon;

    public void Start()
    {
        SetFooterButton();
    }

    public void SetFooterButton()
    {
        var isVisibleName = AppMgrs.screen.ManualSize.x > 1000f;
        UtilComponent.SetActive(objButtonName, isVisibleName);
        if (spIcon != null)
        {
            spIcon.UpdateAnchors();
        }
    }
}
