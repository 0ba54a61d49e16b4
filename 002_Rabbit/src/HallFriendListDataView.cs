/*
 * Fills a hall friend list row with the friend's name, rank and comment, then loads and prepares a
 * character view under charaImageObj.
 */
using UnityEngine;

public class HallFriendListDataView : BaseDataView
{
    public GameObject charaImageObj;
    public UILabel userName;
    public UILabel userRank;
    public UILabel userComment; 
    public FriendParamData friendData;
    public void SetFriendData(FriendParamData data)
    {
        this.friendData = data;
        UtilComponent.SetLabel(userName, friendData.nickname);
        UtilComponent.SetLabel(userRank, friendData.rank);
        // An empty comment is replaced by a fixed greeting, so the label still shows text.
        if (friendData.comment.Length > 0)
        {
            UtilComponent.SetLabel(userComment, friendData.comment);
        } else {
            UtilComponent.SetLabel(userComment, "よろしくお願いします！");
        }

        // The view is set up from the friend data and the particle check before ViewWillApper is
        // called.
        var charaDataView = PrefabBehaviour.Load<CharaDataView>(
            PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, charaImageObj.transform);
        charaDataView.InitFriend(friendData);
        charaDataView.CheckURParticle();
        charaDataView.ViewWillApper();
    }
}
