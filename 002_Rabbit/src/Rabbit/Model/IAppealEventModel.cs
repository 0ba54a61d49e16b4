/*
 * Declares what an appeal event model must offer: refreshing map status from AppData, lookups of
 * maps, missions, content, needed items and appeal points by id, loading and handing out modal
 * prefabs and movies, reward lists, and starting music or ending the story. Map ids are the common
 * key, and GetMapIdFromMissionId and GetSceneIdInvolveMap convert mission ids and map ids to other
 * ids.
 */
using System;
using System.Collections.Generic;
using Rabbit.Data;

namespace Rabbit.Model
{
	public interface IAppealEventModel
	{
		void UpdateMapStatus(AppData appData);

		void ResetUIFlg();

		AppealEventTopUIData GetUIData();

		List<IEventResourceData> GetEventResourceDataList();

		List<IEventItemData> GetNeedMapItemData(int mapId);

		int GetNeedAppealPoint(int mapId);

		int GetMapIdFromMissionId(int missionId);

		UserEventAppealMapData GetUserMapData(int mapId);

		bool IsPossibleRelease(int mapId);

		int GetCurrentAppealPoint();

		bool isOpenMap(int mapId);

		/// <summary>
		/// Selects content by position (index), unlike GetUserContentData, which takes a mission
		/// id.
		/// </summary>
		UserEventAppealContentData GetSelectContentData(int index);

		UserEventAppealContentData GetUserContentData(int missionId);

		List<int> GetOpenMapIds();

		int GetSceneIdInvolveMap(int mapId);

		void LoadModalPrefab();

		ModalController GetRewardModalPrefab();

		void LoadAllClearRewardModalPrefab();

		ModalController GetAllClearRewardModalPrefab();

		void LoadMovie(int sceneId, Action callback);

		ModalController GetContentViewModalPrefab();

		ModalController GetMapOpenModalPrefab();

		List<AppealEventRewardApiData> GetRewardList();

		List<AppealEventRewardApiData> GetAllClearRewardList();

		bool IsSetReward();

		int GetMissionClearSceneId();

		void OnMusic();

		void OnMusicMissionSelectState(int missionId, Action callBack);

		void SetMapOpenStatus(int mapId);

		void StoryEnd();
	}
}
