/*
 * Draws the friend gacha button. It shows the free panel when one pull is free, and otherwise the
 * normal panel with one-pull and multi-pull costs. The collider is shifted 150 to the right in
 * both cases, and the execute labels are filled after the panel is chosen.
 */
using UnityEngine;

public class GachaFriendButtonDataView : GachaBaseButtonDataView
{
    [Header("friend")]
    public GameObject freeFriend;
    public GameObject normalFriend;
    public UILabel lblFriendFree;
    public UILabel lblFriend1Text;
    public UILabel lblFriend10Text;
    public UILabel lblFreeGachaExecute;

    protected override void CreateGachaButton(BaseGachaData data, APP_DEFINE.GACHA.GACHA_STATUS status)
    {
        if (gachaData.isOneFree) {
            UtilComponent.SetLabel(lblFriendFree, MST_MESSAGE.GACHA.GACHA_FREE_FORMAT);
            freeFriend.SetActive(true);
        }else {
            normalFriend.SetActive(true);
            UtilComponent.SetLabel(lblFriend1Text, string.Format(MST_MESSAGE.GACHA.FRIEND_ONE_TXT, data.coin));
            // The multi-pull text takes two format arguments: the multi cost and the number of
            // pulls.
            UtilComponent.SetLabel(lblFriend10Text, string.Format(MST_MESSAGE.GACHA.FRIEND_TEN_TXT, data.multipleCoin, data.multipleCount));
        }
        buttonCollider.center = new Vector3(150f, 0, 0);

        UtilComponent.SetLabel(lblFriendFree, MST_MESSAGE.GACHA.GACHA_FREE_FORMAT);
        UtilComponent.SetLabel(lblGacheExcute, MST_MESSAGE.GACHA.FRIEND_GACHA_EXECUHTE);
        UtilComponent.SetLabel(lblFreeGachaExecute, MST_MESSAGE.GACHA.FRIEND_FREE_GACHA_EXECUHTE);
    }
}
