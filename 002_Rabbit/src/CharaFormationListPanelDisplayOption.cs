/*
 * Options for the character list opened to fill one deck slot. The constructor stores the deck
 * being edited, the card currently in the slot and the slot id. It starts with an empty removed-id
 * list and isDeckSet set to false. The panel shows the FORMATION list type with the CONTINUE BGM,
 * and AddRemoveCharaIds appends unique ids to the removed list.
 */
using System.Collections.Generic;


public class CharaFormationListPanelDisplayOption : CharaListPanelDisplayOption
{
	public CharaFormationListPanelDisplayOption(UserDeckData selectedDeck,UserCharaData selectedChara,string slotId) : base()
    {
		this.selectedDeck = selectedDeck;
		this.beforeChara = selectedChara;
		this.selectedSlotId = slotId;
        removeCharaIds = new List<string>();
        isDeckSet = false;
	}

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_FORMATION_LIST; }
    }

    public override string Title
    {
        get { return MST_MESSAGE.PANEL_NAME_DICT[this.PanelId]; }
    }

	public override APP_DEFINE.BGM_ID BgmId
	{
		get { return APP_DEFINE.BGM_ID.CONTINUE; }
	}

    public override BaseCharaListLayer.CHARA_LIST_TYPE charaListType
    {
        get { return BaseCharaListLayer.CHARA_LIST_TYPE.FORMATION; }
    }

    public void AddRemoveCharaIds(string charaUniqueId)
    {
        // Ids are not checked for duplicates, so adding the same id twice stores it twice.
        removeCharaIds.Add(charaUniqueId);
    }

    /// <summary>Layer内で生成したデッキ情報</summary>
    public UserDeckData selectedDeck;

    /// <summary>変更前のカード</summary>
    public UserCharaData beforeChara;

    /// <summary>選択したスロットのスロットID</summary>
    public string selectedSlotId;

    /// <summary>前に選んでいたキャラのIDリスト</summary>
    public List<string> removeCharaIds;

    /// <summary>デッキ設定を行ったかどうか</summary>
    public bool isDeckSet;
}
