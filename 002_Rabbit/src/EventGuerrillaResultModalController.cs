/*
 * Shows a guerrilla event result modal with two views that the player can switch between: the
 * user's own score and rank class with a reward list, and a friend ranking list. ViewActionPrep
 * reads the event id, user rank data and friend rank data from the display option.
 * ViewActionWillApper runs Init, which fills the user labels, activates the view matching
 * viewState and starts a coroutine that builds that view's list. EndInit holds the open animation
 * until ScoreRewardGroup sets isEndInit. OnInfoChangeButton flips viewState and rebuilds through
 * SetLayout; it hides the incoming scroll panel until that panel's build coroutine sets its alpha
 * back to 1.
 */
using System.Collections;
using UnityEngine;

public class EventGuerrillaResultModalController : ModalController
{
    /// <summary>
    /// These ids double as VIEW_STATE values and as the image index passed to
    /// LoadEventGuerrillaImage for the title and button; the background always uses index 0.
    /// </summary>
    private const int USER_VIEW_ID = 1;
    private const int FRIEND_VIEW_ID = 2;

    private enum VIEW_STATE
    {
        NONE,
        USER = USER_VIEW_ID,
        FRIEND = FRIEND_VIEW_ID,
    }

    public GameImageView modalBgImageView;
    public GameImageView modalTitleImageView;
    public GameImageView infoChangeButtonImageView;

    /// <summary>
    /// Decides which view Init builds first; it is serialized, so a prefab value overrides the USER
    /// default.
    /// </summary>
    [SerializeField]
    private VIEW_STATE viewState = VIEW_STATE.USER;

    [Header("UserView")]
    public GameObject userView;
    public UILabel lblUserScore;
    public GameImageView userClassIcon;
    public System.Collections.Generic.List<GameImageView> userClassBgList;
    public UILabel lblUserClass;
    public UIScrollView scReward;
    public UITable tblReward;

    [Header("FriendView")]
    public GameObject friendView;
    public GameObject objNotFriendText;
    public UILabel lblNotFriendText;
    public UIScrollView scfriend;
    public UITable tblFriend;

    /// <summary>
    /// Set by the first completed ScoreRewardGroup run; EndInit polls it each frame, and later
    /// reward rebuilds take the branch that restores the panel alpha instead.
    /// </summary>
    private bool isEndInit;
    private int eventId;
    private AppData userRankData;
    private AppData friendRankData;

    protected override void ViewActionPrep()
    {
        // The option dictionary must carry event_id as an int and user_rank and friend_rank as
        // AppData for these casts.
        eventId = (int)modalDispOpt.option["event_id"];
        userRankData = (AppData)modalDispOpt.option["user_rank"];
        friendRankData = (AppData)modalDispOpt.option["friend_rank"];

        ListModalSetInActionPrep(ViewPreped, scReward);
    }

    protected override void ViewActionWillApper()
    {
        Init();

        ListModalSetInActionWillApper(base.ViewActionWillApper, scReward, tblReward, USER_VIEW_ID);
    }

    /// <summary>
    /// Left empty; the open animation is started from EndInit once the reward list is built.
    /// </summary>
    public override void ViewModalAnimation()
    {
    }

    private void Init()
    {
        // Hidden by default; FriendScoreGroup shows it again only when the friend list is empty.
        UtilComponent.SetActive(objNotFriendText, false);

        // モーダル表示前にデータをセット
        SetUserRankData();

        SetLayout();

        StartCoroutine(EndInit());
    }

    private IEnumerator EndInit()
    {
        while (!isEndInit)
        {
            yield return null;
        }

        // When waitApearOneFrame is set, setting the open flag is deferred through
        // CallbackWaitForFrame.
        if (!waitApearOneFrame)
        {
            animatorModal.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayOpen);
        }
        else
        {
            CallbackWaitForFrame(() =>
            {
                animatorModal.SetInteger("ModalFlg", APP_DEFINE.MODAL.displayOpen);
            });
        }
    }

    // モーダル表示前にデータをセット
    private void SetUserRankData()
    {
        // The user's rank picks the master rank entry whose name, icon and background are shown.
        var score = (int)userRankData["score"];
        var rank = (int)userRankData["rank"];

        var mstRankingData = Cache.mst.guerrillaEventRankData[eventId][rank];

        UtilComponent.SetLabel(lblUserScore, score);
        UtilComponent.SetLabel(lblUserClass, mstRankingData.rankName);

        if (userClassIcon != null)
        {
            userClassIcon.LoadImageName(mstRankingData.imagePath);
        }

        if (userClassBgList.Count > 0)
        {
            for (var i = 0; i < userClassBgList.Count; i++)
            {
                // Every background image in the list gets the same background path.
                userClassBgList[i].LoadImageName(mstRankingData.bgImagePath);
            }
        }
    }

    private void SetLayout()
    {
        var isView = viewState == VIEW_STATE.USER;
        UtilComponent.SetActive(userView, isView);
        UtilComponent.SetActive(friendView, !isView);

        // For example, the friend view loads title and button images as (eventId, 2), and the user
        // view loads them as (eventId, 1).
        var imageId = USER_VIEW_ID;
        if (isView)
        {
            // Existing children are destroyed before the rebuild, so toggling views repeatedly
            // does not stack duplicate rows.
            UtilComponent.DestroyChildren(tblReward.gameObject);
            StartCoroutine(ScoreRewardGroup());
        }
        else
        {
            imageId = FRIEND_VIEW_ID;
            UtilComponent.DestroyChildren(tblFriend.gameObject);
            StartCoroutine(FriendScoreGroup());
        }

        //画像の取得を共通化
        if (modalBgImageView != null)
        {
            modalBgImageView.LoadEventGuerrillaImage(eventId, 0);
        }
        if (modalTitleImageView != null)
        {
            modalTitleImageView.LoadEventGuerrillaImage(eventId, imageId);
        }
        if (infoChangeButtonImageView != null)
        {
            infoChangeButtonImageView.LoadEventGuerrillaImage(eventId, imageId);
        }
    }

    private IEnumerator ScoreRewardGroup()
    {
        yield return null;

        var mEventGuerrillaRnak = Cache.mst.guerrillaEventRankData[eventId];

        var sortList = new System.Collections.Generic.List<MstEventGuerrillaRankData>();
        foreach (var kvp in mEventGuerrillaRnak)
        {
            // Rank 0 entries are skipped, and the rest are reversed from their enumeration order:
            // entries enumerated as ranks 1, 2, 3 become groups 3, 2, 1.
            if (kvp.Value.rank == 0) continue;
            sortList.Add(kvp.Value);
        }
        sortList.Reverse();

        var trParent = tblReward.transform;
        foreach (var rankData in sortList)
        {
            // Each group object is named from its rank, for example Group_3.
            var dataView = PrefabBehaviour.Load<GuerrillaHighScoreRewardGroup>(PREFAB_PATH.PARTS.EVENT.EVENT_GUERRILLA_HIGHSCORE_REWARD_GROUP, trParent, string.Format("Group_{0}", rankData.rank));
            dataView.Init(rankData, userRankData);

            // Waits until the prefab reports isActive before ViewWillApper, then waits a frame
            // before repositioning the group's inner table.
            while (!dataView.isActive) { yield return null; }

            dataView.ViewWillApper();

            yield return null;

            dataView.tblGroup.Reposition();
        }

        yield return null;

        tblReward.Reposition();

        scReward.ResetPosition();

        //リワード終了
        if (!isEndInit)
        {
            isEndInit = true;
        }
        else
        {
            scReward.GetComponent<UIPanel>().alpha = 1f;
        }
    }

    private IEnumerator FriendScoreGroup()
    {
        yield return null;

        var trParent = tblFriend.transform;
        // One row per AppData entry in friendRankData, each initialised with the event id.
        foreach (AppData appData in friendRankData)
        {
            var dataView = PrefabBehaviour.Load<GuerrillaHighScoreFrindDataView>(PREFAB_PATH.PARTS.EVENT.EVENT_GUERRILLA_HIGHSCORE_FRIEND_DATA_VIEW, trParent);
            dataView.Init(eventId, appData);

            while (!dataView.isActive) { yield return null; }

            dataView.ViewWillApper();
        }

        yield return null;

        tblFriend.Reposition();

        scfriend.ResetPosition();

        var friendRankDataCount = friendRankData.Count;
        // An empty friend list shows the not-friend message in place of rows.
        if (friendRankDataCount != null && friendRankDataCount <= 0)
        {
            UtilComponent.SetActive(objNotFriendText, true);
            UtilComponent.SetLabel(lblNotFriendText, MST_MESSAGE.EVENT_GUERRILLA_NOT_FRIEND);
        }

        scfriend.GetComponent<UIPanel>().alpha = 1f;
    }

    public void OnInfoChangeButton()
    {
        scfriend.ResetPosition();
        scReward.ResetPosition();

        // Hides the panel of the view about to be shown; that view's build coroutine resets its
        // alpha to 1 when done.
        switch (viewState)
        {
            case VIEW_STATE.USER:
                viewState = VIEW_STATE.FRIEND;
                scfriend.GetComponent<UIPanel>().alpha = 0f;
                break;
            case VIEW_STATE.FRIEND:
                viewState = VIEW_STATE.USER;
                scReward.GetComponent<UIPanel>().alpha = 0f;
                break;
        }

        SetLayout();
    }
}
