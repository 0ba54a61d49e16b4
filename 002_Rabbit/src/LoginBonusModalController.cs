/*
 * Shows the monthly login bonus calendar. Before display it queues downloads of the month's item
 * images and the login bonus voice banks. It then builds one cell per day and a speaking character
 * naming today's and tomorrow's rewards. When today's bonus was just received, it also runs a
 * timed stamp and pop-up sequence. ViewActionPrep starts the download, and the download's success
 * callback calls ViewPreped; ViewActionWillApper then runs InitLoginBonus, which fills
 * targetDataView and targetData for the coroutine. state moves through APEAR, STUMPING and
 * POP_ICON to ALL_END, and tapScreen is turned on once the display is finished or skipped.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class LoginBonusModalController : ModalController
{
	public enum STATE{
		APEAR,
		STUMPING,
		POP_ICON,
		ALL_END,
		CLOSING
	}

	/// <summary>
	/// Cell for today's entry. It stays null when today falls past maxDisplayCount, and the stamp
	/// step in iStartAnimation is then skipped.
	/// </summary>
	private LoginBonusItemInfoDataView targetDataView;
	/// <summary>
	/// Today's master entry, found by its position in the month's dictionary. It is null when
	/// loginBonusCount points past the last entry.
	/// </summary>
	private MstLoginBonusData targetData;

	public UIGrid itemRoot;
	public Transform charaRoot;
	public UILabel charaText;
	public GameObject tapScreen;

	public  LoginBonusItemInfoDataView popupItemDataView;
	public LoginBonusItemInfoDataView lastItemDataView;
	public Animator popupAnimator;
	public Animator getTextAnimator;
	public UILabel lblAtention;

	//----------------------------------------------------------------------
	//	アニメーション用変数
	//----------------------------------------------------------------------
	public STATE state;
	/// <summary>
	/// Caps how many day cells are built; entries past it still count toward today, tomorrow and
	/// the last-day view.
	/// </summary>
	public int maxDisplayCount = 25;
	/// <summary>
	/// Bool parameter name set on popupAnimator and getTextAnimator to show or hide them.
	/// </summary>
	public string keyBoolActive = "isActive";

	//----------------------------------------------------------------------
	// ゲッター/セッター
	//----------------------------------------------------------------------
	public LoginBonusDisplayOption loginBonusDispOpt { get { return prefabDispOpt as LoginBonusDisplayOption; } }

	//----------------------------------------------------------------------
	/// <summary>
	/// ViewAction処理設定
	/// ・基底クラス ModalController の ViewActionの処理
	/// ・mstで使用しているデータをキャッシュにダウンロードする。
	///  * 画像とボイスを使用している分だけダウンロードしています。
	///  * ダウンロード終了時は ResourceDownloadSuccessed() を呼び出し
	/// </summary>
    //----------------------------------------------------------------------
	// ModalViewAction処理
	protected override void ViewActionPrep(){
		// With no master entries for the month nothing is downloaded and the view is marked ready
		// at once; ViewActionWillApper then falls back to OnPushClose.
		state = STATE.APEAR;
		if (tapScreen) {
			tapScreen.gameObject.SetActive (false);
		}
		var mst = Cache.mst.GetLoginBonus(loginBonusDispOpt.yyyymm);
		if (mst.Count>0){
			IDictionary<int, MstLoginBonusData> loginBonuses = Cache.mst.GetLoginBonus(loginBonusDispOpt.yyyymm);
			ResourceDownload(loginBonuses);
		}else{
			ViewPreped();
		}
	}

	//---------
	// DL
	private void ResourceDownload(IDictionary<int, MstLoginBonusData> mstLoginBonus){
		// Every image and voice bank goes into one keeper, so ResourceDownloadSuccessed fires
		// once, after all of them finish.
		var accessKeeper = new ResourceDownLoad(ResourceDownloadSuccessed);
		foreach (KeyValuePair<int, MstLoginBonusData> loginBonusDatas in mstLoginBonus) {
			// Drop types with a fixed image name format set type here and are added after the
			// switch. Event and assist items add their own image inside the switch and leave type
			// at NONE, so they are not added twice.
			APP_DEFINE.FILE.IMAGE_TYPE type = APP_DEFINE.FILE.IMAGE_TYPE.NONE;
			switch(loginBonusDatas.Value.dropType){
				case APP_DEFINE.DROP_TYPE.CHARA:   			type = APP_DEFINE.FILE.IMAGE_TYPE.CHARA_ICON_S;  break;
				case APP_DEFINE.DROP_TYPE.ITEM:    			type = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_S;   		 break;
				case APP_DEFINE.DROP_TYPE.AROUSAL_ITEM:    	type = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_AROUSAL; break;
				case APP_DEFINE.DROP_TYPE.GACHA_PT:    		type = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_PT; break;
				case APP_DEFINE.DROP_TYPE.PAID_COIN:
				case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:	type = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_MELODYSTAR; break;
				case APP_DEFINE.DROP_TYPE.GAME_COIN:    	type = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GAME_COIN;break;
				case APP_DEFINE.DROP_TYPE.GACHA_TICKET:    	type = APP_DEFINE.FILE.IMAGE_TYPE.ITEM_GACHA_TICKET;break;
				case APP_DEFINE.DROP_TYPE.EVENT_ITEM:
					if (Cache.mst.eventItem.ContainsKey (loginBonusDatas.Value.itemId)){
						accessKeeper.AddImage (Cache.mst.eventItem [loginBonusDatas.Value.itemId].imageUrl);
					}
					break;
				case APP_DEFINE.DROP_TYPE.ASSIST_ITEM:
					if (Cache.mst.assistItem.ContainsKey (loginBonusDatas.Value.itemId)){
						accessKeeper.AddImage (APP_DEFINE.FILE.IMAGE_TYPE.ITEM_ASSIST_TYPE, Cache.mst.assistItem[loginBonusDatas.Value.itemId].itemType);
					}
					break;
			}
			if (type != APP_DEFINE.FILE.IMAGE_TYPE.NONE) {
				// The image type's format gets the item id, so each reward of the same type gets
				// its own image name.
				string imageName = string.Format (APP_DEFINE.FILE.FORMAT_IMAGE_NAMES [type], loginBonusDatas.Value.itemId);
				accessKeeper.AddImage (imageName);
			}
		}

		string yyyymm = loginBonusDispOpt.yyyymm;
		int loginBonusCount = loginBonusDispOpt.loginBonusCount;
		// Stays 0 when today's count is not a key of the month's dictionary, and voice banks are
		// then requested for profile 0.
		int		charaProfileId = 0;
		// Here loginBonusCount is looked up as a dictionary key, while InitLoginBonus finds today
		// by counting entries in enumeration order.
		if (Cache.mst.GetLoginBonus (yyyymm).ContainsKey (loginBonusCount)) {
			MstLoginBonusData loginData = Cache.mst.GetLoginBonus (yyyymm) [loginBonusCount];
			MstLoginBonusTextData textData = Cache.mst.GetLoginBonusText (loginData.loginBonusTextId);
			MstCharaActorData charaActor = Cache.mst.charaActor [textData.charaActorId];
			charaProfileId = charaActor.charaProfileId;
		}

		List<string> acbList = Cache.mst.GetGroupingAcbList (APP_DEFINE.VOICE.GROUPING_ELEMENT.LOGIN_BOUNS, charaProfileId);
		for (int i = 0; i < acbList.Count; i++) {
			accessKeeper.AddAcb (acbList [i], AppCriAtom.BIND_TYPE.TEMP, true);
		}

		// The download runs asynchronously; ViewPreped is reached only through the callback given
		// to the keeper.
		AppMgrs.access.AccessKeeperSet (accessKeeper, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
	}

	private void ResourceDownloadSuccessed(AccessKeeper accesskeeper){
		ViewPreped ();
	}

	/// <summary>
	/// The base call runs before the cells are built; in the received case iStartAnimation calls it
	/// again at the end of its sequence.
	/// </summary>
	protected override void ViewActionWillApper(){
		base.ViewActionWillApper ();

		string yyyymm = loginBonusDispOpt.yyyymm;
		var mst = Cache.mst.GetLoginBonus (yyyymm);
		if (mst.Count > 0) {
			IDictionary<int, MstLoginBonusData> loginBonuses = Cache.mst.GetLoginBonus (yyyymm);
			InitLoginBonus (loginBonuses);

			// ログインボーナス獲得アイテムの注意書きセット
			UtilComponent.SetLabel (lblAtention, MST_MESSAGE.LOGIN_BONUS_ATENTION );
		} else {
			// No entries for the month: the modal is marked finished and the tap screen is shown
			// instead of any cells.
			OnPushClose ();
		}
	
	}


	//----------------------------------------------------------------------
	private void InitLoginBonus(IDictionary<int, MstLoginBonusData> mstLoginBonus){

		// 初期化
		int loginBonusCount = loginBonusDispOpt.loginBonusCount;
		targetDataView = null;

		targetData = null;
		MstLoginBonusData next = null;
		// One-based position in enumeration order, compared with loginBonusCount to find today (no
		// == count) and tomorrow (no == count + 1).
		int no = 1;
		MstLoginBonusData last = null;
		foreach (KeyValuePair<int, MstLoginBonusData> loginBonuses in mstLoginBonus) {
			MstLoginBonusData login = loginBonuses.Value;
			if (no <= maxDisplayCount) {
				// When isReceived, days before today are lit and today stays unlit until
				// iStartAnimation stamps it; otherwise today is lit too. Example: count 3 with
				// isReceived lights days 1 and 2 now and day 3 about a second later; without
				// isReceived, days 1 to 3 are lit at once.
				LoginBonusItemInfoDataView itemView = MakeLoginBonusItemOne( login, (loginBonusDispOpt.isReceived)? (no < loginBonusCount): (no <= loginBonusCount) );
				if (no == loginBonusCount) {
					targetDataView = itemView;
				}
			}
			if (no == loginBonusCount) {
				targetData = login;
			}else if (no == loginBonusCount + 1) {
				next = login;
			}
			last = loginBonuses.Value;
			no++;
		}
		// Lays out the cells once all of them are under itemRoot.
		itemRoot.Reposition ();

		if (last != null) {
			lastItemDataView.InitLoginData (last, last.no);
		}
		// Tomorrow is missing when today is the month's last entry, so the first entry of the
		// following month is used.
		if (next == null) {
			// 翌月1日に切り替えた直後だと次のマスタデータがない為、翌月の月初めのマスタデータを表示する。
			next = MstNextMonthLoginBonusData ();
		}
		tapScreen.SetActive (false);
		// Today not found: there is no character and no animation, and the screen just becomes
		// tappable.
		if (targetData == null) {
			state = STATE.ALL_END;
			if (tapScreen) {
				tapScreen.SetActive (true);
			}
			return;
		}
		MakeCharactor (targetData, next);

		// Only a freshly received bonus runs the stamp sequence; otherwise the calendar is shown
		// as already finished.
		if (loginBonusDispOpt.isReceived) {
			StartCoroutine (iStartAnimation ());
		} else {
			state = STATE.ALL_END;
			if (tapScreen) {
				tapScreen.SetActive (true);
			}
		}
	}


	//----------------------------------------------------------------------
	private LoginBonusItemInfoDataView MakeLoginBonusItemOne( MstLoginBonusData login, bool isActive){

		// Each cell object is named after its day number under itemRoot.
		LoginBonusItemInfoDataView view = PrefabBehaviour.Load<LoginBonusItemInfoDataView> (PREFAB_PATH.PARTS.LOGIN_BONUS.LOGINBONUS_DATA_VIEW , itemRoot.transform , login.no.ToString());
		view.ViewWillApper ();
		view.gameObject.SetActive (true);

		view.InitLoginData (login,login.no);
		// Cells start with the second argument false; iStartAnimation later calls this again with
		// true, true on today's cell.
		view.InitGetIconAnim (isActive,false);

		return view;
	}

	//----------------------------------------------------------------------
	private MstLoginBonusData MstNextMonthLoginBonusData(){
		// ParseExact throws FormatException unless yyyymm is in yyyyMM form. Example: "201912"
		// plus one month gives "202001", so December rolls into the next year.
		System.DateTime monthDay = System.DateTime.ParseExact (loginBonusDispOpt.yyyymm, "yyyyMM", null);
		monthDay =	monthDay.AddMonths (1);
		string yyyymm = monthDay.ToString("yyyyMM");

		IDictionary<int, MstLoginBonusData> loginBonuses = Cache.mst.GetLoginBonus (yyyymm);
		// Returns the first entry of the next month in enumeration order, or null when that month
		// has no entries.
		foreach (KeyValuePair<int, MstLoginBonusData> data in loginBonuses) {
			return data.Value;
		}
		return null;
	}

	//----------------------------------------------------------------------
	private void MakeCharactor(MstLoginBonusData loginData,MstLoginBonusData nextLoginData){
		// The text entry supplies both the actor to display and the format string for the speech
		// line.
		MstLoginBonusTextData textData = Cache.mst.GetLoginBonusText (loginData.loginBonusTextId);
		AdvActorCharaDataView dataView = PrefabBehaviour.Load<AdvActorCharaDataView> (PREFAB_PATH.PARTS.ADV.ACTOR_CHARA, charaRoot, string.Empty);
		dataView.Init( textData.charaActorId);
	
		// 会話部分の変更
		if ( charaText ) {

			// アイテム名取得
			string itemName = APP_DEFINE.ITEM.GetItemName (loginData.dropType, loginData.itemId);
			// Currency-like drops get their quantity appended through the per-type unit format;
			// other drops show only the name.
			switch (loginData.dropType) {
			case APP_DEFINE.DROP_TYPE.PAID_COIN:
			case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
			case APP_DEFINE.DROP_TYPE.GAME_COIN:
			case APP_DEFINE.DROP_TYPE.GACHA_PT:
				itemName += string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[loginData.dropType] , loginData.itemQuantity);
				break;
			default:
				break;
			}

			// Stays empty when neither this month nor the next has a following entry, so slot {1}
			// renders empty.
			string nextItemName = string.Empty;
			if (nextLoginData != null) {
				nextItemName = APP_DEFINE.ITEM.GetItemName (nextLoginData.dropType, nextLoginData.itemId);
				switch (nextLoginData.dropType) {
				case APP_DEFINE.DROP_TYPE.PAID_COIN:
				case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
				case APP_DEFINE.DROP_TYPE.GAME_COIN:
				case APP_DEFINE.DROP_TYPE.GACHA_PT:
					nextItemName += string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[nextLoginData.dropType] , nextLoginData.itemQuantity);
					break;
				default:
					break;
				}
			}

			// テキストに文字列表示
			string text = string.Format (textData.text , itemName ,nextItemName);
			UtilComponent.SetLabel (charaText, text);
		}

		// 各キャラボイス再生
		dataView.ViewWillApper();				//ViewWillApperしないと再生ACBが取れない為、再生する前にViewWillApperをする

		// The profile comes from the actor the view was initialised with, the same one
		// ResourceDownload used to request voice banks for today's entry.
		int charaProfileId = Cache.mst.charaActor[dataView.charaActorId].charaProfileId;
		List<MstVoiceData> mstVoice = Cache.mst.GetVoiceList (APP_DEFINE.VOICE.PLAY_TYPE.LOGIN_BOUNS , charaProfileId);
		// No voice list for this profile means the character stays silent.
		if (mstVoice == null) {
			return;
		}
		int maxRand = mstVoice.Count;
		// The int overload of Random.Range excludes its upper bound, so for a non-empty list rIdx
		// runs from 0 to Count - 1.
		int rIdx = Random.Range (0, maxRand);
		AppMgrs.audio.PlayVoice (mstVoice [rIdx].cueName,null,false);

	}


	//----------------------------------------------------------------------
	private IEnumerator iStartAnimation(){
		// The sequence lasts about four and a half seconds plus one frame: one second before
		// stamping today's cell, one before the pop-up, one before the get text, then one and a
		// half more.
		state = STATE.STUMPING;

		// Skipped when today has no cell, and the one-second wait before the stamp is skipped with
		// it.
		if (targetDataView != null) {
			yield return new WaitForSeconds (1.0f);
			targetDataView.InitGetIconAnim (true, true);
		}
		yield return new WaitForSeconds (1.0f);

		state = STATE.POP_ICON;
		// The pop-up shows today's reward with its own day number.
		popupItemDataView.InitLoginData (targetData, targetData.no);

		popupAnimator.SetBool (keyBoolActive, true);
		yield return new WaitForSeconds (1.0f);
		getTextAnimator.SetBool (keyBoolActive, true);
		yield return new WaitForSeconds (1.5f);

		// One extra frame passes before the base display call.
		yield return null;
		base.ViewActionWillApper ();		// 取得ログインの描画
	}

	//----------------------------------------------------------------------
	public void OnPushedDone(){
		// Hides the tap screen only; state is left unchanged.
		UtilComponent.SetActive (tapScreen, false);
	}

	public void OnPushClose(){
		// Also used as the fallback when the month has no entries; resetting the pop-up animator's
		// bool hides the pop-up.
		state = STATE.ALL_END;
		UtilComponent.SetActive (tapScreen, true);
		popupAnimator.SetBool (keyBoolActive, false);
	}
}
