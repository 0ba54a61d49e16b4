/*
 * Before the character list appears, sets the live background from the current stage group and
 * difficulty. For scenario stages only, it starts the short music file of the stage's song, then
 * hands over to the base list setup.
 */
using UnityEngine;

public class ScenarioCharaListController : BaseCharaListController
{
	[SerializeField]
	private LiveBackGroundImage liveBackgroundImage;

	protected override void ViewActionWillApper()
	{
		int stage_background_id = MusicInterface.Instance.mstStageGroup.stage_background_id;
		int difficulty_label = MusicInterface.Instance.mstStageData.difficulty_label;
		liveBackgroundImage.ChangeBackGroundImage(stage_background_id, difficulty_label);
		APP_DEFINE.LIVE.STAGE_KIND stageKind = MusicInterface.Instance.stageKind;
		if (stageKind == APP_DEFINE.LIVE.STAGE_KIND.SCENARIO)
		{
			int musicid = MusicInterface.Instance.mstStageGroup.music_id;
			MstMusicData mstMusicData = Cache.mst.music[musicid];
			string shortMp = mstMusicData.GetShortMp3FileName();
			AppMgrs.audio.PlayMusic(shortMp);
		}
		base.ViewActionWillApper();
	}
}
