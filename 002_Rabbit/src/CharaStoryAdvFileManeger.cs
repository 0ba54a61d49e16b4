/*
 * Loads the scenario for a character story scene and prepares the assets it needs.
 * LoadScenarioData queues a download of the scene's CSV. On success the rows replace the shared
 * scene story cache and the stored callback runs; on failure the download is cancelled and the
 * cache is emptied. ResoursceDownLoad then walks the scene commands to queue sounds, actor
 * packages, movies and images, and RegisterVoiceFile binds the scene's voice sheet when voice is
 * on.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Text;
using System.Collections.Generic;

public class CharaStoryAdvFileManeger : AdvFileManager
{
	public CharaStoryAdvFileManeger() {
	}

	/// <summary>
	/// シナリオデータ読み込み処理
	/// </summary>
	/// <param name="sceneId">Scene identifier.</param>
	/// <param name="loadScenarioCb">Load scenario cb.</param>
	public override void LoadScenarioData(int sceneId, Action loadScenarioCb) {
		// Kept in the base field so that the success handler can call it once the download
		// returns.
		this.loadScenarioCb = loadScenarioCb;
		string fileName = string.Format( APP_DEFINE.FILE.FORMAT_CHARA_STORY_NAME, sceneId );
		ResourceAccess resourceAccess = new ResourceAccess(
			APP_DEFINE.FILE.RESOURCE_TYPE.CHARA_STORY,
			fileName,
			ResponseSuccessScenario,
			ResponseErrorScenario
		);
		AppMgrs.access.AccessSet( resourceAccess, APP_DEFINE.ACCESS.LOADER_TYPE.Download );
	}

	/// <summary>
	/// シナリオデータ読み込み成功
	/// </summary>
	/// <param name="access">Access.</param>
	/// <param name='data'>
	/// Data.
	/// </param>
	protected override void ResponseSuccessScenario(ResourceAccess access, byte[] data) {
		string fileStr = Encoding.UTF8.GetString( data );
		AppDebug.Log( "ResponseSuccessScenario: " + fileStr );
		// The cache holds one scene at a time: it is created on first use and emptied on later
		// loads, so rows of a previous scene never mix with the new ones.
		if (Cache.mst.sceneStoryData == null) {
			Cache.mst.sceneStoryData = new Dictionary<int, IDictionary<int, MstSceneStoryData>>();
		} else {
			Cache.mst.sceneStoryData.Clear();
		}
		TreeData treeData = AdvUtil.ConvertCSVToTreeData( fileStr );
		MstSceneStoryData mstSceneStoryData = null;
		if (treeData.IsArray) {
			foreach (TreeData childTreeData in treeData.GetArray()) {
				mstSceneStoryData = new MstSceneStoryData( childTreeData );
				Cache.mst.CreateSceneStoryData( mstSceneStoryData );
			}
		} else {
			mstSceneStoryData = new MstSceneStoryData( treeData );
			// The single-row path calls CreateSceneStoryData, as the array path does.
			Cache.mst.CreateSceneStoryData( mstSceneStoryData );
		}
		// A null callback is allowed; loading then ends without notice.
		if (loadScenarioCb != null) {
			loadScenarioCb.Invoke();
		}
	}

	/// <summary>
	/// シナリオデータ読み込み失敗
	/// </summary>
	/// <param name="access">Access.</param>
	protected override void ResponseErrorScenario(Access access) {
		AppMgrs.access.Cancel( APP_DEFINE.ACCESS.LOADER_TYPE.Download );
		// The cache may not exist yet if no load has ever succeeded, so it is only cleared when
		// present.
		if (Cache.mst.sceneStoryData != null) {
			Cache.mst.sceneStoryData.Clear();
		}
		NotGetStoryData();
	}

	protected override void ResoursceDownLoad() {
		List<MstCharaActorData> mstCharaActor = new List<MstCharaActorData>();
		List<string> usmList = new List<string>();
		faceFileNameList = new List<string>();

		// Each scene command is checked for a movie to queue and for a main-character actor. An
		// actor is recorded once and each of its face types once, so repeated faces add no extra
		// file names.
		foreach (KeyValuePair<int, MstSceneData> kv in advInfoMgr.sceneDataDic) {
			if(kv.Value.commandName == "movie") {
				usmList.Add((string)kv.Value.parameterData["fileName"]);
			}
			if(kv.Value.charaActorId > 1) {
				MstCharaActorData mstCA = Cache.mst.charaActor[kv.Value.charaActorId];
				if(mstCA.charaType == ADVENTURE_DEFINE.CHARA_TYPE.MAIN_CHARA) {
					if(!charaActorDic.ContainsKey(mstCA)) {
						mstCharaActor.Add(mstCA);
						charaActorDic.Add(mstCA, new List<int>());
					}
					if(!charaActorDic[mstCA].Contains(kv.Value.faceType)) {
						charaActorDic[mstCA].Add(kv.Value.faceType);
						AddFaceFileName(mstCA, kv.Value.faceType);
					}
				}
			}
		}

		downloader.AddAcb( string.Format( APP_DEFINE.FILE.FORMAT_ACB_ADVSE, 1 ), AppCriAtom.BIND_TYPE.TEMP, true );

		// The story's own sound sheet is queued only when voiceFlg is 1, the same condition
		// RegisterVoiceFile checks before binding its voice sheet.
		if(Cache.storySelectData.mstCharaStoryData.voiceFlg == 1) {
			downloader.AddCharaStoryAcb(advInfoMgr.sceneId);
		}

		if(mstCharaActor.Count > 0) {
			downloader.AddAdvCpk(mstCharaActor);
		}

		if(usmList.Count > 0) {
			foreach(string usm in usmList) {
				downloader.AddUsm(usm);
			}
		}

		downloader.AddImage(Cache.storySelectData.mstCharaStoryData.bgImageName);

		downloader.AddAdvImage( advInfoMgr.sceneDataDic );

		// Actors whose namePlateId is 0 get no name plate image.
		foreach(MstCharaActorData mca in mstCharaActor) {
			if(mca.namePlateId == 0) {
				continue;
			}
			downloader.AddImage( APP_DEFINE.FILE.IMAGE_TYPE.NAME_PLATE, mca.namePlateId );
		}

		downloader.AddImage( APP_DEFINE.FILE.IMAGE_TYPE.NAME_PLATE, 999 );
	}

	protected override void RegisterVoiceFile() {
		// Both the player's voice option and the story's voiceFlg must be on; otherwise no voice
		// sheet is bound.
		if(!Cache.kvsOption.isAdventurePlayVoice || Cache.storySelectData.mstCharaStoryData.voiceFlg != 1) {
			return;
		}

		string acbFileName = string.Format( APP_DEFINE.FILE.FORMAT_ACB_TV_VOICE, advInfoMgr.sceneId );
		AppMgrs.criAtom.AddAcbFile( acbFileName, AppCriAtom.BIND_TYPE.TEMP );
	}
}
