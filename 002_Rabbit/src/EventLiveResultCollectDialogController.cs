/*
 * Shows, after a stage, the event items gained for each attribute colour. SetData stores the event
 * id and the stage result. ViewActionPrep looks up each colour's item id, reads the total and
 * added counts from the result, adds the skill bonuses, and hands the values to that colour's
 * goods view.
 */
using UnityEngine;

public class EventLiveResultCollectDialogController : BaseDialogController 
{
	/// <summary>
	/// 赤色Alpha
	/// </summary>
	public EventResultGoodsDataView redGoodsView;

	/// <summary>
	/// 青色Pride
	/// </summary>
	public EventResultGoodsDataView blueGoodsView;

	/// <summary>
	/// 緑色Nice Smile
	/// </summary>
	public EventResultGoodsDataView greenGoodsView;

	private int eventId;
	private OtoStageResult stageResult;

	public override DialogController SetData(params object[] args)
	{
		// Only argument slots 0 and 1 are read, and base.SetData is not called.
		eventId = GetArgs<int>(0, args);
		stageResult = GetArgs<OtoStageResult>(1, args);
		return this;
	}

	protected override void ViewActionPrep()
	{
		int redGoodsId = Cache.mst.GetEventItemIdFromColectData(eventId, OtoAttribute.ATTRIB.RED);
		int greenGoodsId = Cache.mst.GetEventItemIdFromColectData(eventId, OtoAttribute.ATTRIB.GREEN);
		int blueGoodsId = Cache.mst.GetEventItemIdFromColectData(eventId, OtoAttribute.ATTRIB.BLUE);

		// 獲得合計数
		int redGoodsCount = stageResult.itemCountRed;
		int blueGoodsCount = stageResult.itemCountBlue;
		int greenGoodsCount = stageResult.itemCountGreen;

		// 獲得アイテム数
		int redGoodsGetCount = stageResult.addCountRed;
		int blueGoodsGetCount = stageResult.addCountBlue;
		int greenGoodsGetCount = stageResult.addCountGreen;

		// 全属性を上げるスキルの獲得アイテム数UP
		int getItemCountSkillValue = !MusicInterface.Instance.eventSkillEffectValues.ContainsKey(APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP) ? 0 : MusicInterface.Instance.eventSkillEffectValues[APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP];
		// A colour's skill value is the event-wide item-count bonus plus the bonus for that
		// colour's item id, each 0 when absent. A bonus of 10 and a red item bonus of 5 give 15.
		int redSkillValue = getItemCountSkillValue + (!MusicInterface.Instance.targetEventItemSkillValues.ContainsKey(redGoodsId) ? 0 : MusicInterface.Instance.targetEventItemSkillValues[redGoodsId]);
		int blueSkillValue = getItemCountSkillValue + (!MusicInterface.Instance.targetEventItemSkillValues.ContainsKey(blueGoodsId) ? 0 : MusicInterface.Instance.targetEventItemSkillValues[blueGoodsId]);
		int greenSkillValue = getItemCountSkillValue + (!MusicInterface.Instance.targetEventItemSkillValues.ContainsKey(greenGoodsId) ? 0 : MusicInterface.Instance.targetEventItemSkillValues[greenGoodsId]);

		redGoodsView.SetGoodsInfo(redGoodsId, redGoodsCount, redGoodsGetCount, redSkillValue);
		blueGoodsView.SetGoodsInfo(blueGoodsId, blueGoodsCount, blueGoodsGetCount, blueSkillValue);
		greenGoodsView.SetGoodsInfo(greenGoodsId, greenGoodsCount, greenGoodsGetCount, greenSkillValue);
		ViewPreped();
	}
}
