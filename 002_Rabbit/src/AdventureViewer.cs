using UnityEngine;
using System;

/// <summary>
/// アドベンチャービューワ: シナリオを読み込み、1行ずつ（コマンド・キャラ・メッセージ・ボイス）再生する.
/// State flow per row: WAIT --tap/auto/skip--> NEXT --NextSequence--> PROCESSING --> PROCES_AFTER
/// --(commands and UI done)--> WAIT. After the last row: PRE_END --> END, which calls the end
/// callback once.
/// </summary>
public class AdventureViewer : AdvVariableLayer
{
	/// <summary>オートで次に進むまでの待ち時間（秒）</summary>
	protected const float AUTO_WAIT_SECONDS = 1.5f;
	/// <summary>スキップで次に進む間隔（秒）</summary>
	protected const float SKIP_WAIT_SECONDS = 0.1f;

	/// <summary>
	/// シナリオを読み込み、必要なリソースを rd に積む. 積み終わると prepedCallback を呼ぶ.
	/// 再生は StartAdventure から.
	/// </summary>
	public void Init(int sceneId, ResourceDownLoad rd, Action endCallback, Action prepedCallback)
	{
		callback = endCallback;
		advFileMgr.LoadScenarioData(sceneId, () =>
		{
			LoadScenarioSuccess(sceneId, rd, prepedCallback);
		});
	}

	/// <summary>
	/// リソースを自前でダウンロードし、終わったら再生を始める.
	/// </summary>
	public void Init(int sceneId, Action endCallback)
	{
		ResourceDownLoad rd = new ResourceDownLoad((_) => { StartAdventure(); });
		Init(sceneId, rd, endCallback, () =>
		{
			AppMgrs.access.AccessKeeperSet(rd, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
		});
	}

	/// <summary>
	/// シナリオ読み込み完了
	/// </summary>
	protected virtual void LoadScenarioSuccess(int sceneId, ResourceDownLoad rd, Action cb)
	{
		advInfoMgr = new AdvInfoManeger(sceneId);

		// Without scene data the error is raised and Init is skipped, so the viewer does not
		// start.
		if (this.advInfoMgr.sceneDataDic == null)
		{
			new AppException(APP_DEFINE.ERROR.FE31103);
			return;
		}

		Init(rd, cb);
	}

	/// <summary>
	/// 管理クラスを結び、リソースを積む
	/// </summary>
	protected void Init(ResourceDownLoad rd, Action cb)
	{
		advFileMgr.Init(advInfoMgr, rd);
		adventureUi.UpdateInfomanager(advInfoMgr, advMenuButton);
		advComandMgr.Init(advInfoMgr, adventureUi, advMenuButton, TapSccreen);

		isInit = true;
		isFinish = false;
		isEnd = false;

		if (cb != null)
		{
			cb();
		}
	}

	/// <summary>
	/// アドベンチャー開始: ファイルを登録し、タイトルを表示する. タイトルを閉じるタップで最初の行が始まる.
	/// </summary>
	public void StartAdventure()
	{
		if (!isInit)
		{
			return;
		}

		// 再生中は画面を消灯させない（終了時に AdvUtil がシステム設定に戻す）. -1 is Unity's
		// SleepTimeout.NeverSleep.
		UnityEngine.Screen.sleepTimeout = -1;

		advFileMgr.RegisterFile();

		UtilComponent.SetActive(mainlViewr, false);
		advTitleView.ViewPrepStoryTitle(advInfoMgr.sceneId);
	}

	/// <summary>
	/// 画面タップ: 文字送り中なら全文を出し、待機中なら次の行へ進める.
	/// </summary>
	public void TapSccreen()
	{
		if (!isInit || isFinish)
		{
			return;
		}

		if (advInfoMgr.sequenceState != ADVENTURE_DEFINE.STATE.WAIT || isProcess)
		{
			return;
		}

		if (advInfoMgr.isTypeWrite)
		{
			FinishTypeWrite();
			return;
		}

		advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.NEXT;
	}

	protected virtual void Update()
	{
		if (!isInit || isFinish)
		{
			return;
		}

		switch (advInfoMgr.sequenceState)
		{
			// 入力待ち
			case ADVENTURE_DEFINE.STATE.WAIT:
				UpdateWait();
				break;

			// 次の行を再生
			case ADVENTURE_DEFINE.STATE.NEXT:
				// A parallel row lets the next one start while its own command still runs.
				if (!isParallel && isProcess)
				{
					break;
				}
				isParallel = false;
				NextSequence();
				break;

			case ADVENTURE_DEFINE.STATE.PROCESSING:
				break;

			// コマンド・表示の完了待ち
			case ADVENTURE_DEFINE.STATE.PROCES_AFTER:
				if (isProcess)
				{
					break;
				}
				SetWait();
				break;

			case ADVENTURE_DEFINE.STATE.PRE_END:
				if (isProcess)
				{
					break;
				}
				advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.END;
				break;

			case ADVENTURE_DEFINE.STATE.END:
				EndAdventure();
				break;
		}
	}

	/// <summary>
	/// 待機に入る. オートの計測はここから.
	/// </summary>
	protected void SetWait()
	{
		advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.WAIT;
		timeMeasurement.Reset(ADVENTURE_DEFINE.TIMER_KEY_AUTO);
		timeMeasurement.Reset(ADVENTURE_DEFINE.TIMER_KEY_SKIP);
		isTimer = true;
	}

	/// <summary>
	/// 待機中: 演出待ちの行は演出が終われば進む. スキップ・オートはタップの代わりに進める.
	/// </summary>
	protected void UpdateWait()
	{
		if (isProcess)
		{
			return;
		}

		// The first row waits for the tap that closes the title (and a retried end for a tap).
		if (tmpCurrentSceneData == null)
		{
			return;
		}

		if (!isTimer)
		{
			SetWait();
		}

		if (tmpCurrentSceneData.inputWaitState != ADVENTURE_DEFINE.INPUT_WAIT_STATE.DEFAULT)
		{
			advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.NEXT;
			return;
		}

		if (advMenuButton.menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP])
		{
			FinishTypeWrite();
			if (timeMeasurement.CheckTime(ADVENTURE_DEFINE.TIMER_KEY_SKIP) > SKIP_WAIT_SECONDS)
			{
				advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.NEXT;
			}
			return;
		}

		if (advMenuButton.menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.AUTO])
		{
			// The wait is counted from when the text is fully shown and the voice has ended.
			bool isVoicePlaying = advInfoMgr.isMessage
				&& advInfoMgr.latestMessage.voiceState == ADVENTURE_DEFINE.VOICE_STATE.PLAY;
			if (advInfoMgr.isTypeWrite || isVoicePlaying || AppMgrs.audio.GetSource<AppAudioSourceBase>(AUDIO_TYPE.VOICE).IsPlaying)
			{
				timeMeasurement.Reset(ADVENTURE_DEFINE.TIMER_KEY_AUTO);
				return;
			}
			if (timeMeasurement.CheckTime(ADVENTURE_DEFINE.TIMER_KEY_AUTO) > AUTO_WAIT_SECONDS)
			{
				advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.NEXT;
			}
		}
	}

	/// <summary>
	/// 現在の行を再生し、次の行へ進める.
	/// </summary>
	protected void NextSequence()
	{
		isTimer = false;

		if (advInfoMgr.isEndSequence)
		{
			advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.PRE_END;
			return;
		}

		advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.PROCESSING;
		MstSceneData mScene = advInfoMgr.currentMstScene;
		tmpCurrentSceneData = mScene;

		// コマンド
		advComandMgr.Run();

		if (advComandMgr.cmdInfo.isSDPlay)
		{
			// SD演出中のメッセージ行は SD ビューワが表示する
			if (sdAdventureViewer == null && advComandMgr.trSdParent.childCount > 0)
			{
				sdAdventureViewer = advComandMgr.trSdParent.GetChild(0).GetComponent<SDAdventureViewer>();
			}
			if (sdAdventureViewer != null && string.IsNullOrEmpty(mScene.commandName))
			{
				sdAdventureViewer.NextSequence();
			}
		}
		else
		{
			sdAdventureViewer = null;
			// キャラ・メッセージ
			adventureUi.SetActorChara(mScene);
			adventureUi.SetMessage(mScene);
		}

		// ボイス
		PlayVoice();

		// 次の行へ
		advInfoMgr.UpdateSceneInfo();

		// A command may have put the sequence into WAIT itself (movie, ending, SD); it then waits
		// there until the command is done.
		if (advInfoMgr.sequenceState != ADVENTURE_DEFINE.STATE.PROCESSING)
		{
			return;
		}

		if (mScene.inputWaitState == ADVENTURE_DEFINE.INPUT_WAIT_STATE.PARALLEL)
		{
			isParallel = true;
			advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.NEXT;
			return;
		}

		advInfoMgr.sequenceState = ADVENTURE_DEFINE.STATE.PROCES_AFTER;
	}

	/// <summary>
	/// 終了後の通信が失敗した: 終了処理をやり直せるようにする. The sequence is already past its last
	/// row, so the next tap ends the story again.
	/// </summary>
	public void StoryEndErrorAction()
	{
		isEnd = false;
		isFinish = false;
		// Only a tap ends it again, whatever the last row's input wait.
		tmpCurrentSceneData = null;
		SetWait();
	}

	/// <summary>
	/// 文字送りを終えて全文を表示する
	/// </summary>
	protected void FinishTypeWrite()
	{
		if (!advInfoMgr.isMessage)
		{
			return;
		}
		advInfoMgr.latestMessage.typeWriterNormal.Finish();
		advInfoMgr.latestMessage.typeWriterLoud.Finish();
	}

	// 音声再生
	protected virtual void PlayVoice()
	{
		// No voices while skipping, when voices are off, when the story has no voice, or when a
		// scene has no voice name.
		if (advMenuButton.menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP])
		{
			return;
		}

		if (Cache.kvsOption.isAdventurePlayVoice == false)
		{
			return;
		}

		if (Cache.storySelectData.mStory.isVoice && string.IsNullOrEmpty(advInfoMgr.currentMstScene.voiceName) == false)
		{
			AppMgrs.audio.PlayVoice(advInfoMgr.currentMstScene.voiceName, () =>
			{
				// 音声終了時は喋ってないことが確定なので確認せず喋ってない方のエフェクトにする
				adventureUi.ActorFaceAinmCheck(tmpCurrentSceneData, false);
			});
			adventureUi.ActorFaceAinmCheck(tmpCurrentSceneData, false);
		}
	}

	/// <summary>
	/// ストーリー終了: 一度だけ終了コールバックを呼ぶ. 無ければストーリー選択へ戻る.
	/// </summary>
	protected virtual void EndAdventure()
	{
		if (isEnd)
		{
			return;
		}
		isEnd = true;
		isFinish = true;

		advComandMgr.Stop();
		AppMgrs.audio.StopVoice();
		advMenuButton.OnStoryClear();

		if (callback != null)
		{
			AdvUtil.EndAdventureView(callback);
		}
		else
		{
			AdvUtil.EndAdventureView();
		}
	}
}
