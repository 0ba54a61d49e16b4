/*
 * Loads a character story scene's cached rows, then initialises scene info from them.
 */
using UnityEngine;

public class CharaStoryAdvInfoManager : AdvInfoManeger
{
	public CharaStoryAdvInfoManager(int sceneId) {
		this.sceneId = sceneId;
		this.sceneDataDic = Cache.mst.GetStoryDataFromSceneStory( sceneId );
		InfoInit();
	}
}
