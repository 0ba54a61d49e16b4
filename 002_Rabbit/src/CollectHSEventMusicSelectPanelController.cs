/*
 * Runs the music select panel for a high-score collect event. It loads the event's stage list and
 * caches the user stage, event item and challenge data from the response. It records date_count
 * plus the unlocked stage and story ids, then starts the resource download. dateCount goes to
 * every stage group view and selects the per-day collect data used for the attribute display and
 * the cost display. The story unlock modal waits for ViewActionDidApper. OnPushNextPage checks the
 * busy state, open state, animator state, character count and item or HP cost before it hands the
 * stage to MusicInterface and moves on.
 */
using UnityEngine;
using static OtoAttribute;
using System.Collections.Generic;
using System;

public class CollectHSEventMusicSelectPanelController : EventMusicSelectPanelControllerBase
{
	public GameImageView eventItemViewMain;
	public GameImageView eventItemViewSub1;
	public GameImageView eventItemViewSub2;
	/// <summary>
	/// For example, 12 owned items show as "×12".
	/// </summary>
	public string formatEventItemHaving = "×{0}";

	/// <summary>
	/// Taken from date_count in the stage list response and stays 0 until then.
	/// </summary>
	private int dateCount = 0;
	/// <summary>
	/// Set only by DisplayChangedStage in consume-item mode, so OnPushNextPage compares against the
	/// value from the last stage displayed.
	/// </summary>
	private int eventItemHaving = 0;

	public UILabel lblEventItemHaving;

	public GameObject objHighScoreEasy;
	public GameObject objHighScoreNormal;
	public GameObject objHighScoreHard;
	public GameObject objHighScoreExpert;

	// ハイスコア獲得数
	public UILabel lblHaveCount;
	// 1ステージのランキング集計情報
	public UILabel[] lblRankingUpdatingArray;

	// グッズ獲得数
	public UILabel lblGoodsCount;

	// アイテム消費
	public GameObject consumeItemRoot;
	// ハイスコア消費
	public GameObject consumeHPRoot;
	// ハイスコア獲得数
	public EventItemDataView[] eventItemDataViews;
	/// <summary>
	/// Maps difficulty labels 1 to 4 to their high-score markers; built in InitEventHiGhScoreStage.
	/// </summary>
	private Dictionary<int, GameObject> dictObjHighScore;

	// Open時に開けるストーリーのid
	private List<int> openStoryIds = new List<int>();

	protected override void ViewActionPrep ()
	{
		UtilComponent.SetLabel (lblHaveCount, MESSAGE_DEFINE.EVENT.ITEM_HAVE_COUNT);
		for (int i = 0; i < lblRankingUpdatingArray.Length; i++) {
			UILabelExtension.SetLabel (lblRankingUpdatingArray [i], MST_MESSAGE.EVENT.EVENT_HIGH_SCORE_RANKING_UPDATE);
		}
		UtilComponent.SetLabel (lblGoodsCount, MESSAGE_DEFINE.EVENT.GOODS_HAVE_COUNT);
		// The labels are set before the base preparation runs.
		base.ViewActionPrep ();
	}

	protected override void ApiGetStageData ()
	{
		var parameters = new Dictionary<object, object> {{"event_id", eventDispOpt.eventId}};
		string apiUrl = string.Format ("event/{0}/stage/list", eventDispOpt.eventId);
		var api = new ApiAccess (apiUrl, parameters, ApiSuccessGetStageData, true, ApiErrorViewApper, ApiErrorGetStageData);
		AppMgrs.access.AccessSet (api);
	}
	
	protected override void ApiSuccessGetStageData (ServerAccess access, AppData resultData)
	{

		#region キャッシュを更新

		AppData action = resultData ["action"];
		// unlocked_stage_ids is read without a ContainsKey check, unlike the optional keys below.
		AppData unlekedData = resultData ["action"] ["unlocked_stage_ids"];

		dateCount = action ["date_count"];

		if (action.ContainsKey ("user_data")) {
			Cache.user.SetUserEventStageData (action ["user_data"] ["user_stage"]);
		}

		if (action.ContainsKey ("event_item_data")) {

			AppData eventItemDataAppData = action ["event_item_data"];

			Cache.user.SetEventItemData(eventItemDataAppData, true);
		}

		// The challenge data is reset first, so counts from an earlier response do not remain when
		// this one has none.
		Cache.user.ResetUserChallengeData ();
		// user_data is checked with ContainsKey before it is indexed here.
		if (action.ContainsKey ("user_data") && action ["user_data"].ContainsKey ("challenge_clear_counts")) {
			Cache.user.SetUserChallengeData (action ["user_data"] ["challenge_clear_counts"]);
		}

		// Replaced on every response instead of appended to.
		unloackedStageIds = new List<int> ();
		foreach (AppData id in unlekedData) {
			unloackedStageIds.Add (id);
		}

		if (action.ContainsKey ("unlock_story_ids")) {
			foreach (AppData storyId in action ["unlock_story_ids"]) {
				openStoryIds.Add (storyId);
			}
			// モーダル表示はViewActionDidApperで
		}

		#endregion キャッシュを更新

		// The marker dictionary must exist before CheckHighScoreStage iterates it.
		InitEventHiGhScoreStage ();

		// The download starts only after every cache update above.
		ResourseDownLoad ();

	}

	protected override void ViewActionDidApper ()
	{

		if (openStoryIds.Count > 0) {
			// Shows the modal starting from the first id; the list is emptied only in the
			// completion callback.
			ShowOpenStoryModal (openStoryIds, 0, () => {
				openStoryIds.Clear();
			});
		}
		base.ViewActionDidApper ();
	}

	void InitEventHiGhScoreStage ()
	{
		dictObjHighScore = new Dictionary<int, GameObject> ();
		dictObjHighScore.Add (1, objHighScoreEasy);
		dictObjHighScore.Add (2, objHighScoreNormal);
		dictObjHighScore.Add (3, objHighScoreHard);
		dictObjHighScore.Add (4, objHighScoreExpert);

	}

	protected override void MakeMusicSelectDataView (ref StageGroupDataView dataView, int groupId, List<MstStageData> stageList)
	{
		MstEventStageGroupData groupData = GetStageGroupData (groupId) as MstEventStageGroupData;
		(dataView as EventStageGroupDataView).SetDateCount (dateCount);
		// The view gets dateCount before it is initialised, and list entries are then deactivated
		// while the target view is activated.
		dataView.InitStageGroupDataView (groupData, stageList, 1);
		dataView.ViewWillApper();
		dataView.ActivateDataView (false);
	}

	protected override void InitTargetStageGroupDataView(MstStageGroupData stageGroupData){

		(targetStageGroupDataView as EventStageGroupDataView).SetDateCount (dateCount);
		targetStageGroupDataView.InitStageGroupDataView(stageGroupData, unlockedStageDict[stageGroupData.stage_group_id], 1);
		targetStageGroupDataView.ActivateDataView(true);
	}

	protected override void UpdateTargetDataview(MstStageGroupData selectStageGroupData, List<MstStageData> unlockedStages, int difficult, Func<MstStageData, bool> changeDifficult){

		if (selectStageGroupData != null) {
			var eventStageGroupDataView = stageGroupDataView as EventStageGroupDataView;
			eventStageGroupDataView.SetDateCount (dateCount);
			eventStageGroupDataView.InitSageSelect (selectStageGroupData, unlockedStages, changeDifficult, difficult, null, 1);
			// Remembers the selected group id for later use.
			preSelectStageGroupID = selectStageGroupData.stage_group_id;

			CheckHighScoreStage (eventStageGroupDataView);
		}

		// ViewWillApper runs even when no group is selected.
		stageGroupDataView.ViewWillApper();

	}

	void CheckHighScoreStage (EventStageGroupDataView eventStageGroupDataView)
	{
		if (eventStageGroupDataView == null) {
			return;
		}

		int highScore = 0;
		int difficultyLabel = 0;
		foreach (var stageDataView in eventStageGroupDataView.stageViewList) {
			UserStageData userStageData = stageDataView.userStageData;
			if (userStageData == null)
				continue;

			// Using <= lets a tie go to the later stage in stageViewList, and a maxScore of 0
			// never counts. For example, easy 500 followed by hard 500 marks hard. With no score
			// at all difficultyLabel stays 0 and every marker is hidden.
			if (highScore <= userStageData.maxScore && userStageData.maxScore > 0) {
				highScore = userStageData.maxScore;
				difficultyLabel = stageDataView.mstStageData.difficulty_label;
			}
		}


		// ラベルの位置を変更
		foreach (KeyValuePair<int,GameObject> objHighScore in dictObjHighScore) {
			var isActive = objHighScore.Key == difficultyLabel;
			UtilComponent.SetActive (objHighScore.Value, isActive);
		}
	}

	protected override void ChangeAttribute (MstStageGroupData stageGroup)
	{
		// Per-day data is looked up by event, dateCount and group; when it is null, or the
		// attribute matches no case, the RGB rate is left unchanged.
		var eventClosingData = Cache.mst.GetEventCollectData(eventDispOpt.eventId, dateCount, stageGroup.stage_group_id);
		if( eventClosingData != null ){
			switch (eventClosingData.mainAttribute) {
			case OtoAttribute.ATTRIB.RED:
				attributeDataView.SetRGBRate (1, 0, 0);
				break;

			case OtoAttribute.ATTRIB.BLUE:
				attributeDataView.SetRGBRate (0, 1, 0);
				break;

			case OtoAttribute.ATTRIB.GREEN:
				attributeDataView.SetRGBRate (0, 0, 1);
				break;
			}
		}
	}

	protected override void DisplayChangedStage (MstStageData stageData)
	{
		MstEventStageData eventStageData = stageData as MstEventStageData;

		var eventClosingData = Cache.mst.GetEventCollectData(eventStageData.eventId, dateCount, eventStageData.stage_group_id);
		if(eventClosingData == null )
			return;

		// Consume-item mode needs both the stage flag and an entry for this stage id in
		// eventChallengeData.
		bool isConsumeItemMode = Cache.mst.eventChallengeData.ContainsKey(eventStageData.stage_id);

		if (eventStageData.isConsumeItem && isConsumeItemMode != false) {

			UtilComponent.SetActive (consumeItemRoot, true);
			UtilComponent.SetActive (consumeHPRoot, false);

			// Reset so that an item the user does not own shows as ×0 and blocks the start.
			eventItemHaving = 0;
			// Stays USE_ITEM_RED when the attribute matches no case below.
			APP_DEFINE.FILE.EVENT.IMAGE_TYPE itemSpName = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_RED;
			if (Cache.user.eventItemHaving.ContainsKey (eventClosingData.lostItemId)) {
				eventItemHaving = Cache.user.eventItemHaving [eventClosingData.lostItemId].itemCount;
			}	

			switch (eventClosingData.mainAttribute) {
			case OtoAttribute.ATTRIB.RED:
				itemSpName = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_RED;
				break;

			case OtoAttribute.ATTRIB.GREEN:
				itemSpName = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_GREEN;
				break;

			case OtoAttribute.ATTRIB.BLUE:
				itemSpName = APP_DEFINE.FILE.EVENT.IMAGE_TYPE.USE_ITEM_BIG_ICON_BLUE;
				break;
			}
			eventItemViewMain.LoadImageName (string.Format (APP_DEFINE.FILE.EVENT.IMAGE_PATHS [itemSpName], 
				eventStageData.eventId),false);

			UtilComponent.SetLabel(lblEventItemHaving, string.Format(formatEventItemHaving, eventItemHaving));
		} else {

			// ドロップ数を取得して、なければ非表示にする。
			UtilComponent.SetActive(consumeItemRoot, false);
			UtilComponent.SetActive(consumeHPRoot, true);

			// Otherwise the HP root is shown with one view per drop item. With 3 views and 2
			// drops, views 0 and 1 are filled and view 2 is hidden.
			MstEventStageRatioData mstEventStageRatioData = Cache.mst.GetEventStageRatioData (eventStageData.eventId
				, eventStageData.stage_id);

			// ステージID + DropItemIdでドロップアイテムを決める
			for (int i = 0; i < eventItemDataViews.Length; i++) {
				// 存在する
				if (i < mstEventStageRatioData.dropItemDataList.Count) {
					UtilComponent.SetActive (eventItemDataViews [i], true);
					EventDropItemData eventDropItem = mstEventStageRatioData.dropItemDataList [i];
					int eventItemId = eventDropItem.dropItemId;
					// The view's GameObject is renamed to "item" followed by the drop item id.
					eventItemDataViews [i].name = "item" + eventItemId;
					if (Cache.user.eventItemHaving.ContainsKey (eventItemId)) {
						eventItemDataViews [i].InitEvnetItemData (Cache.mst.eventItem [eventItemId],
							Cache.user.eventItemHaving [eventItemId]);
					}
					else {
						eventItemDataViews [i].InitEvnetItemData (Cache.mst.eventItem [eventItemId], null);
					}
				} else {
					// 存在しない
					UtilComponent.SetActive (eventItemDataViews [i], false);
				}
			}

		}

	}


	public override void OnPushNextPage ()
	{
		// Returns at once while the panel reports it is busy.
		if (this.IsProcess (true, true, true, true)) {
			return;
		}

		if(!CheckOpen()){
			ShowUpdateModal();
			return;
		}

		// Only proceeds when layer 0 of the selection animator is in its base state, so a tap
		// during the group animation is ignored.
		AnimatorStateInfo animatorInfo = stageGroupDataView.selectStageGroupAnimator.GetCurrentAnimatorStateInfo (0);
		if (!animatorInfo.IsName (stageGroupDataView.selectStageGroupAnimatorBaseSatateName))
			return;
		
		if (Cache.user.CheckOverCharaCount ())
			return;

		var eventSelectStageData = GetSelectStageData () as MstEventStageData;
		if (eventSelectStageData != null) {
			firstStageData = eventSelectStageData;

			#region ライフを消費する

			if (eventSelectStageData.isConsumeItem) {
			
				// The cost is lostItemCount times costRatio; for example, 1 × 3 needs 3 items, so
				// holding 2 shows the not-enough dialog.
				if (eventSelectStageData.lostItemCount * costRatio > this.eventItemHaving) {
					DialogManager.Show <MessageDialogController>(false)
						.SetTitle (MST_MESSAGE.LIVE.NOT_ENOUGH_TITLE, 0)
						.SetMessage (MESSAGE_DEFINE.EVENT.NOT_ENOUGH_EVENT_ITEM, 0);
			
					return;
				}
			} else {

				// When CheckHp returns false the start is abandoned.
				if (!Cache.user.param.CheckHp (eventSelectStageData.lost_hp * costRatio))
					return;
			}

			#endregion ライフを消費する

			var ratioData = Cache.mst.GetEventStageRatioData (eventDispOpt.eventId, eventSelectStageData.stage_id);

			// ProcessIncrement and ProcessDecrement surround the stage hand-off to MusicInterface.
			ProcessIncrement ();
				
			// Without a boost button no cost ratio data is passed.
			MstEventCostRatioData costRatioData = (this.LiveBoostButton != null) ? this.LiveBoostButton.CurrentRatio : null;
			MusicInterface.Instance.SetCollectEventStageInfo	(eventSelectStageData,
				Cache.mst.eventStageGroup[eventSelectStageData.stage_group_id],
				dateCount,
				ratioData,
				costRatioData,
				APP_DEFINE.LIVE.STAGE_KIND.EVENT);

			ProcessDecrement();

			MoveNext ();
		}
	}


}
