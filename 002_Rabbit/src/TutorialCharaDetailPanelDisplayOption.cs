/// <summary>
/// チュートリアル用キャラ詳細パネル表示オプション.
/// </summary>
public class TutorialCharaDetailPanelDisplayOption : CharaDetailPanelDisplayOption
{
    public TutorialCharaDetailPanelDisplayOption() : base() { }

    public TutorialCharaDetailPanelDisplayOption(UserCharaData userCharaData) : base(userCharaData) { }
    public TutorialCharaDetailPanelDisplayOption(AppData param) : base(param) { }

    /// <summary>
    /// The panel id is tutorial-specific; the rest of the detail setup is left to the base
    /// constructors.
    /// </summary>
    public override APP_DEFINE.PANEL_ID PanelId 
    { get { return APP_DEFINE.PANEL_ID.TUTORIAL_CHARA_DETAIL; } }
    public override APP_DEFINE.BGM_ID BgmId { get { return APP_DEFINE.BGM_ID.ADV_DEFAULT; } }

    /// <summary>
    /// The title is looked up by this option's own PanelId, so the name dictionary must hold an
    /// entry for TUTORIAL_CHARA_DETAIL.
    /// </summary>
    public override string Title { get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; } }
    /// <summary>
    /// The sale button is always hidden here.
    /// </summary>
    public override bool isSaleBtnActive { get { return false; } }
}
