/*
 * Fills one friend list row from a FriendParamData. It sets the fixed button and title texts, the
 * friend's name, rank, comment and time since last login. It then loads a character view under
 * charaImageObj and uses the friend status to pick which action buttons to show. The data is kept
 * in friendData for later handlers.
 */
using UnityEngine;

public class FriendListDataView : BaseDataView
{
    public GameObject charaImageObj;
    public GameImageView pinsImage;
    public UILabel userName;
    public UILabel userRank;
    public UILabel userComment;
    public UILabel lblUserCommentTitle;
    public UILabel lastLogin;
	public UILabel lblLastLoginTitle;
    public UILabel lblRemoveBtn;
    public UILabel lblCancelBtn;
    public UILabel lblAcceptBtn;
    public UILabel lblRequestCancelBtn;
    public ButtonComponent removeBtn;
    public ButtonComponent cancelBtn;
    public ButtonComponent acceptBtn;
    public ButtonComponent requestCancelBtn;
    public ButtonComponent friendBtn;
    public Animator selectedAnimator;
    public FriendParamData friendData;

    public void SetFriendData(FriendParamData data)
    {
		UtilComponent.SetLabel(this.lblRemoveBtn, MST_MESSAGE.FRIEND.FRIEND_MEMBER_BTN_TEXT);
		UtilComponent.SetLabel(this.lblCancelBtn, MST_MESSAGE.FRIEND.FRIEND_CANCEL_BTN_TEXT);
		UtilComponent.SetLabel(this.lblAcceptBtn, MST_MESSAGE.FRIEND.FRIEND_AGREEMENT_BTN_TEXT);
		UtilComponent.SetLabel(this.lblRequestCancelBtn, MST_MESSAGE.FRIEND.FRIEND_REQUEST_BTN_TEXT);
        friendData = data;
        UtilComponent.SetLabel(this.userName, friendData.nickname);
		UtilComponent.SetLabel(this.userRank, friendData.rank);
		UtilComponent.SetLabel(this.lblUserCommentTitle, MST_MESSAGE.FRIEND.COMMENT_TITLE);
        UtilComponent.SetLabel(this.userComment, friendData.comment);
		// The login label puts the gap between the app's current time and the friend's last login
		// date into the LOGIN_BEFORE message.
		UtilComponent.SetLabel(this.lastLogin, string.Format(MST_MESSAGE.FRIEND.LOGIN_BEFORE, Util.GetDiffDateTime(AppDateTime.GetDateTime(), friendData.lastLoginDate)));
		UtilComponent.SetLabel(this.lblLastLoginTitle, MST_MESSAGE.FRIEND.LAST_LOGIN_TITLE);
        // Every call loads a new character view prefab under charaImageObj. The view is set up
        // from the friend data, its brooches and the particle check before ViewWillApper is
        // called.
        var charaDataView = PrefabBehaviour.Load<CharaDataView>(
            PREFAB_PATH.PARTS.CHARA.CHARA_DATA_VIEW, this.charaImageObj.transform);
        charaDataView.InitFriend(friendData);
        charaDataView.SetBroochIcon(friendData.BroochList);
        charaDataView.CheckURParticle();
        charaDataView.ViewWillApper();
        // All four action buttons are hidden first, so a reused row does not keep buttons from an
        // earlier status. Status 1 then shows cancel and accept, 2 shows remove and 3 shows
        // request cancel; any other value leaves all four hidden.
        UtilComponent.SetActive(this.cancelBtn.gameObject, false);
        UtilComponent.SetActive(this.acceptBtn.gameObject, false);
        UtilComponent.SetActive(this.removeBtn.gameObject, false);
        UtilComponent.SetActive(this.requestCancelBtn.gameObject, false);
        if (friendData.friendStatus == 1)
        {
            UtilComponent.SetActive(this.cancelBtn.gameObject, true);
            UtilComponent.SetActive(this.acceptBtn.gameObject, true);
        }
        else if (friendData.friendStatus == 2)
        {
            UtilComponent.SetActive(this.removeBtn.gameObject, true);
        }
        else if (friendData.friendStatus == 3)
        {
            UtilComponent.SetActive(this.requestCancelBtn.gameObject, true);
        }
        // The pins image may be unassigned in the prefab, so the item image is loaded only when it
        // is set.
        if (null != pinsImage)
        {
            pinsImage.LoadItemImage(data.pinsId);
        }
    }
}
