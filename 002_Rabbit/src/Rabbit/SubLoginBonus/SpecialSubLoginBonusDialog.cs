/*
 * Special variant of the sub login bonus dialog. On appearing it starts its own animator and shows
 * the master description. A first screen tap skips the animation; a later tap runs decideAction
 * and closes.
 */
using UnityEngine;

namespace Rabbit.SubLoginBonus
{
	public class SpecialSubLoginBonusDialog : SubLoginBonusDialog
	{
		#region インデックスタブ

		[SerializeField]
		private Animator specialAnimator;

		private bool skip;

		protected override void ViewActionWillApper()
		{
			specialAnimator.SetTrigger("triggerStart");
			var description = Cache.mst.subLoginBonus[subLoginBonusData.SubLoginBonusId];
			UtilComponent.SetLabel(this.description, description.Description);
			base.ViewActionWillApper();
		}

		public override void OnTapItem()
		{
			// しない
		}

		public void OnClickScreen()
		{
			// Once skip is set, the next tap closes the dialog even if the end state has not been
			// reached yet.
			if (specialAnimator.GetCurrentAnimatorStateInfo(0).fullPathHash == Animator.StringToHash("Base Layer.mailActionEnd")
				|| skip)
			{
				if (decideAction != null) { decideAction(); }
				Hide();
			}
			else
			{
				skip = true;
				specialAnimator.SetTrigger("skip");
			}
		}

		#endregion
	}
}
