/*
 * Holds the serialized widgets and the shared selection state of a bingo map chip, which
 * BingoEventMapChipDataView drives. CardClearTable pairs an int key with a clear-count widget so
 * that an inspector list serves as a lookup table. The layer extends the base busy check with the
 * pending-selection flag. SetSpritesFromAtlases skins the chip's child sprites by child path,
 * using a map atlas and a common atlas.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// The int key is compared with each user card's cardType when clear counts are refreshed; an entry
/// with no matching card stays at 0/8.
/// </summary>
[Serializable]
public class CardClearTable : Serialize.KeyAndValue<int, BingoEventCardClearCountComponent>
{
    #region Constructor

    /// <summary>
    /// Initializes a new instance of the <see cref="CardClearTable"/> class.
    /// </summary>
    /// <param name="key">Key.</param>
    /// <param name="value">Value.</param>
    public CardClearTable(int key, BingoEventCardClearCountComponent value) : base (key, value) { }

    #endregion Constructor
}

/// <summary>
/// The protected fields and the inherited isSelect are read and written directly by
/// BingoEventMapChipDataView's init and tap handlers.
/// </summary>
public class BingoEventMapChipLayer : EventMapChipLayerBase
{
    #region SerializeField

    /// <summary>
    /// 招待状画像表示非表示
    /// </summary>
    [SerializeField]
    protected ActiveCheckComponent activeInvitationPage;

    /// <summary>
    /// 招待状必要アイコン
    /// </summary>
    [SerializeField]
    protected ActiveCheckComponent activeInvitationOpen;

    /// <summary>
    /// クリアされている画像表示非表示
    /// </summary>
    [SerializeField]
    protected ActiveCheckComponent activeBingoCardClear;

    /// <summary>
    /// 現在挑戦中の画像表示非表示
    /// </summary>
    [SerializeField]
    protected ActiveCheckComponent activeBingoCardChalleng;

    /// <summary>
    /// カードのクリア数テーブル
    /// </summary>
    [SerializeField]
    protected List<CardClearTable> cardClearCountList;

    /// <summary>
    /// 他のメニュー選択時に演出発生するかしないか
    /// </summary>
    [SerializeField]
    protected bool isEffectSelect = false;

    /// <summary>
    /// 演出実行ボタンオブジェクト
    /// </summary>
    [SerializeField]
    protected GameObject objEffectStartButton;

    /// <summary>
    /// カバーオブジェクト
    /// </summary>
    [SerializeField]
    protected GameObject objCover;

    /// <summary>
    /// クリアしているカード数のアイコン
    /// カードクリア数が1以上より表示
    /// </summary>
    [SerializeField]
    protected UISprite spClearCountIcon;

    /// <summary>
    /// 全てのカード集め完了オブジェクト
    /// </summary>
    [SerializeField]
    protected GameObject objAllClearCount;

    /// <summary>
    /// スタンプ数と実績ラベル
    /// </summary>
    [SerializeField]
    protected UILabel lblAchivement;

    /// <summary>
    /// アセットバンドルの親
    /// </summary>
    [SerializeField]
    protected EventStoryAnimViewer assetBundleRoot;

    #endregion SerializeField

    /// <summary>
    /// Callback invoked on select bingo.
    /// </summary>
    protected System.Action<MstEventBingoCardData> selectCallback = null;

    /// <summary>
    ///ビンゴ用のストーリーカードチップ
    /// </summary>
    protected BingoStoryMapChip bingoStoryMapChip;

    /// <summary>
    /// An is check clear count.
    /// </summary>
    protected bool isCheckClearCount = false;

    /// <summary>
    /// Gets a value indicating whether this <see cref="BingoEventMapChipLayer"/> is process.
    /// </summary>
    /// <value><c>true</c> if is process; otherwise, <c>false</c>.</value>
    public override bool isProcess
    {
        // Busy when the base layer is busy, or when a card change or story effect is pending
        // through isSelect.
        get
        {
            if (base.isProcess)
            {
                return true;
            }

            if (this.isSelect)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Sets the sprites from atlases.
    /// </summary>
    /// <param name="mapNo">Map no.</param>
    /// <param name="mapAtlas">Map atlas.</param>
    /// <param name="commonAtlas">Common atlas.</param>
    [HideInInspector]
    public void SetSpritesFromAtlases(int mapNo, UIAtlas mapAtlas, UIAtlas commonAtlas)
    {
        // 共通
        SetSpriteFromAtlas("StageName/Bg", "stage_name_bg", mapAtlas);
        // Every path here may be absent: SetSpriteFromAtlas skips any path missing from this
        // chip's hierarchy and still sets the others.
        SetSpriteFromAtlas("ReleaseDate/Bg", "stage_release_date_bg", commonAtlas);
        SetSpriteFromAtlas("ReleaseDate/TextImage", "stage_release_date", commonAtlas);

        // Unslectableステージ
        var unselectableStageName = string.Format("unselectable_stage_{0}", mapNo);
        // Map-specific names append the map number, e.g. mapNo 3 gives unselectable_stage_3, and
        // the same pattern yields cleared_, challenging_, released_ and unreached_stage_3 below.
        // The Unselectable sprites are also resized to their native pixel size.
        SetSpriteFromAtlas("Unselectable/Stage", unselectableStageName, mapAtlas, true);
        SetSpriteFromAtlas("Unselectable/TextBg", "unselectable_text_bg", commonAtlas, true);
        SetSpriteFromAtlas("Unselectable/TextImage", "unselectable_text", commonAtlas, true);

        // ビンゴカードボタン、メニュー）
        SetSpriteFromAtlas("BingoCard/AchivementButton/Bg", "achivement_button_bg", mapAtlas);
        SetSpriteFromAtlas("BingoCard/AchivementButton/Arrow", "achivement_button_arrow", commonAtlas);
        SetSpriteFromAtlas("BingoCard/Achivement/Bg", "achivement_bg", mapAtlas);
        SetSpriteFromAtlas("BingoCard/Achivement/Triangle", "achivement_bg_triangle", mapAtlas);

        // クリアカードの背景ステージ
        cardClearCountList.ForEach(e =>
        {
            // This lookup isn't null-checked, so each clear-count widget must have a ClearStamp
            // child that carries a UISprite.
            UISprite uiSprite = e.Value.transform.Find("ClearStamp").GetComponent<UISprite>();
            uiSprite.spriteName = "stage_clear_stamp";
            uiSprite.atlas = commonAtlas;
        });

        // 背景
        var clearedStageName = string.Format("cleared_stage_{0}", mapNo);
        // The clear stamp is set both on this shared path and on each clear-count widget above, in
        // both cases to stage_clear_stamp from the common atlas.
        SetSpriteFromAtlas("BingoCard/Cleared/ClearStamp", "stage_clear_stamp", commonAtlas);
        SetSpriteFromAtlas("BingoCard/Cleared/Stage", clearedStageName, mapAtlas);

        // 挑戦中カード
        var challengingStageName = string.Format("challenging_stage_{0}", mapNo);
        SetSpriteFromAtlas("BingoCard/Selected/Challenging/Stage", challengingStageName, mapAtlas);
        SetSpriteFromAtlas("BingoCard/Selected/Challenging/Name/Bg", "challenging_text_bg", commonAtlas);
        SetSpriteFromAtlas("BingoCard/Selected/Challenging/Name/TextImage", "challenging_text", commonAtlas);

        // 解放したばかりのカード（新規）
        var releasedStageName = string.Format("released_stage_{0}", mapNo);
        SetSpriteFromAtlas("BingoCard/Selected/Released/Stage", releasedStageName, mapAtlas);
        SetSpriteFromAtlas("BingoCard/Selected/Released/Name/Bg", "released_text_bg", commonAtlas);
        SetSpriteFromAtlas("BingoCard/Selected/Released/Name/TextImage", "released_text", commonAtlas);

        // 招待状<共有チップビュー>
        SetSpriteFromAtlas("Opened/Unreleased/Bg", "unreleased_bg", commonAtlas);
        SetSpriteFromAtlas("Opened/Unreleased/Name/TextImage", "unreleased_text", commonAtlas);

        // 通過済（現在地以前）
        var unreachedStageName = string.Format("unreached_stage_{0}", mapNo);
        SetSpriteFromAtlas("Opened/Opened/Bg", "opened_bg", commonAtlas);
        SetSpriteFromAtlas("Opened/Opened/TextImage", "opened_text", commonAtlas);
        SetSpriteFromAtlas("Opened/Stage", unreachedStageName, mapAtlas);
    }

    /// <summary>
    /// Sets the sprite from atlas.
    /// </summary>
    /// <param name="path">Path.</param>
    /// <param name="spriteName">Sprite name.</param>
    /// <param name="atlas">Atlas.</param>
    private void SetSpriteFromAtlas(string path, string spriteName, UIAtlas atlas, bool pixelPerfect = false)
    {
        // path is a slash-separated child path relative to this transform.
        var t = transform.Find(path);
        if (t == null)
        {
            return;
        }
        // The found child must carry a UISprite, because the result of GetComponent is used
        // directly.
        var uiSprite = transform.Find(path).GetComponent<UISprite>();
        uiSprite.spriteName = spriteName;
        uiSprite.atlas = atlas;
        if (pixelPerfect)
        {
            // Runs after the sprite and atlas are assigned, so the widget is sized to the new
            // sprite.
            uiSprite.MakePixelPerfect();
        }
    }
}
