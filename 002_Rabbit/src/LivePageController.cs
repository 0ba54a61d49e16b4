/*
 * Page controller behind live song selection: it plays the stage group's BGM, sets the background
 * from the group image and the stage difficulty, and toggles the stage appear animation.
 * InitStageData refreshes the cost view on every call but returns early when the same stage id is
 * already shown; otherwise it fills the stage, music and attribute views, calls InitLivePage and
 * records the stage.
 */
using UnityEngine;

/// <summary>
/// ライブの曲選択画面
/// </summary>
public class LivePageController : BaseLivePageController {
	public LiveBackGroundImage	backGroundImage;
	public Animator stageApearAnimator;
	public string boolKeyApear = "isApear";
	public MusicDataView guerrillaMusicDataView;
	public AttributeRateDataView guerrillaAttributeDataView;

	public override void InitLivePage(MstStageData stageData, MstStageGroupData stageGroupData) 
	{
		PlayBGM (stageGroupData.music_id);
		int imageId = stageGroupData.stage_background_id;
		// The background depends on both the group's image id and the stage difficulty label.
		int level = stageData.difficulty_label;

		backGroundImage.ChangeBackGroundImage (imageId, level);
	}
	
	public override void InitStageData(MstStageData stageData, MstStageGroupData stageGroupData)
	{
		InitNeedCostView(stageData);
		// Returns early for the same stage id, so views and BGM are not restarted.
		if(this.selectStageData != null && this.selectStageData.stage_id == stageData.stage_id)
		{
			return;
		}

		this.selectStageDataView.SafeActive(true);
		
		MstMusicData mstMusicData = Cache.mst.music[stageGroupData.music_id];
		
		if(selectStageDataView != null)
		{
			selectStageDataView.Init (stageData, true);
		}
		
		if(selectMusicDataView != null)
		{
			selectMusicDataView.SetStageNameFormat(MST_MESSAGE.LIVE.MUSIC_NAME, MST_MESSAGE.LIVE.TEAM_NAME);
			selectMusicDataView.Init (mstMusicData, null, false);
		}

		if(selectAttributeDataView != null)
		{
			selectAttributeDataView.Init(stageGroupData);
		}
		
		InitLivePage (stageData, stageGroupData);
		// Recorded last, so the next call with this stage id stops after the cost view.
		this.selectStageData = stageData;
	}

	public override void StageApear(bool isApear)
	{
		// The bool on the animator drives the appear and hide animation.
		if (stageApearAnimator != null) {
			stageApearAnimator.SetBool(boolKeyApear, isApear);
		}
	}
}
