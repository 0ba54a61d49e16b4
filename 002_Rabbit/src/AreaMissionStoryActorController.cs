/*
 * When an animator state using AreaMissionStoryActorHideStateBehaviour exits, it tells the actor
 * view on the animator's object that hiding ended. AreaMissionStoryActorTable pairs an integer
 * actor id with such a view.
 */
using UnityEngine;
using Serialize;

public class AreaMissionStoryActorHideStateBehaviour : StateMachineBehaviour
{
    override public void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
    {
        EventAreaMissionStoryActorDataView mainAnim = animator.GetComponent<EventAreaMissionStoryActorDataView>();
        mainAnim.AnimEventHideEnd();
    }
}

[System.Serializable]
public class AreaMissionStoryActorTable : KeyAndValue<int, EventAreaMissionStoryActorDataView>
{
    public AreaMissionStoryActorTable(int key, EventAreaMissionStoryActorDataView value) : base(key, value) { }
}
