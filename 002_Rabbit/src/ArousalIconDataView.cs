/*
 * Shows one over-limit icon slot. The sprite comes from the character's main attribute id, or from
 * a fixed id for UR-or-above characters, and one name is applied to all four sprites. isOn then
 * picks between the lit icon and the unlit back. BaseCharaDetailDataView creates one of these per
 * slot and calls SetSprite with the slot's state.
 */
using UnityEngine;

public class ArousalIconDataView : BaseDataView
{

    #region 必須変数
    [SerializeField]
    public GameObject back;
    [SerializeField]
    public GameObject icon;
    [SerializeField]
    public Animator anim;
    [SerializeField]
    public UISprite spBack;
    [SerializeField]
    public UISprite spFrontBack;
    [SerializeField]
    public UISprite spFront;
    [SerializeField]
    public UISprite spFrontScale;
    #endregion

    /// <summary>
    /// Sprite id used in place of the attribute id whenever the character's rarity is UR or above.
    /// </summary>
    private const int UR_AROUSAL_ICON_ID = 4;

    public void SetSprite(MstCharaData mstCharaData, bool isOn, bool isMaxArousalCountOver = false)
    {
        var attrId = mstCharaData.mainAttributeId;
        if (mstCharaData.isRarityOverUR)
        {
            attrId = UR_AROUSAL_ICON_ID;
        }

        // All four sprites get the same name. For a UR character, the format is filled with 4
        // whatever the character's attribute is.
        UtilComponent.SetSprite(spBack, string.Format(APP_DEFINE.CARD.ICON_AROUSAL_NAME, attrId));
        UtilComponent.SetSprite(spFrontBack, string.Format(APP_DEFINE.CARD.ICON_AROUSAL_NAME, attrId));
        UtilComponent.SetSprite(spFront, string.Format(APP_DEFINE.CARD.ICON_AROUSAL_NAME, attrId));
        UtilComponent.SetSprite(spFrontScale, string.Format(APP_DEFINE.CARD.ICON_AROUSAL_NAME, attrId));
        if (isOn)
        {
            UtilComponent.SetActive(back, false);
            UtilComponent.SetActive(icon, true);
        }
        else
        {
            UtilComponent.SetActive(back, true);
            UtilComponent.SetActive(icon, false);

            // Only unlit slots can be marked this way. BaseCharaDetailDataView passes true for
            // slots numbered above the style's maximum count, so those slots get a recolored back.
            if (isMaxArousalCountOver)
            {
                spBack.color = Util.ConvertColor(0, 0, 0, 24);
            }
        }
    }


    public void NormalStamp()
    {
    }

    public void LastStmp()
    {
    }


}
