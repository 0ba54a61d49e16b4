/*
 * Shows a friend's avatar in the hall. SetFriendData loads a character view under charaImageObj,
 * fills the rank and name, and starts with the here, message, reply and name markers all hidden.
 * Callers then switch each marker on or off through the four SetActive_ methods.
 */
using UnityEngine;

public class HallFriendAvatatDataView : BaseDataView
{
    public GameObject charaImageObj;
    public UISprite userHere;
    public UISprite userMessage;
    public UISprite userReply;
    public UILabel userRank;
    public UILabel userName;
    public GameObject userRankName;
    public FriendParamData friendData;

    public void SetFriendData(FriendParamData data)
    {
        this.friendData = data;
        var charaDataView = PrefabBehaviour.Load<CharaDataView>(
            PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, charaImageObj.transform);
        charaDataView.InitFriend(friendData);
        // The loaded character view is activated explicitly, and the three status sprites start
        // hidden, so none shows until a caller turns it on.
        UtilComponent.SetActive(charaDataView.transform.gameObject, true);
        UtilComponent.SetActive(userHere.gameObject, false);
        UtilComponent.SetActive(userMessage.gameObject, false);
        UtilComponent.SetActive(userReply.gameObject, false);

        UtilComponent.SetLabel(userRank, friendData.rank);
        UtilComponent.SetLabel(userName, friendData.nickname);
        // Name and rank start hidden, so a caller must call SetActive_user(true) to show them.
        SetActive_user(false);
        SetActive_Reply(false);
    }

    // ユーザ名表示
    public void SetActive_user(bool _IsActive)
    {
        UtilComponent.SetActive(userRankName, _IsActive);
    }

    // リプライ表示
    public void SetActive_Reply(bool _IsActive)
    {
        UtilComponent.SetActive(this.userReply, _IsActive);
    }

    // 会社中にいます表示
    public void SetActive_Here(bool _IsActive)
    {
        UtilComponent.SetActive(this.userHere, _IsActive);
    }

    // メッセージ表示
    public void SetActive_Message(bool _IsActive)
    {
        UtilComponent.SetActive(this.userMessage, _IsActive);
    }

    public void OnAvatarButton() {

    }
}
