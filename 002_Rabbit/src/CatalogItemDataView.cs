/*
 * Lays out one entry of a catalog strip. InitCatalogData fills the labels, image and colors from
 * an MstCatalogItemData, then InitAnchor stretches the background over one equal-width column of
 * anchorTarget. Two frames later, InitAnchor crops the character texture and anchors it into the
 * same column. For index i of maxCount, the column spans the horizontal rates i/maxCount to
 * (i+1)/maxCount. A black overlay starts transparent: Update fades it toward zero while the entry
 * is active and toward maxBlackAlpha after SetActivate(false). OnClick reports the stored index
 * through the callback given at init.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UniRx;


public class CatalogItemDataView : ItemInfoDataView
{
    /// <summary>
    /// Base width factor passed to catalogData.GetImageAspect; for character drops it is first
    /// multiplied by the cropped UV width.
    /// </summary>
    public float baseImageWidth = 0.734f;

    [Header("Catalog")]
    public float[] imageWidthList;

    public UIWidget widgetBg;

    public UITexture widgetShadow;

    /// <summary>
    /// Overlay whose alpha Update animates; when it is null, Update returns at once and
    /// catalogIsActive is never set by InitCatalogData.
    /// </summary>
    public UIWidget blackWidget;

    /// <summary>
    /// Passed through catalogData.GetTopPosition in InitAnchor and overwritten with the result, so
    /// a later InitAnchor call starts from the adjusted value, not -100.
    /// </summary>
    public int topPosition = -100;

    /// <summary>
    /// Same overwrite as topPosition, through catalogData.GetBottomPosition.
    /// </summary>
    public int bottomPosition = 500;

    /// <summary>
    /// Ceiling that Update fades the overlay toward while the entry is inactive.
    /// </summary>
    public float maxBlackAlpha = 0.5f;

    public UITexture texItemShaodwCover;

    public UILabel lblItemName;

    public UISprite spItemNameBg;

    public MstCatalogItemData catalogData { get; private set; }

    int index;

    bool isHideItem;

    bool catalogIsActive;

    protected Action<int> selectAction;

    /// <summary>
    /// Set items show ImageView by image name and hide both character views; other entries go
    /// through the base SetItemLabel path with isGift 0, which picks the image by drop type.
    /// </summary>
    public virtual void InitCatalogData(MstCatalogItemData catalogData, int index, int maxCount, bool isHideItem, GameObject anchorTarget, Action<int> selectAction)
    {
        this.catalogData = catalogData;
        this.index = index;
        this.isHideItem = isHideItem;

        this.selectAction = selectAction;

        if (catalogData.IsSetItem)
        {
            UtilComponent.SetActive(this.ImageView, true);
            UtilComponent.SetActive(this.charaImageView, false);
            UtilComponent.SetActive(this.charaDataView, false);
            UtilComponent.SetLabel(this.ItemName, this.catalogData.GetItemName());
            UtilComponent.SetLabel(this.lblItemName, this.catalogData.GetItemName());
            ImageView.LoadImageName(this.catalogData.ImageName, false);
            // SetPixelPerfect is overridden empty in this class, so this call leaves the texture
            // size as the anchors set it.
            SetPixelPerfect();
            if (table != null)
            {
                table.Reposition();
            }
        }
        else
        {
            SetItemLabel(this.catalogData.GetItemData(), 0);
            UtilComponent.SetLabel(this.lblItemName, this.catalogData.GetItemData().itemName);
        }

        Color color = catalogData.GetColor();
        UtilComponent.SetSprite(this.spItemNameBg, color);
        UtilComponent.SetWidgetColor(this.widgetBg, color);
        UtilComponent.SetWidgetColor(this.widgetShadow, color);

        // The overlay starts fully transparent with the entry active, so Update keeps it clear
        // until SetActivate(false).
        UtilComponent.SetActive(this.blackWidget, true);
        if(this.blackWidget != null)
        {
            this.blackWidget.alpha = 0;
            this.catalogIsActive = true;
        }

        // The column comes from index and maxCount; PositionRate becomes the horizontal center of
        // the crop window.
        InitAnchor(index, maxCount, catalogData.PositionRate, anchorTarget);
    }

    [ContextMenu("Execute")]
    public void InitAnchor(float index, float maxCount, float texCenterPos, GameObject anchorTarget)
    {
        // Example: maxCount 4 and index 1 give maxPos 0.25, leftRate 0.25 and rightRate 0.5.
        float maxPos = 1f / maxCount;
        float leftRate = maxPos * index;
        float rightRate = leftRate + maxPos;

        if (widgetBg)
        {
            widgetBg.SetAnchor(anchorTarget);
            // The background fills anchorTarget vertically (bottom 0 to top 1) and the column
            // horizontally, with all absolute offsets zero.
            SetAnchorRelative(widgetBg, 1f, 0, leftRate, rightRate);
            SetAnchorAbsolute(widgetBg);
        }

        // Runs two frames later through UniRx, so the null checks and catalogData reads happen
        // then, not at call time.
        Observable.TimerFrame(2).Subscribe(_ =>
        {
            if(this.charaImageView != null && this.charaImageView.texture != null)
            {
                UITexture imgTexutre = charaImageView.texture;
                // The window starts half its width left of texCenterPos and is clamped to 0..1.
                // Center 0.5 with width 0.3 gives 0.35; center 0.1 gives -0.05, which is clamped
                // to 0.
                float imageWidth = catalogData.GetImageWidth(imageWidthList[(int)maxCount - 1]);
                float imaegPosition = (texCenterPos - imageWidth * 0.5f);
                if (imaegPosition < 0f)
                {
                    imaegPosition = 0f;
                }
                else if (imaegPosition > 1f)
                {
                    imaegPosition = 1f;
                }
                Rect newUvRect;
                float aspectRatio = 1.0f;

                // Set items and non-character drops show the whole texture. Only CHARA and
                // SECRET_CHARA crop horizontally to imageWidth, with the aspect base scaled by
                // that same width.
                if (catalogData.IsSetItem)
                {
                    newUvRect = new Rect(0, 0, 1f, 1f);
                    aspectRatio = catalogData.GetImageAspect(baseImageWidth);
                }
                else if (catalogData.GetItemData().dropType == APP_DEFINE.DROP_TYPE.CHARA || catalogData.GetItemData().dropType == APP_DEFINE.DROP_TYPE.SECRET_CHARA)
                {
                    newUvRect = new Rect(imaegPosition, 0, imageWidth, 0.999f);
                    aspectRatio = imageWidth * baseImageWidth;
                    aspectRatio = catalogData.GetImageAspect(aspectRatio);
                }
                else
                {
                    newUvRect = new Rect(0, 0, 1f, 1f);
                    aspectRatio = catalogData.GetImageAspect(baseImageWidth);
                }

                imgTexutre.uvRect = newUvRect;
                imgTexutre.aspectRatio = aspectRatio;

                // The shadow copies the same crop and aspect so it matches the image outline.
                if(this.widgetShadow != null)
                {
                    this.widgetShadow.uvRect = newUvRect;
                    this.widgetShadow.aspectRatio = aspectRatio;
                }

                this.topPosition = catalogData.GetTopPosition(this.topPosition);
                this.bottomPosition = catalogData.GetBottomPosition(this.bottomPosition);

                // The margin is derived from the background's pixel width and applied as a
                // symmetric inset on the left and right.
                int marginPosition = catalogData.GetMarginPosition(0, widgetBg.width);

                imgTexutre.SetAnchor(anchorTarget);

                // Both vertical relatives are 0, so topPosition and bottomPosition are pixel
                // offsets from the same edge of anchorTarget.
                SetAnchorRelative(imgTexutre, 0, 0, leftRate, rightRate);
                SetAnchorAbsolute(imgTexutre, this.topPosition, this.bottomPosition, marginPosition, -marginPosition);

                // Applies the new anchors immediately instead of waiting for the next anchor
                // update.
                imgTexutre.ForceUpdateAnchors();

                // Hidden entries copy the texture, crop and aspect onto the cover, anchored the
                // same way but without the margin, then show the cover in place of the real
                // texture.
                if (isHideItem)
                {
                    texItemShaodwCover.mainTexture = imgTexutre.mainTexture;
                    texItemShaodwCover.uvRect = imgTexutre.uvRect;
                    texItemShaodwCover.aspectRatio = imgTexutre.aspectRatio;
                    texItemShaodwCover.SetAnchor(anchorTarget);
                    SetAnchorRelative(texItemShaodwCover, 0, 0, leftRate, rightRate);
                    SetAnchorAbsolute(texItemShaodwCover, this.topPosition, this.bottomPosition);
                    UtilComponent.SetActive(texItemShaodwCover, true);
                    UtilComponent.SetActive(this.charaImageView.texture, false);
                }
            }
        });
    }

    /// <summary>
    /// Wraps index by the background list length: with 5 colors, index 7 uses entry 2. The shadow
    /// list is read at the same index, so it needs at least as many entries.
    /// </summary>
    void InitColor(int index)
    {
        index = index % APP_DEFINE.COLOR.SELECT_CATALOG_BG_COLOR_LIST.Length;
        UtilComponent.SetWidgetColor(this.widgetBg, APP_DEFINE.COLOR.SELECT_CATALOG_BG_COLOR_LIST[index]);
        UtilComponent.SetWidgetColor(this.widgetShadow, APP_DEFINE.COLOR.SELECT_CATALOG_SHADOW_COLOR_LIST[index]);
    }

    /// <summary>
    /// Alpha moves one unit per second of frame time, so fading from 0.5 to 0 takes half a second;
    /// once a limit is reached the widget is no longer written.
    /// </summary>
    void Update()
    {
        if (this.blackWidget == null)
        {
            return;
        }

        float blackAlpha = this.blackWidget.alpha;
        if (this.catalogIsActive)
        {
            if (blackAlpha > 0)
            {
                blackAlpha -= Time.deltaTime;
                if (blackAlpha <= 0)
                {
                    blackAlpha = 0;
                }
                this.blackWidget.alpha = blackAlpha;
            }
        } else {
            if (blackAlpha < this.maxBlackAlpha)
            {
                blackAlpha += Time.deltaTime;
                if (blackAlpha >= this.maxBlackAlpha)
                {
                    blackAlpha = this.maxBlackAlpha;
                }
                this.blackWidget.alpha = blackAlpha;
            }
        
        }
    }

    /// <summary>
    /// Empty override that keeps the anchor-driven size instead of the base rescale.
    /// </summary>
    protected override void SetPixelPerfect()
    {
    }

    void SetAnchorRelative(UIWidget widget, float topRate = 0f, float bottomRate = 0f, float leftRate = 0f, float rightRate = 0f)
    {
        widget.topAnchor.relative = topRate;
        widget.bottomAnchor.relative = bottomRate;
        widget.leftAnchor.relative = leftRate;
        widget.rightAnchor.relative = rightRate;
    }

    void SetAnchorAbsolute(UIWidget widget, int topAbs = 0, int bottomAbs = 0, int leftAbs = 0, int rightAbs = 0)
    {
        widget.topAnchor.absolute = topAbs;
        widget.bottomAnchor.absolute = bottomAbs;
        widget.leftAnchor.absolute = leftAbs;
        widget.rightAnchor.absolute = rightAbs;
    }

    /// <summary>
    /// Only flips the flag; Update performs the fade on later frames.
    /// </summary>
    public void SetActivate(bool isActive)
    {
        this.catalogIsActive = isActive;
    }

    /// <summary>
    /// Passes the index given at init; does nothing when no callback was supplied.
    /// </summary>
    public virtual void OnClick()
    {
        if (selectAction != null)
        {
            selectAction.Invoke(index);
        }
    }
}
