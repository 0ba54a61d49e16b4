/*
 * Replaces the deck list with a single entry built from the deck and support data held by
 * MusicInterface. That entry is made the active deck, and formation changes are turned off.
 */
using UnityEngine;

/// <summary>
/// チュートリアル用デッキ選択パネルのコントローラー.
/// </summary>
public class TutorialLiveDeckSelectPanelController : LiveDeckSelectPanelController
{
    protected override void CreateUserDeckList()
    {
        UserDeckData userDeckData = MusicInterface.Instance.userDeckData;
        FriendParamData supportData = MusicInterface.Instance.supportData;

        DeckDataView item = PrefabBehaviour.Load<DeckDataView>(PREFAB_PATH.PARTS.LIVE.DECK_DATA_VIEW, trDeckParent, string.Format(MST_MESSAGE.DECK.UNIT_FORMAT, userDeckData.deckNo));
        item.ViewWillApper(null);
        item.Init(userDeckData, supportData);
        // The player cannot edit this fixed tutorial deck from here.
        item.isChangeDeckFormation = false;
        deckList.Add(item);
        activeDeckData = item;
        ResetScrollPosition();
    }
}
