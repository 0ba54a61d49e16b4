/*
 * Shows one reward entry as an icon, a name label and a quantity label. SetItemData resets which
 * views are visible, then chooses per drop type where the name comes from (master cache or message
 * constant) and which image to load. For characters it can instead build and fill a CharaDataView.
 * After that it rescales the icon to pixel-perfect, writes both labels through optional format
 * strings and repositions an optional table. Icon animator flags are set in Awake and again in
 * InitGetIconAnim.
 */
using UnityEngine;

public class ItemDataComponent : ContentsBehaviour
{
    public UILabel lblItemName;
    public UILabel lblItemQuantity;
    public string nameFormat = "{0}";
    public string quantityFormat = "{0}";
    public bool displayNameUnit = false;
    public bool displayQuantityUnit = false;
    public string itemName { get; private set; }
    public GameImageView ImageView = null;
    public GameImageView charaImageView;
    public APP_DEFINE.FILE.IMAGE_TYPE charaImageType = APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S;

    //icon animation
    public Animator iconAnimator = null;
    /// <summary>
    /// Holds the flags pushed to iconAnimator under boolActiveKey and boolFirstKey.
    /// </summary>
    protected bool isActive = false;
    protected bool isFirst = false; //初回取得キャラ
    public string boolActiveKey = "isActive";   //名称を変更されている可能性があるのでパブリック
    public string boolFirstKey = "isFirst";   //名称を変更されている可能性があるのでパブリック

    public bool isForcePicelPerfect = true; // 強制的に固定する

    // Use this for initialization
    public override void Awake()
    {
        base.Awake();
        if (iconAnimator)
        {
            iconAnimator.SetBool(boolActiveKey, isActive);
            iconAnimator.SetBool(boolFirstKey, isActive);   // （CLIENT-6596）毎回「初回」表示はさせないため、「初回」表示フラグはアクティブと同じとする
        }
        // With no separate character view assigned, characters share ImageView, and the show/hide
        // swap in the character branch is then skipped.
        if (charaImageView == null) charaImageView = ImageView;
    }

    /// <summary>
    /// When true, character drops show a full CharaDataView instead of an icon.
    /// </summary>
    public bool isLoadCharaDataView = false;
    public Transform loadCharaParent = null;
    public CharaDataView charaDataView;

    // ガチャ結果一覧表示を除いた場合、ここは必ずSetGachaDataを呼び出す必要がある
    private BaseGachaData gachaData;
    /// <summary>
    /// Stored only to supply multipleCount as argument {1} of quantityFormat.
    /// </summary>
    public void SetGachaData(BaseGachaData gachaData)
    {
        this.gachaData = gachaData;
    }

    public UITable table = null;

    public void SetItemData(ItemApiData itemData)
    {
        SetItemData(itemData.dropType, itemData.itemId, itemData.itemQuantity);
    }
    /// <summary>
    /// The starting visibility is set so each case below only changes what differs. When
    /// charaImageView and ImageView are the same object, it ends up active because the second call
    /// wins. A drop type with no case leaves itemName empty and only the shared steps after the
    /// switch run.
    /// </summary>
    public void SetItemData(APP_DEFINE.DROP_TYPE itemType, int itemId, int itemQuantity)
    {
        itemName = string.Empty;
        SetActive(charaImageView, false);
        SetActive(ImageView, true);
        SetActive(charaDataView, false);
        switch (itemType)
        {
            case APP_DEFINE.DROP_TYPE.CHARA:
            case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
                //キャラ取得
                bool isSecret = itemType == APP_DEFINE.DROP_TYPE.SECRET_CHARA ? true : false;
                MstCharaData charaData = Cache.mst.chara[itemId];
                itemName = charaData.name;

                // The view is created once under loadCharaParent (this transform if unset) and
                // reused on later calls, and both image views are hidden while it is shown.
                if(isLoadCharaDataView) {
                    if(loadCharaParent == null) {
                        loadCharaParent = transform;
                    }
                    if(charaDataView == null) {
                        charaDataView = CharaDataView.Load<CharaDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, loadCharaParent);
                    }
                    SetActive(charaDataView, true);
                    ViewCharaData viewCharaData = new ViewCharaData(charaData, isSecret);
                    charaDataView.Init(viewCharaData);
                    charaDataView.SetInfoLabel(APP_DEFINE.SORT.CARD_SORT_TYPE.LEVEL, false);
                    charaDataView.isDisplayCharaDetail = false;
                    charaDataView.ViewWillApper();

                    SetActive(ImageView, false);
                    SetActive(charaImageView, false);
                } else {
                    // With no charaImageView the character gets no image load, and ImageView stays
                    // active from the reset above.
                    if(charaImageView != null) {
                        charaImageView.imageType = charaImageType;
                        charaImageView.LoadCharaImage(itemId, isSecret);
                        if (ImageView != charaImageView)
                        {
                            SetActive(ImageView, false);
                            SetActive(charaImageView, true);
                        }
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.ITEM:
                //アイテム取得
                {
                    MstItemData data = Cache.mst.item[itemId];
                    itemName = data.name;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_S;
                        ImageView.LoadItemImage(itemId);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.AROUSAL_ITEM:
                //覚醒アイテム（限界突破用アイテム）
                {
                    // Arousal items follow the same pattern as ordinary items but with their own
                    // master table and image type.
                    MstArousalItemData data = Cache.mst.arousalItem[itemId];
                    itemName = data.name;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL;
                        ImageView.LoadItemImage(itemId);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.GACHA_PT:
                {//ガチャポイント
                    // Currency-like drops have no master row: the name is a message constant and
                    // the image is the fixed file name registered for the image type in
                    // FORMAT_IMAGE_NAMES.
                    itemName = MST_MESSAGE.ITEM.GACHA_PT_NAME;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_PT;
                        ImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ImageView.imageType], false);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.PAID_COIN:
            case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
                //メロディスター
                {
                    itemName = MST_MESSAGE.ITEM.MELODY_STAR_NAME;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MELODYSTAR;
                        ImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ImageView.imageType], false);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.GAME_COIN:
                {//MelodyCoin
                    itemName = MST_MESSAGE.ITEM.GAME_COIN;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GAME_COIN;
                        ImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ImageView.imageType], false);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.GACHA_TICKET:
                {//ガチャチケット
                    itemName = MST_MESSAGE.ITEM.GACHA_TICKET;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_TICKET;
                        ImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ImageView.imageType], false);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.EVENT_POINT:
                {//イベントポイント
                    itemName = MST_MESSAGE.ITEM.EVENT_POINT;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_EVENT_POINT;
                        ImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ImageView.imageType], false);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.EVENT_CONSUME_POINT:
                //イベントコンシュームポイント
                {
                    // For this type itemId is used as an event id: the name comes from the event
                    // master, and the same id selects the image.
                    MstEventData data = Cache.mst.mstEventData[itemId];
                    itemName = data.getEventItemText;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_EVENT_CONSUME_POINT;
                        ImageView.LoadItemImage(itemId);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
                //イベントアイテム
                {
                    MstEventItemData data = Cache.mst.eventItem[itemId];
                    itemName = data.title;
                    if (ImageView != null)
                    {
                        // The image comes from the URL in the event-item master, and
                        // ImageView.imageType is left as it was.
                        ImageView.LoadImageName(data.imageUrl, false);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.ASSIST_ITEM:
                //アシストアイテム
                {
                    MstAssistItemData data = Cache.mst.assistItem[itemId];
                    itemName = data.name;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_TYPE;
                        // The icon is chosen by the assist item's itemType, not its id, so assist
                        // items of one type share an icon.
                        ImageView.LoadItemImage(data.itemType);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.SCOUT_POINT:
                //スカウトポイント
                {
                    itemName = MST_MESSAGE.ITEM.SCOUT_POINT;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_POINT_ICON;
                        ImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ImageView.imageType], false);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.HALL_COIN:
                {
                    itemName = MST_MESSAGE.ITEM.HALL_COIN;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_HALL_COIN;
                        ImageView.LoadImageName(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[ImageView.imageType], false);
                    }
                }
                break;
            case APP_DEFINE.DROP_TYPE.PUDDING_ITEM:
                {
                    MstPuddingItemData data = Cache.mst.puddingItem[itemId];
                    itemName = data.Name;
                    if (ImageView != null)
                    {
                        ImageView.imageType = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_PUDDING;
                        ImageView.LoadItemImage(itemId);
                    }
                }
                break;
        }
        // Runs before the labels are set and after the image load for this drop has been
        // requested.
        SetPicelPerfect();

        SetItemName(itemName);
        SetItemQuanitity(itemType, itemId, itemQuantity);
        if (table != null)
        {
            table.Reposition();
        }
    }

    protected void SetItemName(string itemName)
    {
        if (displayNameUnit)
        {
            // Example: with nameFormat "[{0}]" a name "Gem" is shown as "[Gem]".
            SetLabel(lblItemName, string.Format(nameFormat, itemName));
        }
        else
        {
            SetLabel(lblItemName, itemName);
        }
    }

    protected void SetItemQuanitity(APP_DEFINE.DROP_TYPE itemType, int itemId, int itemQuantity)
    {
        string itemNameStr = string.Empty;
        if (itemType == APP_DEFINE.DROP_TYPE.EVENT_ITEM)
        {
            MstEventItemData data = Cache.mst.eventItem[itemId];
            // Event items append the master's readName directly to the count, e.g. 3 and "pcs"
            // give "3pcs"; every other type uses its entry in DROP_UNIT_FORMAT.
            itemNameStr = string.Format("{0}{1}", itemQuantity, data.readName);
        }
        else
        {
            itemNameStr = string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[itemType], itemQuantity);
        }

        if (displayQuantityUnit)
        {
            // With gacha data, {1} of quantityFormat is the gacha multipleCount, e.g. "{0} x{1}"
            // with "3pcs" and 10 gives "3pcs x10".
            if (gachaData != null)
            {
                SetLabel(lblItemQuantity, string.Format(quantityFormat, itemNameStr, gachaData.multipleCount));
            }
            else
            {
                SetLabel(lblItemQuantity, string.Format(quantityFormat, itemNameStr));
            }
        }
        else
        {
            SetLabel(lblItemQuantity, itemNameStr);
        }
    }

    protected virtual void SetPicelPerfect()
    {
        if (isForcePicelPerfect && ImageView != null && ImageView.texture != null)
        {
            // MakePixelPerfect resets the widget to its texture size, and the transform scale is
            // then multiplied by the old/new height ratio; e.g. a height of 100 becoming 200
            // halves the scale, so the drawn height matches the old one.
            Vector2 beforeSize = ImageView.texture.localSize;
            ImageView.texture.MakePixelPerfect();
            Vector2 afterSize = ImageView.texture.localSize;
            float beforeY = beforeSize.y / afterSize.y;
            Vector3 scale = ImageView.texture.transform.localScale;
            ImageView.texture.transform.localScale = scale * beforeY;
        }
    }

    /// <summary>
    /// Unlike Awake, which passes isActive for both flags, this sets the "first" flag from its own
    /// argument.
    /// </summary>
    public virtual void InitGetIconAnim(bool isActive, bool isFirst)
    {
        this.isActive = isActive;
        this.isFirst = isFirst;
        if (iconAnimator)
        {
            iconAnimator.SetBool(boolActiveKey, this.isActive);
            iconAnimator.SetBool(boolFirstKey, this.isFirst);
        }
    }
}
