/*
 * Serves one appeal event's top screen. It wraps an AppealEventTopUIData built for the event id
 * and answers queries by joining that user state with the cached master tables, all keyed by the
 * event id. GetEventResourceDataList lists the asset bundles, the BGM file, the map images and the
 * mission-clear movie to download. LoadModalPrefab starts an asynchronous chain that loads the
 * reward, all-clear, content-view and map-open modal prefabs in that order, skipping any step that
 * is not needed. The getters return null until their step's callback has run. The remaining
 * methods start scene changes for missions, free lives and the end of a story.
 */
using System;
using System.Collections.Generic;
using Rabbit.Data;

namespace Rabbit.Model
{
    public class AppealEventModel : IAppealEventModel
    {
        /// <summary>
        /// Set once in the constructor; it keys every master table lookup and formats every bundle
        /// name below.
        /// </summary>
        public int _eventId { get; private set; }
        public AppealEventTopUIData _topUIData { get; private set; }

        /// <summary>
        /// The prefab fields are filled only by the load chain's callbacks and stay null when their
        /// step is skipped or has not finished yet.
        /// </summary>
        private ModalController _rewardModalPrefab = null;
        private ModalController _allClearRewardModalPrefab = null;
        private EventStoryAnimViewer _storyModalPrefab = null;
        private ModalController _contentModalPrefab = null;
        private ModalController _mapOpenModalPrefab = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="data">トップ画面用初期化データ</param>
        /// <param name="eventId">イベントID</param>
        public AppealEventModel(AppData data, int eventId)
        {
            _eventId = eventId;
            // The top screen state is built once from the initial data and is later refreshed
            // through UpdateMapStatus and reset through ResetUIFlg.
            _topUIData = new AppealEventTopUIData(data, _eventId);
        }
        /// <summary>
        /// トップ画面のUIを更新する
        /// </summary>
        /// <param name="appData">トップ画面UI用のデータ</param>
        public void UpdateMapStatus(AppData appData)
        {
            _topUIData.UpdateMapStatus(appData);
        }
        /// <summary>
        /// トップのUI用のフラグをリセット
        /// </summary>
        public void ResetUIFlg()
        {
            _topUIData.ResetFlg();
        }
        /// <summary>
        /// トップ画面UI用のデータを取得
        /// </summary>
        /// <returns>トップ画面UI用のデータ</returns>
        public AppealEventTopUIData GetUIData()
        {
            return _topUIData;
        }
        /// <summary>
        /// リソースデータリストを取得する
        /// </summary>
        /// <returns>リソースデータリスト</returns>
        public List<IEventResourceData> GetEventResourceDataList()
        {
            // The list is filled in this order: five asset bundles named with the event id, the
            // event BGM ACB, the map images, then any movies.
            List<IEventResourceData> resourceList = new List<IEventResourceData>();

            //AssetBundleのダウンロード
            resourceList.Add(new EventResourceData(EVENT_RESOURCE_TYPE.UNITY_ASSET, string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_TOP, _eventId)));
            resourceList.Add(new EventResourceData(EVENT_RESOURCE_TYPE.UNITY_ASSET, string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, _eventId)));
            resourceList.Add(new EventResourceData(EVENT_RESOURCE_TYPE.UNITY_ASSET, string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_BG_ITEM, _eventId)));
            resourceList.Add(new EventResourceData(EVENT_RESOURCE_TYPE.UNITY_ASSET, string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_MUSIC_BACKGROUND, _eventId)));
            resourceList.Add(new EventResourceData(EVENT_RESOURCE_TYPE.UNITY_ASSET, string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MUSIC, _eventId)));

            //acbファイルのダウンロード
            resourceList.Add(new EventResourceData(EVENT_RESOURCE_TYPE.ACB, string.Format(APP_DEFINE.FILE.FORMAT_ACB_FILE_NAME.FORMAT_ACB_BGM_EVENT, Cache.mst.mstEventData[_eventId].bgmId)));

            //画像のダウンロード
            List<string> allImageUrl = new List<string>();
            // A URL already added is skipped, so maps that share an image are downloaded once. For
            // example, three maps with URLs a, b, a produce two PICT entries.
            foreach (KeyValuePair<int, MstEventAppealMapData> dataOne in Cache.mst.eventAppealMapData[_eventId])
            {
                if (!allImageUrl.Contains(dataOne.Value.imageUrl))
                {
                    resourceList.Add(new EventResourceData(EVENT_RESOURCE_TYPE.PICT, dataOne.Value.imageUrl));
                    allImageUrl.Add(dataOne.Value.imageUrl);
                }
            }
            //映像データのダウンロード
            if (GetMissionClearSceneId() != -1)
            {
                int sceneId = GetMissionClearSceneId();
                IDictionary<int, MstEventStorySceneData> sceneList = Cache.mst.GetEventStoryScene(_eventId, sceneId);
                // GetMoviePath is evaluated once for each scene entry, and its result is added
                // each time it is non-empty.
                foreach (KeyValuePair<int, MstEventStorySceneData> data in sceneList)
                {
                    string moviePath = GetMoviePath(sceneId);
                    if (!string.IsNullOrEmpty(moviePath))
                    {
                        resourceList.Add(new EventResourceData(EVENT_RESOURCE_TYPE.MOVIE, moviePath));
                    }
                }
            }

            return resourceList;
        }

        /// <summary>
        /// Returns the moviePath of the last scene entry, in dictionary enumeration order, whose
        /// path is non-empty. It returns an empty string when no entry has a path, and both callers
        /// treat that as "no movie".
        /// </summary>
        private string GetMoviePath(int sceneId)
        {
            string moviePath = string.Empty;

            IDictionary<int, MstEventStorySceneData> sceneList = Cache.mst.GetEventStoryScene(_eventId, sceneId);

            foreach (KeyValuePair<int, MstEventStorySceneData> data in sceneList)
            {
                if (!string.IsNullOrEmpty(data.Value.moviePath))
                {
                    moviePath = data.Value.moviePath;
                }
            }

            return moviePath;

        }

        /// <summary>
        /// マップのオープンに必要なアイテムのデータのリストを取得
        /// </summary>
        /// <param name="mapId">マップID</param>
        /// <returns>オープンに必要なアイテムのデータのリスト</returns>
        public List<IEventItemData> GetNeedMapItemData(int mapId)
        {
            List<IEventItemData> needItemList = new List<IEventItemData>();

            return needItemList;

        }
        /// <summary>
        /// マップ解放に必要なアピールポイントを取得する
        /// </summary>
        /// <param name="mapId">マップID</param>
        /// <returns>必要なアピールポイント</returns>
        public int GetNeedAppealPoint(int mapId)
        {
            // Reads the map's needAppealPt straight from the master data, with no check that mapId
            // exists for this event.
            return Cache.mst.eventAppealMapData[_eventId][mapId].needAppealPt;
        }
        /// <summary>
        /// ミッションIDからマップIDを検索して取得する
        /// </summary>
        /// <param name="missionId">ミッションID</param>
        /// <returns>マップID</returns>
        public int GetMapIdFromMissionId(int missionId)
        {
            // Goes from a mission to its map through master content data, not through user data.
            return Cache.mst.eventAppealContentData[_eventId][missionId].mapId;
        }
        /// <summary>
        /// ユーザーマップデータを取得
        /// </summary>
        /// <param name="mapId">マップ情報</param>
        /// <returns>ユーザーマップデータ</returns>
        public UserEventAppealMapData GetUserMapData(int mapId)
        {
            return _topUIData.GetUserMapData(mapId);
        }
        /// <summary>
        /// マップが解放可能かチェック
        /// </summary>
        /// <param name="mapId">マップ情報</param>
        /// <returns>解放可能ならTrue、解放不可ならfalse</returns>
        public bool IsPossibleRelease(int mapId)
        {
            // Only the NOT_RELEASE badge counts as not releasable; every other badge type returns
            // true.
            return _topUIData.GetUserMapData(mapId).GetMapBadgeType() == EVENT_MAP_BADGE_TYPE.NOT_RELEASE ? false : true;
        }
        /// <summary>
        /// 累計フォーチュンポイントを取得
        /// </summary>
        /// <returns>フォーチュンポイント値</returns>
        public int GetCurrentAppealPoint()
        {
            return _topUIData.GetTotalAppealPoint();
        }
        /// <summary>
        /// 指定マップのオープン状態を取得
        /// </summary>
        /// <param name="mapId">マップ情報</param>
        /// <returns>オープン状態ならTrue、クローズならfalse</returns>
        public bool isOpenMap(int mapId)
        {
            return _topUIData.IsOpenMap(mapId);
        }
        /// <summary>
        /// 対応するユーザー側のミッションデータを取得
        /// </summary>
        /// <param name="index">ミッションのindex</param>
        /// <returns>ユーザー側ミッションデータ</returns>
        public UserEventAppealContentData GetSelectContentData(int index)
        {
            return _topUIData.GetSelectInvolveMissionData(index);
        }
        /// <summary>
        /// ユーザーのミッションデータを取得
        /// </summary>
        /// <param name="missionId">ミッションID</param>
        /// <returns>ユーザーのミッションデータ</returns>
        public UserEventAppealContentData GetUserContentData(int missionId)
        {
            // First looks up the mission's map in master data, then reads the user's content entry
            // for that mission from that map's user data.
            UserEventAppealMapData mapData = _topUIData.GetUserMapData(Cache.mst.eventAppealContentData[_eventId][missionId].mapId);
            return mapData._userContentData[missionId];
        }
        /// <summary>
        /// オープン時のマップIDを取得
        /// </summary>
        /// <returns> オープン状態のマップID配列</returns>
        public List<int> GetOpenMapIds()
        {
            return _topUIData.GetOpenMapIds();
        }
        /// <summary>
        /// マップ解放時に開くべきストーリーのシーンIDを取得
        /// </summary>
        /// <param name="mapId">マップID</param>
        /// <returns>シーンID</returns>
        public int GetSceneIdInvolveMap(int mapId)
        {
            // Returns the sceneId of the first content on mapId that has isSetRewardStory, in
            // enumeration order, or 0 when none matches.
            int sceneId = 0;
            foreach (KeyValuePair<int, MstEventAppealContentData> dataOne in Cache.mst.eventAppealContentData[_eventId])
            {
                if (dataOne.Value.mapId != mapId)
                    continue;
                if (!dataOne.Value.isSetRewardStory)
                    continue;
                sceneId = dataOne.Value.sceneId;
                break;
            }
            return sceneId;
        }
        /// <summary>
        /// 報酬情報がセットされているかチェック
        /// </summary>
        /// <returns>セットされていたらTrue、それ以外ならfalse</returns>
        public bool IsSetReward()
        {
            bool isSet = false;
            // Becomes true as soon as any cleared mission has a non-empty reward list; with no
            // cleared missions the result is false.
            for (int i = 0; i < _topUIData._clearMissionIds.Count; ++i)
            {
                int missionId = _topUIData._clearMissionIds[i];
                if (Cache.mst.eventAppealContentData[_eventId][missionId].reward.Count != 0)
                {
                    isSet = true;
                    break;
                }
            }
            return isSet;
        }
        /// <summary>
        /// ミッション達成時に開くべきストーリーのシーンIDを取得
        /// </summary>
        /// <returns>シーンID</returns>
        public int GetMissionClearSceneId()
        {
            // -1 is the no-scene result that GetEventResourceDataList checks for; the first
            // cleared mission with a reward story decides the scene.
            int sceneId = -1;
            for (int i = 0; i < _topUIData._clearMissionIds.Count; ++i)
            {
                int missionId = _topUIData._clearMissionIds[i];
                if (Cache.mst.eventAppealContentData[_eventId][missionId].isSetRewardStory)
                {
                    sceneId = Cache.mst.eventAppealContentData[_eventId][missionId].sceneId;
                    break;
                }
            }
            return sceneId;
        }

        /// <summary>
        /// 報酬受け取り時に使用するモーダルのプレハブの読み込みを開始する
        /// </summary>
        public void LoadModalPrefab()
        {
            // This is the first step of the load chain. Both branches continue to
            // LoadAllClearRewardModalPrefab, either at once or after the reward prefab arrives.
            if (IsSetReward())
            {
                string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, _eventId);
                AppMgrs.assettBndle.LoadPrefab(bundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_CONTETN_REWARD_GET_MODAL, (prefab) =>
                {
                    _rewardModalPrefab = prefab.GetComponent<ModalController>();
                    LoadAllClearRewardModalPrefab();
                });
            }
            else
            {
                LoadAllClearRewardModalPrefab();
            }
        }
        /// <summary>
        /// 報酬受取ルモーダルのプレハブを取得する
        /// </summary>
        /// <returns>プレハブ</returns>
        public ModalController GetRewardModalPrefab()
        {
            return _rewardModalPrefab;
        }

        /// <summary>
        /// オールクリア報酬受け取り時に使用するモーダルのプレハブの読み込みを開始する
        /// </summary>
        public void LoadAllClearRewardModalPrefab()
        {
            // Loads the all-clear prefab only when the event is fully cleared, then always goes on
            // to LoadContentViewModal.
            if (_topUIData._isAllClear)
            {
                string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, _eventId);
                string assetName = APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_ALL_CONTENT_CLEAR_REWARD_GET_MODAL;
                AppMgrs.assettBndle.LoadPrefab(bundleName, assetName, (prefab) =>
                {
                    _allClearRewardModalPrefab = prefab.GetComponent<ModalController>();
                    //モーダルコンテンツの読み込み開始
                    LoadContentViewModal();
                });
            }
            else
            {
                //モーダルコンテンツの読み込み開始
                LoadContentViewModal();
            }
        }
        /// <summary>
        /// オールクリア報酬受取りモーダルのプレハブを取得する
        /// </summary>
        /// <returns>プレハブ</returns>
        public ModalController GetAllClearRewardModalPrefab()
        {
            return _allClearRewardModalPrefab;
        }

        /// <summary>
        /// ムービーを読み込む
        /// </summary>
        /// <param name="sceneId">シーンID</param>
        public void LoadMovie(int sceneId, Action callback)
        {
            // With no movie for the scene the callback runs at once; otherwise it runs after the
            // USM download finishes. Both paths invoke callback directly, so it must not be null.
            string moviePath = GetMoviePath(sceneId);
            if (!string.IsNullOrEmpty(moviePath))
            {
                var resourceDL = new ResourceDownLoad((AccessKeeper accessKeeper) =>
                {
                    callback.Invoke();
                });
                resourceDL.AddUsm(moviePath);
                AppMgrs.access.AccessKeeperSet(resourceDL, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
            }
            else
            {
                callback.Invoke();
            }
        }

        /// <summary>
        /// モーダルコンテンツを読み込む
        /// </summary>
        public void LoadContentViewModal()
        {
            // When there is no selected content at index 0, the content prefab is skipped and the
            // chain goes straight to its last step.
            if (GetSelectContentData(0) == null)
            {
                LoadMapOpenModal();
                return;
            }
            string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, _eventId);
            AppMgrs.assettBndle.LoadPrefab(bundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_APPEAL_CONTENT_VIEW_MODAL, (prefab) =>
            {
                _contentModalPrefab = prefab.GetComponent<ModalController>();
                //モーダルコンテンツの読み込み開始
                LoadMapOpenModal();
            });
        }
        /// <summary>
        /// コンテンツモーダルのプレハブを取得
        /// </summary>
        /// <returns>プレハブ</returns>
        public ModalController GetContentViewModalPrefab()
        {
            return _contentModalPrefab;
        }

        /// <summary>
        /// マップオープンモーダルを読み込む
        /// </summary>
        public void LoadMapOpenModal()
        {
            // Cleared first so that an earlier prefab is not returned when no map is open or while
            // the new load is still running.
            _mapOpenModalPrefab = null;
            if (GetOpenMapIds().Count == 0)
            {
                return;
            }


            string bundleName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_MODAL, _eventId);
            AppMgrs.assettBndle.LoadPrefab(bundleName, APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_APPEAL_MAP_OPEN_MODAL, (prefab) =>
            {
                _mapOpenModalPrefab = prefab.GetComponent<ModalController>();
            });
        }
        /// <summary>
        /// マップオープンモーダルのプレハブを取得
        /// </summary>
        /// <returns>プレハブ</returns>
        public ModalController GetMapOpenModalPrefab()
        {
            return _mapOpenModalPrefab;
        }

        /// <summary>
        /// 達成したミッションの報酬リストを取得する
        /// </summary>
        /// <returns>報酬リスト</returns>
        public List<AppealEventRewardApiData> GetRewardList()
        {
            List<AppealEventRewardApiData> rewards = new List<AppealEventRewardApiData>();
            // Joins the reward lists of every cleared mission in _clearMissionIds order and keeps
            // duplicates. For example, two missions each giving one reward yield a list of two.
            for (int i = 0; i < _topUIData._clearMissionIds.Count; ++i)
            {
                rewards.AddRange(Cache.mst.eventAppealContentData[_eventId][_topUIData._clearMissionIds[i]].reward);
            }
            return rewards;
        }
        /// <summary>
        /// オールクリア報酬リストを取得する
        /// </summary>
        /// <returns>報酬リスト</returns>
        public List<AppealEventRewardApiData> GetAllClearRewardList()
        {
            List<AppealEventRewardApiData> rewards = new List<AppealEventRewardApiData>();
            // The list stays empty unless the event is fully cleared, so callers can use the count
            // to decide whether to show the all-clear modal.
            if (_topUIData._isAllClear)
            {
                rewards = Cache.mst.eventAppealData[_eventId].allClearReward;
            }

            return rewards;
        }

        /// <summary>
        /// ミッション選択
        /// </summary>
        /// <param name="missionId">ミッションID</param>
        /// <param name="callBack">コールバック</param>
        public void OnMusicMissionSelectState(int missionId, Action callBack)
        {
            // Missions without stage ids open the event music list for any stage; otherwise the
            // first stage id decides the stage and its HP cost.
            var contentData = Cache.mst.eventAppealContentData[_eventId][missionId];

            if (contentData.stageIds.Count == 0)
            {
                MusicInterface.Instance.appealLiveType = APP_DEFINE.EVENT.LIVE_TYPE.ANY_STAGE_MISSION;
                var liveDisplay = new AppealEventMusicDisplayOption(_eventId, null);
                AppMgrs.scene.Next(liveDisplay, false);

            }
            else
            {
                MstEventStageData mstStageData = Cache.mst.GetMstEventStageDataOne(contentData.stageIds[0]);
                // When HP is short, the callback offers a recovery modal: DONE retries this method
                // and CANCEL calls callBack. The method returns here when HP is short.
                bool isEnough = UserParamDataView.isLostHpValid(mstStageData.lost_hp, AppMgrs.scene.headerCtrl.userParamData.getCurrentHp, () =>
                {
                    //お花石購入
                    APP_DEFINE.METAPS.TrackSpendStone(APP_DEFINE.METAPS.SUBCATEGORY_SPEND_CURE_HP, APP_DEFINE.SHOP.needCurePurchase);
                    var modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.MESSAGE_MODAL);
                    modalDispOpt.option["message"] = MESSAGE_DEFINE.MODAL.SHOP_CURE_LIFE;
                    modalDispOpt.action[BTN_TYPE.DONE] = new ModalBtnOption(BTN_TYPE.DONE, () => OnMusicMissionSelectState(missionId, callBack));
                    modalDispOpt.action[BTN_TYPE.CANCEL] = new ModalBtnOption(BTN_TYPE.CANCEL, () => { callBack(); });
                    AppMgrs.scene.ShowModal(modalDispOpt);
                });
                if (!isEnough)
                {
                    callBack();
                    return;
                }
                // When the user holds too many characters, the over-limit modal is shown and no
                // scene change is started.
                if (Cache.user.isOverCharaCount)
                {
                    var modalDispOpt = new ModalDisplayOption(PREFAB_PATH.MODAL.CHARA_OVER_MODAL);
                    AppMgrs.scene.ShowModal(modalDispOpt);
                    callBack();
                    return;
                }

                MusicInterface.Instance.appealLiveType = APP_DEFINE.EVENT.LIVE_TYPE.SPECIFIC_STAGE_MISSION;

                // The ratio and the stage group are looked up from the stage's own event id and
                // group id before the live stage info is set.
                var stageRatio = Cache.mst.GetEventStageRatioData(mstStageData.eventId, mstStageData.stage_id);

                MusicInterface.Instance.SetAppealEventStageInfo(mstStageData, Cache.mst.eventStageGroup[mstStageData.stage_group_id], stageRatio, APP_DEFINE.LIVE.STAGE_KIND.EVENT);

                var displayOp = new AppealEventFriendSelectDisplayOption();
                AppMgrs.scene.Next(displayOp, false);
            }
            // Reached on both branches after a scene change has been requested, so callBack runs
            // once on every path through this call that does not return early.
            callBack();
        }

        /// <summary>
        /// フリーライブのランキング楽曲確認する
        /// </summary>
        public void OnMusic()
        {
            // The NORMAL live type marks a free live, unlike the two mission live types set in
            // OnMusicMissionSelectState.
            MusicInterface.Instance.appealLiveType = APP_DEFINE.EVENT.LIVE_TYPE.NORMAL;

            var liveDisplay = new AppealEventMusicDisplayOption(_eventId, null);
            AppMgrs.scene.Next(liveDisplay, false);
        }
        /// <summary>
        /// ストーリー再生完了時の処理
        /// </summary>
        public void StoryEnd()
        {
            EventDisplayOption displayOp = new EventDisplayOption(_eventId);
            // Returns to the event page for the same event id once the story has played.
            AppMgrs.scene.Next(displayOp, true);
        }
        /// <summary>
        /// 指定したマップのオープン状態に変更する
        /// </summary>
        /// <param name="mapId">マップID</param>
        public void SetMapOpenStatus(int mapId)
        {
            _topUIData.SetMapStatusOpen(mapId);
        }
    }
}
