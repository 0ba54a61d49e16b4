/*
 * Drives the friend screen's tabs: the friend list, pending requests, sent requests, and a search
 * by invite code. A tab tap goes through SetListMoveUnActive, which marks the tab, covers input
 * and calls one of the ApiGet methods. Each list response leads to InstantiateFriendList, which
 * rebuilds the row views, and then to Sort, which orders and lays them out and hands UnactiveCover
 * to the move-in transition. Row buttons open SelectFriendModal, whose type code picks the cancel,
 * release, reject or accept request; each of these responses rebuilds a list the same way. Sort
 * settings are read from and written to Cache.kvsLocal for the base sort panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using static APP_DEFINE;

public class FriendTopPanelController : FriendSortPanelController
{
    /// <summary>
    /// Tab identifiers. Their numeric order is also the index into buttonList used by
    /// SetButtonEffect, so LIST=0, PEND=1, REQUEST=2 and SEARCH=3 must match the order of the
    /// buttons in that array. SEARCH has no list of its own, so re-entry and sort changes make no
    /// request for it.
    /// </summary>
    public enum BUTTON_SELECT
    {
        LIST,
        PEND,
        REQUEST,
        SEARCH
    }

    // VIEW
    public UIGrid list;
    public UILabel lblFriendCount;
    /// <summary>
    /// Tab buttons, stored in the same order as BUTTON_SELECT.
    /// </summary>
    public FooterButtonComponent[] buttonList;
    public ObjectTransitioner transitionerItems;
    public ListDisplayChecker listDisplayChecker;
    public UIScrollView scrollView;
    public GameObject objNoImage;
    public GameObject newBadge;
    public Transform trPool;
    public UIWidget widgetSortArea;

    public UILabel lblListButton;
    public UILabel lblRequestButton;
    public UILabel lblAgreementButton;
    public UILabel lblSearchButton;

    public UILabel lblNoKinako;
    public UILabel lblNoKinakoShadow;

    // リストフレーム
    List<FriendListDataView> friendDataViewList = new List<FriendListDataView>();

    // フレンド情報
    int friendMaxCount;
    /// <summary>
    /// Number of entries in the last list response. It is shown with friendMaxCount as "count/max"
    /// and is set to 0 when the response has no user_list.
    /// </summary>
    int friendCount;

    // 現在選別しているボタン
    private BUTTON_SELECT currentSelectButtonId = BUTTON_SELECT.LIST;

    // 遷移情報
    private bool isBack = false;

    // 表示リストの有無
    bool isNoListData = false;

    // 検索リクエストしたユーザのID
    int serchUserId = 0;

    // ユーザーブローチのキーがユーザーブローチのユニークIDで、中身がブローチのデータの辞書
    private Dictionary<string, UserBroochData> userBroochDictionary;

    override protected void LoadSortParam()
    {
        // Restores the saved sort key, direction and attribute filter. ViewActionWillApper calls
        // this on every appearance, before InitSortPanel.
        sortType = Cache.kvsLocal.friendSortType;
        isSortOrder = Cache.kvsLocal.friendSortOrderType;
        currentMainAttributeId = (int)Cache.kvsLocal.friendAttrType;
    }

    override protected void SaveSortParam()
    {
        Cache.kvsLocal.friendSortType = sortType;
        Cache.kvsLocal.friendSortOrderType = isSortOrder;
        // The base class keeps the attribute as an int, so it is converted back to the
        // CARD.ATTRIBUTE enum before it is stored.
        Cache.kvsLocal.friendAttrType = UtilComponent.ConvertEnumVaule<APP_DEFINE.CARD.ATTRIBUTE>(currentMainAttributeId);
    }

    override protected void ViewActionPrep()
    {
        UtilComponent.SetLabel(lblListButton, MST_MESSAGE.FRIEND.FRIEND_LIST_BTN);
        UtilComponent.SetLabel(lblRequestButton, MST_MESSAGE.FRIEND.FRIEND_APPLYING_BTN);
        UtilComponent.SetLabel(lblAgreementButton, MST_MESSAGE.FRIEND.FRIEND_AGREEMENT_LIST_BTN);
        UtilComponent.SetLabel(lblSearchButton, MST_MESSAGE.BUTTON.SEARCH);

        ViewPreped();
    }

    override protected void ViewActionWillApper()
    {
        // ソートパラメータを読み込む
        LoadSortParam();

        // On a later appearance, isBack makes SetListMoveUnActive skip the exit animation and
        // sound and refetch the current tab at once. No case matches SEARCH, so that tab is not
        // refetched.
        if (despleyed)
        {
            isBack = true;
            switch (currentSelectButtonId)
            {
                case BUTTON_SELECT.LIST:
                    OnFriendList();
                    break;
                case BUTTON_SELECT.PEND:
                    OnPendingList();
                    break;
                case BUTTON_SELECT.REQUEST:
                    OnRequestList();
                    break;
            }
        }
        else
        {
            // On the first appearance the code anchors the sort area, forces the LIST tab and
            // fetches friends with no give-up callback.
            SetSortAreaAnchors();

            // リスト
            currentSelectButtonId = BUTTON_SELECT.LIST;
            // ボタンの絵変更
            SetButtonEffect();

            // APIリクエスト
            ApiGetFriendData();
        }

        
        // フレンドバッジ
        bool newBadgeFlg = false;
        // The badge is shown if the user's badge list contains any FRIEND entry. OnRequestList
        // hides it again.
        foreach (BADGE_TYPE badgeType in Cache.user.badgeTypeList)
        {
            switch (badgeType)
            {
                case BADGE_TYPE.FRIEND:
                    newBadgeFlg = true;
                    break;
            }
        }
        UtilComponent.SetActive(newBadge, newBadgeFlg);

        InitSortPanel();

        ViewDidApper();
    }

    // ソートタイプの選択時の処理
    public override void OnIsSortOeder()
    {
        base.OnIsSortOeder();
        // After the order flips, the visible rows move out and Sort runs again on the existing
        // views, so no new request is sent.
        CheckTransitionerItems();
    }

    // ソートタイプの選択時の処理
    override protected void SortCallback(APP_DEFINE.FRIEND.FRIEND_SORT_TYPE sortType)
    {
        base.SortCallback(sortType);
        CheckTransitionerItems();
    }

    /// <summary>
    /// 現在開いてるソートパネルと対象カードリストのソート不一致を回避するための処理
    /// </summary>
    private void CheckTransitionerItems()
    {
        // No case matches SEARCH, so nothing is moved or re-sorted while that tab is current.
        switch (currentSelectButtonId)
        {
            case BUTTON_SELECT.LIST:
                transitionerItems.SetMoveUnActive(Sort);
                break;
            case BUTTON_SELECT.PEND:
                transitionerItems.SetMoveUnActive(Sort);
                break;
            case BUTTON_SELECT.REQUEST:
                transitionerItems.SetMoveUnActive(Sort);
                break;
        }
    }

    /// <summary>
    /// ソートエリアのAnchorを設定する
    /// </summary>
    void SetSortAreaAnchors()
    {
        // In the NGUI anchors, relative 0 means the camera's left edge and relative 1 its top
        // edge. The area therefore sits at fixed pixel offsets from the top-left corner and is 2
        // pixels wide (313 to 315) and 2 pixels high (-89 to -87). ResetAnchors and UpdateAnchors
        // apply the new anchors at once.
        widgetSortArea.SetAnchor(AppMgrs.page.MainCamera.gameObject);
        widgetSortArea.leftAnchor.Set(0f, 313f);
        widgetSortArea.rightAnchor.Set(0f, 315f);
        widgetSortArea.topAnchor.Set(1f, -87f);
        widgetSortArea.bottomAnchor.Set(1f, -89f);
        widgetSortArea.ResetAnchors();
        widgetSortArea.UpdateAnchors();
    }

    /// <summary>
    /// フレンド一覧ボタンが押されたときのイベント
    /// </summary>
    public void OnFriendList()
    {
        SetListMoveUnActive(BUTTON_SELECT.LIST, () =>
        {
            // UnactiveCover is passed as the giveUpCb argument, so the cover shown by
            // SetListMoveUnActive is also removed when the access gives up.
            ApiGetFriendData(UnactiveCover);
        });
    }

    /// <summary>
    /// 承認待ちリストボタンが押されたときのイベント
    /// </summary>
    public void OnPendingList()
    {
        SetListMoveUnActive(BUTTON_SELECT.PEND, ApiGetPendingData);
    }

    /// <summary>
    /// 申請中リストボタンが押されたときのイベント
    /// </summary>
    public void OnRequestList()
    {
        // Entering the sent-requests tab hides the friend badge before the tab switches.
        UtilComponent.SetActive(newBadge, false);
        // NOTE : 何故かここでアニメーションクラッシュったので0.1fは暫定桶
        CallbackWaitForSeconds(() => SetListMoveUnActive(BUTTON_SELECT.REQUEST, ApiGetRequestData), 0.1f);
    }

    /// <summary>
    /// 各リストにボタンの色を変然させるメソッド
    /// </summary>
    /// <param name="buttonId"></param>
    private void SetListMoveUnActive(BUTTON_SELECT buttonId, System.Action callback)
    {
        // The call is ignored while IsProcess reports true. Otherwise objCover is shown and stays
        // up until UnactiveCover runs, either from the transition at the end of Sort or from a
        // give-up callback.
        if (IsProcess(true, false, true, true)) return;
        UtilComponent.SetActive(objCover, true);

        currentSelectButtonId = buttonId;
        // ボタンの絵変更
        SetButtonEffect();

        // isBack is used once. After a re-appearance the callback runs at once with no exit
        // animation. A normal tap first hands the callback to the transitioner's move-out.
        if (isBack)
        {
            isBack = false;
            callback();
        }
        else
        {
            transitionerItems.SetMoveUnActive(callback);
            AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        }
    }

    public void OnSerchFriend()
    {
        if (IsProcess(true,true,true,true)) return;

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        // The player's own invite code is placed in the dialog message. If the entered code equals
        // the stored own code, a notice is shown instead of a search.
        string myInviteCode = Cache.user.param.myInviteCode;
        DialogManager.Show<TextInputDialogController>()
        .SetTitle(MST_MESSAGE.FRIEND.FRIEND_SERCH_TITLE)
        .SetMessage(string.Format(MST_MESSAGE.FRIEND.FRIEND_SERCH_MESSAGE,myInviteCode))
        .SetData(UIInput.KeyboardType.NumberPad, string.Empty, myInviteCode)
        .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (args)=> 
        {
            // args[0] carries the text the player entered.
            string inviteCode = (string)args[0];
            if (Cache.kvsUser.myInviteCode.Equals(inviteCode))
            {
                DialogManager.Show<MessageDialogController>().SetMessage(MST_MESSAGE.FRIEND.FRIEND_NOT_SEND_FRIEND_MESSAGE);
            }
            else
            {
                ApiSendSearchUser(inviteCode);
            }
        });
    }

    /// <summary>
    /// API共通設定
    /// </summary>
    /// <param name="apiName"></param>
    /// <param name="requestParams"></param>
    /// <param name="successCb"></param>
    /// <param name="giveUpCb"></param>
    private void ApiFormat(string apiName, IDictionary<object, object> requestParams, Action<ServerAccess, AppData> successCb, Action<Access> giveUpCb)
    {
        // Every request in this class goes through here. The success handlers read the response
        // AppData under "action".
        var access = new ApiAccess(apiName, requestParams, successCb, giveUpCb);
        AppMgrs.access.AccessSet(access);
    }

    /// <summary>
    /// フレンド一覧を取得する
    /// </summary>
    void ApiGetFriendData(Action<Access> callback = null)
    {
        ApiFormat(
            "user/friend/list/index", new Dictionary<object, object>(),
            ApiSuccessGetFriendData,
            callback
        );
    }

    /// <summary>
    /// フレンド承認待ちを取得する
    /// </summary>
    private void ApiGetPendingData()
    {
        ApiFormat(
            "user/friend/list/pending", new Dictionary<object, object>(),
            ApiSuccessGetPendingData,
            UnactiveCover
        );
    }

    /// <summary>
    /// 申請を却下する
    /// </summary>
    /// <param name="userId"></param>
    private void ApiFriendReject(string userId)
    {
        // Reject, cancel, accept and release all send the target user as "user_id".
        var requestParams = new Dictionary<object, object>();
        requestParams.Add("user_id", userId);

        // The response goes through ApiSuccessGetPendingData, so the pending view is rebuilt from
        // it.
        ApiFormat(
            "user/friend/reject/index", requestParams,
            ApiSuccessGetPendingData,
            UnactiveCover
        );
    }

    /// <summary>
    /// フレンド申請中を取得する
    /// </summary>
    private void ApiGetRequestData()
    {
        ApiFormat(
            "user/friend/list/request", new Dictionary<object, object>(),
            ApiSuccessGetRequestData,
            UnactiveCover
        );
    }

    /// <summary>
    /// フレンド申請をキャンセルする
    /// </summary>
    /// <param name="userId"></param>
    private void ApiFriendCancel(string userId)
    {
        var requestParams = new Dictionary<object, object>();
        requestParams.Add("user_id", userId);

        // The cancel response is rebuilt through the sent-request handler.
        ApiFormat(
            "user/friend/cancel/index", requestParams,
            ApiSuccessGetRequestData,
            UnactiveCover
        );
    }

    /// <summary>
    /// フレンド承認をする
    /// </summary>
    /// <param name="userId"></param>
    private void ApiFriendAccept(string userId, bool switchFlg = false)
    {
        var requestParams = new Dictionary<object, object>();
        requestParams.Add("user_id", userId);

        // switchFlg chooses the success handler. With false, the list is rebuilt from the accept
        // response itself. With true (used by SelectFriendModal type 4), the response is dropped
        // and the sent-request list is fetched again.
        if (!switchFlg)
        {
            ApiFormat(
                "user/friend/accept/index", requestParams,
                ApiSuccessGetRequestData,
                UnactiveCover
            );
        }
        else
        {
            ApiFormat(
                "user/friend/accept/index", requestParams,
                ApiSuccessGetRequestAcceptData,
                UnactiveCover
            );
        }
    }

    /// <summary>
    /// フレンドを解除する
    /// </summary>
    /// <param name="userId"></param>
    private void ApiFriendRelease(string userId)
    {
        var requestParams = new Dictionary<object, object>();
        requestParams.Add("user_id", userId);

        // The release response rebuilds the rows, but friendMaxCount keeps the value set by the
        // last list response.
        ApiFormat(
            "user/friend/release/index", requestParams,
            ApiSuccessReleaseFriend,
            UnactiveCover
        );
    }

    /// <summary>
    /// フレンド一覧からユーザー検索
    /// </summary>
    /// <param name="userCode"></param>
    private void ApiSendSearchUser(string userCode)
    {
        // A null or empty code shows a message and sends nothing.
        if (string.IsNullOrEmpty(userCode))
        {
            MessageModal(MST_MESSAGE.FRIEND.FRIEND_NON_INVITE_ID_MESSAGE);
            return;
        }
        var requestParams = new Dictionary<object, object>();
        requestParams.Add("my_invite_code", userCode);

        ApiFormat(
            "user/friend/list/invite_code", requestParams,
            ApiGetUserDataSuccess,
            UnactiveCover
        );
    }

    /// <summary>
    /// フレンド一覧情報取得時の処理
    /// </summary>
    /// <param name="access"></param>
    /// <param name="resultData"></param>
    void ApiSuccessGetFriendData(Access access, AppData resultData)
    {
        // フレンドの上限値
        int rank = Cache.user.param.rank;
        // The limit comes from the user-rank master row for the player's rank. For example, with
        // friend_max 30 and 12 friends, the label reads "12/30".
        friendMaxCount = Cache.mst.userRank[rank].friend_max;
        // フレンドリスト一覧
        AppData action = resultData["action"];
        InstantiateFriendList(action);
    }

    /// <summary>
    /// フレンド承認待ち情報取得時の処理
    /// </summary>
    /// <param name="access"></param>
    /// <param name="resultData"></param>
    private void ApiSuccessGetPendingData(Access access, AppData resultData)
    {
        // フレンドの上限値
        friendMaxCount = MST_CONFING.FRIEND_PENDING_MAX;
        // フレンドリスト一覧
        AppData action = resultData["action"];
        InstantiateFriendList(action);
    }

    /// <summary>
    /// フレンド申請中情報掲載時の処理
    /// </summary>
    /// <param name="access"></param>
    /// <param name="resultData"></param>
    private void ApiSuccessGetRequestData(Access access, AppData resultData)
    {
        // フレンドの上限値
        friendMaxCount = MST_CONFING.FRIEND_REQUEST_MAX;
        // フレンドリスト一覧
        AppData action = resultData["action"];
        InstantiateFriendList(action);
    }

    /// <summary>
    /// 同意遷移
    /// </summary>
    /// <param name="access"></param>
    /// <param name="resultData"></param>
    private void ApiSuccessGetRequestAcceptData(Access access, AppData resultData)
    {
        // The accept response is ignored and the sent-request list is requested again; that list
        // arrives through ApiSuccessGetRequestData.
        ApiGetRequestData();
    }

    /// <summary>
    /// フレンド削除処理
    /// </summary>
    /// <param name="access"></param>
    /// <param name="resultData"></param>
    private void ApiSuccessReleaseFriend(Access access, AppData resultData)
    {
        // フレンドリスト一覧
        AppData action = resultData["action"];
        InstantiateFriendList(action);
    }

    /// <summary>
    /// ユーザー情報取得処理(ユーザー検索用)
    /// </summary>
    private void ApiGetUserDataSuccess(Access access, AppData resultData)
    {
        // If user_data is missing, the search found no user. Otherwise the id is kept in
        // serchUserId for FriendProfileNext, and the flag passed is false only when the found user
        // is the player.
        if (resultData["action"].ContainsKey("user_data"))
        {
            serchUserId = (int)resultData["action"]["user_data"]["user_id"];
            FriendProfileNext(serchUserId.ToString() != Cache.user.param.userId);
        }
        else
        {
            MessageModal(MST_MESSAGE.FRIEND.FRIEND_INVITE_ID_FAILED_MESSAGE);
        }
    }

    /// <summary>
    /// フレンド確認モーダル
    /// </summary>
    /// <param name="message"></param>
    void SelectFriendModal(string message, int type, string userId)
    {
        // Type codes: 1 cancel, 2 release, 3 reject, 4 accept. Types 2 and 3 use the pink dialog
        // and the others blue. The cover goes up only after the player confirms, and each request
        // passes UnactiveCover as its give-up callback.
        DialogController.ColorType colorType = DialogController.ColorType.Blue;
        if (type == 2 || type == 3)
        {
            colorType = DialogController.ColorType.Pink;
        }
        DialogManager.Show<ButtonStandardDialogController>()
            .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM)
            .SetMessage(message)
            .SetColor(colorType)
            .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (_) =>
         {
             UtilComponent.SetActive(objCover, true);
             if (type == 1)
             {
                 ApiFriendCancel(userId);
             }
             else if (type == 2)
             {
                 ApiFriendRelease(userId);
             }
             else if (type == 3)
             {
                 ApiFriendReject(userId);
             }
             else if (type == 4)
             {
                 ApiFriendAccept(userId, true);
             }
         });
    }

    private void SetButtonEffect()
    {
        for (int i = 0; i < buttonList.Length; i++)
        {
            // For example, with REQUEST (2) current, buttonList[2] is selected and every other
            // button is deselected.
            buttonList[i].OnButtonSelect(i == (int)currentSelectButtonId);
        }
    }

    void FriendProfileNext(bool isFriend)
    {
        // Opens the profile of the searched user, with the flag from ApiGetUserDataSuccess as the
        // second argument.
        var profileOption = new ProfilePanelDisplayOption(this.serchUserId.ToString(), isFriend, true, false);
        AppMgrs.scene.Next(profileOption, false);
    }

    /// <summary>
    /// 表示用データのListを作る
    /// </summary>
    void InstantiateFriendList(AppData action)
    {
        // リストデータの受付
        AppData listData = action["user_list"];

        // ブローチデータの処理
        SetUserBroochDictionary(action["user_brooch"]);

        // Old rows are destroyed and the view list is emptied before the new rows load, so rows
        // never pile up across responses.
        UtilComponent.DestroyChildren(list.gameObject.transform);

        // リストを空にする
        friendDataViewList.Clear();
        if (listData != null)
        {
            // A null user_list counts as 0 entries and, like an empty list, turns the no-data
            // image on.
            friendCount = listData.Count.Value;
            if (listData.Count == 0)
            {
                // APIから受け取ったリストが0
                isNoListData = true;
            }
            else
            {
                isNoListData = false;
            }
        }
        else
        {
            friendCount = 0;
            isNoListData = true;
        }
        SetNoImage();

        if (listData != null)
        {
            foreach (KeyValuePair<object, object> val in listData)
            {
                FriendParamData friendData = new FriendParamData((AppData)val.Value);

                // Each row prefab is loaded under trPool with the user id as its key; Sort later
                // moves it under the grid.
                string key = friendData.userId;

                // Viewの作製
                FriendListDataView friendListDataView = PrefabBehaviour.Load<FriendListDataView>(
                    PREFAB_PATH.PARTS.FRIEND.FRIEND_AGREEMENT_VIEW,
                    trPool,
                    key
                    );

                // サポートブローチのリスト初期化
                List<UserBroochData> supportBroochDataList = new List<UserBroochData>();

                // サポートブローチのユニークIDから対応するブローチのデータを格納
                friendData.mainCenterCharaSetBroochUniqueIds.ForEach(broochUniqueId => {
                    // Brooch ids that are empty or not in userBroochDictionary are skipped, so
                    // BroochList can be shorter than the id list.
                    if (!string.IsNullOrEmpty(broochUniqueId) && userBroochDictionary.ContainsKey(broochUniqueId))
                        supportBroochDataList.Add(userBroochDictionary[broochUniqueId]);
                });

                // フレンドパラメーターへ格納
                friendData.BroochList = supportBroochDataList;

                // DataViewへ詰め物をする
                friendListDataView.ViewWillApper(null);
                friendListDataView.SetFriendData(friendData);
                // 起動時ボタンの処理
                UtilComponent.SetLabel(friendListDataView.removeBtn.lblName, MST_MESSAGE.FRIEND.FRIEND_MEMBER_BTN_TEXT);
                // All five handlers are attached to every row, whatever the current tab.
                friendListDataView.InitBtn(friendListDataView.friendBtn, OnFriend);
                friendListDataView.InitBtn(friendListDataView.removeBtn, FriendRelease);
                friendListDataView.InitBtn(friendListDataView.acceptBtn, FriendAccept);
                friendListDataView.InitBtn(friendListDataView.cancelBtn, FriendCancel);
                friendListDataView.InitBtn(friendListDataView.requestCancelBtn, FriendRequestCancel);
                // リストに格納
                friendDataViewList.Add(friendListDataView);
            }
        }

        // フレンド数の処理
        UtilComponent.SetLabel(lblFriendCount, string.Format("{0}/{1}", friendCount, friendMaxCount));

        // Sort also starts the move-in transition that removes the cover.
        Sort();
    }

    private void Sort()
    {
        // rightObjects and the display checker are refilled from scratch on each call, so
        // re-sorting existing views from CheckTransitionerItems adds no duplicate entries.
        transitionerItems.rightObjects = new List<GameObject>();
        listDisplayChecker.ResetTargetList();

        // ソート処理
        friendDataViewList.Sort(SortFrindList);

        // 座標計算のためにプレハブをリストにいれる
        foreach (FriendListDataView friendListDataView in friendDataViewList)
        {
            // Setting the parent to trPool and then back to the grid makes Unity move each view to
            // the last child position, even if it was already under the grid. The children
            // therefore end up in sorted order.
            friendListDataView.transform.parent = trPool;
            friendListDataView.transform.parent = list.gameObject.transform;
            transitionerItems.rightObjects.Add(friendListDataView.gameObject);
        }
        
        // 表示座標計算
        list.Reposition();
        // After reordering, the grid positions are recomputed and the scroll view returns to its
        // start.
        scrollView.ResetPosition();

        // IO計算設定
        listDisplayChecker.AddTargetParent(list.gameObject.transform);

        // アクティブ化
        transitionerItems.SetMoveActive(UnactiveCover);
    }

    public void FriendRelease(BaseDataView data)
    {
        // The row view is cast to FriendListDataView to read the user id. Release uses type 2.
        FriendListDataView chara = data as FriendListDataView;
        SelectFriendModal(MST_MESSAGE.FRIEND.FRIEND_RELEASE_MESSAGE, 2, chara.friendData.userId);
    }

    public void FriendCancel(BaseDataView data)
    {
        FriendListDataView chara = data as FriendListDataView;
        // Uses type 1, which sends ApiFriendCancel.
        SelectFriendModal(MST_MESSAGE.FRIEND.FRIEND_CANCEL_MESSAGE, 1, chara.friendData.userId);
    }

    public void FriendAccept(BaseDataView data)
    {
        FriendListDataView chara = data as FriendListDataView;
        // Uses type 4, which accepts and then refetches the sent-request list.
        SelectFriendModal(MST_MESSAGE.FRIEND.FRIEND_ACCEPT_MESSAGE, 4, chara.friendData.userId);
    }

    public void FriendRequestCancel(BaseDataView data)
    {
        FriendListDataView chara = data as FriendListDataView;
        // Uses type 3, which sends ApiFriendReject.
        SelectFriendModal(MST_MESSAGE.FRIEND.FRIEND_ACCEPT_RELEASE_MESSAGE, 3, chara.friendData.userId);
    }
    
    public void OnFriend(BaseDataView data)
    {
        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        FriendListDataView chara = data as FriendListDataView;
        // Opens the profile with the flag true, for a row in any tab.
        var profileOption = new ProfilePanelDisplayOption(chara.friendData.userId, true, true, false);
        AppMgrs.scene.Next(profileOption, false);
    }
    
    /// <summary>
    /// リストデータがなかったときのサイン処理
    /// 0件だったらNoImageを表示
    /// </summary>
    void SetNoImage()
    {
        // メッセージを選別する
        switch (currentSelectButtonId)
        {
            // The label and its shadow get the same tab-specific message. For SEARCH the labels
            // are left unchanged.
            case BUTTON_SELECT.LIST:
                UtilComponent.SetLabel(lblNoKinako, MST_MESSAGE.FRIEND.NO_FRIEND);
                UtilComponent.SetLabel(lblNoKinakoShadow, MST_MESSAGE.FRIEND.NO_FRIEND);
                break;
            case BUTTON_SELECT.PEND:
                UtilComponent.SetLabel(lblNoKinako, MST_MESSAGE.FRIEND.NO_DEMAND);
                UtilComponent.SetLabel(lblNoKinakoShadow, MST_MESSAGE.FRIEND.NO_DEMAND);
                break;
            case BUTTON_SELECT.REQUEST:
                UtilComponent.SetLabel(lblNoKinako, MST_MESSAGE.FRIEND.NO_REQUEST);
                UtilComponent.SetLabel(lblNoKinakoShadow, MST_MESSAGE.FRIEND.NO_REQUEST);
                break;
        }

        // The image is shown only when the last response had no entries.
        UtilComponent.SetActive(objNoImage, isNoListData);
    }

    private void SetUserBroochDictionary(AppData userBroochAppData)
    {
        // The dictionary is rebuilt for each response. If a BroochUniqueId repeats, the last entry
        // wins.
        userBroochDictionary = new Dictionary<string, UserBroochData>();

        foreach (KeyValuePair<object, object> appData in userBroochAppData)
        {
            var userBroochData = new UserBroochData(appData.Value as AppData);
            var key = userBroochData.BroochUniqueId;
            userBroochDictionary[key] = userBroochData;
        }
    }
}
