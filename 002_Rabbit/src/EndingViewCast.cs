/*
 * On state entry, clears isLogo and has the EndingView create the cast data.
 */
using UnityEngine;

public class EndingViewCast :StateMachineBehaviour{

    public override void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EndingView view = animator.GetComponent<EndingView>();

		animator.SetBool("isLogo", false);
		view.CreateCastData();
    }
}
