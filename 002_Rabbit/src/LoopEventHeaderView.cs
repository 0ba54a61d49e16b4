/*
 * Shows the loop event's stamina and recovery time in the header. InitEventHeader binds the
 * EventStamina, loads the pins icon, stamps the current time and enables per-frame polling. Each
 * frame then rewrites a label only when its value differs from the cached copy.
 */
using UnityEngine;

/// <summary>
/// ループイベントのヘッダー項目
/// </summary>
public class LoopEventHeaderView : UserParamDataView
{
	#region SerializeField
	[SerializeField]
	private UILabel staminaLabel = null;
	[SerializeField]
	private UILabel recoverTimeLabel = null;
	#endregion SerializeField

	#region Member

	private EventStamina eventStamina = null;

	private bool isEndInit = false;

	/// <summary>
	/// Both start at -1, so the first check rewrites both labels for any non-negative value.
	/// </summary>
	private int stamina = -1;
	private int recoverSecond = -1;

	#endregion Member

	#region MonoBehaviour
	private void Update()
	{
		// eventStamina stays null until InitEventHeader, so nothing runs before it.
		if (!isEndInit)
		{
			return;
		}

		UpdateStamina();
	}
	#endregion MonoBehaviour

	#region Public
	/// <summary>
	/// ヘッダーの初期化
	/// </summary>
	/// <param name="_eventStamina">_event stamina.</param>
	public void InitEventHeader(EventStamina _eventStamina)
	{
		this.isEndInit = true;

		this.pinsImage.imageType = global::APP_DEFINE.FILE.IMAGE_TYPE.PINS_ICON;
		this.pinsImage.LoadItemImage(Cache.user.param.pinsId);

		this.eventStamina = _eventStamina;

		UtilComponent.SetLabel(this.lblTime, System.DateTime.Now.ToShortTimeString());

		this.UpdateStamina();

		base.Init(Cache.user.param);
	}

	/// <summary>
	/// スタミナ表記の更新
	/// </summary>
	public void UpdateStamina()
	{
		if (!this.eventStamina.isEndInit)
		{
			return;
		}

		#region RecoverTime
		if (recoverSecond != eventStamina.lastRecoveryTime)
		{
			recoverSecond = this.eventStamina.lastRecoveryTime;

			// Seconds are split into minutes and seconds, e.g. 125 gives 2 and 5.
			UtilComponent.SetLabel(this.recoverTimeLabel
				, string.Format(MST_MESSAGE.LOOP_EVENT.RECOVER_TIME_FORMAT, this.recoverSecond / 60, this.recoverSecond % 60));
		}
		#endregion RecoverTime

		#region Stamina
		if (stamina != eventStamina.stamina)
		{
			stamina = eventStamina.stamina;

			// Above the max, the excess is shown inside an NGUI colour tag before +max/max, e.g.
			// 130 of 100 shows a coloured 30 then +100/100, while 80 shows 80/100.
			string staminaText = (this.eventStamina.maxStamina >= this.stamina)
				? string.Format("{0}/{1}", this.stamina, this.eventStamina.maxStamina)
				: string.Format("[1D79E8]{0}[-]+{1}/{2}", this.stamina - this.eventStamina.maxStamina, this.eventStamina.maxStamina, this.eventStamina.maxStamina);

			UtilComponent.SetLabel(this.staminaLabel, staminaText);
		}
		#endregion Stamina
	}
	#endregion Public
}
