using UnityEngine;
using UnityEngine.Events;

//==============================================================================
/// <summary>
/// イベントストーリーのアクターが、非表示になる際の、ステータスアクション指定クラス.
/// </summary>
//==============================================================================

public class EventStoryActorHideStateBehaviour : StateMachineBehaviour
{
	/// <summary>
	/// Raises the state exit event.
	/// </summary>
	/// <param name="animator">Animator.</param>
	/// <param name="stateInfo">State info.</param>
	/// <param name="layerIndex">Layer index.</param>
	public override void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
	{
		// Assumes the actor view sits on the same object as the animator; without it this call
		// throws.
		EventStoryActorDataView comp = animator.GetComponent<EventStoryActorDataView>();
		comp.AnimEventHideEnd();
	}
}
