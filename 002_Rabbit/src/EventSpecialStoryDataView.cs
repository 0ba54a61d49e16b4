/*
 * Holds one special story record for later reads through specialStoryData and shows the shadow
 * object when isOpen is true, which is the default.
 */
using UnityEngine;


    public class EventSpecialStoryDataView :	BaseDataView
    {
        public ButtonComponent buttonComponent;
        public GameObject objShadow;

        public MstEventSpecialStoryData specialStoryData { get; private set; }

        public void Init(int eventId, MstEventSpecialStoryData specialStoryData, bool isOpen = true)
        {
            this.specialStoryData = specialStoryData;

            UtilComponent.SetActive(this.objShadow, isOpen);

        }
    }
