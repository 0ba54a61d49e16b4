/*
 * Renders the appeal event top screen from an AppealEventTopUIData and turns button taps into
 * EventButtonEventArgs. InitView fills the item, point, term, end mask and button widgets that are
 * assigned, and binds open map ids to map views by position along with the map and story tap
 * callbacks. PlayOpenMapAnim fires item effects at the newly opened map, plays its open animation
 * after the first effect finishes, then refreshes every map through UpdateMapObj before calling
 * endAction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Rabbit.Data;

namespace Rabbit.View
{
    /// <summary>
    /// 「アピオン！！」トップのビュークラス.
    /// </summary>
    public class AppealEventTopView : UtilComponent, IAppealEventTopView
    {
        #region SerializeFields

        /// <summary>
        /// アイテムグルーフ
        /// </summary>
        [SerializeField]
        private AppealEventItemGroup _eventItemGroup;
        /// <summary>
        /// アピールポイント表示
        /// </summary>
        [SerializeField]
        private EventPointCounter _appealPointCounter;
        /// <summary>
        /// アピールポイントの必要ポイントとの差分表示
        /// </summary>
        [SerializeField]
        private EventPointCounter _appealPointCounterForNextReward;
        /// <summary>
        /// 開催期間表示
        /// </summary>
        [SerializeField]
        private EventTerm _term;
        /// <summary>
        /// マップリスト
        /// </summary>
        [SerializeField]
        private List<AppealEventMapView> _mapList;
        /// <summary>
        /// ボタン起動
        /// </summary>
        [SerializeField]
        private EventTopButton _eventTopButton;
        /// <summary>
        /// 終了マスク
        /// </summary>
        [SerializeField]
        private GameObject _endMask;
        /// <summary>
        /// 演出開始時一気に動き出すオブジェクトたち. (Twに限る)
        /// </summary>
        [SerializeField]
        private UITweener[] _twButtons = new UITweener[0];

        #endregion SerializeFields

        #region Event

        /// <summary>
        /// Receives every button dispatch, with this view as sender.
        /// </summary>
        public event EventButtonEventHandler _eventButtonEventHandler;

        #endregion Event

        public void InitView(AppealEventTopUIData topApiData, Action<int> tapMapButtonAction, Action<int> tapStoryButtonAction)
        {
            // 各アイテムの表示
            if (_eventItemGroup != null)
            {
                _eventItemGroup.InitEventItems(topApiData.GetEventItem());
            }

            // アピールポイントの表示
            if (_appealPointCounter != null)
            {
                _appealPointCounter.SetCount(topApiData.GetTotalAppealPoint());
            }

            // アピールポイント必要ポイントとの差分
            if (_appealPointCounterForNextReward != null)
            {
                _appealPointCounterForNextReward.SetCount(topApiData.GetNextAppealPoint());
            }

            // 開催期間
            if (_term != null)
            {
                _term.SetTerm(topApiData.GetEventOpenDate(), topApiData.GetEventCloseDate());
            }

            // イベント期間内であるか
            var isEventOpen = AppDateTime.IsWithIn(topApiData.GetEventOpenDate(), topApiData.GetEventCloseDate());

            // 終了時マスク
            if (_endMask != null)
            {
                SetActive(_endMask, !isEventOpen);
            }

            // イベントページリンクボタン
            if (_eventTopButton != null)
            {
                _eventTopButton.Init(topApiData.IsViewEventButton());
                // The += copies the handlers currently held by _eventButtonEventHandler; handlers
                // subscribed after InitView are not reached through this button.
                _eventTopButton.TapEventHandler += _eventButtonEventHandler;
            }

            // マップ
            var openMapIds = topApiData.GetMapIds();

            // Map ids are matched to views by index, and ids beyond the number of views are
            // dropped: 3 open ids with 2 views initialise only the first two.
            for (int i = 0; i < openMapIds.Count; ++i)
            {
                if (_mapList.Count <= i)
                {
                    break;
                }

                var mapId = openMapIds[i];

                _mapList[i].InitMap(topApiData, mapId);
                _mapList[i]._tapMapButtonAction += tapMapButtonAction;
                _mapList[i]._tapStoryButtonAction += tapStoryButtonAction;
            }
        }

        /// <summary>
        /// ボタンTween関連のリセット
        /// </summary>
        public void ResetTweens()
        {
            for (int i = 0; i < _twButtons.Length; i++)
            {
                // Each tween is rewound to its start state so the entry motion can play again.
                _twButtons[i].ResetToBeginning();
            }
        }

        /// <summary>
        /// アイテムを更新.
        /// </summary>
        /// <param name="eventItemDataList"></param>
        public void UpdateEventItem(List<IEventItemData> eventItemDataList)
        {
            _eventItemGroup.UpdateEventItems(eventItemDataList);
        }

        /// <summary>
        /// 解放アニメーションを再生.
        /// </summary>
        public void PlayOpenMapAnim(AppealEventTopUIData uiData, Action<int> endAction = null)
        {
            // 解放したマップ
            var mstMap = uiData.GetUserMapData(uiData.GetOpenMapIds().First())._mstMapData;

            // The view for the first newly opened map is found by comparing _mapId.
            AppealEventMapView mapView = null;
            int index;
            for (index = 0; index < _mapList.Count; index++)
            {
                if (_mapList[index]._mapId == mstMap.mapId)
                {
                    mapView = _mapList[index];
                    break;
                }
            }

            // count tracks the effects already started; only the first gets the completion
            // callback that opens the map, and the rest only play hits.
            int count = 0;
            foreach (var pair in mstMap.needItemData)
            {
                // アイテムからマップに撃つ
                for (int itemCount = 0; itemCount < _eventItemGroup._eventItemList.Count; itemCount++)
                {
                    // Each needed item is matched to its item view by ItemID; an item without a
                    // view starts no effect and does not advance count.
                    if (_eventItemGroup._eventItemList[itemCount].ItemID != pair.Key) { continue; }

                    var eventItem = _eventItemGroup._eventItemList[itemCount] as AppealEventItemView;

                    if (count == 0)
                    {
                        eventItem.ShootItemEffect(pair.Value, mapView.transform, mapView.PlayHitBullet, () =>
                        {
                            // 解放を可能な限り遅らせる.
                            mapView.PlayOpenAnimation(uiData, (mapId) =>
                            {
                                UpdateMapObj(uiData);

                                if (endAction != null)
                                {
                                    endAction(mapId);
                                }
                            });
                                
                        });
                    }
                    else
                    {
                        eventItem.ShootItemEffect(pair.Value, mapView.transform, mapView.PlayHitBullet);
                    }

                    count++;
                    // Stops at the first matching view so each needed item shoots once.
                    break;
                }
            }
        }

        // マップオブジェクトを差し替える.
        private void UpdateMapObj(AppealEventTopUIData uiData)
        {
            for (int mapIndex = 0; mapIndex < _mapList.Count; mapIndex++)
            {
                var mapId = _mapList[mapIndex]._mapId;

                // Every map's user data is recomputed from the total appeal point and its open
                // state before its view is refreshed, so maps other than the opened one also
                // update.
                uiData._userEventData[mapId].UpdataMapData(uiData.GetTotalAppealPoint(), uiData.IsOpenMap(mapId));

                _mapList[mapIndex].UpdateMapObj(uiData);
            }
        }

        /// <summary>
        /// オブジェクトアニメーションを再生.
        /// </summary>
        public void ReplayMapAnim()
        {
            for (int mapIndex = 0; mapIndex < _mapList.Count; mapIndex++)
            {
                _mapList[mapIndex].ReplayAnim();
            }
        }

        #region ButtonAction

        /// <summary>
        /// スペシャルライブボタンがクリックされた時の処理.
        /// </summary>
        public void OnTapSpecialLiveButton()
        {
            DispatchButtonEvent(EVENT_BUTTON_TYPE.LIVE);
        }

        /// <summary>
        /// 説明ボタンがクリックされた時の処理.
        /// </summary>
        public void OnTapDescriptionButton()
        {
            DispatchButtonEvent(EVENT_BUTTON_TYPE.TUTORIAL);
        }

        public void OnTapRewardButton()
        {
            DispatchButtonEvent(EVENT_BUTTON_TYPE.REWARD);
        }

        public void OnExchangeButton()
        {
            DispatchButtonEvent(EVENT_BUTTON_TYPE.EXCHANGE);
        }

        #endregion ButtonAction

        /// <summary>
        /// ボタンイベントを発行する.
        /// </summary>
        /// <param name="type"></param>
        private void DispatchButtonEvent(EVENT_BUTTON_TYPE type)
        {
            // Listeners tell the buttons apart only by the type carried in the args.
            EventButtonEventArgs args = new EventButtonEventArgs(type);
            _eventButtonEventHandler(this, args);
        }
    }
}
