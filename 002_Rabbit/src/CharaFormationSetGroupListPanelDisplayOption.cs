/// <summary>
/// グループセット用オプション
/// </summary>
public class CharaFormationSetGroupListPanelDisplayOption : CharaListPanelDisplayOption
{
    /// <summary>
    /// Stores only the deck. Unlike the slot-based formation options, it has no slot id and no
    /// removed-id list.
    /// </summary>
    public CharaFormationSetGroupListPanelDisplayOption(UserDeckData selectedDeck) : base()
    {
        this.selectedDeck = selectedDeck;
        isDeckSet = false;
    }

    /// <summary>
    /// Shares the CHARA_FORMATION_LIST panel id with the slot-based options. Only the F_GROUPSET
    /// list type tells the two apart.
    /// </summary>
    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_FORMATION_LIST; }
    }

    public override string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }

    public override BaseCharaListLayer.CHARA_LIST_TYPE charaListType
    {
        get { return BaseCharaListLayer.CHARA_LIST_TYPE.F_GROUPSET; }
    }

    /// <summary>Layer内で生成したデッキ情報</summary>
    public UserDeckData selectedDeck;

    /// <summary>デッキ設定を行ったかどうか</summary>
    public bool isDeckSet;
}
