/*
 * Records a renderer's sorting order as a base, and later sets the order to that base plus an
 * offset, so Set has to come before SetDepth. For example, a base of 5 with SetDepth(10) gives 15.
 */
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    public class EffectDepth : MonoBehaviour
    {
        [SerializeField] int _myDepth;
        [SerializeField] Renderer _renderer;

        public int MyDepth { get { return _myDepth; } }

        public void Set()
        {
            _renderer = GetComponent<Renderer>();
            _myDepth = _renderer.sortingOrder;
        }

        public void SetDepth(int addDepth)
        {
            var depth = _myDepth + addDepth;
            _renderer.sortingOrder = depth;
        }
    }
}
