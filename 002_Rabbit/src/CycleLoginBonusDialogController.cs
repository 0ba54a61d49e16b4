/*
 * Shows the monthly cycle login bonus: a month title image, the user's days since account
 * creation, the bonus items, and a character with name, icon, message and optional voice. SetData
 * must run first, because it looks up the character master data that ViewActionPrep and
 * ViewActionWillApper read. The tap prompt appears only after the voice finishes, or at once if
 * there is no voice. On decide, any queued manager-career bonuses are shown, and decideAction
 * waits until their dialog is confirmed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UniRx;
using UnityEngine;

public class CycleLoginBonusDialogController : BaseDialogController {
	[SerializeField] GameImageView titleTextImage;
	[SerializeField] UILabel noticeLabel;
	[SerializeField] UILabel managerCareerTitleLabel;
	[SerializeField] UILabel managerCareerCountLabel;
	[SerializeField] GameObject tapScreenObj;
	[SerializeField] List<CycleLoginBonusItemInfoDataView> itemInfoDataViewList;
	[Header("キャラ表示")]
	[SerializeField] GameImageView charaImage;
	[SerializeField] UILabel charaNameLabel;
	[SerializeField] List<UISprite> nameColorSpriteList;
	[SerializeField] GameImageView charaIconImage;
	[SerializeField] UILabel messageLabel;

	LoginBonusApiData loginBonusApiData;
	bool isCalledFromHome;
	MstCycleLoginBonusCharaData cycleLoginBonusCharaData;

	public override string Path { get { return "Prefabs/Dialog/CycleLoginBonusDialog"; } }
	public override DialogController SetData( params object[] args) {
		loginBonusApiData = GetArgs<LoginBonusApiData>(0, args);
		isCalledFromHome = GetArgs<bool>(1, args);
		cycleLoginBonusCharaData = Cache.mst.cycleLoginBonusChara[loginBonusApiData.CycleLoginBonusCharaUniqueId];
		return this;
	}

	protected override void ViewActionPrep() {
		var now = AppDateTime.Now;
		// Example: at 02:00 on the 1st of April, displayDate becomes March 31, so the title loads
		// login_title_03.png.
		var displayDate = now;

		// 0時から4時
		var start = new System.DateTime(now.Year, now.Month, now.Day, 0, 0, 0);
		var end = new System.DateTime(now.Year, now.Month, now.Day, 4, 0, 0);
		if (AppDateTime.IsWithIn(start, end)) {
			// 昨日の月で判定する
			displayDate = now.AddDays(-1);
		} else if (!isCalledFromHome && displayDate.Day == 1 && !loginBonusApiData.CycleLoginBonusReceived) {
			// ホームから呼ばれたのではなく、今日が1日の場合はまだ受け取っていない可能性が高いので月を一つ戻す
			displayDate = now.AddDays(-1);
		}

		noticeLabel.SetLabel(MST_MESSAGE.CYCLE_LOGIN_BONUS.CYCLE_LOGIN_BONUS_ATENTION);
		managerCareerTitleLabel.SetLabel(MST_MESSAGE.PROFILE.MANAGER_CAREER);
		// Whole days since createDate, with thousands separators: 1234 days shows as 1,234
		// followed by the unit text.
		managerCareerCountLabel.SetLabel(string.Format("{0:#,0}", (AppDateTime.Now - System.DateTime.Parse(Cache.user.param.createDate)).Days) + MST_MESSAGE.PROFILE.MANAGER_CAREER_UNIT);
		titleTextImage.LoadImageName(string.Format("login_bonus/title/login_title_{0}.png", displayDate.Month.ToString("00")));

		//キャラ表示
		charaImage.LoadImageName("login_bonus/chara/" + cycleLoginBonusCharaData.CharaImage);
		var profileChara = Cache.mst.charaProfile[cycleLoginBonusCharaData.CharaProfileId];
		charaNameLabel.SetLabel(profileChara.name);
		// Every name-colour sprite takes the character's main colour.
		nameColorSpriteList.ForEach(e => e.color = profileChara.mainCol);
		// The icon is loaded only if some actor entry points to this profile; otherwise no icon
		// image is loaded.
		var actorId = Cache.mst.charaActor.Values.FirstOrDefault(e => e.charaProfileId == profileChara.charaProfileId);
		if (actorId != null) {
			charaIconImage.LoadStoryNamePlateImage(actorId.namePlateId);
		}
		messageLabel.SetLabel(cycleLoginBonusCharaData.Text);

		ViewPreped();
	}

	protected override void ViewActionWillApper () {
		InitContents();

		if (!string.IsNullOrEmpty(cycleLoginBonusCharaData.CueName)) {
			AppMgrs.audio.PlayVoice(cycleLoginBonusCharaData.CueName, () => {
				tapScreenObj.SafeActive(true);
			});
		} else {
			tapScreenObj.SafeActive(true);
		}
		base.ViewActionWillApper();
	}

	void InitContents() {
		// Views and data are paired by index, so the data list needs at least as many entries as
		// there are views.
		for (int i = 0; i < itemInfoDataViewList.Count; i++) {
			itemInfoDataViewList[i].Init(loginBonusApiData.CycleLoginBonusDataList[i]);
		}
	}

	/// <summary>
	/// Empty body, so the back button does nothing on this dialog.
	/// </summary>
	public override void OnAndroidBackButton() {
	}

	public override void OnDecideButton() {
		ShowManagerCareerLoginBonus();
		Hide();
	}


	void ShowManagerCareerLoginBonus() {
		// A null queue counts as zero bonuses.
		var count = loginBonusApiData.CareerBonusDataQueue == null ? 0 : loginBonusApiData.CareerBonusDataQueue.Count;
		if (count <= 0) {
			if (decideAction != null) {
				decideAction();
			}
		} else if (count == 1) {
			// One bonus is dequeued into a single dialog; more than one hands the whole queue to
			// the list dialog.
			var data = loginBonusApiData.CareerBonusDataQueue.Dequeue();
			DialogManager.Show<ManagerCareerLoginBonusDialogController>(false)
				.SetData(data.Item1, data.Item2)
				.SetDecideButton("OK", APP_DEFINE.SE_ID.DONE, _ => {
					if (decideAction != null) {
						decideAction();
					} });
		} else {
			DialogManager.Show<ManagerCareerLoginBonusListDialogController>(false)
				.SetData(loginBonusApiData.CareerBonusDataQueue)
				.SetDecideButton("OK", APP_DEFINE.SE_ID.DONE, _ => {
					if (decideAction != null) {
						decideAction();
					} });
		}
	}
		


}
