/// <summary>
/// ガチャ結果画面用のキャラデータ
/// </summary>
public class GachaResultCharaDataView : CharaDataView
{
    [UnityEngine.Header("org")]
    public UnityEngine.GameObject iconNew;
    public UnityEngine.GameObject dropShdow;
    public UnityEngine.GameObject objSP;
    /// <summary>
    /// Set through SetLongPressAction and called by ShowCharaDetail.
    /// </summary>
    private System.Action<BaseDataView> longPressAction;

    /// <summary>
    /// Sets up the card from the record, shows the level as info, hides the deck mark and back
    /// shadow, and shows the drop shadow.
    /// </summary>
    public void SetGachaResultInfo(UserCharaData charaData)
    {
        Init(charaData);
        SetInfoLabel(APP_DEFINE.SORT.CARD_SORT_TYPE.LEVEL, false);
        UtilComponent.SetActive(deckMark, false);
        UtilComponent.SetActive(dropShdow, true);
        UtilComponent.SetActive(backShadow, false);
        // The NEW icon follows the record's new flag.
        UtilComponent.SetActive(iconNew, charaData.newFlg);
    }

    /// <summary>
    /// スペシャルアイコンを設定
    /// </summary>
    public void SetSPIcon(bool isSPIcon)
    {
        UtilComponent.SetActive(objSP, isSPIcon);
    }

    public void SetLongPressAction(System.Action<BaseDataView> longPressAction)
    {
        this.longPressAction = longPressAction;
    }

    /// <summary>
    /// Passes this card to the long-press action only after every check below passes. The shadow
    /// tween is cleared in all cases.
    /// </summary>
    public void ShowCharaDetail()
    {
        if (twShadow != null)
        {
            twShadow.alpha = 0.0f;
        }

        // 選択マーク表示中は詳細を表示しない
        if (filterMark != null && filterMark.gameObject.activeSelf && filterMark.spriteName == "select_mark")
        {
            // A card showing the select mark does not open details.
            return;
        }

        // Details can be turned off per card.
        if (!isDisplayCharaDetail)
        {
            return;
        }

        // A card with no data has nothing to show.
        if (userCharaData == null && viewCharaData == null)
        {
            return;
        }

        // Without a registered action, nothing happens.
        if (longPressAction != null)
        {
            longPressAction(this);
        }
    }
}
