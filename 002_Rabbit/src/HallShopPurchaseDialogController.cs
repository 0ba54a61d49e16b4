/*
 * Confirms a hall shop purchase. SetData shows the gold or SP icon according to the price type in
 * args[0], and prep sets the notice text. On appear, the message font shrinks until the shown icon
 * no longer starts left of the message area.
 */
using UnityEngine;

public class HallShopPurchaseDialogController : BaseDialogController
{
    [Space] [SerializeField] private UILabel lblNotice = default;
    [SerializeField] private UISprite sprGold = default;
    [SerializeField] private UISprite sprSp = default;

    // 文字列が長すぎたとき、収まるように縮小する基準となるスプライト
    [SerializeField]
    private UISprite messageArea = default;
    
    public override string Path { get { return "Prefabs/Dialog/Hall/HallShopPurchaseDialog"; } }
    
    public override DialogController SetData(params object[] args)
    {
        // Both icons are hidden first so only the one matching the case shows; any other price
        // type leaves both hidden.
        UtilComponent.SetActive(sprGold, false);
        UtilComponent.SetActive(sprSp, false);
        switch ((Rabbit.Model.Hall.PriceItemType)this.GetArgs<int>(0, args))
        {
            case Rabbit.Model.Hall.PriceItemType.GOLD:
                UtilComponent.SetActive(sprGold, true);
                break;
            case Rabbit.Model.Hall.PriceItemType.SP:
                UtilComponent.SetActive(sprSp, true);
                break;
        }
        return this;
    }
    
    protected override void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblNotice, MST_MESSAGE.HALL.HALL_CHECK_MESSAGE);

        ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        base.ViewActionWillApper();

        UISprite targetSprite = null;
        
        // isActiveAndEnabled reflects the SetActive calls made in SetData.
        if (sprGold.isActiveAndEnabled) { targetSprite = sprGold; }
        else if(sprSp.isActiveAndEnabled) { targetSprite = sprSp; }

        lblMessage.Update();
        targetSprite.Update();

        // Compares the bottom-left world corners. Each pass lowers the font by one point and
        // refreshes the label and the icon, including anchors, so the next comparison uses the new
        // layout.
        while (targetSprite.worldCorners[0].x < messageArea.worldCorners[0].x)
        {
            lblMessage.fontSize -= 1;
            lblMessage.Update();
            lblMessage.UpdateAnchors();
            targetSprite.Update();
            targetSprite.UpdateAnchors();
        }

    }
}
