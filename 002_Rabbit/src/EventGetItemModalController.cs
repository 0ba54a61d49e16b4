/*
 * Prep copies the event id, the goods map and the skill rate from the display option. On appear,
 * the controller loads the event's background and button images and clones the goods template once
 * per goods entry. It then lays the clones out and shows the skill bonus line only when the rate
 * is above zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class EventGetItemModalController : ModalController
{
    public UIGrid goodsParent;
    public GameImageView modalBackImage;
    public GameImageView modalButtonImage;
    public GameObject objGetPtByEventSkillRoot;
    public UILabel lblGetPtByEventSkill;

    protected int eventId;
    protected int ptRateEventSkill;
    /// <summary>
    /// A rate above zero is the only condition for showing the skill bonus line.
    /// </summary>
    protected bool isUsedEventSkill { get { return ptRateEventSkill > 0; } }
    protected IDictionary<int, int> goodsList = new Dictionary<int, int>();
    public string strFormatGetPtByEventSkill = "特効効果で獲得量{0}%アップ！";
    public GameObject objBaseGoods;

    /// <summary>
    /// Read from prefabDispOpt, not modalDispOpt.
    /// </summary>
    public EventGetItemModalDisplayOption medleyDispOpt
    {
        get
        {
            return prefabDispOpt as EventGetItemModalDisplayOption;
        }
    }

    protected override void ViewActionPrep()
    {
        eventId = medleyDispOpt.eventId;
        goodsList = medleyDispOpt.goodsList;
        ptRateEventSkill = medleyDispOpt.ptRateEventSkill;

        ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        if (modalBackImage != null)
        {
            // Each IMAGE_PATHS entry is a format string that takes the event id.
            modalBackImage.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RESULT_GET_ITEM_MODAL_BG], eventId));
        }

        if (modalButtonImage != null)
        {
            modalButtonImage.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.NORMAL_BUTTON_BG], eventId));
        }

        foreach (var item in goodsList)
        {
            // Each clone is named after its goods key and receives the key and value as its goods
            // info.
            var goods = UtilComponent.CopyGameObject(objBaseGoods, goodsParent.transform, true, item.Key.ToString());
            var goodsDataView = goods.GetComponent<EventResultGoodsDataView>();

            goodsDataView.SetGoodsInfo(item.Key, item.Value);
            goodsDataView.ViewWillApper();
        }

        // Repositioned once, after all clones exist.
        goodsParent.Reposition();

        UtilComponent.SetActive(objGetPtByEventSkillRoot, isUsedEventSkill);
        // The label is set even when its root stays hidden. Example: a rate of 20 gives
        // "特効効果で獲得量20%アップ！".
        UtilComponent.SetLabel(lblGetPtByEventSkill, string.Format(strFormatGetPtByEventSkill, ptRateEventSkill));                     

        base.ViewActionWillApper();
    }
}
