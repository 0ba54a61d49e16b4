/*
 * Animator state hook that finds the OtoScreenCharaView on the animator's object and caches it on
 * first enter or update. Entering the state swaps in the view's next queued flash sprite. Exiting
 * it lets the view fire the power-up trigger again while sprites remain queued.
 */
using UnityEngine;


public class OtoScreenAttributeStateBehaviour : StateMachineBehaviour
{
	private OtoScreenCharaView _charaView;

	public override void OnStateUpdate( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
	{
		base.OnStateUpdate( animator, stateInfo, layerIndex );

		if( _charaView == null ) {
			_charaView = animator.GetComponent<OtoScreenCharaView>();
		}
	}

	public override void OnStateEnter( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
	{
		base.OnStateEnter( animator, stateInfo, layerIndex );

		if( _charaView == null ) {
			_charaView = animator.GetComponent<OtoScreenCharaView>();
		}

		if( _charaView != null ) {
			_charaView.SetFlashStart();
		}
    }

    public override void OnStateExit( Animator animator, AnimatorStateInfo stateInfo, int layerIndex )
    {
        if (_charaView != null) {
            _charaView.SetFlashEnd();
        }
    }
}
