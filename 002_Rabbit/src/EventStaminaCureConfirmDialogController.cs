/*
 * Confirms restoring event life. It feeds the base cure dialog the current and maximum life from
 * SetData slots 0 and 1, plus a fixed paid-coin cost as needStellaCount.
 */
using UnityEngine;

public class EventStaminaCureConfirmDialogController : CureConfirmDialogController
{
	/// <summary>
	/// 現在のライフ
	/// </summary>
	private int life;

	/// <summary>
	/// 最大ライフ
	/// </summary>
	private int maxLife;

	public override string Path 
	{
		get
		{
			return "Prefabs/Dialog/Event/EventStaminaCureConfirmDialog";
		}
	}

	public override DialogController SetData(params object[] args)
	{
		life = GetArgs<int>(0, args);
		maxLife = GetArgs<int>(1, args);
		return this;
	}

	protected override int currentStamina
	{
		get
		{
			return life;
		}
	}

	protected override int maxStamina
	{
		get
		{
			return maxLife;
		}
	}

	protected override int needStellaCount
	{
		get
		{
			return MST_CONFING.CURE_EVENT_LIFE_PAID_COIN;
		}
	}
}
