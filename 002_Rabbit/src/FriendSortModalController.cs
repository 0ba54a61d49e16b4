/*
 * Lets the player pick a friend sort type. On appear, each button is set up with the type stored
 * under "sortType" in the option, or the field's default if that key is absent. A tap turns every
 * button off and then the tapped one on. Done takes the type of the first button that is on, or
 * NONE, hides the modal and then passes the type to the callback if one is set.
 */
using static APP_DEFINE;

public class FriendSortModalController : ModalController
{
    public FriendSortButton[] sortBtns;

    private FRIEND.FRIEND_SORT_TYPE sortType;

    private FriendSortModalDisplayOption friendSortModalDispOpt
    {
        get { return modalDispOpt as FriendSortModalDisplayOption; }
    }

    protected override void ViewActionWillApper()
    {
        if (friendSortModalDispOpt.option.ContainsKey("sortType"))
        {
            // The stored value must be a boxed int; it is unboxed first and then converted to the
            // enum.
            sortType = (FRIEND.FRIEND_SORT_TYPE)(int)friendSortModalDispOpt.option["sortType"];
        }

        foreach (var sortBtn in sortBtns)
        {
            sortBtn.InitFriendSort(sortType);
        }
        base.ViewActionWillApper();
    }

    public virtual void OnSortButton(FriendSortButton sortButton)
    {
        foreach (var sortBtn in sortBtns)
        {
            // Turning every button off first leaves the tapped one as the only button switched on
            // here.
            sortBtn.ButtonOff();
        }

        sortButton.ButtonOn();
    }

    public void OnDoneButton()
    {
        FRIEND.FRIEND_SORT_TYPE value = FRIEND.FRIEND_SORT_TYPE.NONE;

        foreach (var sortBtn in sortBtns)
        {
            if (sortBtn.isButtonOn == true)
            {
                value = sortBtn.sortType;
                break;
            }
        }
        // The modal is hidden before the callback runs, and the callback is skipped when null.
        HideModal(null, false);
        if (friendSortModalDispOpt.friendSortEndCallback != null) friendSortModalDispOpt.friendSortEndCallback(value);
    }
}
