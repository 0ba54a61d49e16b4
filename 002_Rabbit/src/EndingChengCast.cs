/*
 * Clears isViewCast on state entry; while actors remain, loads the next actor and either runs the
 * team-change callback or shows the cast.
 */
using UnityEngine;

public class EndingChengCast :StateMachineBehaviour{

	private string animParamerIsViewCast = "isViewCast";

	public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) {
		var data = animator.GetComponent<CastDataView>();
		animator.SetBool(animParamerIsViewCast, false);
		//全員表示に来たら スタッフロールまでぶちこむ。
		if (data.nowActorCount >= data.maxActorCount) return;

		data.SetActorInfo();
		if (data.isChengeTeam)
		{
			data.chengTaemCallback();
			return;
		}

		data.ViewCast();
	}
}
