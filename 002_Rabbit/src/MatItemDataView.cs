/// <summary>
/// アイテムデータ参照するフォーマットに変形した素材表示ビュー

/// </summary>
public class MatItemDataView : BaseDataView
{
    /// <summary>
    /// True when fewer are held than needed. Both Init methods set it, with an equal count counting
    /// as enough.
    /// </summary>
    public bool               shortFlg;

    public GameImageView      itemImageView;
    public UILabel            labelName;
    public UILabel            lblUserHave;
    public UILabel            labelQuantity;
    public UILabel            lblNeedCount;
    public ButtonComponent    buttonComponent;
    public UISprite           spriteFrame;
    public UISprite           spriteMiddleBar;
    public UnityEngine.GameObject objLine;

    private int     itemId;
    private string  itemName;
    private string  itemQuantity;
    /// <summary>
    /// Only InitOverlimitMat sets this; InitArousal leaves it unchanged, so lblNeedCount shows the
    /// previous value.
    /// </summary>
    private int     needCount;

    /// <summary>
    /// 過剰進化素材を送る時に使用する表示の初期化
    /// </summary>
    public void InitOverlimitMat( ItemApiData itemApiData , int haveCount )
    {
        this.itemId = itemApiData.itemId;
        this.itemName = itemApiData.itemName;
        this.needCount = itemApiData.itemQuantity;

        UtilComponent.SetLabel(this.lblUserHave, MST_MESSAGE.ITEM.USER_HAVE_COUNT);

        // For example, with 5 needed and 3 held, the lack format gets 3 and 2 (the shortfall).
        // With 8 held, the down format gets 8 and 3 (what remains after use).
        if( haveCount < itemApiData.itemQuantity )
        {
            this.shortFlg = true;
            this.itemQuantity = string.Format(MST_MESSAGE.ITEM.QUANTITY_LACK_FORMAT,
                                              haveCount,
                                              (itemApiData.itemQuantity - haveCount));
        }
        else
        {
            this.shortFlg = false; 
            this.itemQuantity = string.Format(MST_MESSAGE.ITEM.QUANTITY_DOWN_FORMAT,
                                              haveCount,
                                              (haveCount-itemApiData.itemQuantity));
        }

        SetMatInfo();
    }

    /// <summary>
    /// 限界突破素材を送る時に使用する表示の初期化
    /// </summary>
    public void InitArousal( AppData appData )
    {
        // Values are cast straight from the AppData keys. The quantity format receives need_count
        // first and then have_count.
        this.itemId = (int)appData["item_id"];
        this.itemName = (string)appData["name"];
        this.itemQuantity = string.Format(MST_MESSAGE.ITEM.AROUSAL_ITEM_QUANTITY,
                                          ((int)appData["need_count"]),
                                          ((int)appData["have_count"]));
                  
        this.shortFlg = (((int)appData["have_count"] >= (int)appData["need_count"])) ? false : true;

        if (shortFlg)
        {
            // The colour is only changed in the short case, and nothing here sets it back.
            labelQuantity.color = Util.ConvertColor(255,0,0,255);
        }

        SetMatInfo();
    }

    private void SetMatInfo()
    {
        // Image loading is skipped when no image view is assigned. lblNeedCount always shows "×  "
        // followed by needCount.
        if (this.itemImageView != null)
        {
            this.itemImageView.LoadItemImage(this.itemId);
        }

        UtilComponent.SetLabel(this.labelName, this.itemName);
        UtilComponent.SetLabel(this.labelQuantity, this.itemQuantity);
        UtilComponent.SetLabel(this.lblNeedCount, string.Format("×  {0}",this.needCount));
    }
}
