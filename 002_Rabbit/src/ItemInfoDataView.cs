/*
 * Shows a single reward or item from its drop type and id. SetItemLabel resets the image views,
 * then SetItemName, SetItemImage and SetItemQuanitity fill the name, icon and quantity from
 * Cache.mst master data and message constants; after that it resizes the texture and repositions
 * the table. Character drops either spawn a CharaDataView or load into charaImageView, while other
 * drops load into ImageView by image type and id or by file name. displayType chooses between
 * full, icon and thumbnail art for some drop types. The icon animator's two bool parameters are
 * driven from isActive and isFirst.
 */
using UnityEngine;

public class ItemInfoDataView : BaseDataView
{
    /// <summary>
    /// Only HOME_CUSTOM_BG and STILL read this value; every other drop type loads the same image
    /// whatever it is set to.
    /// </summary>
    enum DISPLAY_TYPE
    {
        REAL = 1,
        ICON = 2,
        THUMBNAIL = 3
    }

    [SerializeField] DISPLAY_TYPE displayType = DISPLAY_TYPE.ICON;

    public UILabel ItemName;
    // アイテム名ラベル（カテゴリIDプレフィックス有）
    public UILabel lblCategoryItemName;

    public UILabel ItemQuantity;
    /// <summary>
    /// When true, the number is first put into the per-drop-type unit format before quantityFormat
    /// wraps it.
    /// </summary>
    public bool displayQuantityUnit;
    /// <summary>
    /// Wraps the final quantity text; for example "x{0}" with 3 gives "x3".
    /// </summary>
    public string quantityFormat = "{0}";

    public UISprite checkFlg;

    public GameImageView ImageView;
    public GameImageView charaImageView;
    /// <summary>
    /// Image type used when a character loads into charaImageView instead of a CharaDataView.
    /// </summary>
    public APP_DEFINE.FILE.IMAGE_TYPE charaImageType = APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S;

    public CharaDataView charaDataView;

    public Animator iconAnimator;

    public Transform loadCharaParent;

    public UITable table;

    protected bool isActive;

    protected bool isFirst;

    /// <summary>
    /// Animator parameter names that InitGetIconAnim and Awake write to.
    /// </summary>
    public string boolActiveKey = "isActive";

    public string boolFirstKey = "isFirst";

    /// <summary>
    /// When true, character drops get a full CharaDataView; when false, only an image in
    /// charaImageView.
    /// </summary>
    public bool isLoadCharaDataView = true;

    /// <summary>
    /// Gates the rescale in SetPixelPerfect.
    /// </summary>
    public bool isForcePicelPerfect = true;

    /// <summary>
    /// Seeds both animator parameters from isActive.
    /// </summary>
    public override void Awake()
    {
        if (iconAnimator)
        {
            iconAnimator.SetBool(boolActiveKey, isActive);
            iconAnimator.SetBool(boolFirstKey, isActive);
        }
    }

    /// <summary>
    /// A size is applied only when both width and height are given, and doing so turns off
    /// fit-to-size; otherwise the view keeps its current sizing.
    /// </summary>
    public void SetItemImage(string imageName, int? width, int? height)
    {
        if (width != null && height != null)
        {
            ImageView.isFitSize = false;
            ImageView.texture.width = width.Value;
            ImageView.texture.height = height.Value;
        }

        UtilComponent.SetActive(this.charaImageView, false);
        UtilComponent.SetActive(this.ImageView, true);
        LoadImage(imageName);
    }

    /// <summary>
    /// Forwards the drop type, id and quantity from the API data to the full overload.
    /// </summary>
    public void SetItemLabel(ItemApiData itemData, int isGift = 0)
    {
        SetItemLabel(itemData.dropType, itemData.itemId, itemData.itemQuantity, isGift);
    }

    /// <summary>
    /// Without a separate charaImageView, ImageView stands in for it, so character images load into
    /// the same view. LoadCharaImage then skips its visibility swap because both fields point to
    /// one object.
    /// </summary>
    public void SetItemLabel(APP_DEFINE.DROP_TYPE itemType, int itemId, int itemQuantity, int isGift = 0)
    {
        if (charaImageView == null)
        {
            charaImageView = ImageView;
        }

        // All views are reset first; LoadCharaImage may later hide ImageView and show a character
        // view instead.
        UtilComponent.SetActive(this.charaImageView, false);
        UtilComponent.SetActive(this.charaDataView, false);
        UtilComponent.SetActive(this.ImageView, true);
        // Only an isGift of 1 shows the check sprite; any other value hides it.
        UtilComponent.SetActive(this.checkFlg, isGift == 1 ? true : false);

        SetItemName(itemType, itemId);
        SetItemImage(itemType, itemId);

        SetItemQuanitity(itemType, itemQuantity);

        // Runs after the name, image and quantity are set, so the resize and the table layout see
        // the new contents.
        SetPixelPerfect();

        if (table != null)
        {
            table.Reposition();
        }
    }

    /// <summary>
    /// Stores both flags and pushes them to the animator when one is assigned; Awake reads the
    /// stored isActive.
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

    /// <summary>
    /// With units on, the per-type unit format is used, swapped for the mission format on the daily
    /// mission top panel, then wrapped in quantityFormat. itemType needs an entry in each table
    /// that is read.
    /// </summary>
    public void SetItemQuanitity(APP_DEFINE.DROP_TYPE itemType, int itemQuantity)
    {
        if (displayQuantityUnit)
        {
            var quantity = string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[itemType], itemQuantity);
            if (AppMgrs.page.CurrentPanelId == APP_DEFINE.PANEL_ID.DAILY_MISSION_TOP)
            {
                quantity = string.Format(APP_DEFINE.ITEM.missionUnitFormat[itemType], itemQuantity);
            }
            UtilComponent.SetLabel(ItemQuantity,string.Format(quantityFormat, quantity));
        }
        else
        {
            UtilComponent.SetLabel(ItemQuantity, string.Format(quantityFormat, itemQuantity));
        }
    }

    /// <summary>
    /// MakePixelPerfect resizes to the texture's native size, then the scale is multiplied by
    /// old/new height to restore the on-screen height. For example, old height 100 and native 200
    /// give rateY 0.5, so the scale halves and the height stays 100 while the width follows the
    /// native aspect.
    /// </summary>
    protected virtual void SetPixelPerfect()
    {
        if(isForcePicelPerfect && ImageView != null && ImageView.texture != null)
        {
            UITexture texture = ImageView.texture;
            Vector2 oriSize = texture.localSize;
            texture.MakePixelPerfect();
            Vector2 newSize = texture.localSize;
            float rateY = oriSize.y / newSize.y;
            Vector3 oriScale = texture.transform.localScale;
            texture.transform.localScale = oriScale * rateY;
        }
    }

    /// <summary>
    /// Unlisted drop types leave the name empty. Master-data tables are indexed directly, so the id
    /// must exist in the table that matches its type.
    /// </summary>
    protected void SetItemName(APP_DEFINE.DROP_TYPE itemType, int itemId)
    {
        string name = string.Empty;
        switch (itemType)
        {
            case APP_DEFINE.DROP_TYPE.CHARA:
                name = Cache.mst.chara[itemId].name;
                break;
            case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
                name = Cache.mst.chara[itemId].name;
                break;
            case APP_DEFINE.DROP_TYPE.ITEM:
                name = Cache.mst.item[itemId].name;
                break;
            case APP_DEFINE.DROP_TYPE.AROUSAL_ITEM:
                name = Cache.mst.arousalItem[itemId].name;
                break;
            case APP_DEFINE.DROP_TYPE.GACHA_PT:
                name = MST_MESSAGE.ITEM.GACHA_PT_NAME;
                break;
            case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
                name = MST_MESSAGE.ITEM.MELODY_STAR_NAME;
                break;
            case APP_DEFINE.DROP_TYPE.PAID_COIN:
                name = MST_MESSAGE.ITEM.MELODY_STAR_NAME;
                break;
            case APP_DEFINE.DROP_TYPE.GAME_COIN:
                name = MST_MESSAGE.ITEM.GAME_COIN;
                break;
            case APP_DEFINE.DROP_TYPE.GACHA_TICKET:
                name = MST_MESSAGE.ITEM.GACHA_TICKET;
                break;
            case APP_DEFINE.DROP_TYPE.EVENT_POINT:
                name = MST_MESSAGE.ITEM.EVENT_POINT;
                break;
            case APP_DEFINE.DROP_TYPE.EVENT_CONSUME_POINT:
                name = Cache.mst.mstEventData[itemId].getEventItemText;
                break;
            case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
                name = Cache.mst.eventItem[itemId].title;
                break;
            case APP_DEFINE.DROP_TYPE.ASSIST_ITEM:
                name = Cache.mst.assistItem[itemId].name;
                break;
            case APP_DEFINE.DROP_TYPE.SCOUT_POINT:
                name = MST_MESSAGE.ITEM.SCOUT_POINT;
                break;
            case APP_DEFINE.DROP_TYPE.UR_OVERLIMIT_ITEM:
                name = Cache.mst.overlimitItem[itemId].name;
                break;
            case APP_DEFINE.DROP_TYPE.PINS:
                name = Cache.mst.mstPins[itemId].name;
                break;
            case APP_DEFINE.DROP_TYPE.CURE_ITEM:
                name = Cache.mst.cureItem[itemId].itemName;
                break;
            case APP_DEFINE.DROP_TYPE.STILL:
                name = Cache.mst.photo[itemId].photoName;
                break;
            case APP_DEFINE.DROP_TYPE.HOME_CUSTOM_BG:
                name = Cache.mst.BackgroundData[itemId].Name;
                break;
            case APP_DEFINE.DROP_TYPE.HALL_AVATAR:
                name = Cache.mst.AvatarItem[itemId].Name;
                break;
            case APP_DEFINE.DROP_TYPE.HALL_ORNAMENT:
                name = Cache.mst.AvatarItem[itemId].Name;
                break;
            case APP_DEFINE.DROP_TYPE.HALL_COIN:
                name = MST_MESSAGE.ITEM.HALL_COIN;
                break;
            case APP_DEFINE.DROP_TYPE.PUDDING_ITEM:
                name = Cache.mst.puddingItem[itemId].Name;
                break;
            case APP_DEFINE.DROP_TYPE.AVATAR_MOTION:
                // Two-step lookup: the unlock entry for the item id gives a MotionId, and that
                // motion entry supplies the name.
                MstAvatarUnlock unlockData;
                Cache.mst.AvatarUnlock.TryGetValue(itemId, out unlockData);
                MstAvatarMotion motionData;
                Cache.mst.AvatarMotion.TryGetValue(unlockData.MotionId, out motionData);
                name = motionData.Name;
                break;
            case APP_DEFINE.DROP_TYPE.BROOCH:
                name = Cache.mst.Brooch[itemId].Name;
                break;
            default:
                break;
        }

        UtilComponent.SetLabel(this.ItemName, name);

        // 共通カテゴリ用の名前表記がある場合
        if (MST_MESSAGE.ITEM.CATEGROY_NAME.ContainsKey(itemType))
        {
            UtilComponent.SetLabel(this.lblCategoryItemName
                , string.Format(MST_MESSAGE.ITEM.CATEGORY_ITEM_NAME, MST_MESSAGE.ITEM.CATEGROY_NAME[itemType], name));
        }  
    }

    /// <summary>
    /// Character types go to LoadCharaImage, and BROOCH_CHARA shares the plain character path.
    /// Types with one fixed icon load a file name from FORMAT_IMAGE_NAMES. The rest set an image
    /// type and load by id, some by an id looked up in master data. Unlisted drop types leave the
    /// current image as is.
    /// </summary>
    protected void SetItemImage(APP_DEFINE.DROP_TYPE itemType, int itemId)
    {
        switch (itemType)
        {
            case APP_DEFINE.DROP_TYPE.CHARA:
            case APP_DEFINE.DROP_TYPE.BROOCH_CHARA:
                LoadCharaImage(Cache.mst.chara[itemId], false);
                break;
            case APP_DEFINE.DROP_TYPE.SECRET_CHARA:
                LoadCharaImage(Cache.mst.chara[itemId], true);
                break;
            case APP_DEFINE.DROP_TYPE.ITEM:
                LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_S, itemId);
                break;
            case APP_DEFINE.DROP_TYPE.AROUSAL_ITEM:
                LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL, itemId);
                break;
            case APP_DEFINE.DROP_TYPE.GACHA_PT:
                LoadImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_PT]);
                break;
            case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
                LoadImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MELODYSTAR]);
                break;
            case APP_DEFINE.DROP_TYPE.PAID_COIN:
                LoadImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MELODYSTAR]);
                break;
            case APP_DEFINE.DROP_TYPE.GAME_COIN:
                LoadImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GAME_COIN]);
                break;
            case APP_DEFINE.DROP_TYPE.GACHA_TICKET:
                LoadImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_TICKET]);
                break;
            case APP_DEFINE.DROP_TYPE.EVENT_POINT:
                LoadImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_EVENT_POINT]);
                break;
            case APP_DEFINE.DROP_TYPE.EVENT_CONSUME_POINT:
                LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_EVENT_CONSUME_POINT, itemId);
                break;
            case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
                LoadImage(Cache.mst.eventItem[itemId].imageUrl);
                break;
            case APP_DEFINE.DROP_TYPE.ASSIST_ITEM:
                // The image is chosen by the assist item's itemType, not by its own id.
                LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_TYPE, Cache.mst.assistItem[itemId].itemType);
                break;            
            case APP_DEFINE.DROP_TYPE.SCOUT_POINT:
                LoadImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.SCOUT_POINT_ICON]);
                break;
            case APP_DEFINE.DROP_TYPE.UR_OVERLIMIT_ITEM:
                LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_UR_OVERLIMIT, Cache.mst.overlimitItem[itemId].itemId);
                break;
            case APP_DEFINE.DROP_TYPE.PINS:
                LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.PINS_ICON, Cache.mst.mstPins[itemId].pinsId);
                break;
            case APP_DEFINE.DROP_TYPE.CURE_ITEM:
                LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_CURE, Cache.mst.cureItem[itemId].itemId);
                break;
            case APP_DEFINE.DROP_TYPE.HALL_AVATAR:
                LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.HALL_COSUTUME_ICON, itemId);
                break;
            case APP_DEFINE.DROP_TYPE.HALL_ORNAMENT:
                LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_ITEM_ICON, itemId);
                break;
            case APP_DEFINE.DROP_TYPE.HALL_COIN:
                LoadImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.ITEM_HALL_COIN]);
                break;
            case APP_DEFINE.DROP_TYPE.PUDDING_ITEM:
                LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.ITEM_PUDDING, itemId);
                break;
            case APP_DEFINE.DROP_TYPE.HOME_CUSTOM_BG:
                // REAL loads the full background by id, ICON loads one shared icon file, and
                // THUMBNAIL loads the small version by id.
                switch (displayType)
                {
                    case DISPLAY_TYPE.REAL:
                        LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.HOME_CUSTOM_BG, itemId);
                        break;

                    case DISPLAY_TYPE.ICON:
                        LoadImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HOME_CUSTOM_BG_ICON]);
                        break;
                    case DISPLAY_TYPE.THUMBNAIL:
                        LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.HOME_CUSTOM_BG_S, itemId);
                        break;
                }
                break;
            case APP_DEFINE.DROP_TYPE.STILL:
                // REAL and THUMBNAIL both load the PHOTO image by id; ICON loads one shared still
                // icon file.
                switch (displayType)
                {
                    case DISPLAY_TYPE.REAL:
                        LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.PHOTO, itemId);
                        break;
                    case DISPLAY_TYPE.THUMBNAIL:
                        LoadImage(APP_DEFINE.FILE.IMAGE_TYPE.PHOTO, itemId);
                        break;
                    case DISPLAY_TYPE.ICON:
                        LoadImage(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.STILL_ICON]);
                        break;
                }
                break;
            case APP_DEFINE.DROP_TYPE.AVATAR_MOTION:
                MstAvatarUnlock unlockData;
                Cache.mst.AvatarUnlock.TryGetValue(itemId, out unlockData);
                
                // The file name is built from the motion id and the avatar item id taken from the
                // unlock entry for itemId.
                LoadImage(
                    string.Format(
                        APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_MOTION],
                        unlockData.MotionId,
                        unlockData.AvatarItemId
                    )
                );
                break;
        }
    }

    /// <summary>
    /// With isLoadCharaDataView, a CharaDataView prefab is created under loadCharaParent (this
    /// transform if unset) on first use and reused afterwards, then set up with level info and
    /// detail off, and both image views are hidden. Otherwise the character loads into
    /// charaImageView with charaImageType.
    /// </summary>
    void LoadCharaImage(MstCharaData charaData, bool isSecret)
    {
        if(isLoadCharaDataView)
        {
            if (loadCharaParent == null)
            {
                loadCharaParent = this.transform;
            }
            if (charaDataView == null)
            {
                charaDataView = PrefabBehaviour.Load<CharaDataView>(PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, loadCharaParent);
            }
            UtilComponent.SetActive(this.charaDataView, true);

            charaDataView.Init(new ViewCharaData(charaData, isSecret));
            charaDataView.SetInfoLabel(APP_DEFINE.SORT.CARD_SORT_TYPE.LEVEL, false);
            charaDataView.isDisplayCharaDetail = false;
            charaDataView.ViewWillApper();
            UtilComponent.SetActive(this.ImageView, false);
            UtilComponent.SetActive(this.charaImageView, false);
        }
        else if(charaImageView != null)
        {
            charaImageView.imageType = charaImageType;
            charaImageView.LoadCharaImage(charaData.charaId, isSecret);
            // The views are swapped only when they are separate objects, because hiding ImageView
            // would otherwise hide the view just loaded.
            if(ImageView != charaImageView)
            {
                UtilComponent.SetActive(this.ImageView, false);
                UtilComponent.SetActive(this.charaImageView, true);
            }
        }
    }

    /// <summary>
    /// Activates ImageView before setting its image type and loading by id.
    /// </summary>
    void LoadImage(APP_DEFINE.FILE.IMAGE_TYPE imageType, int itemId)
    {
        UtilComponent.SetActive(this.ImageView, true);
        if (ImageView != null)
        {
            ImageView.imageType = imageType;
            ImageView.LoadItemImage(itemId);
        }
    }

    /// <summary>
    /// Loads by file name, activating ImageView first.
    /// </summary>
    void LoadImage(string itemName)
    {
        UtilComponent.SetActive(this.ImageView, true);
        if (ImageView != null)
        {
            ImageView.LoadImageName(itemName);
        }
    }
}
