/*
 * Drives the title screen: preparing the view starts a login, and the success or error callback
 * picks the title artwork, clears local notifications and marks the view prepared. Animator events
 * then play the logo voice and reveal the login items. Inside a special step range they also run a
 * two-pass sequence, toggled by oneceFlg, that swaps the default art for the special art. A tap
 * walks the player through login, terms acceptance and an optional model-change dialog into
 * MoveNextPanel. That method routes to the tutorial, to a resumed music game or its result, to a
 * purchase-log check, or to the start page. isBan, isModelChangeModalFlg, displayTitleId,
 * spTitleId and spEventRevision are shared between these callbacks, so the order in which they run
 * decides what the player sees.
 */
using UnityEngine;
using System.Collections;
using System.Linq;
using System.Collections.Generic;
using Rabbit.LocalNotification;
using System;

public class TitlePanelController : PanelController
{

	/// <summary>
	/// 説明表記用ラベル
	/// </summary>
	public UILabel lblF_m_verision;
	public UILabel lblS_m_verision;
	/// <summary>
	/// タイトルアニメーション用のアニメーター
	/// </summary>
	public Animator animatorTitle;

	/// <summary>
	/// タイトルのオブジェクト
	/// </summary>
	public GameObject objLoginSccessItem;

	/// <summary>
	/// タイトル画像
	/// </summary>
	public GameImageView titleImageView;
	public GameImageView titleBlurImageView;

	public UILabel lblVersion;
	public UILabel lblUserId;
	public GameObject objModelChange;
	public UILabel lblModelChange;
	public UILabel lblContuceUs;
	public UILabel lblDataRepair;
	public UITable tbButton;

	/// <summary>
	/// タイトル（だんだん育成）が押された
	/// </summary>
	public void OnConig()
	{
	}

	/// <summary>
	/// True only when logged in and the user's step lies between the key and value of any pair in
	/// the keys of ENDING_TITLE_BEFORE_BG. It is re-evaluated on every read, so callers may get
	/// different answers if the user's step changes in between.
	/// </summary>
	private bool IsSpTitle
	{
		get 
		{
			if (!APP_DEFINE.ACCESS.isLogined)
			{
				return false;
			}

			//スペシャルイベント終了後は表示しない
			if (APP_DEFINE.USER_STEP.ENDING_TITLE_BEFORE_BG.Keys.Any(a => Cache.user.IsBetweenStep(a.Key, a.Value)))
			{
				return true;
			}

			return false;
		}
	}

	/// <summary>
	/// デバッグメニューボタンが押された
	/// </summary>
	public void OnDebugMenu()
	{
	}

	/// <summary>
	/// Login is requested before ScreenInit. Both the success callback and the error callback end
	/// in ViewPreped, so preparation finishes whether login works or not.
	/// </summary>
	protected override void ViewActionPrep()
	{
		// ログインを開始
		LoginManager.instance.LoginStart(
			new System.Action(LoginSuccessCallback)
			, LoginErrorCallback
			, true
		);

		AppMgrs.scene.ScreenInit();
	}

	/// <summary>
	/// Holds the sentinel until OnSpecialEventButton actually jumps to an event page, and
	/// ViewActionWillDisappear saves it only then.
	/// </summary>
	private int spEventRevision = INVALID_SP_EVENT_REVISION;
	protected override void ViewActionWillApper()
	{
		APP_DEFINE.SetScreenRotate(Cache.kvsOption.rotateSetting);

		// displayTitleId is chosen by the login callbacks. When it is set, both the sharp and the
		// blurred image load it and the default objects are hidden; at 0 the default objects stay
		// as they are.
		if (displayTitleId != INVALID_TITLE_ID)
		{
			titleImageView.LoadTitleImage(displayTitleId);
			titleBlurImageView.LoadTitleImage(displayTitleId);

			for (int i = 0; i < defObjList.Length; i++)
			{
				defObjList[i].SafeActive(false);
			}
		}
		// Login items and the debug object start hidden; AnimEventViewLoginSccessItem reveals the
		// items later.
		UtilComponent.SetActive(objLoginSccessItem, false);
		UtilComponent.SetActive(debug, false);
		UtilComponent.SetLabel(lblVersion, string.Format("ver {0}", APP_DEFINE.APPLICATION.DISPLAY_VERSION));
		UtilComponent.SetLabel(lblDataRepair, MESSAGE_DEFINE.TITLE.TITLE_DATA_REPAIR);
		UtilComponent.SetLabel(lblContuceUs, MESSAGE_DEFINE.TITLE.TITLE_CUNTUCT_US);
		UtilComponent.SetLabel(lblModelChange, MESSAGE_DEFINE.TITLE.TITLE_MODEL_CHANGE);
		tbButton.Reposition();

		// Prep runs as a coroutine, so the trigger and label setup below happen at once, before
		// any BGM starts.
		StartCoroutine(Prep());

		animatorTitle.SetTrigger("TitleLogoTrigger");
		// When not logged in the label is cleared, so an ID from an earlier user is never left on
		// screen.
		if (APP_DEFINE.ACCESS.isLogined)
		{
			UtilComponent.SetLabel(lblUserId, string.Format("ID {0}", Cache.user.param.myInviteCode));
		}
		else
		{
			UtilComponent.SetLabel(lblUserId, string.Empty);
		}

		ViewDidApper();
	}

	protected override void ViewActionWillDisappear()
	{
		// Marks the jumped-to event revision as looked only on leaving the panel, so
		// CheckSpEventOpen will not open the same revision again.
		if (spEventRevision != INVALID_SP_EVENT_REVISION)
		{
			Cache.kvsUser.SetSpEventLooked(spEventRevision);
		}
		base.ViewActionWillDisappear();
	}

	IEnumerator Prep()
	{
		// The increment and decrement bracket the wait, so this panel counts as busy until scene
		// processing ends; the BGM starts only after that.
		ProcessIncrement();

		while (AppMgrs.scene.isProcess)
		{
			yield return null;
		}

		ProcessDecrement();

		AppMgrs.audio.PlayBgm(panelDispOpt.BgmId);
	}

	void LoginSuccessCallback()
	{
		// Each version label is hidden both by deactivating its object and by disabling the label
		// component.
		UtilComponent.SetActive(lblS_m_verision.gameObject, false);
		UtilComponent.SetActive(lblF_m_verision.gameObject, false);
		lblS_m_verision.enabled = false;
		lblF_m_verision.enabled = false;

		APP_DEFINE.METAPS.TrackEventLogin();

		// ユーザーの開放ステップ記録(APIから取得した最後の状態を保持しておく)
		Cache.kvsUser.myUserOpenStep = Cache.user.userOpenedStep;

		// In the special title, hideObjList stays hidden until AnimSpViewLogin shows it again for
		// the second pass.
		if (IsSpTitle)
		{
			// 隠したいオブジェクトはそれぞれ隠して、残してるやつはActiveがtrueになる
			for (int i = 0; i < hideObjList.Length; i++)
			{
				hideObjList[i].SafeActive(false);
			}

			LoadSpTitleImage();
		}
		else
		{
			LoadTitleImage();
		}


		//通知官防止
		//登録の整理
		LocalNotificationManager.GetInstance().UnregisterAll();

		// アイドリッシュセブンの場合
		// モデル引継ぎを行ったことがない場合は、モデル引継ぎの通知を出す
		if (!string.IsNullOrEmpty(Cache.user.param.account_id))
		{
			isModelChangeModalFlg = true;
		}

		// Called last, after displayTitleId and spTitleId have been chosen.
		ViewPreped();
	}

	private void LoadTitleImage()
	{
		// Collects the display ID of every title master marked isDisplay and picks one at random.
		// If the list is empty, displayTitleId keeps its earlier value (0 at first) and nothing is
		// preloaded.
		var titleIdList = Cache
							.mst
							.title
							.Where(a => a.Value.isDisplay)
							.Select(a => a.Value.GetDisplayTitleId())
							.ToList();

		if (titleIdList.Any())
		{
			displayTitleId = titleIdList.Random();
			if (displayTitleId != INVALID_TITLE_ID)
			{
				PreDownloader.AddTitleImage(displayTitleId);
			}
		}
	}

	private void LoadSpTitleImage()
	{
		// Both lookups use the same step test: the BEFORE_BG value is shown first and the AFTER_BG
		// value is swapped in by AnimSpViewLogin. When no range matches, FirstOrDefault returns 0,
		// which equals INVALID_TITLE_ID, so that ID is not preloaded.
		displayTitleId = APP_DEFINE.USER_STEP.ENDING_TITLE_BEFORE_BG
										.Where(a => Cache.user.IsBetweenStep(a.Key.Key, a.Key.Value))
										.Select(a => a.Value).FirstOrDefault();

		spTitleId = APP_DEFINE.USER_STEP.ENDING_TITLE_AFTER_BG
									.Where(a => Cache.user.IsBetweenStep(a.Key.Key, a.Key.Value))
									.Select(a => a.Value).FirstOrDefault();

		if (displayTitleId != INVALID_TITLE_ID)
		{
			PreDownloader.AddTitleImage(displayTitleId);
		}

		if (spTitleId != INVALID_TITLE_ID)
		{
			PreDownloader.AddTitleImage(spTitleId);
		}
	}

	private void LoginErrorCallback(bool isBan)
	{
		AppDebug.LogError("ログイン失敗");
		// Stored for AnimEventViewLoginSccessItem, which keeps the login items hidden when the
		// account is banned.
		this.isBan = isBan;

		ViewPreped();	// エラー時はそのままタイトルを通常の状態に戻してしまう
	}

	public void AnimEventStartParticleSystem()
	{
		// In the special title the voice plays only on the second animation pass, after
		// AnimSpViewLogin has set oneceFlg. Setting isModelChangeModalFlg here also makes a later
		// tap skip the model-change dialog.
		if (IsSpTitle)
		{
			if (oneceFlg)
			{
				isModelChangeModalFlg = true;
				AppMgrs.audio.PlayVoice(string.Format(APP_DEFINE.LOGO_VOICE.IDOLISH_VOICE_FORMAT, GetSpTitleVoiceId()));
			}
		}
		else
		{
			AppMgrs.audio.PlayVoice(string.Format(APP_DEFINE.LOGO_VOICE.IDOLISH_VOICE_FORMAT, Cache.playLoginVoiceId));
		}
	}

	private int GetSpTitleVoiceId()
	{
		// The matched value is a comma-separated list of integers. For "3,7": if playLoginVoiceId
		// is 7 it is kept, otherwise 3 or 7 is picked at random. With no match or an empty value,
		// playLoginVoiceId is used as is.
		string voiceIds = APP_DEFINE.USER_STEP.ENDING_TITLE_VOICE
									.Where(a => Cache.user.IsBetweenStep(a.Key.Key, a.Key.Value))
									.Select(voiceKvp => voiceKvp.Value).FirstOrDefault();

		if(!string.IsNullOrEmpty(voiceIds))
		{
			string[] voiceIdList = voiceIds.Split(',');

			var idList = voiceIdList.Select(int.Parse).ToList();

			return idList.Contains(Cache.playLoginVoiceId) ? Cache.playLoginVoiceId : idList.Random();
		}

		return Cache.playLoginVoiceId;
	}

	public void AnimEventViewLoginSccessItem()
	{
		// A banned player never gets the login items and the method stops here. Otherwise, in the
		// special title, the first pass hides the items again and fades the image, and the second
		// pass clears isRetry.
		UtilComponent.SetActive(objLoginSccessItem, !isBan);

		// デフォルトのタイトル絵が表示されたタイミングでボタン有効化
		if(isBan)
		{
			return;
		}

		if (IsSpTitle)
		{
			if (oneceFlg)
			{
				animatorTitle.SetBool("isRetry", false);
			}
			else
			{
				//通常のタイトル絵の時間が終わったら、フェードで戻す
				UtilComponent.SetActive(objLoginSccessItem, false);
				fadeEffect.PlayForward();
			}
		}
	}

	//スペシャルタイトル時のみ呼ばれるイベント
	public void AnimSpViewLogin()
	{
		// Acts only on the first call. It shows the items and hidden objects, loads the special
		// art, fades the default art back in and retriggers the logo animation with isRetry set.
		if (oneceFlg)
		{
			return;
		}

		UtilComponent.SetActive(objLoginSccessItem, true);

		// 隠したいオブジェクトはそれぞれ隠して、残してるやつはActiveがtrueになる
		for (int i = 0; i < hideObjList.Length; i++)
		{
			hideObjList[i].SafeActive(true);
		}

		//スペシャル画像を読み込む
		if (spTitleId != INVALID_TITLE_ID)
		{
			titleImageView.LoadTitleImage(spTitleId);
			titleBlurImageView.LoadTitleImage(spTitleId);
		}

		//デフォルト絵をフェードで表示
		fadeEffect.PlayReverse();

		//スペシャルタイトル絵〜ログインアニメーションを再生
		animatorTitle.SetBool("isRetry", true);
		animatorTitle.SetTrigger("TitleLogoTrigger");
		// Flipping to true is what sends AnimEventStartParticleSystem and
		// AnimEventViewLoginSccessItem into their second-pass branches.
		oneceFlg = !oneceFlg;
	}

	/// <summary>
	/// Equal to int.MinValue; used as the no-jump marker for spEventRevision.
	/// </summary>
	const int INVALID_SP_EVENT_REVISION = -2147483648;

	bool isBan = false;


	/// <summary>
	/// 0 is also what FirstOrDefault yields on no match, so a missing special title reads as
	/// invalid.
	/// </summary>
	const int INVALID_TITLE_ID = 0;
	int spTitleId;
	bool isModelChangeModalFlg = false;
	public GameObject debug;
	public GameObject debugMenu;
	int displayTitleId = INVALID_TITLE_ID;
	/// <summary>
	/// False during the first special-title animation pass and true after AnimSpViewLogin has run.
	/// </summary>
	bool oneceFlg = false;

	/// <summary>
	/// タップすると反応する対象のオブジェクトを格納しておくリスト
	/// </summary>
	/// 
	public GameObject[] hideObjList;

	public GameObject[] defObjList;

	public TweenAlpha fadeEffect;

	/// <summary>
	/// タップ時に出だす
	/// </summary>
	public void TapStart()
	{
		// Taps are ignored while the base class reports processing for the four given flags.
		if (IsProcess(true, true, true, true))
		{
			return;
		}

		{
			if (!APP_DEFINE.ACCESS.isLogined)
			{
				// TapStart itself is the success callback, so the tap resumes once login succeeds.
				// On failure only isBan and the visibility of the login items change.
				LoginManager.instance.LoginStart
				(
					new System.Action(TapStart)
					, (isBan) =>
					{
						this.isBan = isBan;
						UtilComponent.SetActive(objLoginSccessItem, !this.isBan);
					}
					, false
				);
			}
			else
			{
				// An update is needed when the accepted version is below the master version; for
				// example, an accepted 2 against a master 3 shows the terms flow.
				bool needUpdateTerms = Cache.user.LastAcceptTermsVersion < MST_CONFING.TERMS_VERSION;
				bool needUpdatePrivacyPolicy = Cache.user.LastAcceptPrivacyPolicyVersion < MST_CONFING.PRIVACY_POLICY_VERSION;

				// 利用規約、プライバシーポリシー確認
				if (needUpdateTerms || needUpdatePrivacyPolicy)
				{
					// New users go straight to the agreement dialog. Existing users first see a
					// notice naming which document changed and reach the same dialog from its OK
					// button.
					if (LoginManager.instance.IsNewUser)
					{
						ShowTermsPrivacyPolicyDialog();
					}
					else
					{
						string linkWord = string.Empty;
						// With both changed, the two titles are formatted together; otherwise only
						// the changed one is named.
						if (needUpdateTerms && needUpdatePrivacyPolicy)
						{
							linkWord = string.Format(MST_MESSAGE.USER_TERM.UPDATE_TERMS_PRIVACY_POLICY_AND,
								MST_MESSAGE.USER_TERM.TERMS_TITLE, MST_MESSAGE.USER_TERM.PRIVACY_POLICY_TITLE);
						}
						else if (needUpdateTerms)
						{
							linkWord = MST_MESSAGE.USER_TERM.TERMS_TITLE;
						}
						else
						{
							linkWord = MST_MESSAGE.USER_TERM.PRIVACY_POLICY_TITLE;
						}

						// 既存のユーザー
						DialogManager.Show<MessageDialogController>()
							.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.CONFIRM)
							.SetMessage(string.Format(MST_MESSAGE.USER_TERM.UPDATE_TERMS_PRIVACY_POLICY, linkWord))
							.SetCancelButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.DONE, (args) =>
								{
									ShowTermsPrivacyPolicyDialog();
								});
					}
				}
				else
				{
					// No terms update is needed, so the flow moves on to the model-change step.
					ShowModelChangeDialog();
				}
			}
		}

	}

	private void ShowTermsPrivacyPolicyDialog()
	{
		// 利用規約、プライバシーポリシーが未承認またはアップデートあり
		DialogManager.Show<CheckTermsPrivacyPolicyDialog>()
			.SetDecideButton(MST_MESSAGE.USER_TERM.AGREEMENT, APP_DEFINE.SE_ID.DONE, (args) =>
				{
					// 利用規約、プライバシーポリシーが未承認
					int termsVersion = MST_CONFING.TERMS_VERSION;
					int policyVersion = MST_CONFING.PRIVACY_POLICY_VERSION;
					var requestData = new Dictionary<object, object>()
						{
							{ "terms_version", termsVersion},
							{ "policy_version", policyVersion}
						};

					// The versions read when agree was pressed are sent to the server. They are
					// saved to the user cache, and the flow continues, only inside the response
					// callback.
					Access access = new ApiAccess("auth/policy/agree", requestData,
						(server, data) =>
						{
							// 規約を保存
							Cache.user.SetUserTerms(termsVersion, policyVersion);

							// モデル引継ぎ
							ShowModelChangeDialog();
						}
					);
					AppMgrs.access.AccessSet(access);
				}
			).SetCancelButton(MST_MESSAGE.USER_TERM.DISAGREE, APP_DEFINE.SE_ID.CANCEL);
	}

	private void ShowModelChangeDialog()
	{
		// The local flag keeps MoveNextPanel from running twice if the OK callback fires more than
		// once. isModelChangeModalFlg is set before the dialog, so later taps go straight to
		// MoveNextPanel.
		bool buttonPressed = false;

		// 前のプレイ時のモデル変更を確認（カレントの問題なので保存しない）
		if (!isModelChangeModalFlg)
		{
			isModelChangeModalFlg = true;

			//再ログイン：モデル変更(Again): change terminal
			DialogManager.Show<ModelChangeMenuController>()
					 .SetCancelButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.CANCEL, ( args ) =>
					 {
						 if (!buttonPressed)
						 {
							 buttonPressed = true;
							 MoveNextPanel();
						 }
					 });
		}
		else
		{
			MoveNextPanel();
		}
	}

	private void CheckVoiceDownLoad()
	{
        // Yes turns on voice and movie playback and moves on to name input. No turns both off and
        // shows the tutorial dialog, whose Back returns here, so the player loops until choosing
        // Yes or Next.
        DialogManager.Show<ButtonStandardDialogController>()
                    .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
                    .SetMessage(MST_MESSAGE.TITLE.CHECK_VOICE_DOWNLOAD)
                    .SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (args) =>
                    {
						//session sound 
						Cache.kvsOption.isAdventurePlayVoice = true;
						//livemovie
						Cache.kvsOption.isPlayMovie = true;

						ShowTutorialNameInputDialog();
					})
                    .SetCancelButton(MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL, (args) =>
					{
						Cache.kvsOption.isAdventurePlayVoice = false;
						Cache.kvsOption.isPlayMovie = false;
						VoiceDownloadTutorial();
					});

	}

	private void VoiceDownloadTutorial()
	{
		DialogManager.Show<ButtonStandardDialogController>()
			.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
			.SetMessage(MST_MESSAGE.TITLE.VOICE_DOWNLOAD_TUTORIAL)
			.SetDecideButton(MST_MESSAGE.BUTTON.NEXT, APP_DEFINE.SE_ID.DONE, (args) =>
			{
				ShowTutorialNameInputDialog();
			})
			.SetCancelButton(MST_MESSAGE.BUTTON.BACK, APP_DEFINE.SE_ID.CANCEL, (args) =>
			{
				CheckVoiceDownLoad();
			});
	}

	void ShowTutorialNameInputDialog()
	{
		DialogManager.Show<TutorialNameInputDialogController>()
			.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (args) =>
                {
                    MoveNextPanel();
                });
	}

	private void MoveNextPanel()
	{
		// チュートリアルのチェック用
		var tutorialData = Cache.user.param.tutorialData;
        // breakデータのチェック用
		var musicBreakData = Cache.kvsUser.musicBreakData;

		// チュートリアル中ならボトムメニューにもチュートリアルを適用させる
		AppMgrs.scene.footerCtrl.ChangeTutorialPage(!Cache.user.param.isTutorialEnd);
		AppMgrs.scene.footerCtrl.TutorialActivatePanel(tutorialData);

		//前回のデータが残っていた場合の処理
		if (musicBreakData.GetTreeData.ContainsKey("BREAKE_UNIX_TIME"))
		{
            // The stored break time is cast to int before conversion. Example: with
            // MUSIC_BREAK_DATA_LIMIT at 30, the limit is 1800 seconds, so a break 2000 seconds old
            // is reset and a notice is shown before continuing.
            System.TimeSpan timeSpan = AppDateTime.Now - musicBreakData.FromUnixTime((int) musicBreakData.GetTreeData["BREAKE_UNIX_TIME"]);
			var breakTime = (int)timeSpan.TotalSeconds;

			// 制限時間以上は破棄
            if (MST_CONFING.MUSIC_BREAK_DATA_LIMIT * 60 < breakTime)
			{
				musicBreakData.Reset();

				DialogManager.Show<ButtonStandardDialogController>()
							 .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
							 .SetMessage(MST_MESSAGE.MUSIC_BREAK_DATA_LIMIT)
							 .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, 
								 (args) =>
							     {
									MoveNextPanel(tutorialData, musicBreakData);
							     });
				return;
			}
		}


		MoveNextPanel(tutorialData, musicBreakData);
	}

	private void MoveNextPanel(MstTutorialData tutorialData, MusicBreakData musicBreakData)
	{
		// ゲーム内でのデータチェック
		if (!tutorialData.isTutorialEnd)
		{
			//如果未入力昵称 || 浏览到第一步
			if( string.IsNullOrEmpty( Cache.user.param.nickname ) || tutorialData.isFirstStep )
			{
                CheckVoiceDownLoad();
                
            }
			else
			{
				// With page info the tutorial advances itself; without it the player goes to the
				// start page.
				if (!tutorialData.noPageInfo)
				{
					tutorialData.MoveNext();
				}
				else
				{
					AppMgrs.scene.Next(APP_DEFINE.START.PAGE, APP_DEFINE.START.PANEL, true);
				}
			}
		}
		else
		{
			if (musicBreakData.isRestartMusicGame)
			{
				// ゲーム用のデータを設定
				bool musicResult = MusicInterface.Instance.SetFromBreakData(musicBreakData);
				// ステージの情報が見つからなかった場合はやり直し
				if (!musicResult)
				{
					musicBreakData.Reset();
					MoveNextPanel();
					return;
				}

				//エラーメッセージで分岐
				DialogManager.Show<ButtonStandardDialogController>()
				.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
				.SetMessage(MST_MESSAGE.TITLE.CONFILM_BREAKED_GAME_START)
				.SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (args) =>
					{
						// ゲームスタート
						MusicInterface.Instance.ExecMusicGame(OtoStageConf.STAGE_TYPE.LIVE);
					})
				.SetCancelButton(MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL, (args) =>
					{
						musicBreakData.Reset();
						MoveNextPanel();
						return;
					});
			}
			else
			{
				if (musicBreakData.isMoveToResult)
				{
					ButtonStandardDialogController dialog = DialogManager.Show<ButtonStandardDialogController>();
					dialog.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO);

					// GAME_END and RESULT_API_START offer to continue to a story or to the live
					// result; cancel resets and goes to the start page without CheckSpEventOpen.
					// Every other state asks whether to show the result, and No checks for a
					// special event first.
					switch (musicBreakData.breakState)
					{
					case MusicBreakData.BREAK_STATE.GAME_END:
					case MusicBreakData.BREAK_STATE.RESULT_API_START:
						dialog.SetMessage(MST_MESSAGE.TITLE.CONFILM_BREAKED_RESULT_API);
						dialog.SetDecideButton(MST_MESSAGE.SHOP.CONTINUE_BTN, APP_DEFINE.SE_ID.DONE, (args) =>
						{
							// The story path needs restored stage data; without it the break data
							// is reset and routing restarts.
							if(musicBreakData.IsForceTransitionToStory)
							{// ストーリー
								// ステージ情報の取得
								if (MusicInterface.Instance.SetFromBreakData(musicBreakData))
								{	
									// アドベンチャーDLチェック用
									Cache.storySelectData.SetScenarioData(musicBreakData.storyId);
									var dsipOpt = new AdventurePanelDisplayOption(true);
									dsipOpt.SetBackFromFileDownload(false);
									AppMgrs.scene.Next(new AdventurePageDsiplayOption(), dsipOpt, true);
								}
								else
								{
									// データが見つからなかった場合は初期化して、フラグを消して、タイトルにもう一度戻る
									musicBreakData.Reset();
									MoveNextPanel();
								}
							}
							else
							{ // ライブ
								AppMgrs.scene.Next(new LiveDisplayOption(), new LiveResultPanelDisplayOption(), true);
							}

						});
						dialog.SetCancelButton(MESSAGE_DEFINE.ACCESS.RESUME_BTN, APP_DEFINE.SE_ID.CANCEL, (args) =>
						{
							Cache.kvsUser.musicBreakData.Reset();
							AppMgrs.scene.Next(APP_DEFINE.START.PAGE, APP_DEFINE.START.PANEL, true);
						});
						break;
					default:
						{
							dialog.SetMessage(MST_MESSAGE.TITLE.CONFILM_BREAKED_RESULT_DISP);
							dialog.SetDecideButton(MST_MESSAGE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (args) =>
							{
								AppMgrs.scene.Next(new LiveDisplayOption(), new LiveResultPanelDisplayOption(), true);
							});
							dialog.SetCancelButton(MST_MESSAGE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL, (args) =>
							{
								Cache.kvsUser.musicBreakData.Reset();
								//イベントのお知らせフラグチェック
								CheckSpEventOpen();
								AppMgrs.scene.Next(APP_DEFINE.START.PAGE, APP_DEFINE.START.PANEL, true);
							});
							break;
						}
					}
				}
				else
				{
					//ここにAndroid対応
					if ( !Cache.kvsUser.isCleanPurchaseLog )
					{
						AppDebug.Log("------------------needCheckPurchaseLog-----------------");
						AppDataDump.DumpData(Cache.kvsUser.purchaseLog, null, AppDebug.LogType.Devlop);

						///確認画面
						DialogManager.Show<ButtonStandardDialogController>()
									 .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
									 .SetMessage(MST_MESSAGE.SHOP.SHOP_CHECK_PURCHASE_TEXT_ANDROID)
									 .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE
														, (args) => { StartCoroutine(CheckPurchase(true)); });
					}
					else
					{
						MoveFirstPage();
					}
				}
			}
		}
	}


	IEnumerator CheckPurchase( bool isOpenCheck )
	{
		// The purchase cache is initialised and one frame passes before InitPurchaseBase. Each of
		// its three callbacks leads to MoveFirstPage, directly or after a dialog; only the first
		// or second callback differs by isOpenCheck.
		Cache.purchase.SetInit();
		yield return null;

		if( isOpenCheck )
		{
			//未送付チェック
			AppMgrs.purchase.InitPurchaseBase(CheckEndNoReceipt, MoveFirstPage, MoveFirstPage, true);
		}
		else
		{
			AppDebug.Log("CheckPurchase");

			AppMgrs.purchase.InitPurchaseBase(MoveFirstPage, CheckEndSendSecretReceipt, MoveFirstPage, false);
		}
	}

	private void CheckEndNoReceipt()
	{

		///確認画面
		DialogManager.Show<ButtonStandardDialogController>()
					 .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
					 .SetMessage(MST_MESSAGE.SHOP.SHOP_CHECK_NORECEIPT_TEXT)
					 .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE
										, (args) => { MoveFirstPage(); });
	}

	private void CheckEndSendSecretReceipt()
	{
		///確認画面
		DialogManager.Show<ButtonStandardDialogController>()
					 .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE)
					 .SetMessage(MST_MESSAGE.SHOP.SHOP_RETRY_PURCHASE_COMMIT)
					 .SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, ( args ) =>
						 {
							 MoveFirstPage();
						 });
	}

	private void MoveFirstPage()
	{
		//イベントのお知らせフラグチェック
		CheckSpEventOpen();

		// どこかしらのスタートページ
		AppMgrs.scene.Next(APP_DEFINE.START.PAGE, APP_DEFINE.START.PANEL, true);

	}

	/// <summary>
	/// お問い合わせボタンの押下
	/// </summary>
	public void OnContactUs()
	{
		// A URL is set only when MasterSqlite is enabled; otherwise the empty URL leads to the
		// not-connected modal.
		DialogManager.Show<ButtonStandardDialogController>()
							 .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
							 .SetMessage(MESSAGE_DEFINE.HELP.HELP_CONTACT_MESSAGE)
							 .SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, (args) =>
							 {
								 // URLの取得
								 string url = string.Empty;
								 //NG:Connect
								 if (MasterSqlite.Instance.IsEnable)
								 {
									 url = MST_MESSAGE.USER_TERM.INQUIRY_ANDROID_URL;
								 }

								 //NG:Connect
								 if (string.IsNullOrEmpty(url))
								 {
									 ShowNotConnectModal();
								 }
								 else
								 {
									 Application.OpenURL(url);
								 }
							 })
							.SetCancelButton(MESSAGE_DEFINE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL);

		return;
	}

	private void ShowNotConnectModal()
	{
		DialogManager.Show<MessageDialogController>()
							 .SetMessage(MESSAGE_DEFINE.ACCESS.ERROR_MODAL_MESSAGE);
	}

	// モデル引継ぎ画面の表示
	public void OnModelChange()
	{
		ModelChangeImpl();
	}

	private void ModelChangeImpl()
	{
		// DB情報更新フラグが立っていたら
		//「DBが存在」
		if (MasterSqlite.Instance.Exists)
		{
			// DBの情報更新通知があるかどうかで、確認画面表示
			OpenModelChangeModal();

		}
		else
		{
			DbAccess dbAccess = new DbAccess
				(
					MasterSqlite.Instance
					, new System.Action(() =>
					{
						OpenModelChangeModal();
					})
					, new System.Action<Access>(( access ) =>
					{
					})
				);
			Cache.isDbDownloadStart = true;
			AppMgrs.access.AccessSet(dbAccess);
		}
	}

	private void OpenModelChangeModal()
	{
		// Setting the flag makes a later tap skip the model-change dialog in
		// ShowModelChangeDialog.
		isModelChangeModalFlg = true;
		DialogManager.Show<ModelChangeMenuController>();
	}


	/// <summary>
	/// データ修復ボタンが押された
	/// </summary>
	public void OnDateRepir()
	{
		DialogManager.Show<DateRepirDialogController>()
				.SetMessage(MESSAGE_DEFINE.TITLE.DATE_REPIR)
				.SetDecideButton(MESSAGE_DEFINE.BUTTON.DATE_REPIR, APP_DEFINE.SE_ID.DONE, (args) =>
                {
                    // Confirming starts the cache-clear coroutine with false; Close passes no
                    // callback.
                    StartCoroutine(AppMgrs.scene.cacheFileMgr.CacheClearCoroutine(false));
				})
                .SetCancelButton(MESSAGE_DEFINE.BUTTON.CLOSE, APP_DEFINE.SE_ID.CANCEL);        
    }


	/// <summary>
	/// スペシャルイベントが開催されているかチェックし、
	/// ならお知らせフラグをセットする
	/// </summary>
	private void CheckSpEventOpen() 
	{
		var jumpPanelData = MST_CONFING.TOP_JUMP_PANEL_DATA;
		// Without jump data no event is checked and nothing opens.
		if( jumpPanelData == null )
		{
			return;
		}

		int revision = (int)jumpPanelData["revision"];
		bool isNotLooked = Cache.kvsUser.IsNotLookedSpEvent(revision);
		// The event page opens automatically only when this revision is not yet recorded as
		// looked.
		if( isNotLooked )
		{
			OnSpecialEventButton();
		}

	}

	/// <summary>
	/// スペシャルイベントボタンが押された
	/// </summary>
	public void OnSpecialEventButton()
	{
		AppMgrs.audio.PlaySe( APP_DEFINE.SE_ID.DONE );

		var jumpPanelData = MST_CONFING.TOP_JUMP_PANEL_DATA;
		if( jumpPanelData == null )
		{
			return;
		}

		var pageType = APP_DEFINE.PAGE_ID.NONE;
		var panelType = APP_DEFINE.PANEL_ID.NONE;
		string panelParam = string.Empty;
		// page_id and panel_id are stored as integers and turned into enums; panel_params is
		// optional and stays empty when absent.
		pageType = (APP_DEFINE.PAGE_ID)System.Enum.ToObject(typeof(APP_DEFINE.PAGE_ID),(int)jumpPanelData["page_id"]);
		panelType = (APP_DEFINE.PANEL_ID)System.Enum.ToObject(typeof(APP_DEFINE.PANEL_ID),(int)jumpPanelData["panel_id"]);
		int revision = (int)jumpPanelData["revision"];
		if( jumpPanelData.ContainsKey("panel_params") )
		{
			panelParam = (string)jumpPanelData["panel_params"];
		}

		// PageIDをNONEからすり抜けているなら、そのまま送り出す
		if (pageType != APP_DEFINE.PAGE_ID.NONE && panelType != APP_DEFINE.PANEL_ID.NONE)
		{
			// The revision is kept only when a jump actually happens, so ViewActionWillDisappear
			// marks just that revision as looked.
			spEventRevision = revision;
			AppMgrs.scene.Next(pageType, null, panelType, panelParam, true);
		}
	}


	/// <summary>
	/// ローカライズブランチ用
	/// </summary>
	private void TapStartForLocalize()
	{
		// Unlike TapStart, it calls ScreenInit first, does not consult IsProcess, and shows the
		// model-change step before the terms.
		AppMgrs.scene.ScreenInit();

		if (!APP_DEFINE.ACCESS.isLogined)
		{
			LoginManager.instance.LoginStart
			(
				() => { ShowModelChangeDialogForLocalize(); }
				, (isBan) =>
				{
					this.isBan = isBan;
					UtilComponent.SetActive(objLoginSccessItem, !this.isBan);
				}
				, false
			);
		}
		else
		{
			ShowModelChangeDialogForLocalize();
		}
	}

	/// <summary>
	/// ローカライズブランチ用
	/// </summary>
	private void ShowModelChangeDialogForLocalize()
	{
		// Same guard as in ShowModelChangeDialog, except that the next step is ConfirmTerms.
		bool buttonPressed = false;

		// 前のプレイ時のモデル変更を確認（カレントの問題なので保存しない）
		if (!isModelChangeModalFlg)
		{
			isModelChangeModalFlg = true;

			//再ログイン：モデル変更(Again): change terminal
			DialogManager.Show<ModelChangeMenuController>()
					 .SetCancelButton(MST_MESSAGE.BUTTON.OK, APP_DEFINE.SE_ID.CANCEL, ( args ) =>
					 {
						 if (!buttonPressed)
						 {
							 buttonPressed = true;
							 ConfirmTerms();
						 }
					 });
		}
		else
		{
			ConfirmTerms();
		}
	}

	/// <summary>
	/// ローカライズブランチ用
	/// </summary>
	private void ConfirmTerms()
	{
		// Only players without a nickname see the scrolling terms; agreeing leads to the voice
		// check, and disagreeing ends the flow.
		if (string.IsNullOrEmpty(Cache.user.param.nickname))
		{
			DialogManager.Show<ScrollTextDialogController>()
			             .SetData(ScrollTextDialogController.DisplayType.Type1)
			             .SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO)
			             .SetMessage(MST_MESSAGE.USER_TERM.USER_TERMS_ANDROID_TEXT)
			             .SetDecideButton(MST_MESSAGE.USER_TERM.AGREEMENT, APP_DEFINE.SE_ID.DONE, (args) =>
				             {
					             CheckVoiceDownLoad();
				             }
			             )
			             .SetCancelButton(MST_MESSAGE.USER_TERM.DISAGREE, APP_DEFINE.SE_ID.CANCEL);
		}
		else
		{
			MoveNextPanel();
		}
	}
}
