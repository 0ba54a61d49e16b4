/*
 * Plays one or more movie files inside a dialog, downloading them first after a size and storage
 * warning if any file is not already cached. Setup comes from SetData and the two Set…Action
 * methods. On appearing, the dialog checks the cache and either calls FinishedDownload directly or
 * shows the warning, whose download path also ends in FinishedDownload. That method prepares and
 * plays the movie, fades the mask out and waits for the end. EndMovie then fades the mask back in,
 * and Exit restores the BGM and runs the end action. Taps, the decide button and the back key all
 * lead to the skip confirmation.
 */
using CriMana;
using DG.Tweening;
using System;
using System.Collections;
using System.Linq;
using UnityEngine;
using UniRx;

public class MoviePlayDialog : BaseDialogController
{
	[SerializeField] private CriManaMovieController movieController;
	[SerializeField] private UITexture movieFadeMask;
	[SerializeField] private LayerMask layerMask;

	private string[] usmFileNames;
	private string downloadWarningDialogMessage;
	private string skipMessage;
	private bool canSkip;
	private bool stopPanelBGM;
	private Color fadeMaskColor;

	private int layerNumber;
	private string bgmName;

	private Action cancelDownloadAction;
	private Action endMovieAction;

	private bool isShowBanner;

	private float fadeOutTime;

	public override string Path
	{
		get { return "Prefabs/Dialog/PV/MoviePlayDialog"; }
	}

	public override DialogController SetData(params object[] args)
	{
		// Argument 0 is a comma-separated list of file names: "a,b" plays a and then b. The
		// arguments that follow are the warning format, the skip text, canSkip, stopPanelBGM, the
		// mask colour and the fade-out time.
		usmFileNames = GetArgs<string>(0, args).Split(',');
		//ダウンロード警告ダイアログメッセージに含める情報：メッセージ文字列
		downloadWarningDialogMessage = GetArgs<string>(1, args);
		skipMessage = GetArgs<string>(2, args);
		canSkip = GetArgs<bool>(3, args);
		stopPanelBGM = GetArgs<bool>(4, args);
		fadeMaskColor = GetArgs<Color>(5, args);
		fadeOutTime = GetArgs<float>(6, args);
		// The banner warning is used only when the raw argument string compares equal to the
		// configured PV file-name list.
		isShowBanner = MST_CONFING.PV_FILE_NAMES.CompareTo(GetArgs<string>(0, args)) == 0;

		if (!canSkip)
		{
			// Without skipping, a tap on the decide button does nothing, so its sound is silenced.
			decideButton.seId = APP_DEFINE.SE_ID.NONE;
		}

		return this;
	}

	/// <summary>ダウンロードキャンセル時のアクション設定</summary>
	public MoviePlayDialog SetCancelDownloadAction(Action action)
	{
		cancelDownloadAction = action;
		return this;
	}

	/// <summary>動画再生終了時のアクション設定</summary>
	public MoviePlayDialog SetEndMovieAction(Action action)
	{
		endMovieAction = action;
		return this;
	}

	protected override void ViewActionPrep()
	{
		// Hides the shared dialog shadow while the movie runs; EndMovie turns it back on.
		DialogManager.DisplayShadow(false);
		ViewPreped();
	}

	protected override void ViewActionWillApper()
	{
		ViewDidApper();

		// Turns the mask bit into a layer index, for example 256 gives layer 8; with several bits
		// set, the highest one wins. Every dialog spawned below is moved to this layer.
		layerNumber = (int)Mathf.Log(layerMask.value, 2f);
		this.gameObject.SetLayer(layerNumber);

		//一旦決定ボタンを使用不可状態にする
		decideButton.enabled = false;

		//ダウンロード済みならそのまま再生
		bool isHasAllLatestFile = usmFileNames.
											Select(e => APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM] + e).
											All(e => FileManager.Instance.HasLatestFile(APP_DEFINE.FILE.TEMP_PATH, e));
		if (isHasAllLatestFile)
		{
			FinishedDownload();
		}
		// 未ダウンロードなら警告ダイアログを生成
		else
		{
			// Formatted with thousands separators, for example 12345 becomes "12,345", and used in
			// both the warning and the capacity-over message.
			int capacity = Rabbit.Utils.Storage.LocalStorage.GetCapacity();
			string checkCapacity = capacity.ToString("#,0");

			DialogController dialog;
			if (isShowBanner)
			{
                dialog = DialogManager.Show<Rabbit.PV.PVDownloadWarningDialog>(false);
            }
			else
			{
				dialog = DialogManager.Show<ButtonStandardDialogController>(false);
			}

			decimal totalFileSize = 0;
			usmFileNames.Foreach(fileName =>
			{
				totalFileSize += Cache.resource.GetResourceFileOne(APP_DEFINE.FILE.RESOURCE_DIRS[APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM] + fileName).fileSize;
			});
			// Divides the summed file sizes by 1024 twice and rounds up, for example 1,572,864
			// gives 2. The same rounded value feeds the message and the HasCapacity check.
			totalFileSize = Math.Ceiling((totalFileSize / 1024) / 1024);

			//フォーマットメッセージを取得して合成始める
			dialog.SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO).
					SetMessage(string.Format(downloadWarningDialogMessage, totalFileSize, checkCapacity), 0).	//動画ダウンロードは1つ
					SetSize(DialogController.Size.MEDIUM).
					//決定時はダウンロードしてから再生する
					SetDecideButton(MST_MESSAGE.BUTTON.DOWNLOAD, APP_DEFINE.SE_ID.DONE, _ =>
					{
						// The download starts only when storage can hold the rounded size;
						// otherwise a one-button notice appears and closing it cancels as if the
						// user had refused.
						if (Rabbit.Utils.Storage.LocalStorage.HasCapacity((int)totalFileSize))
						{
							//ダウンロードして再生
							ResourceDownLoad downloadActions = new ResourceDownLoad(__ => FinishedDownload());
							usmFileNames.Foreach(downloadActions.AddUsm);

							//ロード中はAn-baraに可視化されないように
							this.gameObject.SafeActive(false);
							AppMgrs.access.AccessKeeperSet(downloadActions, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
						}
						else
						{
							DialogController dialog_capacity = DialogManager.Show<ButtonStandardDialogController>(false).
								SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.ONE).
								SetSize(DialogController.Size.SMALL).
								SetMessage(string.Format(MST_MESSAGE.CAPACITY_OVER_MESSAGE, checkCapacity), 0).
								SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, ___ =>
								{
									//閉じてキャンセル処理を呼んで終了。
									CanceledDownload();
								}, 0);

							//DialogManager.Show時のlayerの構成には依存しない
							dialog_capacity.gameObject.SetLayer(layerNumber);
						}
					}, 0).
					//キャンセル時の処理
					SetCancelButton(MST_MESSAGE.BUTTON.CANCEL, APP_DEFINE.SE_ID.CANCEL, _ =>
					{
						CanceledDownload();
					}, 0);

			//DialogManager.Show時のlayerの構成には依存しない
			dialog.gameObject.SetLayer(layerNumber);
		}
	}

	protected override void ViewActionDidApper()
	{
		base.ViewActionDidApper();

		// The mask starts at the caller's colour and covers the movie until playback fades it out.
		movieFadeMask.color = fadeMaskColor;

		if (stopPanelBGM)
		{
			// Remembers the playing cue so that CanceledDownload or Exit can restart the same BGM.
			bgmName = AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM).CurrentCueName;

			AppMgrs.audio.StopVoice();
			AppMgrs.audio.StopBgm();
		}
	}

	/// <summary>ダウンロードキャンセル時の処理</summary>
	private void CanceledDownload()
	{
		if (cancelDownloadAction != null)
		{
			cancelDownloadAction();
		}
		//止めてた時だけその曲を再生し直す。BGMが止まっていない場合=>アニメ動画など全体へ影響を持った場合
		if (stopPanelBGM)
		{
			AppMgrs.audio.PlayBgm(bgmName);
		}
		Hide();
	}

	private void FinishedDownload()
	{
		// On the download path the object was deactivated, so it must be active again before
		// coroutines and tweens run on it.
		this.gameObject.SafeActive(true);

		// Runs LoadMovieCoroutine as an observable; AddTo disposes it when this component is
		// destroyed, which makes the coroutine skip OnNext. Only a successful prepare reaches
		// Subscribe, which starts play, re-enables skipping, fades the mask to transparent over 2
		// seconds and begins waiting for the end.
		UniRx.Observable
			.FromMicroCoroutine<Unit>(LoadMovieCoroutine)
			.Subscribe(_ =>
			{
				movieController.Play();
				this.decideButton.enabled = true;

				DOTween.Sequence().Append(DOTween.ToAlpha(() => movieFadeMask.color, color => movieFadeMask.color = color, 0, 2.0f)).Play();

				StartCoroutine(WaitMovieEndCoroutine());
			}).
			AddTo(this);
	}

	private IEnumerator LoadMovieCoroutine(UniRx.IObserver<Unit> observer, UniRx.CancellationToken cancellationToken)
	{
		// Queues every file on one player in Append mode, in the order given.
		usmFileNames
			.Select(e => APP_DEFINE.FILE.GetTempPath(APP_DEFINE.FILE.RESOURCE_TYPE.CRI_USM, e))
			.Foreach(e => movieController.player.SetFile(null, e, CriMana.Player.SetMode.Append));

		movieController.player.Prepare();

		// Polls once per frame until Ready. If preparation ends in an error status, playback never
		// starts and the dialog is closed through the normal end step.
		while (movieController.player.status != CriMana.Player.Status.Ready)
		{
			if (movieController.player.status == CriMana.Player.Status.Error)
			{
				if (!cancellationToken.IsCancellationRequested)
				{
					EndMovie();
				}
				observer.OnCompleted();
				yield break;
			}
			yield return null;
		}
		// After a cancel the coroutine only completes, so playback is never started on a destroyed
		// dialog.
		if (!cancellationToken.IsCancellationRequested)
		{
			observer.OnNext(Unit.Default);
		}
		observer.OnCompleted();
	}

	/// <summary>動画再生完了を待つ</summary>
	private IEnumerator WaitMovieEndCoroutine()
	{
		while (movieController.player.status != CriMana.Player.Status.PlayEnd)
		{
			yield return null;
		}

		EndMovie();
	}

	/// <summary>動画再生終了</summary>
	private void EndMovie()
	{
		//movieControllerのplayerを止める処理
		DialogManager.DisplayShadow(true);
		movieController.player.Pause(true);

		// Stops the end-wait coroutine so EndMovie cannot run a second time when PlayEnd is
		// reached after a skip.
		StopAllCoroutines();

		// Fades the mask back to opaque; Exit runs from OnKill, which fires when the finished
		// sequence is killed.
		DOTween.Sequence().Append(DOTween.ToAlpha(() => movieFadeMask.color, color => movieFadeMask.color = color, 1, fadeOutTime)).OnKill(Exit).Play();
	}

	/// <summary>Dialog離脱処理</summary>
	private void Exit()
	{
		if (stopPanelBGM)
		{
			AppMgrs.audio.PlayBgm(bgmName);
		}

		if (endMovieAction != null)
		{
			endMovieAction();
		}
		else
		{
			// With no end action set, every open dialog is closed instead.
			DialogManager.HideAll();
		}
	}

	public void OnTapScreen()
	{
		if (!canSkip) { return; }
		DialogController confirmDialog;

		//動画が終わってたらタップしても一切反応はしない
		if (movieController.player.status == CriMana.Player.Status.PlayEnd) { return; }

		// Pauses the movie and blocks the decide button while the confirmation is open. Yes ends
		// the movie, and No resumes it and restores the button.
		movieController.player.Pause(true);

		this.decideButton.enabled = false;

		confirmDialog = DialogManager.Show<ButtonStandardDialogController>(false).
									SetButtonType(APP_DEFINE.MODAL.BUTTON_TYPE.TWO).
									SetSize(DialogController.Size.SMALL).
									SetMessage(skipMessage, 0).
									SetDecideButton(MESSAGE_DEFINE.BUTTON.YES, APP_DEFINE.SE_ID.DONE, _ =>
									{
										EndMovie();
									}).
									SetCancelButton(MESSAGE_DEFINE.BUTTON.NO, APP_DEFINE.SE_ID.CANCEL, _ =>
									{
										movieController.player.Pause(false);
										this.decideButton.enabled = true;
									});

		//DialogManager.Show時のlayerの構成には依存しない
		confirmDialog.gameObject.SetLayer(layerNumber);
	}

	public override void OnDecideButton()
	{
		OnTapScreen();
	}

	public override void OnAndroidBackButton()
	{
		OnDecideButton();
	}
}
