/*
 * Limits a UI widget's width to a set maximum once at Start. For example, a limit of 300 with a
 * widget width of 400 gives 300, while a narrower widget is left unchanged.
 */
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    /// <summary>
    /// サイズ制限を担当する
    /// </summary>
    public class RestrictionWidth : MonoBehaviour
    {
        [SerializeField]
        private int width;
        [SerializeField]
        private UIWidget widget;

        private void Start()
        {
            if (this.width < this.widget.width)
                this.widget.width = this.width;
        }
    }
}
