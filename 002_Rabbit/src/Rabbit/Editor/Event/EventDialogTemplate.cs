/*
 * Holds inspector-assigned references to a dialog's background, title, content box, close and OK
 * buttons and two labels, with no logic of its own.
 */
namespace Rabbit.Editor.Event
{
    using UnityEngine;

    public class EventDialogTemplate : MonoBehaviour
    {
        public GameObject titleBg;

        public GameObject contentBox;

        public GameObject backGround;

        public GameObject closeButton;

        public GameObject okButton;

        public UILabel skillLabel;
        public UILabel addNumLabel;
    }
}
