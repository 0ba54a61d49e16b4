/*
 * Shows a run-game result chosen by the integer type option: 1 is game over, and 2 and 3 are
 * endings A and B. Start hides every result and the glow effect, shows the matching result, then
 * runs preparation. OnTapNext marks the result as seen and, for game over, opens a modal offering
 * the run-game title or home. For an ending, it plays ending music and shows the glow effect.
 * OnTapImage offers the same two choices once an ending's effect is not playing, and OnAnimBtn
 * skips the effect to its end.
 */
using UnityEngine;

public class RunGameEndingModal : ModalController
{
		// GameOver
		public GameObject objGameOver;
		// A
		public GameObject objEndingA;
		// B
		public GameObject objEndingB;
		// ひかり演出
		public Animation animEndingEffect;
		// ひかり演出親
		public GameObject objEndingEffect;
	
		private int modelType;

		public void Start ()
		{
				UtilComponent.SetActive (objEndingEffect, false);
				UtilComponent.SetActive (objGameOver, false);
				UtilComponent.SetActive (objEndingA, false);
				UtilComponent.SetActive (objEndingB, false);
				// type is a required option; any value other than 1 to 3 leaves all results
				// hidden.
				modelType = (int)modalDispOpt.option ["type"];
				switch (modelType) {
				case 1:
						// GameOver
						UtilComponent.SetActive (objGameOver, true);
						break;
				case 2:
						// E.A
						UtilComponent.SetActive (objEndingA, true);
						break;
				case 3:
						// E.B
						UtilComponent.SetActive (objEndingB, true);
						break;
				}
				ViewActionPrep ();

		}
		// 画像押したらモーダルが出てくる
		public void OnTapImage ()
		{
				// GameOverは押さなくていい
				if (modelType == 1) {
						return;
				}
				// Taps are ignored while the glow animation plays, so the choice appears only
				// after the effect ends or is skipped.
				if (animEndingEffect.isPlaying) {
						return;
				}
				var option = new ModalDisplayOption (PREFAB_PATH.MODAL.RUN_GAME_END);
				option.action [BTN_TYPE.DONE] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.BACK, APP_DEFINE.SE_ID.DONE, (modalDispOpt) => {
						// ランゲームタイトルへ
						AppMgrs.scene.Next (new RunGameDisplayOption (), new RunGameTitlePanelDisplayOption(), true);}
				);
		
				option.action [BTN_TYPE.CANCEL] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.BACK, APP_DEFINE.SE_ID.CANCEL, (modalDispOpt) => {
						// ホームへ
						AppMgrs.scene.Next (new HomePageDisplayOption (), new HomePanelDisplayOption(), true);}
				);
		
				AppMgrs.scene.ShowModal (option, true, true);
				
		}
	
	
		public void OnAnimBtn ()
		{
				if (animEndingEffect.isPlaying) {
						// Setting the state's time to the clip length jumps to the last frame; for
						// a 3-second clip, time becomes 3.0.
						animEndingEffect [animEndingEffect.clip.name].time = animEndingEffect.clip.length;
				}
		}
		//next押したときの処理
		public void OnTapNext ()
		{
				//連続タップ防止
				if (isProcess) {
						return;
				}
				ProcessIncrement ();

				// The result is recorded as seen before branching, so all three types are marked.
				Cache.kvsUser.SetRunGameClearEffectLooked (modelType);
		
				switch (modelType) {
				case 1:
						// GameOver
						var option = new ModalDisplayOption (PREFAB_PATH.MODAL.RUN_GAME_END);
						// DONE returns to the run-game title and CANCEL goes home; both buttons
						// use the BACK label.
						option.action [BTN_TYPE.DONE] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.BACK, APP_DEFINE.SE_ID.DONE, (modalDispOpt) => {
								AppMgrs.scene.Next (new RunGameDisplayOption (), new RunGameTitlePanelDisplayOption(), true);
						});
			
						option.action [BTN_TYPE.CANCEL] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.BACK, APP_DEFINE.SE_ID.CANCEL, (modalDispOpt) => {
								AppMgrs.scene.Next (new HomePageDisplayOption (), new HomePanelDisplayOption(), true);
						});
				
						// The NONE action leaves the scene unchanged and releases the tap block,
						// so Next can be tapped again.
						option.action [BTN_TYPE.NONE] = new ModalBtnOption (MESSAGE_DEFINE.BUTTON.BACK, APP_DEFINE.SE_ID.CANCEL, (modalDispOpt) => {
								// 連続タップ阻止を解除
								ProcessDecrement ();
						});
				
						AppMgrs.scene.ShowModal (option, true, true);

						break;
				case 2:
				// E.A
						AppMgrs.audio.PlayBgm (APP_DEFINE.BGM_ID.RUN_GAME_ENDING);
						UtilComponent.SetActive (objEndingEffect, true);
						break;
				case 3:
						// E.B
						AppMgrs.audio.PlayBgm (APP_DEFINE.BGM_ID.RUN_GAME_ENDING);
						UtilComponent.SetActive (objEndingEffect, true);
						break;
				}
		}
}
