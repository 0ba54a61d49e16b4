/*
 * Lets the player pick the encore stage of a medley event from a list of candidate stages.
 * ViewActionPrep copies the result, list data, stage count and candidates from the display option.
 * It preselects the first candidate and shows that candidate's stage group jacket and name.
 * Pushing a stage view calls OnPushSelectStage, which stores that view's stage as nextStageData
 * and marks only that view as selected.
 */
using System.Collections.Generic;
using UnityEngine;

public class MedleyEventEncoreSelectModalController : MedleyEventNextStageModalController {

	//ステージ一覧
	public List<EventStageDataView> stageDataViewList;
	public UILabel lblStageName;
    public GameImageView jacketImage;

    private List<MstEventStageData> nextStageList;

	protected override void ViewActionPrep()
	{
		var medleyEventEncoreSelectModalDisplayOption = (MedleyEventEncoreSelectModalDisplayOption) this.modalDispOpt;

		this.stageResult = medleyEventEncoreSelectModalDisplayOption.stageResult;
		this.listData = medleyEventEncoreSelectModalDisplayOption.listData;
		this.stageCount = medleyEventEncoreSelectModalDisplayOption.stageCount;
		this.nextStageList = medleyEventEncoreSelectModalDisplayOption.nextStageList;

		this.nextStageData = this.nextStageList[0];

		var mstStageGroupData = Cache.mst.eventStageGroup[this.nextStageList[0].stage_group_id];
		this.jacketImage.LoadJacketImage(mstStageGroupData.music_id);

		// View i shows candidate i, so nextStageList needs at least as many entries as there are
		// views.
		for( var i = 0; i < this.stageDataViewList.Count; i++ ){
			this.stageDataViewList[i].Init(this.nextStageList[i], true, OnPushSelectStage, null);
			this.stageDataViewList[i].isSelected = i == 0;
			this.stageDataViewList[i].UpdateActiveStatus();
		}

		var stageGroupData = Cache.mst.eventStageGroup[this.nextStageList[0].stage_group_id];
		var stageName = stageGroupData.name;

		UtilComponent.SetLabel(lblStageName, stageName);

		ViewPreped();
	}

	public void OnPushSelectStage(StageDataView dataView){
		this.nextStageData = dataView.mstStageData as MstEventStageData;

		for( var i = 0; i < this.stageDataViewList.Count; i++ ){
			// A reference comparison, so only the pushed view ends up selected.
			this.stageDataViewList[i].isSelected = dataView == this.stageDataViewList[i];
			this.stageDataViewList[i].UpdateActiveStatus();
		}
	}
}
