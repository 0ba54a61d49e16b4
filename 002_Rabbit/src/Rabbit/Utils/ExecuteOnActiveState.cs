/*
 * When Execute is called, plays the playable if target is itself active and stops it otherwise;
 * the activity of target's parents is ignored.
 */
using UnityEngine;

namespace Rabbit.Utils
{
    public class ExecuteOnActiveState : MonoBehaviour
    {
        [SerializeField] private GameObject target;
        [SerializeField] private PlayableBase playable;

        public void Execute()
        {
            if (target.activeSelf)
                playable.Play();
            else
                playable.Stop();
        }
    }
}
