/*
 * Lists the stage effects of a loop event and replays one on tap. Preparation loads a view for
 * each effect entry of the event under prefabRoot. Tapping an unlocked entry loads its prefab from
 * the event's asset bundle and shows it as a story dialog when story scene data exists, otherwise
 * as a plain event animation dialog. Tapping a locked entry shows a message naming the round and
 * stage needed.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Loopイベント(一章)演出表示モーダル
/// </summary>
public class LoopEventShowStageEffectDialog : BaseDialogController
{
	[SerializeField]
	[DisplayName("演出表示親")]
	private Transform prefabRoot;

	/// <summary>Loopのデータを入れておくキャッシュ</summary>
	private UserLoopEventData userLoopData;

	/// <summary>初期化処理</summary>
	/// <param name="args">引数</param>
	public override DialogController SetData(params object[] args)
	{
		this.userLoopData = this.GetArgs<UserLoopEventData>(0, args);
		return this;
	}

	/// <summary>準備処理.</summary>
	protected override void ViewActionPrep()
	{
		// 一章演出モーダルのタイトル設定
		UtilComponent.SetLabel(this.lblTitle, MST_MESSAGE.LOOP_EVENT.STAGE_EFFECT_TITLE);

		// 演出データ表示
		List<MstEventLoopEffectData> mstLoopEffectList = Cache.mst.eventLoopEffectData[this.userLoopData.ApiData.EventId];

		for (int i = 0; i < mstLoopEffectList.Count; i++)
		{
			MstEventLoopEffectData effectData = mstLoopEffectList[i];
			LoopEventEffectDataView view = PrefabBehaviour.Load<LoopEventEffectDataView>(PREFAB_PATH.PARTS.EVENT.LOOP_EVENT_EFFECT_DATA_VIEW, this.prefabRoot);

			// 演出解放状態の取得
			bool isUnlock = effectData.Round < this.userLoopData.ApiData.Round ||
								effectData.Round == this.userLoopData.ApiData.Round && effectData.StageNumber < this.userLoopData.ApiData.NextStageNumber;

			// 演出選択ボタンイベント設定
			view.Init(i + 1, effectData, isUnlock, () =>
			{
				// Taps are ignored while another effect is being handled. The process count taken
				// below is released in the decide action of whichever dialog is shown.
				if (this.isProcess)
				{
					return;
				}

				this.ProcessIncrement();

				// ストーリーデータの拾得
				if (isUnlock)
				{
					string bundlePath = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.BUNDLE_EVENT_DIALOG, this.userLoopData.ApiData.EventId);
					string prefabName = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.PREFAB_EVENT_LOOP_STAGE_EFFECT_MODAL, effectData.AssetBundleId);

					// アセットバンドルからアニメーターイベントを行うプレハブの取得
					AppMgrs.assettBndle.LoadPrefab(bundlePath, prefabName, (prefab) =>
					{
						// Remembers the playing BGM only when the effect brings its own, so
						// closing the dialog can restore it. With no BgmName, preBgm stays empty
						// and nothing is replayed.
						string preBgm = string.Empty;
						if (!string.IsNullOrEmpty(effectData.BgmName))
						{
							preBgm = AppMgrs.audio.GetSource<AppCriAtomSource>(AUDIO_TYPE.BGM).CurrentCueName;
							AppMgrs.audio.PlayBgm(effectData.BgmName);
						}

						var eventStorySceneDictionary = Cache.mst.GetEventStoryScene(effectData.EventId, effectData.AssetBundleId);
						if (eventStorySceneDictionary != null)
						{
							DialogManager.Show<LoopEventStageEffectDialog>(prefab.gameObject, false)
								.SetData(eventStorySceneDictionary)
								.SetDecideAction((args2) =>
								{
									if (!string.IsNullOrEmpty(preBgm))
									{
										AppMgrs.audio.PlayBgm(preBgm);
									}
									if (this.isProcess)
									{
										this.ProcessDecrement();
									}

								});
						}
						else
						{
							DialogManager.Show<EventAnimDialogController>(prefab.gameObject, false)
								.SetDecideAction((args2) =>
								{
									if (!string.IsNullOrEmpty(preBgm))
									{
										AppMgrs.audio.PlayBgm(preBgm);
									}
									if (this.isProcess)
									{
										this.ProcessDecrement();
									}

								});							
						}
					}, true, APP_DEFINE.ACCESS.LOADER_TYPE.ClearWall, null);
				}
				else
				{
					DialogManager.Show<MessageDialogController>(false)
						.SetMessage(string.Format(MST_MESSAGE.LOOP_EVENT.STAGE_EFFECT_LOCK_MESSAGE, effectData.Round, effectData.StageNumber), 0)
						.SetDecideButton(MESSAGE_DEFINE.BUTTON.DONE, APP_DEFINE.SE_ID.DONE, (args2) =>
						{
							if (this.isProcess)
							{
								this.ProcessDecrement();
							}
						}, 0);
				}
			});
			view.ViewWillApper();
		}

		// 準備処理の中でDataViewList.Init()を行わなかったので、その前に実行される準備作業は自分でConfigureする
		base.ViewActionPrep();
	}
}
