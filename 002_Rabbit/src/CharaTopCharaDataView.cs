/// <summary>
/// チャラトップ画面用のキャラデータ
/// </summary>
public class CharaTopCharaDataView : CharaDataView
{
    [UnityEngine.Header("org")]
    public UITexture attributeColorBack;
    public UISprite attributeColorLabel; // 実際はラベルだけど使い方によってサイズは比較的自由に対応したいので、Spriteにしておく

    /// <summary>
    /// Reads viewCharaData, so Init must have been called first.
    /// </summary>
    public  void SetCharaTopInfo(
       UserDeckData userDeckData,
       string slotId
    )
    {
        // 属性カラーをラベルの色に
        switch ((APP_DEFINE.CARD.ATTRIBUTE)viewCharaData.MCharaData.mainAttributeId)
        {
            // Attributes other than red, green and blue leave both colors unchanged.
            case APP_DEFINE.CARD.ATTRIBUTE.RED:
                attributeColorLabel.color = APP_DEFINE.COLOR.colorAttributeRed;
                attributeColorBack.color  = APP_DEFINE.COLOR.colorAttributeRed;
                break;
            case APP_DEFINE.CARD.ATTRIBUTE.GREEN:
                attributeColorLabel.color = APP_DEFINE.COLOR.colorAttributeGreen;
                attributeColorBack.color  = APP_DEFINE.COLOR.colorAttributeGreen;
                break;
            case APP_DEFINE.CARD.ATTRIBUTE.BULE:
                attributeColorLabel.color = APP_DEFINE.COLOR.colorAttributeBlue;
                attributeColorBack.color  = APP_DEFINE.COLOR.colorAttributeBlue;
                break;
        }

        // Rarity 1 uses an attribute-specific icon, so rarity 1 with attribute 2 gives "icon_1_2".
        // Other rarities use "icon_<rareId>".
        if (viewCharaData.MCharaData.rareId == 1)
        {
            UtilComponent.SetSprite(cardRarityIcon, string.Format("icon_{0}_{1}", viewCharaData.MCharaData.rareId, viewCharaData.MCharaData.mainAttributeId));
        }
        else
        {
            UtilComponent.SetSprite(cardRarityIcon, string.Format("icon_{0}", viewCharaData.MCharaData.rareId));
        }
        
        SlotId = slotId;

        // 下部の色の部分のサイズにあわせてキャラ画像の横幅は一致させるルール
        var texture = charaImageView.GetComponent<UITexture>();
        // The image width follows the colored band at the bottom of the card.
        texture.width = attributeColorBack.width; // これを行わないとキャラの見切れがおきてしまう

        // A user character's level comes from the sort logic's LEVEL value. Otherwise the charaLv
        // field is used.
        if (userCharaData != null)
        {
            // レベル　キャラトップ画面ではレベル付きで表示する
            UtilComponent.SetLabel(lblSortLv, "Lv." + SortLogic.GetSortInfoValue(APP_DEFINE.SORT.CARD_SORT_TYPE.LEVEL, userCharaData));
        }
        else {
            UtilComponent.SetLabel(lblSortLv, "Lv." + charaLv);
        }
    }

}
