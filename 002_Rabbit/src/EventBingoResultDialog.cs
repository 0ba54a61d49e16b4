/*
 * Shows the items earned in a bingo event result. Each entry of goodsList becomes a copied goods
 * row with its tap-reward bonus and skill rates. A boost badge appears when the cost ratio exceeds
 * one. SetData reads arguments 1 to 3 and the event skill rate, then lets the base SetData handle
 * the rest. ViewActionWillApper loads the event images, builds the rows, and calls the base last.
 */
using System.Collections.Generic;
using UnityEngine;

public class EventBingoResultDialog : EventDialogController
{
    // 商品がはいるgrid
    public UIGrid goodsParent;
    // 背景
    public GameImageView modalBackImage;
    // 閉じるボタンの背景
    public GameImageView modalButtonImage;

    public GameObject objBaseGoods;

    // 曲ブースト表示
    public GameObject boostIcon;
    // 曲ブースト
    public UILabel boostRatioLabel;

    // 獲得量上昇スキルの%
    protected int ptRateEventSkill;
    protected int costRatio;

    /// <summary>
    /// 獲得できた商品
    /// 獲得できた数を左に表示する（タップ報酬を除いたもの）
    /// </summary>
    protected IDictionary<int, int> goodsList = new Dictionary<int, int>();
    /// <summary>
    /// 獲得できたタップ報酬
    /// 左側以内の商品に上乗せした数を表示する。(右側を獲得できた個数を左側に足して表示）left＋rigte＝05 というように
    /// </summary>
    protected IDictionary<int, int> addGoodsList = new Dictionary<int, int>();

    #region implemented abstract members of BaseDialogController
    public override string PrefabName
    {
        get
        {
            return "EventBingoResultItemDialog";
        }
    }
    public override DialogController SetData(params object[] args)
    {
        // Argument 0 is handled by the base SetData.
        goodsList = GetArgs<IDictionary<int, int>>(1, args);
        addGoodsList = GetArgs<IDictionary<int,int>>(2, args);
        costRatio = GetArgs<int>(3, args);
        // When the count-up skill is absent, ptRateEventSkill keeps its prior value, which is 0 on
        // a fresh instance.
        if (MusicInterface.Instance.eventSkillEffectValues.ContainsKey(APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP))
        {
            ptRateEventSkill = MusicInterface.Instance.eventSkillEffectValues[APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP];
        }
        return base.SetData(args);
    }

    protected override void ViewActionWillApper()
    {

        if (modalBackImage != null)
        {
            modalBackImage.LoadImageName(
                string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.RESULT_GET_ITEM_MODAL_BG], this.eventId));
        }
        if (modalButtonImage != null)
        {
            modalButtonImage.LoadImageName(
                string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.NORMAL_BUTTON_BG], this.eventId));
        }

        foreach(KeyValuePair<int,int> item in this.goodsList){

            // Each row is a copy of objBaseGoods named by item id.
            var obj = UtilComponent.CopyGameObject(this.objBaseGoods, this.goodsParent.transform, true, item.Key.ToString());
            var goodsView = obj.GetComponent<EventResultGoodsDataView>();
            // Items found only in addGoodsList get no row, and a missing bonus counts as 0.
            var addGoodsCount = this.addGoodsList.ContainsKey(item.Key) ? this.addGoodsList[item.Key] : 0;
            var itemCount = item.Value;
            var itemRateSkill = MusicInterface.Instance.targetEventItemSkillValues.ContainsKey(item.Key) ? MusicInterface.Instance.targetEventItemSkillValues[item.Key] : 0;
            // The rate passed is the event-wide skill rate plus the item-specific rate; for
            // example, 10 and 5 give 15.
            goodsView.SetGoodsInfo(item.Key, itemCount, addGoodsCount, this.ptRateEventSkill + itemRateSkill);
            goodsView.ViewWillApper();

        }
        // Repositions once after all rows exist, so the grid lays them out together.
        this.goodsParent.Reposition();

        // A ratio of 2 shows the badge with 2 formatted into the label; a ratio of 0 or 1 hides
        // it.
        if(this.costRatio > 1) {
            UtilComponent.SetActive(this.boostIcon, true);
            this.boostRatioLabel.SetLabel(string.Format(MST_MESSAGE.LIVE.LIVE_RATIO, this.costRatio));
        } else {
            UtilComponent.SetActive(this.boostIcon, false);
        }

        this.lblTitle.SetLabel(MST_MESSAGE.EVENT.EVENT_ITEM_GET);

        base.ViewActionWillApper();
    }
    #endregion
}
