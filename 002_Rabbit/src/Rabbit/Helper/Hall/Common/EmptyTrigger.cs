/*
 * Gives a component empty trigger enter, stay and exit handlers that do nothing with the collider
 * they receive.
 */
using UnityEngine;

namespace Rabbit.Helper.Hall.Common
{
    public class EmptyTrigger : MonoBehaviour
    {
        private void OnTriggerEnter(Collider other) { }

        private void OnTriggerStay(Collider other) { }

        private void OnTriggerExit(Collider other) { }
    }
}
