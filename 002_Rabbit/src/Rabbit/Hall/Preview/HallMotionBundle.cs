/*
 * Declares an empty MonoBehaviour with no fields or behavior.
 */
using UnityEngine;
using UniRx;
using Rabbit.Helper.Hall;


namespace Rabbit.Hall.Preview
{
    public class HallMotionBundle : MonoBehaviour
    {

    }
}
