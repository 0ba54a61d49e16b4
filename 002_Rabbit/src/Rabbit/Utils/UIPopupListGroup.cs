/*
 * Groups NGUI popup lists so that clicking one closes every other open list in the group. Each
 * list is registered through AddPopupListGroup. That call adds a UIEventTrigger whose click
 * handler runs ChangeFocusTarget. IsOpening reports whether any list in the group is open.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rabbit.Utils
{
    public class UIPopupListGroup : MonoBehaviour
    {
        [SerializeField]
        private List<UIScrollablePopupList> popupLists;
        
        public UIPopupListGroup() { }
        public bool IsOpening { get { return popupLists.Any(e => e.isOpen); } }

        private void Awake()
        {
            // Lists assigned in the inspector are copied, cleared, and then re-added one by one.
            // This gives each of them a click trigger, and it drops nulls and duplicates. Without
            // the copy, AddPopupListGroup would reject each list as already contained.
            List<UIScrollablePopupList> initialLists = new List<UIScrollablePopupList>(popupLists);
            popupLists.Clear();
            initialLists.ForEach(AddPopupListGroup);
        }

        public void AddPopupListGroup(UIScrollablePopupList popupList)
        {
            // Null and already registered lists are skipped, so no list gets a second click
            // handler.
            if (popupList == null || popupLists.Contains(popupList)) return;
            UIEventTrigger trigger = NGUITools.AddMissingComponent<UIEventTrigger>(popupList.gameObject);
            EventDelegate.Add(trigger.onClick, () => ChangeFocusTarget(popupList));
            popupLists.Add(popupList);
        }

        public void RemovePopupListGroup(UIScrollablePopupList popupList)
        {
            popupLists.Remove(popupList);
        }

        public bool Contains(UIScrollablePopupList popupList)
        {
            return popupLists.Contains(popupList);
        }

        private void ChangeFocusTarget(UIScrollablePopupList target)
        {
            if (target == null)
            {
                popupLists.Remove(target);
                return;
            }
            // Only lists other than the clicked one are closed, and only those currently open.
            popupLists.Where(popup => popup != target).Where(popup => popup.isOpen).Foreach(popup => popup.Close());
        }
    }
}
