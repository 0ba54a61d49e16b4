/*
 * Lets the player pick which event skill the recommended-unit feature should aim for. It offers a
 * high-score option plus buttons for the event skill kinds present in the active list. Buttons are
 * created in ViewActionPrep, and each remembers its kind and item id. Tapping one updates the
 * shared selection and highlight, and OnClickDoneButton hands the selection to decideAction and
 * closes the dialog.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// 推奨ダイアログ
/// </summary>
public class RecommendUnitEventSkillSelectDialogController : BaseDialogController
{
	//表示オブジェクト
	[SerializeField]
	private UIGrid eventSkillDataViewGrid;
	[SerializeField]
	private UILabel doneLabel;

	//プレハブ
	[SerializeField]
	private RecommendUnitEventSkillDataView eventSkillDataViewPrefab;

	//一時使用
	private List<MstEventSkillData> activeEventSkillList = new List<MstEventSkillData>();
	/// <summary>
	/// Holds every created button, so the highlight can be moved when the selection changes.
	/// </summary>
	private List<RecommendUnitEventSkillDataView> skillFilterButtonDataViewList = new List<RecommendUnitEventSkillDataView>();

	//選択状態
	private APP_DEFINE.EVENT.EVENT_SKILL_TYPE selectedSkillEffectKind;
	/// <summary>
	/// This is 0 for every kind except TARGET_ITEM_COUNT_UP, whose buttons carry their
	/// effectTargetId.
	/// </summary>
	private int selectedItemId;

	/// <summary>
	/// パス情報
	/// </summary>
	public override string Path {
		get {
			return "Prefabs/Dialog/Live/RecommendUnitEventSkillSelectDialog";
		}
	}

	/// <summary>
	/// データ設定
	/// </summary>
	/// <param name="args"></param>
	public override DialogController SetData(params object[] args)
	{
		// The arguments come in order: active skill list, selected kind, selected item id.
		activeEventSkillList = GetArgs<List<MstEventSkillData>>(0, args);
		selectedSkillEffectKind = GetArgs<APP_DEFINE.EVENT.EVENT_SKILL_TYPE>(1, args);
		selectedItemId = GetArgs<int>(2, args);

		return this;
	}

	/// <summary>
	/// 表示する前の処理を書く
	/// </summary>
	protected override void ViewActionPrep()
	{
		doneLabel.SetLabel(MESSAGE_DEFINE.BUTTON.DONE);

		CreateButton(APP_DEFINE.EVENT.EVENT_SKILL_TYPE.NONE, MST_MESSAGE.LIVE.RECOMMENDED_UNIT_DIALOG_HIGHSCORE);
		if (activeEventSkillList.Any(e => e.effectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_EVENT_POINT_UP))
		{
			CreateButton(APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_EVENT_POINT_UP, MST_MESSAGE.LIVE.RECOMMENDED_UNIT_DIALOG_EVENT_POINT_UP);
		}
		if (activeEventSkillList.Any(e => e.effectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP))
		{
			CreateButton(APP_DEFINE.EVENT.EVENT_SKILL_TYPE.GET_ITEM_COUNT_UP, MST_MESSAGE.LIVE.RECOMMENDED_UNIT_DIALOG_ITEM_COUNT_UP);
		}
		// Target-item skills get their buttons after filtering by effectTargetId through Distinct,
		// in ascending target id order; for example, ids 12 and 5 give buttons for 5 then 12.
		activeEventSkillList.Where(e => e.effectKind == APP_DEFINE.EVENT.EVENT_SKILL_TYPE.TARGET_ITEM_COUNT_UP).Distinct(e => e.effectTargetId).OrderBy(e => e.effectTargetId).Foreach(skill =>
			CreateButton(skill.effectKind, MST_MESSAGE.LIVE.RECOMMENDED_UNIT_DIALOG_TARGET_ITEM_COUNT_UP, skill.effectTargetId)
		);
		eventSkillDataViewGrid.Reposition();

		//初期で聖輪祭スキルを選択状態にしておく
		skillFilterButtonDataViewList.First(e => e.effectKind == this.selectedSkillEffectKind && e.targetItemId == this.selectedItemId).activeDisplayObject.SafeActive(true);

		ViewPreped();
	}

	/// <summary>
	/// 聖輪祭スキルの種類ボタンを作成し、リストに登録
	/// </summary>
	/// <param name="effectKind"></param>
	/// <param name="displayText"></param>
	/// <param name="itemId"></param>
	private void CreateButton(APP_DEFINE.EVENT.EVENT_SKILL_TYPE effectKind, string displayText, int itemId = 0)
	{
		var eventSkillDataView = Instantiate(eventSkillDataViewPrefab, eventSkillDataViewGrid.transform);
		eventSkillDataView.Init(effectKind, displayText, false, itemId);
		eventSkillDataView.buttonComponent.BtnInit(
			() =>
			{
				this.selectedSkillEffectKind = effectKind;
				this.selectedItemId = itemId;
				// Only the button whose kind and item id both match the new selection stays
				// highlighted.
				this.skillFilterButtonDataViewList.ForEach(e => e.activeDisplayObject.SafeActive(e.effectKind == this.selectedSkillEffectKind && e.targetItemId == this.selectedItemId));
			},
			ButtonComponent.Trigger.OnClick);
		this.skillFilterButtonDataViewList.Add(eventSkillDataView);
		eventSkillDataView.ViewWillApper(null);
	}

	/// <summary>
	/// 完了ボタンタップ時の処理
	/// </summary>
	public void OnClickDoneButton()
	{
		if (decideAction != null)
		{
			decideAction(this.selectedSkillEffectKind, this.selectedItemId);
		}
		Hide();
	}
}
