/*
 * Fills the collect-event top screen from event master data and the top-page API data, and
 * forwards button taps to the panel controller that created it. InitEventData stores the caller,
 * API data and event data, and the other methods read them later, so it must run before any of
 * them. When the current time is outside the event period, SetEventTarm shows the end mask, swaps
 * the ranking and point captions, and sets up the reward button. Claiming the reward posts
 * event/reward/index and then offers a jump to the mail screen.
 */
using UnityEngine;
using MiniJSON;
using System.Linq;
using System.Collections.Generic;

public class CollectEventTopSubViewer : ContentsBehaviour {

	[Header("イベントタイトルロゴ")]
	public GameImageView titleLogo;


	[Header("開催期間")]
	public UILabel lblEventTarmText;
	public UILabel lblEventTarm;
	/// <summary>
	/// Takes {0} as the start date and {1} as the end date, both already formatted with
	/// strDateFormat.
	/// </summary>
	public string strEventTarmFormat;

	[Header("ランキング")]
	public UILabel lblRankingText;
	public UILabel lblRanking;
	/// <summary>
	/// With this pattern a date prints like "04/01(Mon)15:00"; the day name follows the current
	/// culture.
	/// </summary>
	public string strDateFormat = "MM/dd(ddd)HH:mm";
	public string strZeroRanking;

	[Header("累計pt")]
	public UILabel lblEventTypeText;
	public UILabel lblEventPoint;
	/// <summary>
	/// "#,0" adds group separators and no decimals, so 1234567 prints as "1,234,567" and 0 prints
	/// as "0".
	/// </summary>
	public string strPointFormat = "{0:#,0}";

	[Header("次のアイテム")]
	public ItemInfoDataView nextItemInfo;
	public UILabel lblNextPointText;
	public UILabel lblNextPoint;
	public UILabel lblNextItem;

	[Header("イベントアイテム")]
	public UILabel lblItemRedNum;
	public UILabel lblItemGreenNum;
	public UILabel lblItemBlueNum;
	public string strItemNumFormat = "{0:#,0}";
	/// <summary>
	/// Filled in the order that SetItemHaving enumerates the event's items; items beyond the array
	/// length are not shown.
	/// </summary>
	public EventItemDataView[] itemViewArray;

	[Header("ボタンラベル設定")]
	public UILabel lblRewardGiftBtn;
	public UILabel lblRankingBtn;
	public UILabel lblEventDetailBtn;
	public UILabel lblExchangeBtn;
	public UILabel lblBoxGachaBtn;
	public UILabel lblEventMusicBtn;

	[Header("Tweenボタン")]
	public UITweener[] twButtons = new UITweener[0];

	[Header("TOPアニメーション")]
	public Animator topPageAnimator;
	public string strPageOpenTrigger = "pageOpen";

	[Header("イベントクローズ")]
	public GameObject eventEndMask;
	public UILabel lblEventEndText;
	public UILabel lblGetReward;
	public UILabel lblGetRewardDisabled;
	public BoxCollider rewardButtonCollider;

	[Header("イベント切替ボタン")]
	public EventLiveSwitchButton switchButton;

	[Header("時限切り替え")]
	public GameObject defaultView;
	public GameObject[] changeViewArray;

	//---
	CollectEventTopPanelController caller;
	MstEventData eventData;
	CollectTopEventApiData eventApiData;


	public void InitEventData(CollectTopEventApiData eventApiData, MstEventData eventData, CollectEventTopPanelController caller){
		this.caller = caller;
		this.eventApiData = eventApiData;
		this.eventData = eventData;
		if(titleLogo != null){
			// The logo path is the image path template for the event title logo with the event id
			// substituted.
			titleLogo.LoadImageName(string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[APP_DEFINE.FILE.EVENT.IMAGE_TYPE.EVENT_TITLE_LOGO],this.eventData.eventId),false);
		}

		//ラベル系
		SetLabelTransfer();
		// SetEventTarm runs last because, for a closed event, it overwrites lblRankingText and
		// calls InitGetRewardButton, which reads eventApiData assigned above.
		SetRankingInfo(eventApiData);
		SetNextPointData(eventApiData);
		SetEventTarm(eventData);

		if (switchButton != null) {
			switchButton.InitSwitch (this.eventData.eventId);
		}
	}

	public void InitGetRewardButton(){
		// Only the ALREADY state disables the collider; both labels get the same text in every
		// state.
		if (eventApiData.isRewardGet == APP_DEFINE.EVENT.EVENT_REWARD.ALREADY) {
			UtilComponent.SetBoxCollider(rewardButtonCollider, false);
		}

		UILabelExtension.SetLabel(lblGetReward, MESSAGE_DEFINE.EVENT.GET_REWARD_STILL);
		UILabelExtension.SetLabel(lblGetRewardDisabled, MESSAGE_DEFINE.EVENT.GET_REWARD_STILL);
	}

	public void InitAnimator(){
		if (topPageAnimator != null) {
			AppDebug.Log("SetTrigger");
			topPageAnimator.SetTrigger (strPageOpenTrigger);
		}
	}

	/// <summary>
	/// ボタン群を初期化
	/// </summary>
	public void InitButtons(){
		// Relies on caller from InitEventData.
		caller.ResetTweens(twButtons);
	}

	protected virtual void SetLabelTransfer(){
		UILabelExtension.SetLabel(lblBoxGachaBtn, MST_MESSAGE.EVENT.EVENT_COLLECT_BOX_GACHA);

	}

	protected virtual void SetRankingInfo(CollectTopEventApiData eventApiData){
		// A rank of 0 or below shows strZeroRanking; for example, rank 15 is put into the RANKING
		// format string.
		if (eventApiData.userRanking > 0) {
			UtilComponent.SetLabel (lblRanking, string.Format (MST_MESSAGE.FORMAT.RANKING, eventApiData.userRanking));
		} else {
			UtilComponent.SetLabel (lblRanking, strZeroRanking);
		}

		UtilComponent.SetLabel(lblEventPoint, string.Format(strPointFormat, eventApiData.eventPoint));
	}


	public void SetItemHaving(){

		// cnt is the next free slot in itemViewArray, so the dictionary's enumeration order
		// decides which view shows which item.
		int cnt = 0;

		Dictionary<int, MstEventItemData> eventItemData = Cache.mst.GetEventItemFromEventId (eventData.eventId);

		foreach(KeyValuePair<int, MstEventItemData> pair in eventItemData)
		{
			MstEventItemData data = pair.Value;
			if(cnt < itemViewArray.Length)
			{
				UserEventItemData userItemData = null;
				
				// userItemData stays null when the user has none of this item, and the view gets
				// null.
				if (Cache.user.eventItemHaving.ContainsKey(data.itemId)) {
					userItemData = Cache.user.eventItemHaving [data.itemId];					
				}				
				
				itemViewArray[cnt].InitEvnetItemData(data,userItemData);
			}
			else
			{
				break;
			}
			
			cnt++;
		}
	}


	protected void SetNextPointData(CollectTopEventApiData eventApiData){
		UtilComponent.SetLabel(lblNextPoint, string.Format(this.strPointFormat, eventApiData.nextEventNeetPoint));

		// Single throws unless exactly one exchange entry for this event has a key equal to
		// nextEventItemId.
		MstEventExchangeData mstData = Cache.mst.mstEventExchangeDataWithKeyValue(eventData.eventId.ToString()).Where(e => e.Key == eventApiData.nextEventItemId).Single().Value;
		UtilComponent.SetLabel(lblNextItem, mstData.displayText);
		if (nextItemInfo != null) {
			// The master item type is converted to DROP_TYPE before it is passed with the item id
			// and quantity.
			nextItemInfo.SetItemLabel (
				UtilComponent.ConvertEnumVaule<APP_DEFINE.DROP_TYPE>(mstData.itemType), 
				mstData.itemId, 
				mstData.itemQuantity);
		}
	}


	protected void SetEventTarm(MstEventData eventData){
		string startDate = DateTimeExtension.ConvertFromLanguage(eventData.openDate).ToString(strDateFormat);
		string endDate = DateTimeExtension.ConvertFromLanguage(eventData.closeDate).ToString(strDateFormat);
		UtilComponent.SetLabel(lblEventTarm, string.Format(strEventTarmFormat, startDate, endDate));




		// The open check uses the raw open and close dates, not the converted values used for
		// display.
		bool inEvent = AppDateTime.IsWithIn (eventData.openDate, eventData.closeDate);

		UtilComponent.SetActive (eventEndMask, !inEvent);

		if (!inEvent) {
			UtilComponent.SetLabel (lblRankingText, MESSAGE_DEFINE.EVENT.CLOSE_EVENT_RANKING);
			// Event types other than the two checked here leave lblEventTypeText as it was.
			if(this.eventData.eventType == APP_DEFINE.EVENT.EVENT_TYPE.COLLECTION){
				UtilComponent.SetLabel (lblEventTypeText, MESSAGE_DEFINE.EVENT.CLOSE_EVENT_RESULT_POINT);			
			}else if(this.eventData.eventType == APP_DEFINE.EVENT.EVENT_TYPE.COLLECT_HIGHSCORE){
				UtilComponent.SetLabel (lblEventTypeText, MESSAGE_DEFINE.EVENT.CLOSE_EVENT_RESULT_HIGHTSCORE);			
			}
			InitGetRewardButton ();
		}
	}

	public void SetChangeView(){
		MstEventBackgroundData eventBg = Cache.mst.GetCurrentEventBackground (eventData.eventId);
		bool isEvent = eventBg != null;
		UtilComponent.SetActive (defaultView, !isEvent);
		for (int i = 0; i < changeViewArray.Length; i++) {
			// changeViewArray[i] belongs to background id i+1; for example, backgroundId 2
			// activates only changeViewArray[1]. With no current background only defaultView is
			// shown, and an id beyond the array leaves every view hidden.
			int index = i + 1;
			bool isActive = isEvent && index == eventBg.backgroundId;
			UtilComponent.SetActive (changeViewArray [i], isActive);
		}
	}



	public void OnGift(){
		// Gift and the detail handlers are skipped while isProcess is set; the music, ranking,
		// exchange, story and box gacha handlers do not check it.
		if (caller && !isProcess) {
			caller.OnGift ();
		}
	}

	public void OnDetail () {
		if (caller && !isProcess) {
			caller.OnDetail ();
		}
	}

	public void OnDetail1 () {
		if (caller && !isProcess) {
			// OnDetail1 and OnDetail2 only pass a fixed type number to the caller.
			caller.OnDetailType (1);
		}
	}

	public void OnDetail2 () {
		if (caller && !isProcess) {
			caller.OnDetailType (2);
		}
	}

	public void OnMusic () {
		if (caller) {
			caller.OnMusic ();
		}
	}

	public void OnRanking () {
		if (caller) {
			caller.OnRanking ();
		}
		
	}



	public void OnExchange () {
		if (caller) {
			caller.OnExchange ();
		}
		
	}

	public void OnSpecialStory () {
		if (caller) {
			caller.OnSpecialStory ();
		}
	}


	/// <summary>
	/// Raises the get reward event.
	/// </summary>
	public void OnGetReward () {
		// The request is sent only while the reward is in the STILL state.
		if (eventApiData.isRewardGet == APP_DEFINE.EVENT.EVENT_REWARD.STILL) {
			AppMgrs.audio.PlaySe (APP_DEFINE.SE_ID.DONE);
			var parameters = new Dictionary<object, object> ();
			parameters.Add ("event_id", eventData.eventId);

			var api = new ApiAccess ("event/reward/index", parameters, SuccessGetReward);
			AppMgrs.access.AccessSet (api);
		}
	}
	
	private void SuccessGetReward (Access access, AppData appData)
	{
		// After a successful claim the collider is disabled so the button takes no more taps. Yes
		// moves to the mail scene; No has no callback.
		UtilComponent.SetBoxCollider(rewardButtonCollider, false);
		DialogManager
			.Show<ButtonStandardDialogController> (false)
			.SetButtonType (APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
			.SetMessage (MESSAGE_DEFINE.EVENT.EVENT_GET_REWARD)
			.SetDecideButton (MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (_modalDispOpt) => {
				AppMgrs.scene.Next(new MailDisplayOption (), true);
		
			})
			.SetCancelButton (MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL);
	}

	public void OnBoxGacha(){
		if (caller) {
			caller.OnBoxGacha ();
		}
	}


}
