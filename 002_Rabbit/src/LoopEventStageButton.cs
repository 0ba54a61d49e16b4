/*
 * A stage button for the loop event. Init binds the stage data, the shared EventStamina, a cost
 * multiplier and a selection callback, then shows the difficulty and the cost. The cost label is
 * redrawn every frame so its colour tracks stamina; SetCostRatio redraws it at once, and
 * SetActiveButton marks the button selected when the stage id matches.
 */
using UnityEngine;
using System;

public class LoopEventStageButton : ContentsBehaviour
{
	#region SerializeField
	[SerializeField]
	[DisplayName("難易度")]
	private UILabel difficultyLabel = null;

	[SerializeField]
	[DisplayName("消費スタミナ")]
	private UILabel costLabel = null;

	[SerializeField]
	[DisplayName("押された時のアニメーション")]
	private ButtonAnimationComponent buttonAnim = null;
	#endregion SerializeField

	#region Member
	private MstEventStageData mstStageData = null;

	private EventStamina stamina = null;

	private int costRatio = 0;

	/// <summary>
	/// ステージ選択用コールバック
	/// </summary>
	private Action<MstEventStageData> callback = null;
	#endregion Member

	#region Public
	/// <summary>
	/// ループイベントのセットアップ
	/// </summary>
	/// <param name="_mstStageData">_mst stage data.</param>
	/// <param name="_stamina">_stamina.</param>
	/// <param name="_costRatio">_cost ratio.</param>
	/// <param name="_callback">_callback.</param>
	public void Init(MstEventStageData _mstStageData, EventStamina _stamina, int _costRatio, Action<MstEventStageData> _callback)
	{
		this.mstStageData = _mstStageData;
		this.stamina = _stamina;
		this.costRatio = _costRatio;
		this.callback = _callback;

		#region Difficulty
		// difficulty_label is converted to the DIFFICULTY enum, which indexes the display name
		// table.
		string difficultyText = APP_DEFINE.LIVE.DEFFICULTY_NAME[mstStageData.difficulty_label.ConvertEnumVaule<APP_DEFINE.LIVE.DIFFICULTY>()];

		UtilComponent.SetLabel(this.difficultyLabel, difficultyText);
		#endregion Difficulty

		this.UpdateCostLabel();
	}

	/// <summary>
	/// Runs every frame and dereferences mstStageData and stamina, so Init must come before this
	/// component's first Update.
	/// </summary>
	private void Update()
	{
		this.UpdateCostLabel();
	}

	/// <summary>
	/// コストラベルの更新
	/// </summary>
	private void UpdateCostLabel()
	{
		#region Cost
		UtilComponent.SetLabel(this.costLabel, this.mstStageData.lost_hp * this.costRatio);

		// The cost is lost_hp times costRatio, e.g. 10 × 3 = 30. The label is white when current
		// stamina covers the cost, equality included, and red otherwise, e.g. stamina 25 gives
		// red.
		Color labelColor = (this.mstStageData.lost_hp * this.costRatio <= this.stamina.stamina) ? APP_DEFINE.COLOR.white : APP_DEFINE.COLOR.red;
		UtilComponent.SetWidgetColor(this.costLabel, labelColor);
		#endregion Cost
	}

	/// <summary>
	/// コスト倍率のセット
	/// </summary>
	/// <param name="_costRatio">_cost ratio.</param>
	public void SetCostRatio(int _costRatio)
	{
		this.costRatio = _costRatio;
		this.UpdateCostLabel();
	}

	/// <summary>
	/// 選択状態の設定
	/// </summary>
	/// <param name="_selectStageId">_select stage identifier.</param>
	public void SetActiveButton(int _selectStageId)
	{
		this.buttonAnim.OnButtonSelect(_selectStageId == this.mstStageData.stage_id);
	}
	#endregion Public

	#region UGUI
	public void OnButton()
	{
		// With no callback set, the tap does nothing.
		if (callback != null)
		{
			callback(this.mstStageData);
		}
	}
	#endregion
}
