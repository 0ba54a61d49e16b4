/*
 * Each frame, deactivates its own game object once the current page panel is the mission event top
 * panel; once it is inactive, Update no longer runs.
 */
using Rabbit.Event;
using UnityEngine;

namespace Rabbit.Event
{
    public class HideInTopPanelObject : MonoBehaviour
    {
        [SerializeField] private GameObject target;

        private void Update()
        {
            var missionEventTopPanel = AppMgrs.page.CurrentPanel as MissionEventTopPanelColtroller;
            if (missionEventTopPanel)
                gameObject.SetActive(false);
        }
    }
}
