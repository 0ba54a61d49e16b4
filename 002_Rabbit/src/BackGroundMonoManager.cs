/*
 * Switches the background texture between a day material and a night material by the hour of the
 * app clock, toggles the dot sheet, and shows or hides the whole background root.
 */
using UnityEngine;

public class BackGroundMonoManager : ContentsBehaviour
{
    public UICamera displayCamera;
    public GameObject bgParent;

    [SerializeField] UISprite spDotSheet;
    [SerializeField] UITexture texBackground;
    [SerializeField] APP_DEFINE.BG_TYPE nowBgType;

    [SerializeField] Material[] backMaterials = new Material[2];

    public void SetBackground(bool activeDot)
    {
        // The material stays as it is until the app clock has been set; the dot sheet is still
        // toggled either way.
        if(AppDateTime.isAppDateTimeSetted && texBackground != null)
        {
            int h = int.Parse(AppDateTime.Now.ToString("%H"));
            //  6 <= h < 18 昼
            //  18 <= h < 6 夜
            if((6 <= h) && (h < 18))
            {
                texBackground.material = backMaterials[0];
            }
            else
            {
                texBackground.material = backMaterials[1];
            }
        }

        UtilComponent.SetActive(spDotSheet, activeDot);
    }

    public void Display(bool isDisplay)
    {
        UtilComponent.SetActive(bgParent, isDisplay);
    }
}
