/*
 * Draws the set gacha button. The base button setup runs first, so the set execute label and the
 * set back and dent materials are the last values applied.
 */
using UnityEngine;

public class GachaSetButtonDataView : GachaBaseButtonDataView
{
    [SerializeField]
    private Material _setBackMaterial;
    [SerializeField]
    private Material _setDentMaterial;

    protected override void CreateGachaButton(BaseGachaData data, APP_DEFINE.GACHA.GACHA_STATUS status)
    {
        base.CreateGachaButton(data, status);
        UtilComponent.SetLabel(lblGacheExcute, MST_MESSAGE.GACHA.SET_GACHA_EXECUTE);
        UtilComponent.SetTexture(btnBack, _setBackMaterial);
        UtilComponent.SetTexture(btnDent, _setDentMaterial);
    }
}
