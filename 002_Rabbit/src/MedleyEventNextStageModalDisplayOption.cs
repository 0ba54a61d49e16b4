/// <summary>
/// Carries the stage result, medley list, stage count and next stage into the next-stage modal; the
/// base gets an empty prefab path, so callers supply the prefab when showing it.
/// </summary>
public class MedleyEventNextStageModalDisplayOption : ModalDisplayOption
{
	public OtoStageResult stageResult;
	public MstEventMedleyListData listData;
	public int stageCount;
	public MstEventStageData nextStageData;

	public MedleyEventNextStageModalDisplayOption(OtoStageResult stageResult, MstEventMedleyListData listData, int stageCount, MstEventStageData nextStageData) :
	base(string.Empty, false)
	{
		this.stageResult = stageResult;
		this.listData = listData;
		this.stageCount = stageCount;
		this.nextStageData = nextStageData;
	}
}
