/*
 * Carries what MedleyEventEncoreSelectModalController reads in ViewActionPrep: the stage result,
 * medley list data, stage count and the candidate encore stages, of which the first is
 * preselected.
 */
using System.Collections.Generic;

public class MedleyEventEncoreSelectModalDisplayOption : ModalDisplayOption {

	public OtoStageResult stageResult;
	public MstEventMedleyListData listData;
	public int stageCount;
	public List<MstEventStageData> nextStageList;

	public MedleyEventEncoreSelectModalDisplayOption(OtoStageResult stageResult, MstEventMedleyListData listData, int stageCount, List<MstEventStageData> nextStageList)
	: base( string.Empty, false ) {
		this.stageResult = stageResult;
		this.listData = listData;
		this.stageCount = stageCount;
		this.nextStageList = nextStageList;
	}
}
