/*
 * Routes animation events to one of several avatar animators by a two-digit prefix in the event's
 * string, and can reset every animator with one fixed parameter string.
 */
using System.Text.RegularExpressions;
using UnityEngine;

public class MultipleAvatarAnimator : MonoBehaviour
{
    [SerializeField] private AvatarAnimator[] avatarAnimators;

    public void PlayAvatarAnimation(AnimationEvent animEvent)
    {
        if (!Regex.IsMatch(animEvent.stringParameter, "^[0-9]"))
        {
            return;
        }

        // Example: "05:Wave" gives animatorId 5 and forwards "Wave", since Substring(3) drops the
        // two digits and the separator character after them.
        var animatorId = int.Parse(animEvent.stringParameter.Substring(0, 2));
        animEvent.stringParameter = animEvent.stringParameter.Substring(3);

        if (avatarAnimators[animatorId] != null)
        {
            avatarAnimators[animatorId].SetAnimation(animEvent);
        }
    }
    
    public void ResetAllAvatarAnimation()
    {
        var animEvent = new AnimationEvent();
        for (var i = 0; i < avatarAnimators.Length; i++)
        {
            animEvent.stringParameter = "{,N03},{false,true}";
            avatarAnimators[i].SetAnimation(animEvent);
        }
    }
}
