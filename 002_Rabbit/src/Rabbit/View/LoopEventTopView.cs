/*
 * Builds the top screen of a loop (live) event. Init fills the labels, period, end mask, round,
 * points, next reward and held items from the user loop data and the master cache. It also sets up
 * the boost button and one button per difficulty, and restores the difficulty last chosen from
 * local storage. OnStageButton keeps SelectStageData and the music, stage and attribute views in
 * step with the chosen difficulty. SetCostRatio, called back by the boost button, passes its ratio
 * to every difficulty button. The public On* handlers only forward an EVENT_BUTTON_TYPE through
 * the callback given to Init, so Init must run first.
 */
namespace Rabbit.View
{
	using System.Collections.Generic;
    using System;
	using UnityEngine;
	using UnityEngine.SceneManagement;
	using Rabbit.Data;

	/// <summary>
	/// ループイベント(ライブイベント)トップ画面
	/// </summary>
	public class LoopEventTopView : ContentsBehaviour
	{
		[SerializeField,DisplayName("開催期間")]
		private EventTerm eventTerm = null;

		[SerializeField, DisplayName("周回数")]
		private UILabel roundLabel = null;

		[SerializeField, DisplayName("累計ポイント(タイトル)")]
		private UILabel totalPointTitleLabel = null;

		[SerializeField, DisplayName("累計ポイント")]
		private UILabel totalPointLabel = null;

		[SerializeField, DisplayName("次の報酬獲得まで(タイトル)")]
		private UILabel needPointTitleLabel = null;

		[SerializeField, DisplayName("次の報酬獲得までに必要なポイント")]
		private UILabel needPointLabel = null;

		[SerializeField, DisplayName("次の報酬情報")]
		private ItemInfoDataView nextItemInfo = null;

		[SerializeField, DisplayName("所持イベントアイテム")]
		private EventItemGroup eventItemGroup = null;

		[SerializeField, DisplayName("楽曲情報")]
		private MusicDataView musicDataView = null;

		[SerializeField, DisplayName("難易度別での楽曲情報")]
		private StageDataView stageDataView = null;

		[SerializeField, DisplayName("属性情報")]
		private AttributeRateDataView attributeRateDataView = null;

		[SerializeField, DisplayName("楽曲選択アニメーション")]
		private Animator selectStageAnimator = null;

		[SerializeField, DisplayName("難易度ボタン")]
		private LoopEventStageButton[] stageButtonArray;

		[SerializeField, DisplayName("ブーストボタン")]
		private LiveBoostButton boostButton = null;

        [SerializeField, DisplayName("差し入れボタン")]
        private UILabel rewardButtonLabel = null;

        [SerializeField, DisplayName("BOXガチャボタン")]
        private UILabel boxGachaButtonLabel = null;

        [SerializeField, DisplayName("イベント説明ボタン")]
        private UILabel tutorialButtonLabel = null;

        [SerializeField, DisplayName("セットリストボタン")]
        private UILabel setlistButtonLabel = null;

        [SerializeField, DisplayName("演出再生ボタン")]
        private UILabel animButtonLabel = null;

        [SerializeField, DisplayName("イベント終了時のマスク")]
        private GameObject endShadow = null;
        

        // 参照プロパティ
        public LiveBoostButton BoostButton { get { return boostButton; } }
        /// <summary>
        /// Set only by OnStageButton, and kept for effect playback.
        /// </summary>
        public MstEventStageData SelectStageData { get; private set; }

		// フィールド
		private int eventId = 0;
		private UserLoopEventData userLoopData = null;
		/// <summary>
		/// Receives the EVENT_BUTTON_TYPE of every tapped button.
		/// </summary>
		private Action<EVENT_BUTTON_TYPE> buttonCallback = null;

		/// <summary>
		/// 初期化
		/// </summary>
		public void Init(UserLoopEventData _userLoopData, EventStamina _stamina, Action<EVENT_BUTTON_TYPE> _buttonCallback, Action<List<MstSubTutorialData>> _callSubtutorial)
		{
			userLoopData = _userLoopData;
			// eventId is kept for the later refresh methods and for saving the chosen difficulty.
			eventId = _userLoopData.ApiData.EventId;
			buttonCallback = _buttonCallback;

			//-------- Label --------//
			UtilComponent.SetLabel(totalPointTitleLabel, MST_MESSAGE.LOOP_EVENT.TOTAL);
			UtilComponent.SetLabel(needPointTitleLabel, MST_MESSAGE.LOOP_EVENT.POINT_GET_ITEM);
			UtilComponent.SetLabel(rewardButtonLabel, MST_MESSAGE.LOOP_EVENT.REWARD_BUTTON);
            UtilComponent.SetLabel(boxGachaButtonLabel, MST_MESSAGE.LOOP_EVENT.BOX_GACHA_BUTTON);
            UtilComponent.SetLabel(tutorialButtonLabel, MST_MESSAGE.LOOP_EVENT.TUTORIAL_BUTTON);
            UtilComponent.SetLabel(setlistButtonLabel, MST_MESSAGE.LOOP_EVENT.SETLIST_BUTTON);
            UtilComponent.SetLabel(animButtonLabel, MST_MESSAGE.LOOP_EVENT.SHOW_ANIM_BUTTON);

			//-------- Term --------//
			MstEventData mstEventData = Cache.mst.mstEventData[eventId];
			eventTerm.SetTerm(mstEventData.openDate, mstEventData.closeDate);
			// The end mask is active whenever the current time is outside the open–close window.
			UtilComponent.SetActive(endShadow, !AppDateTime.IsWithIn(mstEventData.openDate, mstEventData.closeDate));
			
			// 周回数の設定
			UtilComponent.SetLabel(roundLabel, String.Format(MST_MESSAGE.LOOP_EVENT.ROUND_FORMAT, userLoopData.ApiData.Round, userLoopData.ApiData.NextStageNumber));

            // Point
            UtilComponent.SetLabel(totalPointLabel, string.Format(MST_MESSAGE.LOOP_EVENT.PT_FORMAT, userLoopData.ApiData.UserEventPoint));
            // Both point values use the same PT_FORMAT template.
            UtilComponent.SetLabel(needPointLabel, string.Format(MST_MESSAGE.LOOP_EVENT.PT_FORMAT, userLoopData.ApiData.NextEventNeedPoint));

			// 報酬獲得情報
			if (nextItemInfo != null)
			{
                // nextItemInfo is optional, and its integer itemType is converted to
                // APP_DEFINE.DROP_TYPE.
                MstEventExchangeData data = userLoopData.MstExchangeData;
				nextItemInfo.SetItemLabel(
					UtilComponent.ConvertEnumVaule<APP_DEFINE.DROP_TYPE>(data.itemType), data.itemId, data.itemQuantity, 0
				);
			}

			// イベントアイテム所持欄
			List<IEventItemData> itemList = new List<IEventItemData>();
			foreach (var pair in Cache.mst.GetEventItemFromEventId(eventId))
			{
				var itemId = pair.Value.itemId;
				// Items the user has never held are listed with a count of 0.
				itemList.Add(new Rabbit.Data.EventItemData(itemId, pair.Value.imageUrl, Cache.user.eventItemHaving.ContainsKey(itemId) ? Cache.user.eventItemHaving[itemId].itemCount : 0));
			}

			// Init builds the list with InitEventItems, while UpdateEventItemView later rebuilds
			// it with UpdateEventItems.
			eventItemGroup.InitEventItems(itemList);

			// ブーストボタン設定
			boostButton.Init(eventId, _callSubtutorial, SetCostRatio);


			//-------- 楽曲選択 --------//
			MstEventLoopListData mstListData = userLoopData.MstListData;
			MstEventStageGroupData mstGroupData = Cache.mst.eventStageGroup[mstListData.EventStageGroupId];
			// The stored value is matched against each stage's difficulty_label.
			int lastDefName = Cache.kvsLocal.GetLoopEventDifficulty(eventId);

			MstEventStageData lastselect = null;
			// 保持している難易度と一致する難易度ボタンONに
			int i = 0;
            // Buttons are assigned in the order of the stage dictionary's values. With 4 stages
            // and 3 buttons, the fourth stage gets no button and cannot be restored as the last
            // choice.
            foreach (var stageData in Cache.mst.eventStage[mstGroupData.stage_group_id].Values)
            {
                if (i < stageButtonArray.Length)
                {
                    stageButtonArray[i].Init(stageData, _stamina, boostButton.Ratio, OnStageButton);
                    // 最後に選択したステージ
                    if (stageData.difficulty_label == lastDefName)
                    {
                        // If several stages match, the last one wins.
                        lastselect = stageData;
                    }
                }
                ++i;
            }

			// 難易度ボタン初期化
			OnStageButton(lastselect);

			// 楽曲情報初期化
			musicDataView.Init(Cache.mst.music[mstGroupData.music_id], null, false);
			// Repeats the stage view setup with lastselect after OnStageButton.
			stageDataView.Init(lastselect, true, null, null);
			attributeRateDataView.Init(mstGroupData, true);
		}
		#region イベントアイテムのview更新
		public void UpdateEventItemView()
		{
			List<IEventItemData> itemList = new List<IEventItemData>();
			foreach (var pair in Cache.mst.GetEventItemFromEventId(eventId))
			{
				var itemId = pair.Value.itemId;
				itemList.Add(new Rabbit.Data.EventItemData(itemId, pair.Value.imageUrl, Cache.user.eventItemHaving.ContainsKey(itemId) ? Cache.user.eventItemHaving[itemId].itemCount : 0));
			}

			eventItemGroup.UpdateEventItems(itemList);

		}
		#endregion 
		#region ブーストボタンのみの更新
		/// <summary>
		/// Only re-initialises the boost button, with SetCostRatio again as its callback.
		/// </summary>
		public void UpdateBoostButton(Action<List<MstSubTutorialData>> _callSubtutorial)
		{
			boostButton.Init(eventId,_callSubtutorial,SetCostRatio);

		}
		#endregion

		/// <summary>
		/// Pushes the boost button's current ratio into every difficulty button.
		/// </summary>
		public void SetCostRatio()
		{
			for (int i = 0; i < stageButtonArray.Length; i++)
			{
				stageButtonArray[i].SetCostRatio(boostButton.Ratio);
			}
		}

		/// <summary>
		/// 難易度別ボタンを押した
		/// </summary>
		private void OnStageButton(MstEventStageData _stageData)
		{
			// Tapping the already selected stage returns here, so nothing is saved, redrawn or
			// animated.
			if (SelectStageData != null && SelectStageData.stage_id == _stageData.stage_id) return;

			// 最後に選択した難易度を保存
			Cache.kvsLocal.SetLoopEventDifficulty(eventId, _stageData.difficulty_label);

			// プレビュー(演出再生用に受け継ぐ)ステージ情報を設定
			SelectStageData = _stageData;

			// 情報表示更新
			MstEventStageGroupData mstGroupData = Cache.mst.eventStageGroup[_stageData.stage_group_id];
			musicDataView.Init(Cache.mst.music[mstGroupData.music_id], null, false);
			stageDataView.Init(SelectStageData, true, null, null);
			attributeRateDataView.Init(mstGroupData, true);

			// アニメータ変化
			selectStageAnimator.SetTrigger("StageChanged");

			// 演出再生用のステージ
			SelectStageData = _stageData;

			// ボタンの表示切替
			for (int i = 0; i < stageButtonArray.Length; ++i)
			{
				// Every button receives the selected stage id.
				stageButtonArray[i].SetActiveButton(_stageData.stage_id);
			}
		}

		/// <summary>
		/// 報酬ボタン
		/// </summary>
		public void OnRewardButton()
		{
			// buttonCallback is null until Init has run.
			buttonCallback.Invoke(EVENT_BUTTON_TYPE.REWARD);
		}

        /// <summary>
        /// ガチャボタン
        /// </summary>
        public void OnBoxGachaButton()
        {
            buttonCallback.Invoke(EVENT_BUTTON_TYPE.BOX_GACHA);
        }

		public void OnSubTutorial()
		{
			buttonCallback.Invoke(EVENT_BUTTON_TYPE.TUTORIAL);
		}

		public void OnExchange()
		{
			buttonCallback.Invoke(EVENT_BUTTON_TYPE.EXCHANGE);
		}

		public void OnLive()
		{
			buttonCallback.Invoke(EVENT_BUTTON_TYPE.LIVE);

		}

		public void OnSetlist()
		{
			buttonCallback.Invoke(EVENT_BUTTON_TYPE.SETLIST);
		}

		public void OnStageEffectList()
		{
			buttonCallback.Invoke(EVENT_BUTTON_TYPE.STAGE_EFFECT);
		}
	}
}
