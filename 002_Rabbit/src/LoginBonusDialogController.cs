/*
 * Shows a monthly login-bonus calendar and plays the stamp for the current day. SetData takes a
 * yyyyMM month key, the claimed day count and a receive flag, and loads that month's bonus rows
 * from the master cache. Just before the dialog appears, InitLoginBonus builds one stamp cell per
 * day, finds the rows for the current and next day, and sets up the character with a speech line
 * and a voice. When receiving, a coroutine stamps the day and pops the reward icon and text;
 * otherwise it goes straight to ALL_END and shows the tap screen. The state field records which
 * phase is running.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// ログインボーナスポップアップコントローラー
/// </summary>
public class LoginBonusDialogController : BaseDialogController {
	/// <summary>
	/// Phases of the dialog. InitLoginBonus, iStartAnimation and OnPushClose move state through
	/// APEAR, STUMPING, POP_ICON and ALL_END.
	/// </summary>
	enum STATE {
		// 表示開始.
		APEAR = 0,
		// 表示中.
		STUMPING = 1,
		// ポップ中.
		POP_ICON = 2,
		// 表示終了.
		ALL_END = 3,
		// 閉じるアニメーション.
		CLOSING = 4,
	}

	public override string Path { get { return "Prefabs/Dialog/LoginBonusDialog"; } }

	/// <summary>
	/// ボーナス一覧を表示する可能なログインボーナス数.
	/// </summary>
	public int maxDisplayCount = 25;

	/// <summary>
	/// Cell built for day bonusCount, which iStartAnimation stamps. It stays null when that day
	/// lies beyond maxDisplayCount.
	/// </summary>
	[Space(10f)]
	private LoginBonusItemInfoDataView targetDataView = null;

	/// <summary>
	/// Master row for day bonusCount. It is null when bonusCount is 0 or exceeds the month's rows,
	/// and then no character or animation is set up.
	/// </summary>
	private MstLoginBonusData targetData = null;

	/// <summary>
	/// Six-digit year-month key. MstNextMonthLoginBonusData parses it with the yyyyMM pattern to
	/// find the following month.
	/// </summary>
	private string yyyymm = string.Empty;

	/// <summary>
	/// 1-based position of the current day in the month's bonus sequence, compared with the loop
	/// counter in InitLoginBonus.
	/// </summary>
	private int bonusCount = 0;

	/// <summary>
	/// True when today's reward is granted in this showing, so the current day's cell starts
	/// unstamped and the animation stamps it.
	/// </summary>
	private bool doRecieve = false;

	/// <summary>
	/// This month's rows. InitLoginBonus numbers them 1, 2, 3 in enumeration order, so that order
	/// decides which row counts as which day.
	/// </summary>
	private IDictionary<int, MstLoginBonusData> dicBonusData = null;

	public UIGrid itemRoot = null;

	public Transform charaRoot = null;

	public UILabel charaText = null;

	public GameObject tapScreen = null;

	public LoginBonusItemInfoDataView popupItemDataView = null;

	public LoginBonusItemInfoDataView lastItemDataView = null;

	/// <summary>
	/// Driven by the "isActive" bool: raised in iStartAnimation to pop the reward, lowered in
	/// OnPushClose.
	/// </summary>
	public Animator popupAnimator = null;

	/// <summary>
	/// Raised through the same "isActive" bool one second after the popup, to show the get text.
	/// </summary>
	public Animator getTextAnimator = null;

	public UILabel lblAtention = null;

	STATE state = STATE.APEAR;

	//-------------------------------------------------
	// Data

	public override DialogController SetData(params object[] args) {
		// Arguments are read by position with direct casts, so fewer than three items or a wrong
		// type throws here.
		yyyymm = (string)args[0];
		bonusCount = (int)args[1];
		doRecieve = (bool)args[2];

		dicBonusData = Cache.mst.GetLoginBonus(yyyymm);

		return this;
	}

	//-------------------------------------------------
	// Action

	/// <summary>
	/// 表示準備中（画面にはまだ表示されていない）.
	/// </summary>
	protected override void ViewActionPrep() {
		state = STATE.APEAR;
		if(tapScreen) {
			tapScreen.SetActive(false);
		}
		ViewPreped();
	}

	/// <summary>
	/// 画面に表示される前.
	/// </summary>
	protected override void ViewActionWillApper() {
		base.ViewActionWillApper();

		// With no rows for the month, nothing is built and OnPushClose sets ALL_END and shows the
		// tap screen.
		if(dicBonusData.Count > 0) {
			// ログインボーナスを作成
			InitLoginBonus(dicBonusData);
			UtilComponent.SetLabel(lblAtention, MST_MESSAGE.LOGIN_BONUS_ATENTION);
		}
		else {
			// データが無いので閉じる
			OnPushClose();
		}
	}

	/// <summary>
	/// ログインボーナスの初期化.
	/// </summary>
	/// <param name="mstLoginBonus"></param>
	private void InitLoginBonus(IDictionary<int, MstLoginBonusData> mstLoginBonus) {
		var argBonusCount = this.bonusCount;

		this.targetDataView = null;
		this.targetData = null;

		MstLoginBonusData nextLoginBonusData = null;

		// i is the 1-based day number of the entry being visited.
		int i = 1;
		//　全表示最終日の報酬取得用
		MstLoginBonusData lastLoginBonusData = null;

		foreach(var data in mstLoginBonus) {
			// 一応最大表示可数は定めておこう.
			var iData = data.Value;

			// Example with bonusCount 3: when receiving, days 1 and 2 are built stamped and day 3
			// unstamped (i < 3). When not receiving, days 1 to 3 are all stamped (i <= 3). Day 3's
			// cell becomes targetDataView and day 4's row becomes nextLoginBonusData.
			if(i <= this.maxDisplayCount) {
				//--------------------------------------------------------------------------------------------------

				var itemInfoDataView = this.MakeLoginBonusItemOne(iData, this.doRecieve == false ? (i <= argBonusCount) : (i < argBonusCount));

				//--------------------------------------------------------------------------------------------------

				if(i == argBonusCount) {
					this.targetDataView = itemInfoDataView;
				}
			}

			// The current and next rows are captured even past maxDisplayCount, so the speech and
			// popup still work for a day that has no cell.
			if(i == argBonusCount) {
				this.targetData = iData;
			}
			if(i == argBonusCount + 1) {
				nextLoginBonusData = iData;
			}

			// Ends holding the final row, which lastItemDataView shows as the month's last reward.
			lastLoginBonusData = data.Value;

			i++;
		}

		// Lays out the cells just instantiated under itemRoot.
		itemRoot.Reposition();

		if(lastLoginBonusData != null) {
			this.lastItemDataView.InitLoginData(lastLoginBonusData, lastLoginBonusData.no); //ボーナス無し引き算不要
		}

		// When the current day is the month's last, the next reward is taken from the first row of
		// the following month.
		if(nextLoginBonusData == null) {
			nextLoginBonusData = this.MstNextMonthLoginBonusData();
		}

		tapScreen.SetActive(false);
		// With no current-day row, the dialog finishes at once without a character.
		if(this.targetData == null) {
			state = STATE.ALL_END;
			if(tapScreen) {
				tapScreen.SetActive(true);
			}
			return;
		}

		// キャラクターを作成.
		this.MakeCharactor(this.targetData, nextLoginBonusData);

		// Only the receiving path animates; a revisit shows the calendar already stamped and ends.
		if(this.doRecieve) {
			StartCoroutine(this.iStartAnimation());
		}
		else {
			state = STATE.ALL_END;
			if(tapScreen) {
				tapScreen.SetActive(true);
			}
			return;
		}
	}

	/// <summary>
	/// ログインボーナス1つを作成.
	/// </summary>
	private LoginBonusItemInfoDataView MakeLoginBonusItemOne(MstLoginBonusData login, bool isActive) {
		// Each cell is a prefab instance under itemRoot, named after the row's no. Its stamp state
		// comes from isActive with false as the second flag; the live stamp in iStartAnimation
		// passes true for both.
		var loginInfo = PrefabBehaviour.Load<LoginBonusItemInfoDataView>(
			PREFAB_PATH.PARTS.LOGIN_BONUS.LOGINBONUS_DATA_VIEW,
			itemRoot.transform,
			login.no.ToString());

		loginInfo.ViewWillApper(null);
		loginInfo.gameObject.SetActive(true);
		loginInfo.InitLoginData(login, login.no);//前月を元にマスタは持っているので引き算その必要はない
		loginInfo.InitGetIconAnim(isActive, false);

		return loginInfo;
	}

	private MstLoginBonusData MstNextMonthLoginBonusData() {
		// ParseExact throws if yyyymm is not exactly in yyyyMM form. AddMonths rolls the year over
		// after December.
		var now = System.DateTime.ParseExact(yyyymm, "yyyyMM", null);
		string nextMonthStr = now.AddMonths(1).ToString("yyyyMM");

		IDictionary<int, MstLoginBonusData> dicNextLoginBonus = Cache.mst.GetLoginBonus(nextMonthStr);

		// Returns the first row in enumeration order, or null when the next month has no rows.
		foreach(var iData in dicNextLoginBonus) {
			return iData.Value;
		}

		return null;
	}

	/// <summary>
	/// キャラクターを表示.
	/// </summary>
	private void MakeCharactor(MstLoginBonusData loginData, MstLoginBonusData nextLoginData) {
		// The text row supplies both the actor id and the format string used for the speech line.
		MstLoginBonusTextData loginTextData = Cache.mst.GetLoginBonusText(loginData.loginBonusTextId);

		var actorCharaDataView = PrefabBehaviour.Load<AdvActorCharaDataView>(PREFAB_PATH.PARTS.ADV.ACTOR_CHARA, this.charaRoot, string.Empty);
		actorCharaDataView.Init(loginTextData.charaActorId);

		// The speech format gets today's item as {0} and the next item as {1}. Coin and
		// gacha-point drop types append a quantity through DROP_UNIT_FORMAT, other types show the
		// name alone. {1} is empty when there is no next reward.
		if(this.charaText) {
			string nowGetItemText = APP_DEFINE.ITEM.GetItemName(loginData.dropType, loginData.itemId);
			switch(loginData.dropType) {
			case APP_DEFINE.DROP_TYPE.PAID_COIN:
			case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
			case APP_DEFINE.DROP_TYPE.GAME_COIN:
			case APP_DEFINE.DROP_TYPE.GACHA_PT:
				nowGetItemText += string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[loginData.dropType], loginData.itemQuantity);
				break;
			}

			string nextGetItemText = string.Empty;
			if(nextLoginData != null) {
				nextGetItemText = APP_DEFINE.ITEM.GetItemName(nextLoginData.dropType, nextLoginData.itemId);
				switch(nextLoginData.dropType) {
				case APP_DEFINE.DROP_TYPE.PAID_COIN:
				case APP_DEFINE.DROP_TYPE.FREE_PAID_COIN:
				case APP_DEFINE.DROP_TYPE.GAME_COIN:
				case APP_DEFINE.DROP_TYPE.GACHA_PT:
					nextGetItemText += string.Format(APP_DEFINE.ITEM.DROP_UNIT_FORMAT[nextLoginData.dropType], nextLoginData.itemQuantity);
					break;
				}
			}

			string remarks = string.Format(loginTextData.text, nowGetItemText, nextGetItemText);
			UtilComponent.SetLabel(this.charaText, remarks);
		}

		actorCharaDataView.ViewWillApper(null);

		// The voice is drawn from the login-bonus list for the character's profile. Integer
		// Random.Range excludes lastIndex, so the pick stays within the list.
		int charaProfileId = Cache.mst.charaActor[actorCharaDataView.charaActorId].charaProfileId;
		List<MstVoiceData> dataList = Cache.mst.GetVoiceList(APP_DEFINE.VOICE.PLAY_TYPE.LOGIN_BOUNS, charaProfileId);
		if(dataList == null) {
			return;
		}

		int lastIndex = dataList.Count;
		int random = UnityEngine.Random.Range(0, lastIndex);

		AppMgrs.audio.PlayVoice(dataList[random].cueName);
	}

	//-------------------------------------------------
	// Animation

	IEnumerator iStartAnimation() {
		// Timeline: wait 1s and stamp the current cell (both skipped when it has no cell), wait 1s
		// and pop the reward, wait 1s and show the get text, wait 1.5s, then run the base appear
		// step. That is 4.5s after the start, or 3.5s without a cell.
		this.state = STATE.STUMPING;

		// ダイアログが表示された時は対象ログインボーナスがまだスタンプが押されていないので、ここでスタンプを表示される
		if(this.targetDataView != null) {
			yield return new WaitForSeconds(1f);
			this.targetDataView.InitGetIconAnim(true, true);
		}

		yield return new WaitForSeconds(1f);

		this.state = STATE.POP_ICON;
		this.popupItemDataView.InitLoginData(this.targetData, this.targetData.no);

		this.popupAnimator.SetBool("isActive", true);

		yield return new WaitForSeconds(1f);

		this.getTextAnimator.SetBool("isActive", true);

		yield return new WaitForSeconds(1.5f);


		base.ViewActionWillApper();
	}

	/// <summary>
	/// Sets ALL_END, shows the tap screen and lowers the popup. Hiding the dialog is left to
	/// OnDecideButton.
	/// </summary>
	public void OnPushClose() {
		this.state = STATE.ALL_END;

		UtilComponent.SetActive(this.tapScreen, true);

		this.popupAnimator.SetBool("isActive", false);
	}

	public override void OnDecideButton() {
		// Calls are ignored while the dialog is not showing. Otherwise decideAction runs once and
		// the dialog hides.
		if(this.IsShowing != true) {
			return;
		}

		if(this.decideAction != null) {
			this.decideAction();
		}

		this.Hide();
	}

	/// <summary>
	/// The back key is deliberately a no-op here.
	/// </summary>
	public override void OnAndroidBackButton() {
	}
}
