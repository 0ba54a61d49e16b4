/*
 * Scenario variant of the formation list options. It keeps the same deck, slot and removed-id
 * state and the FORMATION list type, but uses its own panel id, and FromLive is set to true for
 * every instance.
 */
using System.Collections.Generic;


public class CharaFormationListPanelDisplayOptionScenario : CharaFormationListPanelDisplayOption
{
	public CharaFormationListPanelDisplayOptionScenario(UserDeckData selectedDeck,UserCharaData selectedChara,string slotId) : base(selectedDeck,selectedChara,slotId)
    {
		this.selectedDeck = selectedDeck;
		this.beforeChara = selectedChara;
		this.selectedSlotId = slotId;
        removeCharaIds = new List<string>();
        isDeckSet = false;
        // The base constructor already assigned the fields above. FromLive is the only value this
        // constructor adds.
        this.FromLive = true;
	}

    public override APP_DEFINE.PANEL_ID PanelId
    {
        get { return APP_DEFINE.PANEL_ID.CHARA_FORMATION_LIST_SCENARIO; }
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
}
