/*
 * Runs a character story scene. It builds scene info from the cached story rows and plays a voice
 * line only when skip is off, the player's voice option is on, the story has voices and the
 * current command names a voice.
 */
using UnityEngine;
using System;

public class CharaStoryAdventureViewer : AdventureViewer
{
	protected override void LoadScenarioSuccess (int sceneId, ResourceDownLoad rd, Action cb) {
		advInfoMgr = new CharaStoryAdvInfoManager(sceneId);
		
		// With no scene rows, Init is never called, so cb does not run.
		if (this.advInfoMgr.sceneDataDic == null) {
			new AppException(APP_DEFINE.ERROR.FE31103);
			return;
		}
		
		Init(rd, cb);
	}

	// 音声再生
	protected override void PlayVoice() {
		if(advMenuButton.menuFncFlg[ADVENTURE_DEFINE.OPTION_STATE.SKIP]) {
			return;
		}
		
		if(Cache.kvsOption.isAdventurePlayVoice == false) {
			return;
		}
		
		if(Cache.storySelectData.mstCharaStoryData.voiceFlg == 1 && string.IsNullOrEmpty(advInfoMgr.currentMstScene.voiceName) == false) {
			AppMgrs.audio.PlayVoice(advInfoMgr.currentMstScene.voiceName, () => {
				// 音声終了時は喋ってないことが確定なので確認せず喋ってない方のエフェクトにする
				adventureUi.ActorFaceAinmCheck(tmpCurrentSceneData, false);
			});
			adventureUi.ActorFaceAinmCheck(tmpCurrentSceneData, false);
		}
	}
}
