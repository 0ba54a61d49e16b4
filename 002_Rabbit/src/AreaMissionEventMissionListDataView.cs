/*
 * Shows one mission row in a mission list. Init fills the name, text, content view and clear and
 * active markers, and clones one reward entry per reward. SetRewardPosition lays out the grid and
 * then the table a frame later. The start button checks HP and the character limit when the
 * mission has one fixed stage; it then either reopens the event top directly or first sends an
 * add-mission or change-mission request whose success does the same. hideModal runs when a check
 * stops the flow.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AreaMissionEventMissionListDataView : BaseDataView
{
    /// <summary>
    /// アイテムのテーブル
    /// </summary>
    public UITable tbContent;
    /// <summary>
    /// アイテム並べるグリッド
    /// </summary>
    public UIGrid gridRewardItem;
    /// <summary>
    /// ミッション名
    /// </summary>
    public UILabel lblMissionName;
	/// <summary>
	/// Shows the mission's text from the master content data.
	/// </summary>
	public UILabel lblMissionContent;
    /// <summary>
    /// コンテントのビュー
    /// </summary>
    public AreaMissionEventContentDataView contentDataView;
    /// <summary>
    /// 報酬のベース
    /// </summary>
    public GameObject rewardBase;
    /// <summary>
    /// クリア済みオブジェクト
    /// </summary>
    public GameObject objClearItem;
    /// <summary>
    /// 未クリアオブジェクト
    /// </summary>
    public GameObject objNotClearItem;
    /// <summary>
    /// 挑戦中オブジェクト
    /// </summary>
    public GameObject objActiveItem;
    /// <summary>
    /// 合計バッジ
    /// </summary>
    public GameObject objTotalBadge;
    /// <summary>
    /// 最初の一回限定バッジ
    /// </summary>
    public GameObject objOnceBadge;
    /// <summary>
    /// タイトルの登録先
    /// </summary>
    public UITable tbTitle;


    /// <summary>
    /// 切り替え時メッセージ
    /// </summary>
    [Multiline]
    public string strFormatMissionChange = "挑戦中のミッションがありますが切り替えますか？";

    //イベントID
    int eventId;
    //ミッションデータ
    UserEventAreaMissionContentData uContentData;

    /// <summary>
    /// Used to find other missions of the same group when switching missions.
    /// </summary>
    AreaMissionEventTopApiData apiData;

    /// <summary>
    /// Optional; called when the HP or character-count check stops the start.
    /// </summary>
    System.Action hideModal;


    /// <summary>
    /// 初期化
    /// </summary>
    /// <param name="uContentData"></param>
    /// <param name="apiData"></param>
    public void Init(int eventId, UserEventAreaMissionContentData uContentData, AreaMissionEventTopApiData apiData, System.Action hideModal = null)
    {
        this.uContentData = uContentData;
        this.eventId = eventId;
        this.apiData = apiData;
        this.hideModal = hideModal;
        string missionName = uContentData.mContentData.missionName;
        UtilComponent.SetLabel(lblMissionName, missionName);
        string missionContent = uContentData.mContentData.missionText;
        UtilComponent.SetLabel(lblMissionContent, missionContent);

        //コンテントの情報
        if (contentDataView != null)
        {
            // The content view is optional and gets the same user content and API data.
            contentDataView.Init(this.uContentData, this.apiData);
        }

        // 進捗状況の更新
        if (tbTitle)
        {
            // The title table is repositioned after the labels above change their sizes.
            tbTitle.Reposition();
        }
        // クリアしているかどうか
        bool isClear = this.uContentData.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.CLEAR;
        // 進捗状況によって異なる表示
        int group = this.uContentData.mContentData.missionGroup;
        // Exactly one of the cleared and not-cleared markers is shown.
        UtilComponent.SetActive(objClearItem, isClear);
        UtilComponent.SetActive(objNotClearItem, !isClear);
        // 挑戦中ならフラグ表示
        bool isActive = this.uContentData.missionStatus == APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE;
        // The active flag shows only for ACTIVE, so a cleared mission shows the cleared marker
        // without it.
        UtilComponent.SetActive(objActiveItem, isActive);
        //報酬の情報
        foreach (var drop in this.uContentData.mContentData.reward)
        {
            // Each reward is cloned from rewardBase under the grid; the grid is not laid out here,
            // which is done by SetRewardPosition.
            GameObject rewardObj = UtilComponent.CopyGameObject(rewardBase, gridRewardItem.transform);
            ItemInfoDataView rewardView = rewardObj.GetComponent<ItemInfoDataView>();
            rewardView.SetItemLabel(drop, 0);
        }
    }

    /// <summary>
    /// 報酬グリッドの位置を遅延して更新
    /// </summary>
    /// <returns></returns>
    public IEnumerator SetRewardPosition()
    {
        // The grid is laid out first, and one frame passes so its new size is known before the
        // outer table is repositioned.
        gridRewardItem.Reposition();

        yield return null;

        tbContent.Reposition();
    }

    /// <summary>
    /// 各ミッションから開始ボタンが押下されたとき
    /// </summary>
    public void OnSetMission()
    {
        // Ignored while this view is busy, so repeated taps send nothing extra.
        if (isProcess) { return; }

        AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
        OnPushLivePage();
    }


    /// <summary>
    /// ミッション選択時
    /// </summary>
    void OnPushLivePage()
    {
        MstEventMissionContentData mstData = uContentData.mContentData;
        // クリアまでのステージが確定している場合
        if (mstData.stageIds.Count <= 1 && mstData.stageIds[0] != -1)
        {
            // ミッションで確定しているステージを持ってくる
            MstEventStageData stageData = null;
            // The fixed stage's master data gives the HP cost used in the check below.
            stageData = Cache.mst.GetMstEventStageDataOne(uContentData.mContentData.stageIds[0]);
            if (stageData != null)
            {
                // HPが足りているか
                bool isLostOk = UserParamDataView.isLostHpValid(stageData.lost_hp,
                AppMgrs.scene.headerCtrl.userParamData.getCurrentHp,
                () => ApiSuccessLifeCure(null, null));
                // Not enough HP: a held process count is released, the modal is closed, and
                // nothing is sent.
                if (!isLostOk)
                {
                    if (this.isProcess) { this.ProcessDecrement(); }
                    if (this.hideModal != null) { this.hideModal(); }
                    return;
                }
            }

            // 持てるキャラクターがオーバーしていたらキャラクター削除画面にいく
            if (Cache.user.isOverCharaCount)
            {
                // Over the character limit, the over-count modal is shown and the flow stops the
                // same way as the HP failure.
                var option = new ModalDisplayOption(PREFAB_PATH.MODAL.CHARA_OVER_MODAL);
                AppMgrs.scene.ShowModal(option);
                if (this.isProcess) { this.ProcessDecrement(); }
                if (this.hideModal != null) { this.hideModal(); }
                return;
            }
        }

        string path = string.Empty;
        IDictionary<object, object> param = new Dictionary<object, object>();

        // Every request carries event_id; the status switch adds the rest.
        param.Add("event_id", eventId);
        //ミッション切り替え
        switch (uContentData.missionStatus)
        {
            //すでに発進中だったり、クリア済みだったら
            case APP_DEFINE.EVENT.MISSION_STATUS.ACTIVE:
            // ACTIVE and CLEAR need no server change and go straight to the event top.
            case APP_DEFINE.EVENT.MISSION_STATUS.CLEAR:
                MoveLivePage();
                return;
            //ミッション開始
            case APP_DEFINE.EVENT.MISSION_STATUS.NONE:
                // NONE registers the mission with its mission_id.
                path = string.Format("event/{0}/mission/addmission/index", eventId);
                param.Add("mission_id", uContentData.missionId);
                break;
            //ミッション切り替え
            case APP_DEFINE.EVENT.MISSION_STATUS.INTERRUPT:
                // INTERRUPT sends unique ID to mission ID pairs for the missions to switch.
                path = string.Format("event/{0}/mission/change/index", eventId);
                IDictionary<string, int> changeMissionIds = new Dictionary<string, int>();
                changeMissionIds.Add(uContentData.missionUniqueId, uContentData.missionId);
                // グループが決まっていたら
                int missionGroup = uContentData.mContentData.missionGroup;
                // When the mission has a group (not -1), the single entry is replaced by every
                // user content in this map's area with the same group, e.g. three group-2 contents
                // give three pairs, this mission included.
                if (missionGroup != -1)
                {
                    changeMissionIds = new Dictionary<string, int>();
                    // 発進中のミッションを探す
                    MstEventMissionMapData mstMapData = Cache.mst.eventMissionMapData[eventId][uContentData.mContentData.mapId];
                    foreach (var areaData in apiData.userContentDataDict[mstMapData.areaId])
                    {
                        foreach (var data in areaData.Value)
                        {
                            if (data.Value.mContentData.missionGroup == uContentData.mContentData.missionGroup)
                            {
                                changeMissionIds.Add(data.Value.missionUniqueId, data.Value.missionId);
                            }
                        }
                    }
                }
                param.Add("change_mission_ids", changeMissionIds);
                break;
        }

        // The modal is hidden before the request is sent; success runs MoveLivePage.
        AppMgrs.scene.HideModal(false);
        ApiAccess acc = new ApiAccess(path, param, this.ApiChangeSuccessMission);
        AppMgrs.access.AccessSet(acc);
    }

    /// <summary>
    /// 体力の回復に成功したら
    /// </summary>
    /// <param name="access"></param>
    /// <param name="resultData"></param>
    void ApiSuccessLifeCure(ServerAccess access, AppData resultData)
    {
        // Runs after HP was restored from the HP check; it records the stone spend and then shows
        // the HP-recovered message.
        APP_DEFINE.METAPS.TrackSpendStone(APP_DEFINE.METAPS.SUBCATEGORY_SPEND_CURE_HP, APP_DEFINE.SHOP.needCurePurchase);
        ModalDisplayOption option = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
        if (option == null) { return; }
        option.option["message"] = MESSAGE_DEFINE.MODAL.SHOP_CURE_LIFE;
        AppMgrs.scene.ShowModal(option);
    }

    /// <summary>
    /// ミッション選択成功
    /// </summary>
    /// <param name="serverAccess"></param>
    /// <param name="resultData"></param>
    void ApiChangeSuccessMission(ServerAccess serverAccess, AppData resultData)
    {
        // Request succeeded, so the event top is reopened with the mission now selected.
        MoveLivePage();
    }

/// <summary>
/// ライブページに遷移
/// </summary>
    void MoveLivePage()
    {
        // ミッションを選んだ状態でイベントTOPを開き直す（TOPのライブボタンからそのミッションのライブへ）
        AppMgrs.scene.Next(new EventDisplayOption(eventId));
    }
}
