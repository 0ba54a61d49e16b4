/*
 * Shows one medley set list: its name, three event images keyed by event id, and a jacket for each
 * song in order. The final song uses the encore form.
 */
using UnityEngine;
using System.Collections.Generic;

public class MedleyEventGroupDataView : BaseDataView
{
	private const int EASY_DIFFICULTY_ID = 1;

	public int index { get; private set; }

	public UILabel lblSetListName;
	public UIGrid gridMusicJacket;

	public ButtonComponent nextButtonComponent;
	public GameImageView nextButtonBack;
	public GameImageView selectBack;
	public GameImageView rankIn;

	public MstEventMedleyGroupData groupData { get; private set; }

	public void Init(MstEventMedleyGroupData data, int index, List<MstEventStageGroupData> musicStageGroupDatas)
	{
		this.groupData = data;
		this.index = index;

		UtilComponent.SetLabel(lblSetListName, groupData.groupName);
		SetEventImage();
		CreateMusicJacket(musicStageGroupDatas);
	}
	
	/// <summary>画像セット</summary>
	void SetEventImage()
	{
		// Each image is loaded from a path template formatted with the event id. Missing views or
		// templates are skipped.
		SetLoadTexture(selectBack, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MEDLEY_SELECT_BG , groupData.eventId);
		SetLoadTexture(nextButtonBack, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MEDLEY_SELECT_BUTTON , groupData.eventId);
		SetLoadTexture(rankIn, APP_DEFINE.FILE.EVENT.IMAGE_TYPE.MEDLEY_RANK_IN , groupData.eventId);
	}

	/// <summary>リストページの画像セット</summary>
	protected void SetLoadTexture(GameImageView gameImageView, APP_DEFINE.FILE.EVENT.IMAGE_TYPE imageType, int id)
	{
		if (gameImageView == null)
			return;
		
		// パスを作成
		if(!APP_DEFINE.FILE.EVENT.IMAGE_PATHS.ContainsKey(imageType))
			return;
		
		// The template's placeholder takes the id, here always the group's event id.
		string path = string.Format(APP_DEFINE.FILE.EVENT.IMAGE_PATHS[imageType], id);
		gameImageView.LoadImageName(path,false);
	}
	
	void CreateMusicJacket(List<MstEventStageGroupData> musicStageGroupDatas)
	{
		// Stops one short of the end because the last entry gets the encore jacket below. Four
		// stage groups give three normal jackets and one encore jacket.
		for(int i = 0; i < musicStageGroupDatas.Count - 1; i++)
		{
			MedleyEventMusicJacketView musicJacket = PrefabBehaviour.Load<MedleyEventMusicJacketView>(PREFAB_PATH.PARTS.EVENT.EVENT_MEDLEY_MUSIC_DATA_VIEW, gridMusicJacket.transform);
			musicJacket.Init(Cache.mst.eventStageGroup[musicStageGroupDatas[i].stage_group_id]);
			musicJacket.ViewWillApper();
		}
		// 一つは最後の曲
		int id = musicStageGroupDatas[musicStageGroupDatas.Count-1].stage_group_id;
		MedleyEventMusicJacketView lastMusicJacket = PrefabBehaviour.Load<MedleyEventMusicJacketView>(PREFAB_PATH.PARTS.EVENT.EVENT_MEDLEY_MUSIC_DATA_VIEW, gridMusicJacket.transform);
		lastMusicJacket.InitEncore(Cache.mst.eventStageGroup[id]);
		lastMusicJacket.ViewWillApper();

		// Called once after all jackets are added, so the grid lays them out together.
		gridMusicJacket.Reposition();
	}
}
