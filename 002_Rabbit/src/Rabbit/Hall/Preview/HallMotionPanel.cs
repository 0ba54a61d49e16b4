/*
 * Declares an empty MonoBehaviour; it adds no fields, methods or behavior.
 */
using UnityEngine;

namespace Rabbit.Hall.Preview
{
    public class HallMotionPanel : MonoBehaviour
    {
    }
}
