/*
 * Lays out one notice cell: a banner image, an optional category label, a title and body content
 * inside a table. Init stores the notice and callbacks and calls SetInfoCell. In list mode it adds
 * a single clamped message label; in modal mode it splits the message at image markers and
 * interleaves up to three detail images. A coroutine then waits for the banner image, repositions
 * both tables and sets isView. Tap handlers pass the notice to the banner or long-text callbacks,
 * or ask for confirmation before opening a link from a message label.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>お知らせビュー</summary>
public class InfoDataView : BaseDataView
{
    /// <summary>モーダル表示か？</summary>
    public bool isModal
    { 
        get { return this._isModal; }
        set { this._isModal = value; }
    }
    /// <summary> 示す深度 </summary>
    public int Depth
    {
        get { return this.panel == null ? 0 : this.panel.depth; }
    }
    /// <summary> デフォルトの深度 </summary>
  	public int DefaultDepth {get; private set;}

    public UIPanel panel;

    public UILabel lblCategory;
    public UILabel lblTitle;

    public GameObject baseMessage;
    public GameObject baseImageView;

    public UILabel lblViewBtn;
    public UISprite spBackground;

    public GameImageView bannerImageView;

    public UITable categoryTable;
    public UITable contentsTable;

    public SysInfoData mInfoData;

    // 表示が完了しているか（数件連続で生成
    public bool isView = false;

    // つぎのページへのスライドボタン
    public GameObject nextObject;

    public GameObject[] starObjects;

    // モーダルで表示して時
    private bool _isModal = false;

    private bool isTopic;
    private bool isClickEvent;

    /// <summary>
    /// Both callbacks may be null; OnBanner and OnlongText check for null before invoking them.
    /// </summary>
    private System.Action<SysInfoData> onBanner;

    private System.Action<SysInfoData> onLongText;

    private string[] imageSplitter = { "<image_point>" };

    public override void Awake()
    {
        // Captures the panel depth at Awake as the baseline that SetDepth subtracts from.
        this.DefaultDepth = this.Depth;
    }

    public void Init(SysInfoData mInfoData, bool isTopic, bool isClickEvent = true, System.Action<SysInfoData> onBanner = null, System.Action<SysInfoData> onLongText = null)
    {
        this.mInfoData = mInfoData;

        this.isTopic = isTopic;
        this.isClickEvent = isClickEvent;
        this.onBanner = onBanner;
        this.onLongText = onLongText;

        this.SetInfoCell();
        return;
    }

    /// <summary>セル情報の設定。</summary>
    private void SetInfoCell()
    {
        // ラベル設定

        // 詳しく見るボタンラベル
        UtilComponent.SetLabel(this.lblViewBtn, MST_MESSAGE.INFO.INFO_VIEW_BTN);

        // バナー部分
        var isActiveBanner = this.mInfoData.bannerId > 0;
        UtilComponent.SetActive(this.bannerImageView, isActiveBanner);
        if (isActiveBanner == true)
        {
            this.bannerImageView.LoadBannerImage(this.mInfoData.bannerId);
        }

        APP_DEFINE.INFO.INFO_LIST_TYPE infoType = (APP_DEFINE.INFO.INFO_LIST_TYPE)System.Enum.ToObject(typeof(APP_DEFINE.INFO.INFO_LIST_TYPE), this.mInfoData.infoType);

        UtilComponent.SetActive(this.lblCategory.gameObject, this.isTopic);
        if (this.isTopic)
        {
            UtilComponent.SetLabel(this.lblCategory, MST_MESSAGE.INFO.CATEGROY_NAME[infoType]);
        }
        UtilComponent.SetLabel(this.lblTitle, this.mInfoData.title);

        // isModal has to be set before Init, because it is read here to choose between the two
        // layouts.
        if (this.isModal == false)
        {
            if (string.IsNullOrEmpty(this.mInfoData.message) == false)
            {
                UILabel label = UtilComponent
                                     .CopyGameObject(this.baseMessage, this.contentsTable.transform).GetComponent<UILabel>();
                UtilComponent.SetLabel(label, this.mInfoData.message);
                label.overflowMethod = UILabel.Overflow.ClampContent;

                // Messages taller than 135 units are cut to five lines at a height of 160; shorter
                // ones gain 30 units, so a 100-unit label becomes 130.
                if (label.height > 135)
                {
                    label.maxLineCount = 5;
                    label.height = 160;
                }
                else
                {
                    label.height += 30;
                }
            }

            // The next-page slide button and the star objects are turned on only in list mode.
            UtilComponent.SetActive(this.nextObject, true);
            for (int i = 0; i < this.starObjects.Length; i++)
            {
                UtilComponent.SetActive(this.starObjects[i], true);
            }
        }
        else
        {
            Queue<int> imageIdQue = new Queue<int>();
            // Each id string is parsed as an invariant-culture float and truncated, so "12.0"
            // gives 12; a null or non-numeric field makes float.Parse throw, and ids of zero or
            // less are skipped.
            int imageId1 = (int)float.Parse(this.mInfoData.detailImgId1, System.Globalization.CultureInfo.InvariantCulture);
            int imageId2 = (int)float.Parse(this.mInfoData.detailImgId2, System.Globalization.CultureInfo.InvariantCulture);
            int imageId3 = (int)float.Parse(this.mInfoData.detailImgId3, System.Globalization.CultureInfo.InvariantCulture);

            if (imageId1 > 0)
            {
                imageIdQue.Enqueue(imageId1);
            }
            if (imageId2 > 0)
            {
                imageIdQue.Enqueue(imageId2);
            }
            if (imageId3 > 0)
            {
                imageIdQue.Enqueue(imageId3);
            }

            if (string.IsNullOrEmpty(this.mInfoData.message) == false)
            {
                // Before every segment after the first, the next queued image is inserted; for
                // example, "A<image_point>B" with two images gives label A, image one, label B,
                // and then image two from the loop below.
                string[] contents = this.mInfoData.message.Split(this.imageSplitter, System.StringSplitOptions.None);
                for (int i = 0; i < contents.Length; i++)
                {
                    // コメントの間に画像だったら
                    if (i > 0 && imageIdQue.Count > 0)
                    {
                        GameImageView imageView = UtilComponent
                                                          .CopyGameObject(this.baseImageView, this.contentsTable.transform).GetComponent<GameImageView>();
                        imageView.LoadBannerImage(imageIdQue.Dequeue());
                    }

                    UILabel label = UtilComponent
                                         .CopyGameObject(this.baseMessage, this.contentsTable.transform).GetComponent<UILabel>();
                    UtilComponent.SetLabel(label, contents[i]);
                }
            }

            // 残りの画像を最後に表示する
            while (imageIdQue.Count > 0)
            {
                // When the message is empty, every image is added here.
                GameImageView imageView = UtilComponent.CopyGameObject(
                        this.baseImageView, this.contentsTable.transform).GetComponent<GameImageView>();
                imageView.LoadBannerImage(imageIdQue.Dequeue());
            }
        }

        // The tables are repositioned right away and again in WaitLoadingImage once the banner has
        // loaded.
        this.StartCoroutine(this.WaitLoadingImage());
        this.contentsTable.Reposition();
        this.categoryTable.Reposition();
        return;
    }

    /// <summary> 画像ロード待ち </summary>
    public IEnumerator WaitLoadingImage()
    {
        var imgComps = new List<ImageComponent>();
        imgComps.Add(this.bannerImageView);

        // Only the banner image is waited on here.
        yield return ImageComponent.WaitForImageLoading(imgComps.ToArray());

        // After a short delay the content table is repositioned, then one frame later the category
        // table, before isView marks the cell as ready.
        yield return new WaitForSeconds(0.1f);
        this.contentsTable.Reposition();
        yield return null;
        this.categoryTable.Reposition();

        this.isView = true;
    }

    public void OnBanner()
    {
        if (this.onBanner != null)
        {
            this.onBanner.Invoke(this.mInfoData);
        }
    }

    public void OnlongText()
    {
        if(this.onLongText != null)
        {
            this.onLongText(this.mInfoData);
        }
    }

    public void OnClickMessageLabel(UILabel lblMessage)
    {
        // Looks for a link under the last touch position; taps outside any link do nothing, and a
        // link opens only after the user picks Yes.
        string url = lblMessage.GetUrlAtPosition(UICamera.lastWorldPosition);

        if (string.IsNullOrEmpty(url) == false)
        {
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);

            DialogManager.Show<ButtonStandardDialogController>()
                         .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                         .SetMessage(MST_MESSAGE.INFO.INFO_CONFIRM_OPEN_BROWSER)
                         .SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ =>
                        {
                            Application.OpenURL(url);
                        })
                         .SetCancelButton(MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL);
        }
    }

    /// <summary>深度を変えるための奴</summary>
    /// <param name="value">初期値からどれだけ減らすか（深さをぴったり重ねると見え方が変わる場合があるため）</param>
    public void SetDepth(int value)
    {
        // Depth is always computed from DefaultDepth, so repeated calls do not add up; with a
        // default of 10, SetDepth(2) gives 8.
        this.panel.depth = this.DefaultDepth - value;
    }
}
